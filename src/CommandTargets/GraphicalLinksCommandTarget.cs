using System;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Meta;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities.BrowsableGrid;
using Siemens.Automation.UI.Controls;
using System.Windows.Forms;
namespace Siemens.Welrator.Hmi.WinCCIDB.CommandTargets
{
    /// <summary>
    /// Command target class for Drag and Drop Graphical links Configuration page
    /// This class executes the following commands
    /// Add link to configuration 
    /// Add all links to configuration
    /// </summary>
	public class GraphicalLinksCommandTarget : CommandTargetBase
	{
        /// <summary>
        /// This method executes the commands for adding links to configuration page
        /// </summary>
        /// <param name="command">The command to execute</param>
        /// <returns>The command execution result.</returns>
        public override CommandResult Execute(ICommand command)
        {
            if (null == command)
                throw new ArgumentNullException("command");

            // Starts as Fail, so any command ID other than "Application.EditObject", or a false
            // status from the forwarded command, reports Fail to the caller.
            CommandResult cmdResult = new CommandResult(CommandReturnCodes.Fail);

            switch (command.CommandID)
            {
                case "Application.EditObject":
                     // The edit request is not handled here. It is re-dispatched as the
                     // "ConfigurationMenu.AddLinkGraphicCommand" command through the application
                     // logic, with no extra arguments.
                     bool status = ApplicationLogic.SingletonInstance.ExecuteCommand(WorkingContext, "ConfigurationMenu.AddLinkGraphicCommand", null, null); 
                     if (true == status)
                     {
                         cmdResult.ReturnCode = CommandReturnCodes.Success;	
                     }                     
                     break;
            }
            return cmdResult;
        }

        /// <summary>
        /// Sets the state of the command("Enabled" or "Disabled") depending on the various conditions
        /// </summary>
        /// <param name="command">The command to execute</param>
        /// <param name="updateUI">Holds the status of the command in the user interface.</param>
        /// <returns> Returns true when the command is successfully set </returns>
        public override bool UpdateCommandUI(ICommand command, ICommandUIUpdate updateUI)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            if (null == updateUI)
                throw new ArgumentNullException("updateUI");
            // Every command routed here gets the same state: enabled only while a project exists,
            // whatever its ID.
            updateUI.Enabled = ApplicationHelper.SingletonInstance.ProjectExists(WorkingContext);
            return true;
        }
	}
}
