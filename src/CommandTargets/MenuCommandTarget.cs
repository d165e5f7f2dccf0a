/*
 * MenuCommandTarget handles application menu and tree context-menu commands in three steps that
 * the host calls separately: IsResponsible claims a fixed set of command IDs, UpdateCommandUI sets
 * each one's enabled state, and Execute carries it out. The class keeps no fields of its own. Each
 * call reads the current state again through WorkingContext and the ApplicationHelper and
 * ApplicationLogic singletons, so availability is recomputed on every update. Execute hands most
 * work to ApplicationLogic, to LinksXml for XML import and export, to dialogs, or to the editor
 * frame group. The private ConnectionInEdit helper turns the connection name held in settings data
 * into a connection core object for the delete and modify commands.
 */
namespace Siemens.Welrator.Hmi.WinCCIDB.CommandTargets
{
    using Siemens.Automation.CommonServices;
    using Siemens.Automation.ObjectFrame;
    using Siemens.Welrator.Hmi.WinCCIDB.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
    using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
    using Siemens.Welrator.Hmi.WinCCIDB.Views;
    using Siemens.Automation.FrameApplication;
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
            // A null command raises an exception instead of returning false.
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            // Starts as false, so any command ID that is not listed below leaves the target not
            // responsible.
            bool isResponsible = false;


            // The case labels stack with no statements between them and all fall through to the
            // single assignment. A command added here also needs a case in UpdateCommandUI, or it
            // stays disabled, and a case in Execute, or Execute's default branch reports Fail.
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

