using System;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// Base of the view starters: the host starts a view for a core object in a view frame and shows its Control.
    /// </summary>
    public class ViewStarterBase : IServiceProvider
    {
        /// <summary>
        /// Called by the host before it asks for the Control
        /// </summary>
        public void Initialize(IWorkingContext workingContext, ICoreObject baseCoreObject, IViewFrame viewFrame)
        {
            // Called again, it replaces all three values.
            WorkingContext = workingContext;
            BaseCoreObject = baseCoreObject;
            ViewFrame = viewFrame;
        }

        public ICoreObject BaseCoreObject { get; private set; }

        public IWorkingContext WorkingContext { get; private set; }

        public Control ViewUserControl { get; set; }

        public virtual IViewFrame ViewFrame { get; set; }

        /// <summary>
        /// Control is ViewUserControl unless a derived starter overrides it; it is null after
        /// Close.
        /// </summary>
        public virtual Control Control
        {
            get { return ViewUserControl; }
        }

        /// <summary>
        /// Closes the view
        /// </summary>
        public virtual void Close()
        {
            // The control is disposed and cleared, so a second Close does nothing.
            if (ViewUserControl != null)
            {
                ViewUserControl.Dispose();
                ViewUserControl = null;
            }
        }

        public virtual object GetService(Type serviceType)
        {
            // The ICoreObject service is the base object, which is null until Initialize has run.
            if (serviceType == typeof(ICoreObject))
            {
                return BaseCoreObject;
            }

            // Any type this object is or implements, e.g. IServiceProvider, returns the object
            // itself; other types give null.
            return serviceType.IsInstanceOfType(this) ? this : null;
        }
    }
}
