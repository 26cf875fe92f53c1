/*
 * Checks what the add-in sets up at start and how it decides to trust a saved token, calling into
 * it through AddIn helpers after a reset for each test. The ribbon test matches callback names in
 * the ribbon XML against the public methods of RibbonContextMenu, so adding either without the
 * other fails. The token test starts from an accepted combination of settings and changes one at a
 * time.
 */
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using OutlookAddIn2.Properties;
using Xunit;

namespace OutlookAddIn2.Tests
{
    public class StartupTests
    {
        public StartupTests()
        {
            AddIn.Reset();
        }

        [Fact]
        public void StartUpCollectsAccountsLocalizesAndBindsEveryRibbonCallback()
        {
            Assert.True(AddIn.SignedInAtStart);
            // Account addresses must be collected in this order.
            Assert.Equal(new[] { AddIn.Ivan, AddIn.Anna }, DataEmail.Value);
            Assert.False(string.IsNullOrEmpty(LocalizationTools.RIBBON_ICON_LABEL_VERSION));

            var xml = XDocument.Parse(AddIn.Loader.GetCustomUI("Microsoft.Outlook.Explorer"));
            // Every attribute whose name starts with "on" or "get", such as onAction or getLabel,
            // is taken as a callback name.
            var bound = xml.Descendants().SelectMany(e => e.Attributes())
                .Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get"))
                .Select(a => a.Value).ToList();
            // Callbacks are the class's own public instance methods with one parameter whose type
            // name starts with IRibbon.
            var callbacks = typeof(RibbonContextMenu).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.Name.StartsWith("IRibbon"))
                .Select(m => m.Name).ToList();
            // Both differences must be empty: no method is left unbound and no XML name lacks a
            // method. Except compares as sets, so duplicates don't matter.
            Assert.Empty(callbacks.Except(bound));
            Assert.Empty(bound.Except(callbacks));
        }

        [Fact]
        public void SavedTokenIsTrustedOnlyWhenLongEnoughSwitchedOnAndOfGoodQuality()
        {
            // A ten-character token with the flag on and quality 1 is accepted; each later case
            // changes one of these three.
            Settings.Default.defaultTokenUUID = "0123456789";
            Settings.Default.isLoginByDefaultTokenUUID = true;
            Settings.Default.defaultTokenUUIDQuality = 1;
            Assert.True((bool)AddIn.CallThisAddIn("IsChkLoginByDefaultTokenInfo"));

            Settings.Default.defaultTokenUUIDQuality = 0;
            Assert.False((bool)AddIn.CallThisAddIn("IsChkLoginByDefaultTokenInfo"));
            Settings.Default.defaultTokenUUIDQuality = 1;
            Settings.Default.isLoginByDefaultTokenUUID = false;
            Assert.False((bool)AddIn.CallThisAddIn("IsChkLoginByDefaultTokenInfo"));
            Settings.Default.isLoginByDefaultTokenUUID = true;
            // Five characters is too short for the token to be trusted.
            Settings.Default.defaultTokenUUID = "01234";
            Assert.False((bool)AddIn.CallThisAddIn("IsChkLoginByDefaultTokenInfo"));

            // Trying to sign in with a made-up token against the test server must not leave the
            // user signed in.
            AddIn.CallThisAddIn("SetTestConnectionAndLoginFor", "0123456789", AddIn.Server.Url, false);
            Assert.False(LogIn.Value);
        }
    }
}
