/*
 * Routes the settings-frame commands to ApplicationLogic and keeps a map of view frames keyed by
 * the core object they were loaded for. "Load.SettingSection" loads a frame and stores it in that
 * map, and "Activate.ConnectionMapping" later looks the frame up and activates it.
 * "Application.EditObject" opens the connection's settings when they are not already the active
 * editor object and writes the connection's name into them. IsResponsible claims only the load
 * command, while UpdateCommandUI enables only the edit command.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Meta;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities.BrowsableGrid;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
namespace Siemens.Welrator.Hmi.WinCCIDB.CommandTargets
{
    /// <summary>
    /// Command target class for the connection settings frames
    /// </summary>
    public class SettingsCommandTarget : CommandTargetBase
    {
        /// <summary>
        /// This method executes the command for loading settings section
        /// </summary>
        /// <param name="command">The command to execute</param>
        /// <returns>The command execution result.</returns>
        public override CommandResult Execute(ICommand command)
        {
            if (null == command)
                throw new ArgumentNullException("command");

            CommandResult cmdResult = new CommandResult(CommandReturnCodes.Fail);

            switch (command.CommandID)
            {
                case "Load.SettingSection":
                    IEditorFrameGroup editViewFrameGroup = command.Arguments["EditorFrameGroup"] as IEditorFrameGroup;
                    // LoadSettings receives the result and the frame group by ref and may change
                    // either before the frame is stored.
                    IViewFrame viewFrame = ApplicationLogic.SingletonInstance.LoadSettings(command, ref cmdResult, WorkingContext, ref editViewFrameGroup);
                    ICoreObject coreObject = CommandHelper.GetSingleCommandObject<ICoreObject>(command);

                    // The frame is stored only when the frame and the command's core object both
                    // exist; a second load for the same object replaces the earlier frame.
                    if (null != command && null != viewFrame && null != ViewFrameInstances && null != coreObject)
                    {
                        if (ViewFrameInstances.ContainsKey(coreObject))
                        {
                            ViewFrameInstances[coreObject] = viewFrame;
                        }
                        else
                        {
                            ViewFrameInstances.Add(coreObject, viewFrame);
                        }
                    }
                    break;

                case "Application.EditObject":
                        ICoreObject connObj = CommandHelper.GetSingleCommandObject<ICoreObject>(command);
                        ICoreObject settingDA = ApplicationHelper.SingletonInstance.ActiveSettingsEditorCoreObject(WorkingContext, command);
                        // The settings object is reopened only when no settings editor is active
                        // or when the active one belongs to a different connection, so editing the
                        // same connection again does not reload it.
                        if (null == settingDA || settingDA != CommonHelper.SingletonInstance.SettingsFromConnection(connObj))
                        {
                            settingDA = CommonHelper.SingletonInstance.SettingsFromConnection(connObj);
                            ApplicationLogic.SingletonInstance.ApplicationEditObject(settingDA, WorkingContext, command);
                            cmdResult.ReturnCode = CommandReturnCodes.Success;
                        }
                        // The connection is selected even when its settings were already open.
                        ApplicationLogic.SingletonInstance.SelectConnection(connObj);

                        settingDA = CommonHelper.SingletonInstance.SettingsFromConnection(connObj);
                        IPropertyContainer connectionSettings = CommonHelper.SingletonInstance.RetrievePropertyContainer(settingDA);
                        if ((null != connectionSettings) &&
                            (null != connectionSettings["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit"]))
                        {
                            IPropertyAdapter connectionInEditProp = connectionSettings["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit"];
                            IPropertyAdapter connectionName = connectionSettings["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName"];
                            // The connection's own name is written to both ConnectionName and
                            // ConnectionInEdit, marking it as the connection being edited.
                            string name = (connObj.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                            object connInEdit = name;
                            connectionName.PropertyValue = name;
                            connectionInEditProp.PropertyValue = connInEdit;
                        }
				        // Success is reported whether or not the settings were reopened.
				        cmdResult.ReturnCode = CommandReturnCodes.Success;
                    break;
                case "Activate.ConnectionMapping":
                    // The core object is taken from the "command" argument and must match a key
                    // used earlier by "Load.SettingSection".
                    ICoreObject coreObj = command.Arguments["command"] as ICoreObject;
                    if (null != ViewFrameInstances && null != coreObj)
                    {
                        if ((ViewFrameInstances.ContainsKey(coreObj)) &&
                        (null != ViewFrameInstances[coreObj]) && (ViewFrameInstances[coreObj].CanActivate))
                        {
                            // Only a frame that was stored and reports CanActivate is activated;
                            // in every case the command reports Success.
                            ViewFrameInstances[coreObj].Activate(true);
                        }
                    }
                    cmdResult.ReturnCode = CommandReturnCodes.Success;
                    break;
            }

            return cmdResult;
        }

        /// <summary>
        /// Determines whether the command can be executed by this command target instance
        /// </summary>
        /// <param name="command">The command to check.</param>
        /// <returns>True if this command can be executed.False if this command can't be executed.</returns>
        public override bool IsResponsible(ICommand command)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            // Only "Load.SettingSection" is claimed, even though Execute also handles two more
            // command IDs.
            bool isResp = false;
            switch (command.CommandID)
            {
                case "Load.SettingSection":
                    isResp = true;
                    break;

                default:
                    isResp = false;
                    break;

            }

            return isResp;
        }

        /// <summary>
        /// Updates the command user interface
        /// </summary>
        /// <param name="command">The command for which the user interface is being updated.</param>
        /// <param name="updateUI">Object that provides functions to update the command activation status.</param> 
        /// <returns> Returns true when the command is successfully set </returns>
        public override bool UpdateCommandUI(ICommand command, ICommandUIUpdate updateUI)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            if (null == updateUI)
                throw new ArgumentNullException("updateUI");
            // Only "Application.EditObject" is enabled; every other command ID is disabled, but
            // the method still returns true for it.
            switch (command.CommandID)
            {
                case "Application.EditObject":
                    updateUI.Enabled = true;
                    
                    break;

                default:
                    updateUI.Enabled = false;
                    break;
            }
            return true;
        }
    }
}
