using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using OutlookAddIn2;
using OutlookAddIn2.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookAddIn2.Tests
{
    /// <summary>
    /// The add-in, started once per test process as Outlook starts it: the stand-in loader on a
    /// stand-in Application, on one UI thread with a message loop. Each test calls Reset first,
    /// which gives it a fresh booking server stand-in on a free loopback port, empty folders and
    /// default settings pointing at that server.
    /// </summary>
    internal static class AddIn
    {
        public const string Ivan = "ivan.petrov@example.com", Anna = "anna.smirnova@example.com";
        public const int IvanLabel = 101, AnnaLabel = 102;

        public static Microsoft.Office.Interop.Outlook.Application Application { get; private set; }
        public static AddInLoader Loader { get; private set; }
        public static BookingServer.BookingServer Server { get; private set; }
        public static ThisAddIn ThisAddIn => (ThisAddIn)Loader.AddIn;
        /// <summary>Whether the saved trusted token signed the user in during start-up.</summary>
        public static bool SignedInAtStart { get; private set; }

        private static Form Ui;

        // Not a static constructor: the UI thread reads this class's members while it starts
        private static void Start()
        {
            var ready = new ManualResetEvent(false);
            Form ui = null;
            var thread = new Thread(() =>
            {
                ui = new Form();
                var handle = ui.Handle;
                ready.Set();
                System.Windows.Forms.Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            Ui = ui;

            // A saved, trusted token from an earlier session signs the user in at start-up
            StartServer();
            Settings.Default.Reset();
            Settings.Default.defaultUrlServer = Server.Url;
            Settings.Default.defaultTokenUUID = Server.IssueToken(Ivan);
            Settings.Default.defaultLabelId = IvanLabel;
            Settings.Default.isLoginByDefaultTokenUUID = true;
            Settings.Default.Save();

            Application = new Microsoft.Office.Interop.Outlook.Application();
            Application.Session.Accounts.Add(new Account(Ivan, "Ivan Petrov"));
            Application.Session.Accounts.Add(Account.Exchange(Anna));
            Loader = OnUi(() => AddInLoader.Load(typeof(ThisAddIn).Assembly, Application));
            SignedInAtStart = LogIn.Value;

            // The tests run the timers' handlers themselves
            foreach (var name in new[] { "_synchronizeTimer", "_actionTimer" })
                ((System.Timers.Timer)typeof(ThisAddIn).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ThisAddIn)).Stop();
        }

        private static void StartServer()
        {
            Server?.Dispose();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = new BookingServer.BookingServer("http://127.0.0.1:" + port + "/", null,
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), "outlookaddin2-tests-mail-" + port)).Start();
        }

        /// <summary>Fresh server, empty calendar, default settings, signed out.</summary>
        public static void Reset()
        {
            if (Ui == null)
                Start();
            Dialogs.CloseAll();
            LogIn.Value = false;
            LogIn.Debug = false;
            StartServer();
            Settings.Default.Reset();
            Settings.Default.defaultUrlServer = Server.Url;
            Settings.Default.Save();
            Application.CloseInspector();
            Application.ActiveExplorer().Selection.Clear();
            foreach (var appointment in Calendar())
                appointment.Delete();
        }

        /// <summary>Signs the user in as a token from the mail or the code would.</summary>
        public static void SignIn(string email = Ivan, int labelId = IvanLabel)
        {
            Settings.Default.defaultTokenUUID = Server.IssueToken(email);
            Settings.Default.defaultLabelId = labelId;
            Settings.Default.defaultDeviceId = "device-" + labelId;
            Settings.Default.defaultLocale = "ru";
            Settings.Default.Save();
            LogIn.Value = true;
        }

        public static T OnUi<T>(Func<T> func)
        {
            return (T)Ui.Invoke(func);
        }

        public static void OnUi(Action action)
        {
            Ui.Invoke(action);
        }

        /// <summary>Starts an action on the UI thread and returns at once, so that the test can
        /// answer the dialogs it opens; the task ends when the action does.</summary>
        public static Task Begin(Action action)
        {
            var done = new TaskCompletionSource<bool>();
            Ui.BeginInvoke(new Action(() =>
            {
                try { action(); done.SetResult(true); }
                catch (System.Exception e) { done.SetException(e); }
            }));
            return done.Task;
        }

        /// <summary>Calls a ribbon callback as Office does for the control with this id.</summary>
        public static object Ribbon(string callback, string controlId)
        {
            return OnUi(() => Loader.Ribbon.Invoke(callback, controlId));
        }

        public static Task BeginRibbon(string callback, string controlId)
        {
            return Begin(() => Loader.Ribbon.Invoke(callback, controlId));
        }

        /// <summary>Runs a private method of ThisAddIn, as its timer or Outlook's event would.</summary>
        public static object CallThisAddIn(string method, params object[] args)
        {
            var info = typeof(ThisAddIn).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
            try
            {
                return info.Invoke(info.IsStatic ? null : ThisAddIn, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static AppointmentItem[] Calendar()
        {
            return Application.Session.Calendar.Items.Cast<AppointmentItem>().ToArray();
        }

        public static void WaitUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("condition not met");
                Thread.Sleep(50);
            }
        }
    }
}
