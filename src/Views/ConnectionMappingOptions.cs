/*
 * Builds the panel where the custom-name option for connection mapping is chosen, and binds its
 * three radio buttons to the model's property container. The constructor tags each button with a
 * settings property name and an enum value, then hands the control and the container to a
 * ViewAdapter. It also listens to the CustomName property adapter, so that every change is copied
 * into TempCustomNameOptions and switches EnableDefault on. UpdateUI then replaces the designer's
 * placeholder texts with localized ones.
 */
using System;
using System.Windows.Forms;

using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// UserControl for ConnectionMappingOptions.
    /// </summary>
    public partial class ConnectionMappingOptions : Siemens.Automation.UI.Controls.UserControl
    {
        /// <summary>
        /// Kept so the change handler can fetch the property container again each time it runs.
        /// </summary>
        private ICoreObject m_CoreObject;
        /// <summary>
        /// Created only when a property container exists; Dispose releases it.
        /// </summary>
        private ViewAdapter m_ViewAdapter;
        /// <summary>
        /// Stays null when the container has no CustomName property; Dispose unsubscribes the
        /// handler only when it is set.
        /// </summary>
        private IPropertyAdapter m_CustomNamesAdap;

        /// <summary>
        /// Initializes a new ConnectionMappingOptions instance.
        /// </summary>
        /// <param name="m_CoreObject">The model</param>
        public ConnectionMappingOptions(ICoreObject m_CoreObject)
        {
            this.m_CoreObject = m_CoreObject;
            // The radio buttons exist only after InitializeComponent, so it must run before their
            // tags are set below.
            InitializeComponent();

            // When no container is found, no binding or subscription happens, but the texts are
            // still localized.
            IPropertyContainer PropertyCon = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);
            if (PropertyCon != null)
            {
                // Each tag is the settings property name, "##", then the enum member name, for
                // example "...CustomNameOptions##NameEqualToSource".
                NameEqualToSourceRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.CustomNameOptions" + "##" + CustomNameTypes.NameEqualToSource.ToString();
                NameEqualToTargetRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.CustomNameOptions" + "##" + CustomNameTypes.NameEqualToTarget.ToString();
                NameEqualToTargetSourceRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.CustomNameOptions" + "##" + CustomNameTypes.NameEqualToTargetSource.ToString();

                m_ViewAdapter = new ViewAdapter();
                // The tags are set first, so the buttons already carry them when the adapter gets
                // this control.
                m_ViewAdapter.CreateFacades(this, PropertyCon);

                // The handler is attached only if the container has a CustomName property.
                if (PropertyCon["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.CustomName"] != null)
                {
                    m_CustomNamesAdap = PropertyCon["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.CustomName"];
                    m_CustomNamesAdap.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(CustomNamesAdap_PropertyChanged);
                }
            }
            // Runs whether or not binding happened.
            UpdateUI();
        }

        /// <summary>
        /// Each resource key matches the placeholder Text the designer gives that control.
        /// </summary>
        private void UpdateUI()
        {
            ConnectionMappingSettingsGroupBox.MultiLanguageText =
                new MultiLanguageString("ConnectionMappingSettingsGroupBoxResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            NameEqualToSourceRadioButton.MultiLanguageText =
                new MultiLanguageString("NameEqualToSourceRadioButtonResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            NameEqualToTargetRadioButton.MultiLanguageText =
                new MultiLanguageString("NameEqualToTargetRadioButtonResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            NameEqualToTargetSourceRadioButton.MultiLanguageText =
                new MultiLanguageString("NameEqualToTargetSourceRadioButtonResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
        }

        /// <summary>
        /// This event hanlder maintains the tempcustomnameoptions property regarding the CustomName property inside the model.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void CustomNamesAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // The container is looked up again rather than kept from the constructor.
            IPropertyContainer PropertyCon = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);
            if (PropertyCon != null)
            {
                // Each target is written only if the container has it, so a missing property is
                // skipped.
                if (PropertyCon["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions"] != null)
                {
                    // The new CustomName value is copied unchanged into the temporary option.
                    PropertyCon["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions"].PropertyValue =
                        PropertyCon["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.CustomName"].PropertyValue;
                }

                if (PropertyCon["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.EnableDefault"] != null)
                {
                    // Any CustomName change sets EnableDefault to true, whatever value was chosen.
                    PropertyCon["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.EnableDefault"].PropertyValue = true;
                }
            }
        }
    }
}