                    isResponsible = true;
                break;
                #endregion
            }
            return isResponsible;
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
            // Disabling first is the fallback for every branch below that only enables under a
            // condition. For example, SaveProject with no open project, or DeleteConnection when
            // the settings object has no ISettingsData, leaves the item disabled.
            updateUI.Enabled = false;

            switch (command.CommandID)
            {
                #region Update availablity for the supported menu commands

                // These commands need no project or selection state, so they are always enabled.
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

                case Commands.CommandID.Application_SaveProject:
                    // Loads the project manager by name. Save is enabled only when a project is
                    // open and has unsaved changes. An open but unchanged project has IsModified
                    // false, so Save is disabled. With no project the earlier false stays.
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
                    // These commands only need a project to exist. They do not need any links or
                    // connections in it.
                    updateUI.Enabled = ApplicationHelper.SingletonInstance.ProjectExists(WorkingContext);
                    break;

                // enable the command if the link access configuration in the project is not empty
                case Commands.CommandID.ProjectMenu_ExportXml:

                case Commands.CommandID.ConfigurationMenu_DeleteAllLinks:

                case Commands.CommandID.ProjectMenu_StartRT:

                case Commands.CommandID.ProjectMenu_StopRT:

                case Commands.CommandID.PNV_LinkNode_ExportLinks:
                    // These commands act on existing links, so they are enabled only when the
                    // project holds at least one link.
                    updateUI.Enabled = ApplicationHelper.SingletonInstance.IsLinksExist(WorkingContext);
                    break;

                // enable the DeleteAllConnections menu command if the connection configuration in the project is not empty.
                case Commands.CommandID.ConfigurationMenu_DeleteAllConnections:
                    // The menu version checks the core object of the active settings editor.
                    updateUI.Enabled = ApplicationHelper.SingletonInstance.IsConnectionExists(ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command));
                    break;
                // enable the DeleteAllConnections context menu command if the connection configuration in the project is not empty.
                case Commands.CommandID.PNV_ConnectionList_DeleteAllConnections:
                    // The context-menu version checks the node selected in the tree instead.
                    updateUI.Enabled = ApplicationHelper.SingletonInstance.IsConnectionExists(ApplicationLogic.SingletonInstance.GetSelectedCoreObject(command));
                    break;

                case Commands.CommandID.ConfigurationMenu_DeleteConnection:
                    // An IdbcsException while reading the settings disables the command. Any other
                    // exception is rethrown with the bare throw, which keeps its original stack
                    // trace.
                    try
                    {
                        ICoreObject settingsCoreObj = ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command);

                        if (settingsCoreObj != null && settingsCoreObj.GetAttributeSet(typeof(ISettingsData), false) != null)
                        {
                            // Delete is enabled only while the settings data names a connection in
                            // edit. An empty or null ConnectionInEdit leaves it disabled.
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
                            // Modify needs three things: a connection in edit, a non-null
                            // selection list, and zero selected connections. So a ConnectionInEdit
                            // with one selected connection stays disabled, and so does a null
                            // SelectedConnections.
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
                    // Any command ID without a case is disabled explicitly, matching the fallback
                    // set before the switch.
                    updateUI.Enabled = false;
                    break;

            }//switch
            // Returns true whatever enabled state was set. The result carries no availability
            // information.
            return true;
        }

        /// <summary>
        /// Carries out the commands this target is responsible for
        /// </summary>
        /// <param name="command">the command</param>
        /// <returns>Success, or Fail when the command did not run</returns>
        public override CommandResult Execute(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            ApplicationLogic logic = ApplicationLogic.SingletonInstance;
            // The selected node is fetched once before the switch for every command. Only the
            // tree-node cases and Application_EditObject use it.
            ICoreObject node = logic.GetSelectedCoreObject(command);
            // Starts as true, so commands whose logic call returns nothing report Success unless
            // they throw. Examples are CreateNewProject, CreateNewLink, CreateConnection,
            // ModifyConnection, DeleteAllConnections, the runtime configuration and About.
            bool done = true;

            switch (command.CommandID)
            {
                case Commands.CommandID.ProjectMenu_New:
                    logic.CreateNewProject(WorkingContext);
                    break;
                case Commands.CommandID.ProjectMenu_Open:
                    done = logic.OpenProject(WorkingContext);
                    break;
                case Commands.CommandID.Application_SaveProject:
                    done = logic.SaveProject(WorkingContext);
                    break;
                case Commands.CommandID.ProjectMenu_SaveAs:
                    done = logic.SaveAsProject(WorkingContext);
                    break;
                case Commands.CommandID.ProjectMenu_Close:
                    done = logic.CloseProject(WorkingContext);
                    break;
                case Commands.CommandID.ProjectMenu_Delete:
                    done = logic.DeleteProject(WorkingContext);
                    break;
                case Commands.CommandID.ConfigurationMenu_AddNewLink:
                    logic.CreateNewLink(WorkingContext);
                    break;
                case Commands.CommandID.ConfigurationMenu_DeleteAllLinks:
                    done = logic.DeleteAllLinks(WorkingContext);
                    break;
                case Commands.CommandID.ConfigurationMenu_AddLinkGraphic:
                    IProjectManager projectManager = WorkingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;
                    IEditorFrameGroup editorFrameGroup = WorkingContext.DlcManager.Load("Siemens.Automation.FrameApplication.EditorFrameGroup", false) as IEditorFrameGroup;
                    // If the project manager, the current project or the editor frame group is
                    // missing, nothing is shown and the command reports Fail.
                    done = projectManager != null && projectManager.CurrentProject != null && editorFrameGroup != null;
                    if (done)
                    {
                        // The graphical links view counts as shown when Show returns a non-null
                        // result. EndInit is called after Show either way.
                        done = editorFrameGroup.Show(ConstantMembers.GraphicalLinksView, projectManager.CurrentProject.ProjectContext.EnvironmentRootObject) != null;
                        editorFrameGroup.EndInit();
                    }
                    break;
                case Commands.CommandID.ConfigurationMenu_Connect:
                    logic.CreateConnection(WorkingContext, ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command));
                    break;
                case Commands.CommandID.ConfigurationMenu_DeleteConnection:
                    // The name of the connection being edited is resolved to its core object
                    // first. If no connection matches, null is passed to DeleteConnection.
                    done = logic.DeleteConnection(WorkingContext, ConnectionInEdit(ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command)));
                    break;
                case Commands.CommandID.ConfigurationMenu_ModifyConnection:
                    ICoreObject settings = ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command);
                    logic.ModifyConnection(settings, ConnectionInEdit(settings));
                    break;
                case Commands.CommandID.ConfigurationMenu_DeleteAllConnections:
                    ICoreObject activeSettings = ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command);
                    // DeleteAllConnections receives the parent of the settings core object, or
                    // null when no settings editor is active.
                    logic.DeleteAllConnections(WorkingContext, activeSettings == null ? null : activeSettings.GetParent());
                    break;
                case Commands.CommandID.PNV_LinkNode_Delete:
                    done = logic.DeleteLink(WorkingContext, node);
                    break;
                case Commands.CommandID.PNV_ConnectionNode_Delete:
                    done = logic.DeleteConnection(WorkingContext, node);
                    break;
                case Commands.CommandID.PNV_ConnectionList_DeleteAllConnections:
                    // Same as the menu version, but the parent is taken from the node selected in
                    // the tree.
                    logic.DeleteAllConnections(WorkingContext, node == null ? null : node.GetParent());
                    break;
                // The menu entry and the link-node context entry share one export path.
                case Commands.CommandID.ProjectMenu_ExportXml:
                case Commands.CommandID.PNV_LinkNode_ExportLinks:
                    done = LinksXml.ExportLinks(WorkingContext);
                    break;
                // The menu entry and the link-node context entry share one import path.
                case Commands.CommandID.ProjectMenu_ImportXml:
                case Commands.CommandID.PNV_LinkNode_AddLinksXml:
                    done = LinksXml.ImportLinks(WorkingContext);
                    break;
                case Commands.CommandID.RuntimeMenu_RuntimeConfiguration:
                    // The using block disposes the runtime configuration logic once creation
                    // returns or throws.
                    using (RuntimeConfigurationLogic runtimeConfiguration = new RuntimeConfigurationLogic())
                    {
                        runtimeConfiguration.CreateRuntimeConfiguration();
                    }
                    break;
                case Commands.CommandID.HelpMenu_About:
                    // The About dialog is shown modally and disposed after it closes.
                    using (AboutIdb about = new AboutIdb())
                    {
                        about.ShowDialog();
                    }
                    break;
                case Commands.CommandID.Application_EditObject:
                    // A selected NewLinkData node starts link creation. Any other node goes to the
                    // general edit handler.
                    if (node is NewLinkData)
                    {
                        logic.CreateNewLink(WorkingContext);
                    }
                    else
                    {
                        logic.ApplicationEditObject(node, WorkingContext, command);
                    }
                    break;
                default:
                    // Command IDs without a case here report Fail. This includes IDs that
                    // IsResponsible claims but that have no case in this switch.
                    done = false;
                    break;
            }

            // Maps the done flag to Success or Fail.
            return new CommandResult(done ? CommandReturnCodes.Success : CommandReturnCodes.Fail);
        }

        /// <summary>
        /// The connection a settings object edits now
        /// </summary>
        private static ICoreObject ConnectionInEdit(ICoreObject settingsCoreObject)
        {
            // A null settings object gives null settings data, which leads to the null return
            // below.
            ISettingsData settingsData = settingsCoreObject == null ? null : settingsCoreObject.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;
            ICoreObjectCollection connections = CommonHelper.SingletonInstance.ConnectionsFromSettings(settingsCoreObject);
            // Returns null when either the settings data or the connection collection is
            // unavailable.
            if (settingsData == null || connections == null)
            {
                return null;
            }

            // Linear search by name. The first match in collection order wins, so with duplicate
            // names the earlier connection is returned. For example, with ConnectionInEdit
            // "Conn_2" and connections Conn_1 and Conn_2 in that order, the second one is
            // returned.
            foreach (ICoreObject connection in connections)
            {
                // String equality is ordinal and case-sensitive, so "conn_2" does not match
                // "Conn_2".
                if ((connection.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name == settingsData.ConnectionInEdit)
                {
                    return connection;
                }
            }

            // No match, including an empty ConnectionInEdit that matches no name, yields null.
            return null;
        }
        #endregion
    }
}
