// Stand-in for the part of the VSTO runtime that Outlook calls to load an add-in, and for what
// Outlook then does with the add-in's ribbon (VSTO and Outlook cannot be had here). The host
// program and the tests load the add-in through this class.
namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Xml;
    using Microsoft.Office.Core;
    using Microsoft.Office.Tools.Outlook;
    using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

    /// <summary>
    /// Loads the add-in into a running (stand-in) Outlook: Load(assembly, application).
    /// Only one add-in instance can exist per AppDomain (the add-in's Globals accept one), so Load
    /// succeeds once per AppDomain; a second call throws InvalidOperationException.
    /// </summary>
    public sealed class AddInLoader
    {
        /// <summary>The ribbon id Outlook asks for its main window.</summary>
        public const string ExplorerRibbonId = "Microsoft.Outlook.Explorer";

        private static readonly object loadLock = new object();
        private static bool loaded;

        private readonly OutlookAddInBase addIn;
        private readonly IRibbonExtensibility extensibility;

        private AddInLoader(OutlookAddInBase addIn, OutlookApplication application, IRibbonExtensibility extensibility)
        {
            this.addIn = addIn;
            this.extensibility = extensibility;
            Application = application;
            if (extensibility != null)
                Ribbon = new RibbonUI(extensibility);
        }

        /// <summary>The add-in's ThisAddIn instance.</summary>
        public object AddIn => addIn;

        public OutlookApplication Application { get; }

        /// <summary>The IRibbonUI given to the ribbon's onLoad callback; it also calls the ribbon
        /// callbacks (RibbonUI.Invoke). Null when the add-in has no ribbon.</summary>
        public RibbonUI Ribbon { get; }

        /// <summary>
        /// As VSTO and Outlook do: finds the class marked [StartupObject] (an OutlookAddInBase),
        /// constructs it with a factory and a service provider that hands out the application,
        /// calls Initialize, InitializeDataBindings and FinishInitialization (which raises Startup),
        /// then CreateRibbonExtensibilityObject; reads GetCustomUI("Microsoft.Outlook.Explorer") and
        /// calls the customUI element's onLoad callback with the RibbonUI. An exception from the
        /// constructor or start-up is rethrown (the add-in fails to load); one from onLoad is
        /// written to Console.Error, as Office reports it and goes on.
        /// </summary>
        public static AddInLoader Load(Assembly addInAssembly, OutlookApplication application)
        {
            if (addInAssembly == null)
                throw new ArgumentNullException(nameof(addInAssembly));
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            Type startupType = addInAssembly.GetTypes()
                .Where(t => typeof(OutlookAddInBase).IsAssignableFrom(t) && t.IsDefined(typeof(StartupObjectAttribute), false))
                .OrderBy(t => t.GetCustomAttribute<StartupObjectAttribute>().Index)
                .FirstOrDefault();
            if (startupType == null)
                throw new InvalidOperationException("No [StartupObject] add-in class in " + addInAssembly.FullName + ".");
            lock (loadLock)
            {
                if (loaded)
                    throw new InvalidOperationException("An add-in has already been loaded in this AppDomain; load it once per process or AppDomain.");
                loaded = true;
            }

            OutlookAddInBase addIn;
            try
            {
                addIn = (OutlookAddInBase)Activator.CreateInstance(startupType, new Factory(), new HostServices(application));
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            addIn.RunStartup();

            var loader = new AddInLoader(addIn, application, addIn.RequestRibbonExtensibility());
            loader.CallOnLoad();
            return loader;
        }

        /// <summary>The ribbon XML for a ribbon id (Microsoft.Outlook.Explorer,
        /// Microsoft.Outlook.Appointment, Microsoft.Outlook.Mail.Read, ...), or null.</summary>
        public string GetCustomUI(string ribbonId)
        {
            return extensibility?.GetCustomUI(ribbonId);
        }

        /// <summary>Outlook quits: OnShutdown (raising Shutdown). Only the first call acts.</summary>
        public void Shutdown()
        {
            addIn.RunShutdown();
        }

        private void CallOnLoad()
        {
            if (Ribbon == null)
                return;
            try
            {
                string xml = GetCustomUI(ExplorerRibbonId);
                if (string.IsNullOrEmpty(xml))
                    return;
                var document = new XmlDocument();
                document.LoadXml(xml);
                XmlElement customUI = document.DocumentElement;
                string onLoad = customUI != null && customUI.LocalName == "customUI" ? customUI.GetAttribute("onLoad") : "";
                if (onLoad.Length > 0)
                    Ribbon.Load(onLoad);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Office stand-in: loading the add-in's ribbon failed: " + e);
            }
        }

        // What GetHostItem asks for: the application.
        private sealed class HostServices : IServiceProvider
        {
            private readonly OutlookApplication application;

            internal HostServices(OutlookApplication application)
            {
                this.application = application;
            }

            public object GetService(Type serviceType)
            {
                return serviceType != null && serviceType.IsInstanceOfType(application) ? application : null;
            }
        }
    }
}
