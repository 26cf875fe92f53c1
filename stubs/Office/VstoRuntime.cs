// Stand-in for the VSTO runtime (Visual Studio Tools for Office), which cannot be had here. It
// declares what the generated ThisAddIn.Designer.cs and Globals.g.cs use: the add-in's base class,
// the factories, the task pane, ribbon and form region collections, and the attribute that marks
// the start-up class. AddInLoader.cs drives the base class the way the runtime does.
namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    /// <summary>The document data cache; add-ins have none, so OutlookAddInBase.DataHost is null.</summary>
    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }
}

namespace Microsoft.Office.Tools
{
    using System;

    public class Factory
    {
        internal Factory()
        {
        }

        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return new Microsoft.Office.Tools.Ribbon.RibbonFactory();
        }
    }

    /// <summary>The add-in's custom task panes; this add-in has none.</summary>
    public sealed class CustomTaskPaneCollection : IDisposable
    {
        internal CustomTaskPaneCollection()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    using System;
    using System.Reflection;

    public sealed class RibbonFactory
    {
        internal RibbonFactory()
        {
        }
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>The designer ribbons shown in one explorer or inspector; the add-in has none,
        /// so this is a new, empty collection.</summary>
        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase
        {
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { factory }, null);
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;

    public class Factory : Microsoft.Office.Tools.Factory
    {
        internal Factory()
        {
        }

        public Microsoft.Office.Tools.CustomTaskPaneCollection CreateCustomTaskPaneCollection(object serviceProvider,
            object hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return new Microsoft.Office.Tools.CustomTaskPaneCollection();
        }
    }

    public interface IFormRegion
    {
    }

    public class FormRegionCollectionBase
    {
        private readonly IList<IFormRegion> list;

        protected FormRegionCollectionBase(IList<IFormRegion> list)
        {
            this.list = list ?? new List<IFormRegion>();
        }

        public int Count => list.Count;
    }

    public class OutlookAddInBase
    {
        private readonly IServiceProvider serviceProvider;
        private bool started;
        private bool shutDown;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>Always null: an Outlook add-in has no cached data.</summary>
        protected ICachedDataProvider DataHost => null;

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
            OnStartup();
        }

        protected void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        protected virtual Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        /// <summary>Asks the host (the loader's service provider) for the object of this type.</summary>
        protected T GetHostItem<T>(Type primaryType, string primaryCookie)
        {
            object hostItem = serviceProvider?.GetService(primaryType);
            if (hostItem == null)
                throw new InvalidOperationException("The host has no " + primaryType + " (" + primaryCookie + ").");
            return (T)hostItem;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal IList<IFormRegion> GetFormRegions()
        {
            return new List<IFormRegion>();
        }

        /// <summary>The form regions shown in one explorer or inspector (none), as an instance of
        /// the collection type asked for.</summary>
        internal object GetFormRegions(object windowContext, Type collectionType)
        {
            return Activator.CreateInstance(collectionType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { new List<IFormRegion>() }, null);
        }

        // The runtime's side: AddInLoader calls these (the members above are protected).
        internal void RunStartup()
        {
            if (started)
                throw new InvalidOperationException("The add-in has already been started.");
            started = true;
            Initialize();
            InitializeDataBindings();
            FinishInitialization();
        }

        internal Microsoft.Office.Core.IRibbonExtensibility RequestRibbonExtensibility()
        {
            return CreateRibbonExtensibilityObject();
        }

        internal void RunShutdown()
        {
            if (shutDown)
                return;
            shutDown = true;
            OnShutdown();
        }
    }
}
