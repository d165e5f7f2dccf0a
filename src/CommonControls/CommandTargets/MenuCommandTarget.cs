namespace Siemens.Welrator.Hmi.WinCCIDB.CommandTargets
{
    using Siemens.Automation.CommonServices;
    using Siemens.Automation.ObjectFrame;
    using Siemens.Automation.Service;
    using Siemens.Automation.UI.CommandForwarding;
    using Siemens.Welrator.Hmi.WinCCIDB.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
    using Siemens.Welrator.Hmi.WinCCIDB.IDBConnectService;
    using Siemens.Welrator.Hmi.WinCCIDB.IDBService;
    using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
    using System;

    /// <summary>
    /// This command target class enables application level commands respecting their availablity state, 
    /// when they are executed as result of a selection of a menu item. Project, runtime, configuration, 
    /// tree node context and help menu commands are supported.
    /// </summary>
    public class MenuCommandTarget : CommandTargetBase
    {

        #region Public methods

        /// <summary>
        ///  Determines if a certain command is handled by the target. 
        /// </summary>
        /// <param name="command">The copmmand to be executed</param>
        /// <returns>True if the command is handled by this target</returns>
        public override bool IsResponsible(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            bool ISresponsible = false;


            switch (command.CommandID)
            {
                #region Supported commands
                // project menu command id
                case Commands.CommandID.ProjectMenu_New:

                case Commands.CommandID.ProjectMenu_SaveAs:

                case Commands.CommandID.ProjectMenu_Close:

                case Commands.CommandID.ProjectMenu_Open:

                case Commands.CommandID.ProjectMenu_Delete:

                case Commands.CommandID.ProjectMenu_ImportXml:

                case Commands.CommandID.ProjectMenu_ExportXml:

                case Commands.CommandID.RuntimeMenu_RuntimeConfiguration:

                case Commands.CommandID.Application_SaveProject:

                // configuration menu command id
                case Commands.CommandID.ConfigurationMenu_AddNewLink:

                case Commands.CommandID.ConfigurationMenu_DeleteAllLinks:

                case Commands.CommandID.ConfigurationMenu_Connect:

                case Commands.CommandID.ConfigurationMenu_DeleteConnection:

                case Commands.CommandID.ConfigurationMenu_ModifyConnection:

                case Commands.CommandID.ConfigurationMenu_DeleteAllConnections:

                case Commands.CommandID.ConfigurationMenu_AddLinkGraphic:

                // context menu for the tree Nodes

                case Commands.CommandID.FolderService_CreateFolder:

                case Commands.CommandID.PNV_LinkNode_Delete:

                case Commands.CommandID.PNV_LinkNode_AddLinksXml:

                case Commands.CommandID.PNV_LinkNode_ExportLinks:

                case Commands.CommandID.PNV_ConnectionNode_Delete:

                case Commands.CommandID.PNV_ConnectionList_DeleteAllConnections:

                // help menu command id
                case Commands.CommandID.HelpMenu_ShowHelp:

                case Commands.CommandID.HelpMenu_About:

                case Commands.CommandID.Application_EditObject:

                    ISresponsible = true;
                break;
                #endregion
            }
            return ISresponsible;
        }


        /// <summary>
        ///  Update the availablity state for the supported menu commands.
        /// </summary>
        /// <param name="command">The copmmand to be executed</param>
        /// <param name="updateUI">The ICommandUiUpdate intf</param>
        /// <returns>Always true</returns>
        public override bool UpdateCommandUI(ICommand command, ICommandUIUpdate updateUI)
        {

            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            if (updateUI == null)
            {
                throw new ArgumentNullException("updateUI");
            }
            updateUI.Enabled = false;

            switch (command.CommandID)
            {
                #region Update availablity for the supported menu commands

                case Commands.CommandID.ProjectMenu_New:

                case Commands.CommandID.ProjectMenu_Open:

                case Commands.CommandID.ProjectMenu_Delete:

                case Commands.CommandID.ProjectMenu_ImportXml:

                case Commands.CommandID.HelpMenu_ShowHelp:

                case Commands.CommandID.HelpMenu_About:

                case Commands.CommandID.PNV_LinkNode_Delete:

                case Commands.CommandID.PNV_ConnectionNode_Delete:

                case Commands.CommandID.RuntimeMenu_RuntimeConfiguration:

                case Commands.CommandID.Application_EditObject:

                    updateUI.Enabled = true;
                    break;

                case Commands.CommandID.ProjectMenu_Save:
                    IProjectManager projManager = WorkingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;
                    if (projManager != null && projManager.CurrentProject != null)
                    {
                        updateUI.Enabled = projManager.CurrentProject.IsModified;
                    }
                    break;

                // enable the command if the project exists
                case Commands.CommandID.ProjectMenu_SaveAs:

                case Commands.CommandID.ProjectMenu_Close:

                case Commands.CommandID.ConfigurationMenu_AddNewLink:

                case Commands.CommandID.PNV_LinkNode_AddLinksXml:

                case Commands.CommandID.ConfigurationMenu_AddLinkGraphic:
                    updateUI.Enabled = ApplicationHelper.SingletonInstance.ProjectExists(WorkingContext);
                    break;

                // enable the command if the link access configuration in the project is not empty
                case Commands.CommandID.ProjectMenu_ExportXml:

                case Commands.CommandID.ConfigurationMenu_DeleteAllLinks:

                case Commands.CommandID.ProjectMenu_StartRT:

                case Commands.CommandID.ProjectMenu_StopRT:

                case Commands.CommandID.PNV_LinkNode_ExportLinks:
                    updateUI.Enabled = ApplicationHelper.SingletonInstance.IsLinksExist(WorkingContext);
                    break;

                // enable the DeleteAllConnections menu command if the connection configuration in the project is not empty.
                case Commands.CommandID.ConfigurationMenu_DeleteAllConnections:
                    updateUI.Enabled = ApplicationHelper.SingletonInstance.IsConnectionExists(ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command));
                    break;
                // enable the DeleteAllConnections context menu command if the connection configuration in the project is not empty.
                case Commands.CommandID.PNV_ConnectionList_DeleteAllConnections:
                    updateUI.Enabled = ApplicationHelper.SingletonInstance.IsConnectionExists(ApplicationLogic.SingletonInstance.GetSelectedCoreObject(command));
                    break;

                case Commands.CommandID.ConfigurationMenu_DeleteConnection:
                    try
                    {
                        ICoreObject settingsCoreObj = null;

                        settingsCoreObj = ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command);

                        if (settingsCoreObj != null && settingsCoreObj.GetAttributeSet(typeof(ISettingsData), false) != null)
                        {
                            updateUI.Enabled = !string.IsNullOrEmpty((settingsCoreObj.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData).ConnectionInEdit);
                        }
                    }

                    catch (IdbcsException)
                    {
                        updateUI.Enabled = false;
                    }

                    catch (Exception)
                    {
                        throw;

                    }
                break;
                    
                case Commands.CommandID.ConfigurationMenu_ModifyConnection:
                    try
                    {

                        ICoreObject settingsCoreObj = ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command);
                        if (settingsCoreObj != null)
                        {
                            ISettingsData SettingsObj = settingsCoreObj.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;
                            if ((SettingsObj != null) && (SettingsObj.SelectedConnections != null
                                    && !string.IsNullOrEmpty(SettingsObj.ConnectionInEdit) && SettingsObj.SelectedConnections.Count == 0))
                            {
                                updateUI.Enabled = true;
                            }
                        }
                    }

                    catch (IdbcsException)
                    {
                        updateUI.Enabled = false;
                    }

                    catch (Exception)
                    {
                        throw;

                    }
                break;

                case Commands.CommandID.ConfigurationMenu_Connect:
                    try
                    {
                        // check whether a settings editor core object is active
                        if (ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command) != null)
                        {
                            updateUI.Enabled = true;
                        }
                    }
                    catch (IdbcsException)
                    {
                        updateUI.Enabled = false;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                break;
                #endregion

                default:
                    updateUI.Enabled = false;
                    break;

            }//switch
            return true;
        }
        #endregion
    }
}
