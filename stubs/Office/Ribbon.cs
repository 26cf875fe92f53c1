// Stand-in for the part of Office that shows an add-in's ribbon (Office cannot be had here):
// the IRibbonControl and IRibbonUI objects Office hands to the callbacks, and the late-bound call
// of a callback named in the ribbon XML (getLabel, getVisible, getImage, onAction, onLoad).
namespace Microsoft.Office.Core
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;

    /// <summary>The control passed to a callback: its id from the ribbon XML, and the window
    /// (explorer or inspector) it sits in, when the host says so.</summary>
    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, object context = null)
        {
            Id = id;
            Context = context;
        }

        public string Id { get; }
        public object Context { get; set; }
    }

    /// <summary>The ribbon of one add-in: Office's IRibbonUI, and the dispatch of callbacks to the
    /// add-in's ribbon extensibility object.</summary>
    public class RibbonUI : IRibbonUI
    {
        private readonly object extensibility;

        /// <param name="ribbonExtensibility">The add-in's IRibbonExtensibility object.</param>
        public RibbonUI(object ribbonExtensibility)
        {
            if (ribbonExtensibility == null)
                throw new ArgumentNullException(nameof(ribbonExtensibility));
            extensibility = ribbonExtensibility;
        }

        /// <summary>Raised by Invalidate(), on the thread that called it (the add-in may call it
        /// from a timer thread). The host then asks getLabel and getVisible again.</summary>
        public event EventHandler Invalidated;

        public void Invalidate()
        {
            Invalidated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Calls the callback named in the ribbon XML (a public method of the extensibility
        /// object, name matched case-insensitively as IDispatch does) with a RibbonControl of this
        /// id, and returns what it returns: a string for getLabel, a bool for getVisible, an image
        /// for getImage, null for onAction. The callback's own exception is rethrown as it is;
        /// MissingMethodException when there is no such callback.</summary>
        public object Invoke(string callbackName, string controlId, object context = null)
        {
            return Call(callbackName, new RibbonControl(controlId, context));
        }

        // onLoad: the callback receives this IRibbonUI.
        internal void Load(string onLoadCallbackName)
        {
            Call(onLoadCallbackName, this);
        }

        private object Call(string callbackName, object argument)
        {
            if (string.IsNullOrEmpty(callbackName))
                throw new ArgumentException("No callback name.", nameof(callbackName));
            Type type = extensibility.GetType();
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => string.Equals(m.Name, callbackName, StringComparison.OrdinalIgnoreCase))
                .Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(argument))
                .OrderBy(m => m.Name == callbackName ? 0 : 1)
                .FirstOrDefault();
            if (method == null)
                throw new MissingMethodException(type.FullName, callbackName);
            try
            {
                return method.Invoke(extensibility, new[] { argument });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
