/*
 * Drives the add-in's sign-in and sign-out flows end to end through its real forms, ribbon
 * callbacks and settings, against the test server that AddIn provides. The constructor resets
 * state for each test. Each flow opens the login form from the ribbon, then sets private controls
 * by reflection inside Dialogs.On, so the changes run while the form is shown. One-time codes and
 * tokens are read back from the JSON mail files the server writes, so Mails is counted before an
 * action and polled afterwards to spot a new one. A private loopback listener answers licence
 * lookups with 403.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using OutlookAddIn2.Properties;
using Xunit;

namespace OutlookAddIn2.Tests
{
    public class SignInTests
    {
        /// <summary>
        /// Dialog text that Dialogs.Expect waits for and answers when the read-mail ribbon button
        /// is clicked.
        /// </summary>
        private const string EndSessionQuestion = "Завершить сеанс Smart Office plugin?";

        public SignInTests()
        {
            // xUnit builds a new instance for each test, so every test starts from the state
            // AddIn.Reset leaves.
            AddIn.Reset();
        }

        [Fact]
        public void OneTimeCodeFromTheMailSignsIn()
        {
            // Without any account address from Outlook the form still opens, with none chosen
            var addresses = DataEmail.Value;
            // Emptying the shared address list before the form opens tests the combo box with no
            // entries; the finally block restores the list so the later steps see the accounts
            // again.
            DataEmail.Value = new List<string>();
            try
            {
                var empty = OpenLoginForm();
                // The control is read on the UI thread through AddIn.OnUi because the form owns
                // it; -1 means no item is selected.
                Assert.Equal(-1, AddIn.OnUi(() => Get<ComboBox>(empty, "comboBoxEmailName").SelectedIndex));
                // Answering Cancel dismisses this first form before RequestCode opens another.
                Dialogs.Answer(empty, DialogResult.Cancel);
            }
            finally
            {
                DataEmail.Value = addresses;
            }

            var (form, code) = RequestCode();

            // The code is typed and sent on the form's thread, and sign-in finishes
            // asynchronously, so the test waits for its effects below.
            Dialogs.On(form, () => EnterCode(form, code));

            // A successful sign-in must store the account label, a token, the token-login flag and
            // the server URL in the user settings.
            AddIn.WaitUntil(() => LogIn.Value);
            Assert.Equal(AddIn.IvanLabel, Settings.Default.defaultLabelId);
            Assert.False(string.IsNullOrEmpty(Settings.Default.defaultTokenUUID));
            Assert.True(Settings.Default.isLoginByDefaultTokenUUID);
            Assert.Equal(AddIn.Server.Url, Settings.Default.defaultUrlServer);
            // The form is expected to close by itself after a successful sign-in.
            AddIn.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void ShortCodeSendsNothingAndWrongCodeShowsTheError()
        {
            var (form, code) = RequestCode();
            // The error is shown through the resend button's text, so every text it takes is
            // recorded; the lock is needed because TextChanged runs on the UI thread while the
            // test thread reads the list.
            var shown = new List<string>();
            Dialogs.On(form, () =>
            {
                var resend = Get<Button>(form, "buttonResendOtpCode");
                resend.TextChanged += (s, e) => { lock (shown) shown.Add(resend.Text); };
                // Three digits is shorter than the four-digit code that RequestCode extracts, so
                // nothing should be sent.
                EnterCode(form, code.Substring(0, 3));
            });
            // A fixed pause gives a wrong send time to happen; the check can only show that no
            // error appeared within that half second.
            Thread.Sleep(500);
            lock (shown)
                Assert.DoesNotContain(LocalizationTools.FORM_LOGIN_OTP_TEXT_ERROR, shown);

            // Adding one and wrapping at 10000 keeps the wrong code at four digits: "0420" becomes
            // 421 and is formatted as "0421", and "9999" becomes "0000".
            var wrong = ((int.Parse(code) + 1) % 10000).ToString("D4");
            Dialogs.On(form, () => EnterCode(form, wrong));
            AddIn.WaitUntil(() => { lock (shown) return shown.Contains(LocalizationTools.FORM_LOGIN_OTP_TEXT_ERROR); });
            // A rejected code must leave the user signed out, with no token saved and the form
            // still open for another try.
            Assert.False(LogIn.Value);
            Assert.True(string.IsNullOrEmpty(Settings.Default.defaultTokenUUID));
            Assert.False(form.IsDisposed);

            // Once the code's time has run out, a new one can be asked for
            var mails = Mails().Length;
            Dialogs.On(form, () =>
            {
                // Setting the private counter to 1 and invoking the timer handler once drives the
                // countdown to its end without real waiting; sender and args are null because the
                // handler is called directly.
                typeof(FormLogin).GetField("_lifeTimeOtpCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, 1);
                typeof(FormLogin).GetMethod("TimerOtpCodeLife_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
                Get<Button>(form, "buttonResendOtpCode").PerformClick();
            });
            // A new mail file from the server shows that the resend request reached it.
            AddIn.WaitUntil(() => Mails().Length > mails);
        }

        [Fact]
        public void SaaSSignInStopsWhenTheLicenceServerRefuses()
        {
            // Disposing the listener at the end of the block closes it, which stops its accept
            // thread.
            using (var licence = new RefusingServer())
            {
                var form = OpenLoginForm();
                var mails = Mails().Length;
                Dialogs.On(form, () =>
                {
                    Get<ComboBox>(form, "comboBoxServiceSelector").SelectedIndex = 0; // SaaS
                    // Licence lookups go to the refusing listener, while the last-used server is
                    // the working test server, so a mail or sign-in afterwards could only come
                    // from going past the refusal.
                    Settings.Default.defaultServerLicense = licence.Url;
                    Settings.Default.defaultUrlServer = AddIn.Server.Url; // the server used last time
                    Get<ComboBox>(form, "comboBoxEmailName").SelectedItem = AddIn.Ivan;
                    // In SaaS mode this field holds a domain; the lookup path awaited below is
                    // derived from it.
                    Get<TextBox>(form, "textBoxDomainOrUrlServer").Text = "https://www.client-a.vendor.example";
                    Get<Button>(form, "buttonLogin").PerformClick();
                });

                AddIn.WaitUntil(() => licence.Paths.Contains("/rest/instances/client-a"));
                // After the refused lookup, the pause checks that nothing follows: no sign-in, no
                // new mail, and the code box stays hidden.
                Thread.Sleep(500);
                Assert.False(LogIn.Value);
                Assert.Equal(mails, Mails().Length);
                Assert.False(AddIn.OnUi(() => Get<MaskedTextBox>(form, "textBoxOtp").Visible));
            }
        }

        [Fact]
        public void TokenMailOpenInOutlookSignsIn()
        {
            // A first start saves its settings, and the next start reads them: the defaults stay
            var settingsFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Deleting this test assembly's saved user.config files under local application data
            // makes Reload return the built-in defaults, as on a first start.
            foreach (var file in Directory.GetFiles(settingsFolder, "user.config", SearchOption.AllDirectories).Where(f => f.Contains("OutlookAddIn2.Tests")))
                File.Delete(file);
            Settings.Default.Reload();
            Settings.Default.defaultUrlServer = AddIn.Server.Url;
            // The save and reload round-trip a value through the file, and the default mail
            // subject must survive it.
            Settings.Default.Save();
            Settings.Default.Reload();
            Assert.Equal("Outlook add-in token", Settings.Default.SubjectMailToSearch);

            var success = new PostGetSuccessResponse();
            var failure = new PostFAILURERoot();
            var response = string.Empty;
            // Asks the server to mail a token to AddIn.Ivan; the ref arguments receive the parsed
            // success or failure and the raw response, none of which is checked here.
            new RestPost().GetTokenByEmail(AddIn.Server.Url, AddIn.Ivan, "en", ref success, ref failure, ref response);
            var mail = Mails().Last();
            Assert.Equal(Settings.Default.SubjectMailToSearch, mail["subject"]);
            // Saving the mail to the inbox and displaying it gives the read-mail ribbon button an
            // open item to take the token from.
            OpenMail((string)mail["subject"], (string)mail["body"]);

            // The click runs without blocking the test, which must answer the dialogs it raises
            // before waiting up to ten seconds for it to end.
            var click = AddIn.BeginRibbon("WorkWithReadMail", "ButtonTokenFromMail");
            Dialogs.Expect(EndSessionQuestion, DialogResult.Yes);
            Dialogs.Expect("Авторизация в системе Smart Office");
            Assert.True(click.Wait(10000));

            // The mail body is the token as JSON, and its uuid must become the saved token.
            var token = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>((string)mail["body"]);
            Assert.True(LogIn.Value);
            Assert.Equal(token["uuid"], Settings.Default.defaultTokenUUID);
            Assert.Equal(AddIn.IvanLabel, Settings.Default.defaultLabelId);
            Assert.Equal("device-101", Settings.Default.defaultDeviceId);
        }

        [Fact]
        public void OtherMailEndsTheSessionOnlyAfterYes()
        {
            // The token from this live session is kept so the test can check that ending the
            // session leaves it saved.
            AddIn.SignIn();
            var token = Settings.Default.defaultTokenUUID;
            // The subject differs from SubjectMailToSearch, so this mail does not count as a token
            // mail even though its body is JSON with a uuid.
            OpenMail("Lunch", "{\"uuid\":\"not-a-token-mail\",\"labelId\":5}");

            var click = AddIn.BeginRibbon("WorkWithReadMail", "ButtonTokenFromMail");
            // Answering No must keep the session.
            Dialogs.Expect(EndSessionQuestion, DialogResult.No);
            Assert.True(click.Wait(10000));
            Assert.True(LogIn.Value);

            click = AddIn.BeginRibbon("WorkWithReadMail", "ButtonTokenFromMail");
            Dialogs.Expect(EndSessionQuestion, DialogResult.Yes);
            Assert.True(click.Wait(10000));
            // Answering Yes ends the session but keeps the saved token, and no dialog may remain
            // open afterwards.
            Assert.False(LogIn.Value);
            Assert.Equal(token, Settings.Default.defaultTokenUUID);
            Assert.False(Dialogs.AnyOpen());
        }

        [Fact]
        public void SignOutEndsTheSessionOnlyAfterYes()
        {
            AddIn.SignIn();
            // The flag is switched on so that the loop can see sign-out clear it.
            Settings.Default.isLoginByDefaultTokenUUID = true;

            // No runs first, so the session still exists for the Yes round: LogIn and the flag
            // stay true after No and become false after Yes.
            foreach (var answer in new[] { DialogResult.No, DialogResult.Yes })
            {
                var click = AddIn.BeginRibbon("Logout", "ButtonLogoutFromCalendar");
                Dialogs.Expect(LocalizationTools.MESSAGE_BOX_BODY_TEXT_LOGOUT, answer);
                Assert.True(click.Wait(10000));
                Assert.False(Dialogs.AnyOpen());

                Assert.Equal(answer == DialogResult.No, LogIn.Value);
                Assert.Equal(answer == DialogResult.No, Settings.Default.isLoginByDefaultTokenUUID);
            }
        }

        // The ribbon's sign-in button while signed out opens the login form
        private static FormLogin OpenLoginForm()
        {
            AddIn.Ribbon("Logout", "ButtonLogoutFromCalendar");
            // Dialogs.Wait blocks until a FormLogin is shown and returns it.
            return Dialogs.Wait<FormLogin>();
        }

        // Chooses Ivan's address and the server, asks for a code and reads it from the mail
        private static (FormLogin, string) RequestCode()
        {
            var form = OpenLoginForm();
            var mails = Mails().Length;
            Dialogs.On(form, () =>
            {
                Get<ComboBox>(form, "comboBoxEmailName").SelectedItem = AddIn.Ivan;
                Get<TextBox>(form, "textBoxDomainOrUrlServer").Text = AddIn.Server.Url;
                Get<Button>(form, "buttonLogin").PerformClick();
            });
            // Waiting for both the new mail and the visible send button ensures the form has
            // switched to code entry before a code is typed.
            AddIn.WaitUntil(() => Mails().Length > mails);
            AddIn.WaitUntil(() => AddIn.OnUi(() => Get<Button>(form, "buttonSendOtpCode").Visible));
            var mail = Mails().Last();
            Assert.Equal(AddIn.Ivan, mail["to"]);
            // The first run of four digits in the mail body is taken as the code.
            return (form, Regex.Match((string)mail["body"], @"\d{4}").Value);
        }

        private static void EnterCode(FormLogin form, string code)
        {
            // Callers run this inside Dialogs.On, so the controls are changed on the form's
            // thread.
            Get<MaskedTextBox>(form, "textBoxOtp").Text = code;
            Get<Button>(form, "buttonSendOtpCode").PerformClick();
        }

        private static void OpenMail(string subject, string body)
        {
            // Items.Add on the inbox creates a new mail item; it is saved before Display opens it.
            var mail = (MailItem)AddIn.Application.Session.Inbox.Items.Add();
            mail.Subject = subject;
            mail.Body = body;
            mail.Save();
            mail.Display();
        }

        // The server's mails, oldest first
        private static Dictionary<string, object>[] Mails()
        {
            // With no folder yet the server has sent nothing, so an empty array is returned.
            if (!Directory.Exists(AddIn.Server.MailDir))
                return new Dictionary<string, object>[0];
            // Callers take Last as the newest mail, which relies on the ordinal order of the file
            // names.
            return Directory.GetFiles(AddIn.Server.MailDir, "*.json").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(File.ReadAllText(f))).ToArray();
        }

        private static T Get<T>(Form form, string field)
        {
            // Reads a private instance field by name; a misspelled name makes GetField return null
            // and the call throw NullReferenceException, and a wrong T throws
            // InvalidCastException.
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>A licence server on a free loopback port that refuses every lookup (403).</summary>
        private sealed class RefusingServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Filled on the listener thread and read from the test thread, so both sides take its
            /// lock.
            /// </summary>
            private readonly List<string> paths = new List<string>();

            public RefusingServer()
            {
                // Binding to port 0 lets the system pick a free loopback port, which is released
                // so the HttpListener can claim it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // The base that the instance name is appended to, as the awaited
                // /rest/instances/client-a path shows.
                Url = "http://127.0.0.1:" + port + "/rest/instances/";
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // GetContext blocks until a request arrives; closing the listener in
                            // Dispose makes it throw, which ends the loop.
                            var context = listener.GetContext();
                            lock (paths) paths.Add(context.Request.Url.AbsolutePath);
                            context.Response.StatusCode = 403;
                            context.Response.Close();
                        }
                    }
                    catch (System.Exception) { } // closed
                }) { IsBackground = true }.Start();
            }

            public string Url { get; }
            /// <summary>
            /// Returns a copy, so callers can search it while the thread keeps adding.
            /// </summary>
            public string[] Paths { get { lock (paths) return paths.ToArray(); } }

            public void Dispose() => listener.Close();
        }
    }
}
