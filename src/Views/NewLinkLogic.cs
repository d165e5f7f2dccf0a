using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Meta;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// Shows the NewLink control in a modal DialogWindow and creates the link when OK is pressed.
    /// It owns the dialog it creates, and Dispose releases it.
    /// </summary>
    internal class NewLinkLogic: IDisposable
    {
        /// <summary>
        /// Working Context
        /// </summary>
        private IWorkingContext m_WorkingContext;

        /// <summary>
        /// Dialog window
        /// </summary>
        private DialogWindow m_NewLinkDialog;

        /// <summary>
        /// Control for new link
        /// </summary>
        private NewLink m_NewLinkControl;

        /// <summary>
        /// Number of needed provider object in the ProviderList
        /// </summary>
        private const int m_ProviderObjectCount = 3;

        /// <summary>
        /// Number of needed provider object in the ConsumerList
        /// </summary>
        private const int m_ConsumerObjectCount = 2;

        /// <summary>
        /// Where can we get the ProviderConsumerConfig out of the provider list
        /// </summary>
        private const int m_ProviderConsumerConfigObjectPosition = 0;

        /// <summary>
        /// Where can we get the ProviderConsumerConnection out of the provider list
        /// </summary>
        private const int m_ProviderConsumerConnectionObjectPosition = 1;

        /// <summary>
        /// Where can we get the link settings out off the provider or consumer list
        /// </summary>
        private const int m_SettingsObjectPosition = 2;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="workingContext"></param>
        public NewLinkLogic(IWorkingContext workingContext)
        {
            m_WorkingContext = workingContext;
        }

        /// <summary>
        /// Cancel button click
        /// </summary>
        /// <param name="sender">control</param>
        /// <param name="e">event args</param>
        private void RejectButton_Click(object sender, EventArgs e)
        {
            // Close dialog and set cancel result
            m_NewLinkDialog.DialogResult = DialogResult.Cancel;
            m_NewLinkDialog.Close();
        }

        /// <summary>
        /// Ok button clean
        /// </summary>
        /// <param name="sender">control</param>
        /// <param name="e">event args</param>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // Incomplete input leaves the dialog open. The provider list must have exactly 3
            // entries, the consumer list 2, and the name must not be empty.
            if(m_NewLinkControl.Provider.Count != m_ProviderObjectCount || m_NewLinkControl.Consumer.Count != m_ConsumerObjectCount || string.IsNullOrEmpty(m_NewLinkControl.Link))
            {
                // User input is bad, do nothing
                return;
            }

            // A failed creation, such as a name already in use, still closes the dialog, with
            // Cancel as its result.
            if (CreateLink(m_NewLinkControl.Link, m_WorkingContext, m_NewLinkControl.Provider, m_NewLinkControl.Consumer))
            {
                // Close the dialog
                m_NewLinkDialog.DialogResult = DialogResult.OK;
            }
            else
            {
                // Close the dialog
                m_NewLinkDialog.DialogResult = DialogResult.Cancel;
            }

            m_NewLinkDialog.Close();
        }

        /// <summary>
        /// Set the state of ok button depending on the parameter
        /// </summary>
        /// <param name="enable">true = buttone enabled; false = button disabled</param>
        private void OkButtonState(bool enable)
        {
            // No dialog exists before CreateNewLink or after Dispose, and calls then do nothing.
            if (m_NewLinkDialog != null)
            {
                if (enable)
                {
                    m_NewLinkDialog.OkButton.Enabled = true;
                    // Enter triggers OK only while it is enabled.
                    m_NewLinkDialog.AcceptButton = m_NewLinkDialog.OkButton;
                }
                else
                {
                    // Enter is moved to Reject before OK is disabled, so it never points at a
                    // disabled button.
                    m_NewLinkDialog.AcceptButton = m_NewLinkDialog.RejectButton;
                    m_NewLinkDialog.OkButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Creates the dialog
        /// </summary>
        public void CreateNewLink()
        {
            m_NewLinkDialog = new DialogWindow();
            m_NewLinkControl = new NewLink(m_WorkingContext);

            m_NewLinkDialog.Controls.Add(m_NewLinkControl);
            // The control reports whether its input is valid through this callback (see
            // OkButtonState).
            m_NewLinkControl.OkButtonStateChangeInvoke = new NewLink.OkButtonStateChangeCallBack(OkButtonState);

            m_NewLinkDialog.ShowAcknowledgeArea = true;

            // Together with the AcceptButton set below, this starts in the state
            // OkButtonState(false) produces: OK disabled and Enter on Reject.
            m_NewLinkDialog.OkButton.Enabled = false;

            m_NewLinkDialog.StartPosition = FormStartPosition.CenterParent;

            // Size, maximum and minimum are equal, which fixes the dialog at the control's width
            // and the control's height plus 100 pixels.
            m_NewLinkDialog.Size = new Size(m_NewLinkControl.Size.Width, m_NewLinkControl.Size.Height + 100);
            m_NewLinkDialog.MaximumSize = new Size(m_NewLinkControl.Size.Width, m_NewLinkControl.Size.Height + 100);
            m_NewLinkDialog.MinimumSize = new Size(m_NewLinkControl.Size.Width, m_NewLinkControl.Size.Height + 100);

            //Event registration ok, cancel
            m_NewLinkDialog.OkButton.Click += new EventHandler(OkButton_Click);
            m_NewLinkDialog.RejectButton.Click += new EventHandler(RejectButton_Click);

            m_NewLinkDialog.AcceptButton = m_NewLinkDialog.RejectButton;

            //Set size grip for keyboard navigation
            m_NewLinkDialog.SizeGripStyle = SizeGripStyle.Hide;

            //Add multilanguage resource file 
            m_NewLinkDialog.MultiLanguageText = new MultiLanguageString(@"NewLinkResX", @"Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");

            // Modal dialog
            m_NewLinkDialog.ShowDialog();
        }

        /// <summary>
        /// Create a ConnectionsCoreObject
        /// </summary>
        /// <param name="projectCoreObject">projekt core object</param>
        /// <param name="linkCoreObject">Link core object</param>
        /// <returns>ConnectionsCoreObject</returns>
        private static ICoreObject CreateConnectionsCoreObject(ICoreObject projectCoreObject, ICoreObject linkCoreObject)
        {
            // The type is looked up in the project context's meta data, and the instance is
            // created as a child of the link.
            IObjectTypeInfo connectionsObjectTypeInfo = projectCoreObject.Context.Meta.GetObjectType(ConnectionListData.TypeId);
            ICoreObject connectionsCoreObject = linkCoreObject.Context.CreateInstance(connectionsObjectTypeInfo, linkCoreObject);
            return connectionsCoreObject;
        }

        /// <summary>
        /// Create a SettingsCoreObject
        /// </summary>
        /// <param name="projectCoreObject">project core object</param>
        /// <param name="linkCoreObject">Link core object</param>
        /// <param name="selectedProvider">Provider string list</param>
        /// <param name="selectedConsumer">Consumer string list</param>
        /// <returns>ConnectionsCoreObject</returns>
        private static ICoreObject CreateSettingsCoreObject(ICoreObject projectCoreObject, ICoreObject linkCoreObject, List<string> selectedProvider, List<string> selectedConsumer)
        {
            // Both lists must be complete. Provider list: [0] provider type, [1] type created
            // under the settings as ProviderConnectionType, [2] settings type. Consumer list: [0]
            // consumer type, [1] type created under the settings as ConsumerConnectionType.
            if (selectedProvider.Count == m_ProviderObjectCount && selectedConsumer.Count == m_ConsumerObjectCount)
            {
                IObjectTypeInfo providerConsumerConfigObjectTypeInfo = projectCoreObject.Context.Meta.GetObjectType(selectedProvider[m_ProviderConsumerConnectionObjectPosition]);
                IObjectTypeInfo settingsObjectTypeInfo = projectCoreObject.Context.Meta.GetObjectType(selectedProvider[m_SettingsObjectPosition]);
                IObjectTypeInfo providerConsumerConnectionObjectTypeInfo = projectCoreObject.Context.Meta.GetObjectType(selectedConsumer[m_ProviderConsumerConnectionObjectPosition]);

                ICoreObject settingsCoreObject = linkCoreObject.Context.CreateInstance(settingsObjectTypeInfo, linkCoreObject);

                if (settingsCoreObject != null)
                {
                    ICoreObject providerConfigCoreObject = settingsCoreObject.Context.CreateInstance(providerConsumerConfigObjectTypeInfo, settingsCoreObject);
                    ICoreObject consumerConnectionCoreObject = settingsCoreObject.Context.CreateInstance(providerConsumerConnectionObjectTypeInfo, settingsCoreObject);

                    // The two connection types are assigned only when both types resolved and the
                    // settings object exposes ISettingsData.
                    if (providerConsumerConfigObjectTypeInfo != null && providerConsumerConnectionObjectTypeInfo != null && settingsCoreObject.GetAttributeSet(typeof(ISettingsData)) is ISettingsData)
                    {
                        (settingsCoreObject.GetAttributeSet(typeof(ISettingsData)) as ISettingsData).ProviderConnectionType = providerConfigCoreObject;
                        (settingsCoreObject.GetAttributeSet(typeof(ISettingsData)) as ISettingsData).ConsumerConnectionType = consumerConnectionCoreObject;
                    }
                }

                return settingsCoreObject;
            }

            return null;
        }

        /// <summary>
        /// Creates a consumer core object
        /// </summary>
        /// <param name="projectCoreObject"></param>
        /// <param name="linkCoreObject"></param>
        /// <param name="selectedConsumer"></param>
        /// <returns></returns>
        private static ICoreObject CreateConsumerCoreObject(ICoreObject projectCoreObject, ICoreObject linkCoreObject, List<string> selectedConsumer)
        {
            // A consumer list without exactly 2 entries gives null, and CreateLink then adds no
            // consumer link.
            if (selectedConsumer.Count == m_ConsumerObjectCount)
            {
                IObjectTypeInfo consumerObjectTypeInfo = projectCoreObject.Context.Meta.GetObjectType(selectedConsumer[m_ProviderConsumerConfigObjectPosition]);
                ICoreObject consumerCoreObject = linkCoreObject.Context.CreateInstance(consumerObjectTypeInfo, linkCoreObject);
                return consumerCoreObject;
            }

            return null;
        }

        /// <summary>
        /// Create a provider core object
        /// </summary>
        /// <param name="projectCoreObject">project core object</param>
        /// <param name="linkCoreObject">Link core object</param>
        /// <param name="selectedProvider">Provider string list</param>
        /// <returns></returns>
        private static ICoreObject CreateProviderCoreObject(ICoreObject projectCoreObject, ICoreObject linkCoreObject, List<string> selectedProvider)
        {
            // A provider list without exactly 3 entries gives null, and CreateLink then adds no
            // provider link.
            if (selectedProvider.Count == m_ProviderObjectCount)
            {
                IObjectTypeInfo providerObjectTypeInfo = projectCoreObject.Context.Meta.GetObjectType(selectedProvider[m_ProviderConsumerConfigObjectPosition]);
                ICoreObject providerCoreObject = linkCoreObject.Context.CreateInstance(providerObjectTypeInfo, linkCoreObject);
                return providerCoreObject;
            }

            return null;
        }

        /// <summary>
        /// Creates a new Link object an add it to the IDB tree
        /// </summary>
        /// <param name="linkName">name of the new link</param>
        /// <param name="workingContext">Working Context</param>
        /// <param name="selectedProvider">Provider string list</param>
        /// <param name="selectedConsumer">Consumer string list</param>
        internal static bool CreateLink(string linkName, IWorkingContext workingContext, List<string> selectedProvider, List<string> selectedConsumer)
        {
            // Missing input returns false before the project is touched.
            if (workingContext == null || String.IsNullOrEmpty(linkName) || selectedProvider == null || selectedConsumer == null)
            {
                return false;
            }

            IProjectManager projectManager = workingContext.DlcManager.Load(@"Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;
            // Without an open project there is nowhere to add the link, so false is returned.
            if (projectManager != null && projectManager.CurrentProject != null && projectManager.CurrentProject.ProjectContext != null)
            {
                ICoreObject rootObject = projectManager.CurrentProject.ProjectContext.EnvironmentRootObject;

                //Try to find the graphical grid
                if (rootObject != null && !ApplicationHelper.DuplicateLinkCheck(workingContext, linkName))
                {
                    // This is reached only when no link uses the name yet. A duplicate returns
                    // false before any transaction begins.
                    ICorePersistence persistence = rootObject.Persistence;
                    Transaction transaction = persistence.BeginTransaction();
                    IObjectTypeInfo linkObjectTypeInfo = rootObject.Context.Meta.GetObjectType(LinkData.TypeId);
                    ICoreObject linkCoreObject = rootObject.Context.CreateInstance(linkObjectTypeInfo, rootObject);
                    if (linkCoreObject != null)
                    {
                        // The name is set only if the new object has core attributes.
                        ICoreAttributes coreAttributes = (linkCoreObject.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes);
                        if (coreAttributes != null)
                        {
                            coreAttributes.Name = linkName;
                        }

                        // All child objects are created before any link is added. Everything runs
                        // inside the transaction begun above, which is committed once at the end.
                        ICoreObject providerCoreObject = CreateProviderCoreObject(rootObject, linkCoreObject, selectedProvider);
                        ICoreObject consumerCoreObject = CreateConsumerCoreObject(rootObject, linkCoreObject, selectedConsumer);
                        
                        ICoreObject settingsCoreObject = CreateSettingsCoreObject(rootObject, linkCoreObject, selectedProvider, selectedConsumer);
                        ICoreObject connectionsCoreObject = CreateConnectionsCoreObject(rootObject, linkCoreObject);

                        // add Link to project
                        rootObject.AddLink(@"Siemens.Automation.ObjectFrame.CoreDataContainer.LinkToProject", linkCoreObject);

                        // Provider, consumer and settings links are added only for objects that
                        // were created. The connection list link is always added.
                        if (providerCoreObject != null)
                        {
                            linkCoreObject.AddLink(@"Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Provider", providerCoreObject);
                        }

                        if (consumerCoreObject != null)
                        {
                            linkCoreObject.AddLink(@"Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer", consumerCoreObject);
                        }

                        if (settingsCoreObject != null)
                        {
                            linkCoreObject.AddLink(@"Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings", settingsCoreObject);
                        }

                        linkCoreObject.AddLink(@"Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", connectionsCoreObject);

                        // persist changes
                        transaction.Commit();

                        // The grid is refreshed after the commit so that it shows the new link.
                        ApplicationHelper.SingletonInstance.RefreshGraphicalGrid(workingContext);

                        return true;
                    }
                }
            }

            return false;
        }

        #region

        /// <summary>
        /// Releases all used ressources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Unterdrückt die Aktion Finalize entfernen für dieses Objekt.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release all resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the field makes a second Dispose, and any later OkButtonState call, do
                // nothing.
                if (m_NewLinkDialog != null)
                {
                    m_NewLinkDialog.Dispose();
                    m_NewLinkDialog = null;
                }
            }
        }
        #endregion
    }
}
