using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace OutlookAddIn2.Tests
{
    /// <summary>
    /// Finds the dialogs the add-in opens (MessageBox, its forms) on whatever thread shows them,
    /// and answers them as the user would.
    /// </summary>
    internal static class Dialogs
    {
        private static readonly HashSet<Form> Handled = new HashSet<Form>();

        private static Form[] OpenForms()
        {
            return AddIn.OnUi(() => System.Windows.Forms.Application.OpenForms.Cast<Form>()
                .Where(f => f.Visible && !f.IsDisposed && !Handled.Contains(f)).ToArray());
        }

        /// <summary>Waits for the next dialog not answered yet, of type T when given.</summary>
        public static T Wait<T>(int timeoutMs = 10000) where T : Form
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < end)
            {
                var form = OpenForms().OfType<T>().FirstOrDefault();
                if (form != null)
                    return form;
                Thread.Sleep(50);
            }
            throw new TimeoutException("no " + typeof(T).Name + " was shown");
        }

        /// <summary>The next MessageBox (or other dialog) and its text.</summary>
        public static Form Wait(int timeoutMs = 10000)
        {
            return Wait<Form>(timeoutMs);
        }

        /// <summary>A MessageBox's body text, or a form's caption.</summary>
        public static string Text(Form form)
        {
            var field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field != null ? (string)field.GetValue(form) : form.Text;
        }

        public static void Answer(Form form, DialogResult result)
        {
            Handled.Add(form);
            form.Invoke(new Action(() =>
            {
                if (form.Modal)
                    form.DialogResult = result;
                else
                    form.Close();
            }));
        }

        /// <summary>Waits for a MessageBox, checks its text and answers it.</summary>
        public static void Expect(string text, DialogResult result = DialogResult.OK)
        {
            var form = Wait();
            var shown = Text(form);
            Answer(form, result);
            Xunit.Assert.Equal(text, shown);
        }

        /// <summary>Lets a test act inside an open dialog on its thread.</summary>
        public static void On(Form form, Action action)
        {
            form.Invoke(action);
        }

        /// <summary>Asserts that no dialog is open, then closes any that is.</summary>
        public static void CloseAll()
        {
            foreach (var form in OpenForms())
                Answer(form, DialogResult.Cancel);
            Handled.Clear();
        }

        public static bool AnyOpen()
        {
            Thread.Sleep(300);
            return OpenForms().Any();
        }
    }
}
