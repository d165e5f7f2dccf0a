/*
 * Creates the mapping-options view lazily and keeps the host toolbar in sync with two model
 * properties. On the first read of Control, it looks up the ConnectionName and ConnectionInEdit
 * adapters of the core object, subscribes one shared handler to both, and then builds the
 * ToolWindowMappingOptions. Any change to either property rebuilds the ViewBlock and refreshes its
 * toolbar. Close removes both subscriptions before the base close, and GetService answers
 * ICoreObject requests with the core object.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.UI.Controls;
using Siemens.Automation.ObjectFrame;

using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;



using Siemens.Automation.FrameApplication;
using Siemens.Automation.FrameApplication.ViewManager;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// The starter for ToolWindows mapping options.
    /// </summary>
    public class ToolWindowMappingOptionsStarter : ViewStarterBase
    {
        /// <summary>
        /// Property interface for ConnectionEdit flag.
        /// </summary>
        private IPropertyAdapter m_ConnectionInEditAdap = null;

        /// <summary>
        /// Property interface for ConnectionName.
        /// </summary>
        private IPropertyAdapter m_ConnectionNameAdap = null;


        /// <summary>
        /// Close this view.
        /// </summary>
        public override void Close()
        {
            // A freshly created delegate removes the earlier subscription because delegates
            // compare equal by target and method. The null checks cover the case where the
            // adapters were never resolved.
            if (m_ConnectionInEditAdap != null)
            {
                m_ConnectionInEditAdap.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(Connection_PropertyChanged);
            }

            if (m_ConnectionNameAdap != null)
            {
                m_ConnectionNameAdap.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(Connection_PropertyChanged);
            }

            base.Close();
        }

        /// <summary>
        /// UI for this starter.
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            // The control is built once, and later reads return the cached ViewUserControl.
            get
            {
                if (ViewUserControl == null)
                {
                    // This guard prevents subscribing twice. If the lookup failed earlier, it is
                    // tried again whenever a new control has to be built.
                    if (m_ConnectionInEditAdap == null)
                    {
                        // Retrieve PropertyContainer from the BasicNode of the mapping object.
                        IPropertyContainer pContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                        // Both properties must exist before either one is subscribed. If one is
                        // missing, the view is still created, but there are no toolbar updates
                        // from model changes.
                        if ((pContainer != null) && (pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName"] != null)
                            && pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit"] != null)
                        {
                            m_ConnectionInEditAdap = pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit"];
                            m_ConnectionNameAdap = pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName"];

                            // Both adapters use the same handler, so a change to the name or to
                            // the edit flag has the same effect.
                            m_ConnectionNameAdap.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(Connection_PropertyChanged);
                            m_ConnectionInEditAdap.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(Connection_PropertyChanged);
                        }
                    }

                    // Create ToolWindowMappingOptions
                    this.ViewUserControl = new ToolWindowMappingOptions(BaseCoreObject, WorkingContext, ViewFrame);
                }
                return this.ViewUserControl;
            }
        }

        /// <summary>
        /// Gets the mapping ICoreObject service.
        /// </summary>
        /// <param name="serviceType">The type of service to get.</param>
        /// <returns>The relative service.</returns>
        public override object GetService(Type serviceType)
        {
            // ICoreObject requests are answered with the starter's own core object, and every
            // other type is passed to the base implementation.
            if (serviceType == typeof(ICoreObject))
            {
                return BaseCoreObject;
            }
            return base.GetService(serviceType);
        }

        /// <summary>
        /// The sender and event data are ignored, and every property change simply refreshes the
        /// toolbar of the starter's view frame.
        /// </summary>
        private void Connection_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // Update the toolbar
            ViewBlock vBlock = new ViewBlock(ViewFrame);
            vBlock.UpdateToolbar();           
        }
    }
}
