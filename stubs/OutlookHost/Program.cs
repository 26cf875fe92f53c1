// Stand-in for Outlook, the host that loads the add-in (Outlook cannot be had here): the start.
// Outlook's VSTO runtime runs an add-in in an AppDomain of its own whose configuration file is the
// add-in's .dll.config; Main does the same, then makes the mailbox, loads the add-in and shows
// the window (HostForm.cs).
//   OutlookHost.exe [--account ADDRESS]... [--exchange ADDRESS]... [--mail-dir DIR]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (AppDomain.CurrentDomain.IsDefaultAppDomain())
                return RunInAddInDomain(args);

            var application = new Outlook.Application();
            var addresses = new List<string>();
            string mailDir = Path.Combine(Path.GetTempPath(), "outlookaddin2-mail");
            for (int i = 0; i < args.Length; i += 2)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (value != null && args[i] == "--mail-dir")
                    mailDir = value;
                else if (value != null && args[i] == "--account")
                    application.Session.Accounts.Add(new Outlook.Account(value, value.Split('@')[0]));
                else if (value != null && args[i] == "--exchange")
                    application.Session.Accounts.Add(Outlook.Account.Exchange(value));
                else
                {
                    Console.Error.WriteLine("usage: OutlookHost.exe [--account ADDRESS]... [--exchange ADDRESS]... [--mail-dir DIR]");
                    return 2;
                }
                if (args[i] != "--mail-dir")
                    addresses.Add(value);
            }
            if (addresses.Count == 0)
            {
                addresses.Add("ivan.petrov@example.com");
                application.Session.Accounts.Add(new Outlook.Account(addresses[0], "ivan.petrov"));
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
            AddInLoader loader;
            try
            {
                loader = AddInLoader.Load(typeof(Outlook.Application).Assembly, application);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("The add-in failed to load: " + e);
                return 1;
            }
            var mail = new MailFolder(Path.GetFullPath(mailDir), addresses, application.Session.Inbox);
            System.Windows.Forms.Application.Run(new HostForm(application, loader, mail));
            return 0;
        }

        // As VSTO does: a domain whose configuration file is OutlookAddIn2.dll.config.
        private static int RunInAddInDomain(string[] args)
        {
            string exe = typeof(Program).Assembly.Location;
            string folder = Path.GetDirectoryName(exe);
            var setup = new AppDomainSetup
            {
                ApplicationBase = folder,
                ApplicationName = "OutlookAddIn2",
                ConfigurationFile = Path.Combine(folder, "OutlookAddIn2.dll.config"),
            };
            AppDomain domain = AppDomain.CreateDomain("OutlookAddIn2", null, setup);
            return domain.ExecuteAssembly(exe, args);
        }
    }

    /// <summary>The Inbox's source: the mail files ({"to", "subject", "body"}) that the booking
    /// server stand-in writes into the mail folder. Those addressed to one of the accounts become
    /// MailItems in the Inbox; HostForm polls every second.</summary>
    internal sealed class MailFolder
    {
        private readonly HashSet<string> seen = new HashSet<string>();
        private readonly HashSet<string> addresses;
        private readonly Outlook.Folder inbox;

        public MailFolder(string path, IEnumerable<string> addresses, Outlook.Folder inbox)
        {
            Path = path;
            this.addresses = new HashSet<string>(addresses, StringComparer.OrdinalIgnoreCase);
            this.inbox = inbox;
        }

        public string Path { get; }

        public void Poll()
        {
            if (!Directory.Exists(Path))
                return;
            foreach (string file in Directory.GetFiles(Path, "*.json").OrderBy(f => f, StringComparer.Ordinal))
            {
                if (!seen.Add(file))
                    continue;
                try
                {
                    JObject json = JObject.Parse(File.ReadAllText(file));
                    string to = ((string)json["to"] ?? "").Trim();
                    if (!addresses.Contains(to))
                        continue;
                    var mail = (Outlook.MailItem)inbox.Items.Add();
                    mail.To = to;
                    mail.Subject = (string)json["subject"];
                    mail.Body = (string)json["body"];
                    mail.Save();
                }
                catch (IOException)
                {
                    seen.Remove(file); // still being written: next time
                }
                catch (JsonException e)
                {
                    Console.Error.WriteLine("Outlook stand-in: not a mail file: " + file + ": " + e.Message);
                }
            }
        }
    }
}
