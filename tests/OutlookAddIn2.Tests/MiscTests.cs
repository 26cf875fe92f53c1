/*
 * Tests the about box, the desktop link opener, the debug toggle, ribbon labels and visibility,
 * the detailed error dialog and the token quality count that can sign the user out. Each test
 * resets the add-in, then drives ribbon callbacks through AddIn.Ribbon or BeginRibbon. When a call
 * shows a dialog, the test waits for it with Dialogs, reads its private controls with Get on the
 * UI thread, then answers it so the pending call can return. The sync timer handler is called
 * directly, and its static _timerSynchronize status is polled until Free before settings are
 * checked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using OutlookAddIn2.Properties;
using Xunit;

namespace OutlookAddIn2.Tests
{
    public class MiscTests
    {
        /// <summary>
        /// Expected in the about box text, and in DetailedMessageBox.STRING_SUPPORT_EMAIL once the
        /// dialog has asked the server.
        /// </summary>
        private const string SupportMail = "support@example.com"; // the server's, from its data.json

        public MiscTests()
        {
            // xUnit makes a new instance for each test, so each one starts from reset add-in
            // state.
            AddIn.Reset();
        }

        [Fact]
        public void AboutBoxShowsTheServersSupportAddressAndTheConnection()
        {
            // Signed in, the about text has the support address and the server URL, each formatted
            // into its localized template.
            AddIn.SignIn();
            var text = AboutBoxText();
            Assert.Contains(string.Format(LocalizationTools.ABOUT_BOX_STRING_07, SupportMail), text);
            Assert.Contains(string.Format(LocalizationTools.ABOUT_BOX_STRING_12, AddIn.Server.Url), text);

            // After signing out, the text shows the not-connected message and the URL appears
            // nowhere in it.
            LogIn.Value = false;
            text = AboutBoxText();
            Assert.Contains(LocalizationTools.ABOUT_BOX_MESSAGE_SERVER_NOT_CONNECTED, text);
            Assert.DoesNotContain(AddIn.Server.Url, text);
        }

        [Fact]
        public void LinksOpenWithTheDesktopsOpener()
        {
            // The desktop's opener (xdg-open on PATH) must receive each link as one argument.
            // Mono 6.6-6.8 no longer falls back to it by itself (mono/mono#19836), so the add-in
            // has to when that fails.
            var dir = Path.Combine(Path.GetTempPath(), "outlookaddin2-tests-opener-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var log = Path.Combine(dir, "opened.txt");
            var script = Path.Combine(dir, "xdg-open");
            // The script appends the argument count and the first argument to the log, e.g. "1
            // <link>". A link split into several arguments would show a count above 1.
            File.WriteAllText(script, "#!/bin/sh\necho \"$# $1\" >> '" + log + "'\n");
            // chmod runs without a shell and is waited for, so the script is executable before any
            // link is opened.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x '" + script + "'") { UseShellExecute = false }).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // The directory goes first on PATH, so its xdg-open is found before any other. The old
            // PATH is kept in path and restored in finally.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            // Each log line is one opened link; while no log file exists, nothing has been opened
            // yet.
            Func<string[]> opened = () => File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            try
            {
                // The help button must open the help link as exactly one argument.
                AddIn.Ribbon("ShowHelp", "ButtonHelp");
                AddIn.WaitUntil(() => opened().Length == 1);
                Assert.Equal("1 " + LocalizationTools.CONST_LINK_TO_GET_HELP, opened()[0]);

                // The error dialog's mail to support carries the server's reply, URL-encoded
                Settings.Default.IsUserAllowedSendMailToTechnicalSupport = true;
                // Setting the support address directly gives the mail link an address without
                // asking the server.
                DetailedMessageBox.STRING_SUPPORT_EMAIL = SupportMail;
                // A failure reply whose quotes, braces and spaces must arrive URL-encoded at the
                // end of the mailto link.
                var reply = "{\"RESULT_FAILURE\":\"Unknown tokenUUID\",\"ERROR_CODE\":401}";
                // ShowMessage does not return until its dialog closes, so it is started through
                // AddIn.Begin and the test answers the box from here.
                var shown = AddIn.Begin(() => DetailedMessageBox.ShowMessage("body", LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, "where", 401, reply));
                var box = Dialogs.Wait<DetailedMessageBox>();
                // The link handler runs on the dialog's own thread, as a real click would.
                Dialogs.On(box, () => Click(box, "LinkLabelSendEmail_LinkClicked"));
                AddIn.WaitUntil(() => opened().Length == 2);
                // The box is answered only after the mail link has been logged; the ShowMessage
                // call must then return within 10 s.
                Dialogs.Answer(box, DialogResult.OK);
                Assert.True(shown.Wait(10000));
                Assert.StartsWith("1 mailto:" + SupportMail + "?subject=", opened()[1]);
                Assert.EndsWith(Uri.EscapeDataString(reply), opened()[1]);

                // The login form's help and support links
                AddIn.Ribbon("Logout", "ButtonLogoutFromCalendar");
                // Pressing the button while signed in brings up FormLogin, whose two links are
                // tested next.
                var form = Dialogs.Wait<FormLogin>();
                Dialogs.On(form, () => Click(form, "LinkLabel_LinkClicked"));
                Dialogs.On(form, () => Click(form, "LinkLabelSendEmail_LinkClicked"));
                // Each link adds one log line: the help link matches the ribbon's, and the support
                // link is a mailto with one argument.
                AddIn.WaitUntil(() => opened().Length == 4);
                Assert.Equal("1 " + LocalizationTools.CONST_LINK_TO_GET_HELP, opened()[2]);
                Assert.StartsWith("1 mailto:", opened()[3]);
            }
            finally
            {
                // Runs even when an assertion fails, so a failed test leaves neither the changed
                // PATH nor the script behind.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DebugButtonTogglesTheDebugControls()
        {
            // Debug controls start hidden after reset, and each DebugOnOff call flips
            // IsVisibleByDebug.
            Assert.False((bool)AddIn.Ribbon("IsVisibleByDebug", "ButtonDebug"));
            AddIn.Ribbon("DebugOnOff", "ButtonDebug");
            Assert.True((bool)AddIn.Ribbon("IsVisibleByDebug", "ButtonDebug"));
            AddIn.Ribbon("DebugOnOff", "ButtonDebug");
            Assert.False((bool)AddIn.Ribbon("IsVisibleByDebug", "ButtonDebug"));
        }

        [Fact]
        public void RibbonLabelsAndVisibilityFollowTheSignIn()
        {
            // The ribbon XML for the explorer window, as the loader hands it out, keeping every
            // element that has an id.
            var controls = XDocument.Parse(AddIn.Loader.GetCustomUI("Microsoft.Outlook.Explorer")).Descendants()
                .Where(e => e.Attribute("id") != null).ToList();
            // Pairs of visibility callback and control id, leaving out the debug controls, which
            // follow the debug toggle instead. The Contains check makes sure the sign-in control
            // is among them, so the loops below test both kinds.
            var shownBySignIn = controls.Where(e => e.Attribute("getVisible") != null && (string)e.Attribute("getVisible") != "IsVisibleByDebug")
                .Select(e => ((string)e.Attribute("getVisible"), (string)e.Attribute("id"))).ToList();
            Assert.Contains(shownBySignIn, c => c.Item1 == "NotVisibleByLogin");

            // NotVisibleByLogin's controls (the sign-in) show only while signed out, all others only while signed in
            Assert.Equal(LocalizationTools.RIBBON_ICON_LABEL_LOGIN, AddIn.Ribbon("GetCustomLabel", "ButtonLogoutFromCalendar"));
            // Signed out, a control is visible exactly when its callback is NotVisibleByLogin; the
            // control id is the failure message.
            Assert.All(shownBySignIn, c => Assert.True(c.Item1 == "NotVisibleByLogin" == (bool)AddIn.Ribbon(c.Item1, c.Item2), c.Item2));

            AddIn.SignIn();
            Assert.Equal(LocalizationTools.RIBBON_ICON_LABEL_LOGOUT, AddIn.Ribbon("GetCustomLabel", "ButtonLogoutFromCalendar"));
            // Signed in, the rule is reversed: every control except the sign-in one is visible.
            Assert.All(shownBySignIn, c => Assert.True(c.Item1 != "NotVisibleByLogin" == (bool)AddIn.Ribbon(c.Item1, c.Item2), c.Item2));

            Assert.Equal(LocalizationTools.RIBBON_ICON_LABEL_CREATE_RESERVATION, AddIn.Ribbon("GetCustomLabel", "ButtonCreateWorkplaceReservation"));
            Assert.Equal(LocalizationTools.RIBBON_ICON_LABEL_EVENT_SYNCHRONIZATION, AddIn.Ribbon("GetCustomLabel", "ButtonLoadWorkplaceReservation"));
            Assert.Equal(LocalizationTools.RIBBON_ICON_LABEL_DPA, AddIn.Ribbon("GetCustomLabel", "ButtonDpaFromCalendar"));
            Assert.Equal(LocalizationTools.RIBBON_ICON_LABEL_VERSION, AddIn.Ribbon("GetCustomLabel", "ButtonVersion"));
            Assert.Equal(LocalizationTools.RIBBON_ICON_LABEL_UPDATE, AddIn.Ribbon("GetCustomLabel", "ButtonUpdate"));
            Assert.Equal(LocalizationTools.RIBBON_ICON_LABEL_HELP, AddIn.Ribbon("GetCustomLabel", "ButtonHelp"));
            // Every control with a getLabel callback must get a non-empty label, while an id the
            // ribbon does not know gets the empty string.
            Assert.All(controls.Where(e => e.Attribute("getLabel") != null),
                e => Assert.False(string.IsNullOrEmpty((string)AddIn.Ribbon("GetCustomLabel", (string)e.Attribute("id"))), (string)e.Attribute("id")));
            Assert.Equal("", AddIn.Ribbon("GetCustomLabel", "SomeOtherButton"));
            Assert.IsAssignableFrom<Image>(AddIn.Ribbon("GetIcon", "ButtonLogoutFromCalendar"));
        }

        [Fact]
        public void RejectedTokenOnSynchronizeShowsTheErrorDialog()
        {
            AddIn.SignIn();
            // The token is swapped after sign-in, so the server rejects the next request with
            // "Unknown tokenUUID".
            Settings.Default.defaultTokenUUID = "bad-token";
            Settings.Default.IsUserAllowedSendMailToTechnicalSupport = true;
            // Cleared, so the final assert shows the dialog fetched the support address from the
            // server again.
            DetailedMessageBox.STRING_SUPPORT_EMAIL = null;

            var click = AddIn.BeginRibbon("SearchWorkplaceReservationsByLabelID", "ButtonLoadWorkplaceReservation");
            var box = Dialogs.Wait<DetailedMessageBox>();
            // Caption, body, where-text and link visibility are read on the UI thread before the
            // box is answered and closed.
            var shown = AddIn.OnUi(() => new[]
            {
                box.Text, Get<TextBox>(box, "textBoxBody").Text, Get<TextBox>(box, "textBoxWhereItHappen").Text,
                Get<LinkLabel>(box, "linkLabelSendEmail").Visible.ToString()
            });
            Dialogs.Answer(box, DialogResult.OK);
            Assert.True(click.Wait(10000));

            // The body is the server's failure text, and the where-text is the label of the ribbon
            // command that failed.
            Assert.Equal(new[]
            {
                LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, "Unknown tokenUUID",
                LocalizationTools.RIBBON_CONTEXT_MENU_SEARCH_WORKPLACE_RESERVATION_BY_LABEL_ID, "True"
            }, shown);
            Assert.Equal(SupportMail, DetailedMessageBox.STRING_SUPPORT_EMAIL);
        }

        [Fact]
        public void ErrorDialogCaptionAndSupportLinkFollowTheFailure()
        {
            // Points at a loopback port that was free a moment ago, so no server answers and no
            // support address can be fetched.
            Settings.Default.defaultUrlServer = ClosedPortUrl(); // the server is down: no support address
            Settings.Default.IsUserAllowedSendMailToTechnicalSupport = true;
            var error = LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR;

            // Code 0 with a 500 message shows as information with no mail link. Code 404 turns a
            // notification into an error with the link. Code 0 with no response keeps the
            // notification caption without the link.
            Assert.Equal((LocalizationTools.MESSAGE_BOX_SUBJECT_INFORMATION, false),
                ShowError(error, 0, "The remote server returned an error: (500) Internal Server Error."));
            Assert.Equal((error, true), ShowError(LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION, 404, "(404) Not Found"));
            Assert.Equal((LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION, false), ShowError(LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION, 0, null));

            // With mail to support switched off, the link stays hidden even for an error with code
            // 400.
            Settings.Default.IsUserAllowedSendMailToTechnicalSupport = false;
            Assert.Equal((error, false), ShowError(error, 400, ""));
        }

        [Fact]
        public void SynchronizeWithARejectedTokenSignsOutOnceTheQualityRunsOut()
        {
            AddIn.SignIn();
            Settings.Default.defaultTokenUUID = "bad-token";
            Settings.Default.isLoginByDefaultTokenUUID = true;
            // Login by default token, with quality 2: each rejected sync lowers it by one.
            Settings.Default.defaultTokenUUIDQuality = 2;

            Synchronize();
            // After the first rejected tick the quality is 1, and the user stays signed in with no
            // dialog shown.
            AddIn.WaitUntil(() => Settings.Default.defaultTokenUUIDQuality == 1 && SynchronizeIsFree());
            Assert.True(LogIn.Value);
            Assert.False(Dialogs.AnyOpen());

            Synchronize();
            // The second rejection brings the quality to zero: a message is shown, the user is
            // signed out and login by default token is switched off.
            Dialogs.Expect(LocalizationTools.MESSAGE_QUALITY_ZERO);
            Assert.False(LogIn.Value);
            Assert.False(Settings.Default.isLoginByDefaultTokenUUID);
        }

        [Fact]
        public void SuccessfulRequestsRaiseTheQualityUpTo35()
        {
            AddIn.SignIn(AddIn.Anna, AddIn.AnnaLabel); // no reservations: one request a tick
            // One successful request raises 34 to 35, and a further success leaves it at 35, the
            // cap.
            Settings.Default.defaultTokenUUIDQuality = 34;

            Synchronize();
            AddIn.WaitUntil(SynchronizeIsFree);
            Assert.Equal(35, Settings.Default.defaultTokenUUIDQuality);

            Synchronize();
            AddIn.WaitUntil(SynchronizeIsFree);
            Assert.Equal(35, Settings.Default.defaultTokenUUIDQuality);
            Assert.True(LogIn.Value);
        }

        private static void Synchronize()
        {
            AddIn.CallThisAddIn("OnTimedEvent", null, null);
        }

        // The sync timer's guard against overlapping ticks is released
        private static bool SynchronizeIsFree()
        {
            // The static enum status is compared by its name.
            return typeof(ThisAddIn).GetField("_timerSynchronize", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null).ToString() == "Free";
        }

        private static string AboutBoxText()
        {
            // ShowVersion does not return while the about box is open, so it is started without
            // blocking, and the label is read on the UI thread before answering.
            var click = AddIn.BeginRibbon("ShowVersion", "ButtonVersion");
            var box = Dialogs.Wait<AboutBox>();
            var text = AddIn.OnUi(() => Get<Label>(box, "labelText").Text);
            Dialogs.Answer(box, DialogResult.OK);
            Assert.True(click.Wait(10000));
            return text;
        }

        private static (string, bool) ShowError(string subject, int code, string response)
        {
            // ShowMessage is started without blocking; the caption and the link's visibility are
            // read on the UI thread before the box is answered.
            var shown = AddIn.Begin(() => DetailedMessageBox.ShowMessage("body", subject, "where", code, response));
            var box = Dialogs.Wait<DetailedMessageBox>();
            var result = AddIn.OnUi(() => (box.Text, Get<LinkLabel>(box, "linkLabelSendEmail").Visible));
            Dialogs.Answer(box, DialogResult.OK);
            Assert.True(shown.Wait(10000));
            return result;
        }

        private static string ClosedPortUrl()
        {
            // Binding port 0 lets the system pick a free loopback port. After Stop nothing listens
            // there, so requests to the URL are refused.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        // A link's click handler, as the LinkLabel calls it
        private static void Click(Form form, string handler)
        {
            // LinkClicked handlers take a sender and event args; both are passed as null.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        }

        private static T Get<T>(Form form, string field)
        {
            // Reads a private field of the form, such as one of its controls; GetValue throws when
            // no field has that name.
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
