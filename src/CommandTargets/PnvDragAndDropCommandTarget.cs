using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.CommonServices;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
namespace Siemens.Welrator.Hmi.WinCCIDB.CommandTargets
{
    /// <summary>
    /// Command target class for dragging and dropping PNV nodes
    /// </summary>
    public class PnvDragAndDropCommandTarget : DragDropAbstractDlc, ICommandTarget
    {
        /// <summary>
        /// These four fields are written by UpdateCommandUI and read by Execute without being
        /// refreshed there. Execute therefore acts on whatever the most recent UpdateCommandUI call
        /// on this instance stored.
        /// </summary>
        private ICoreObject m_DestCoreInstance = null;   
        /// <summary>
        /// This field is set only when the source node's parent carries core attributes. Otherwise
        /// it keeps the value from an earlier update.
        /// </summary>
        private ICoreObject m_DestLinkCoreInstance = null;
        private ICoreObject m_SrcCoreInstance = null;
        private ICoreObject m_SrcLinkCoreInstance = null;
        /// <summary>
        /// This method is used in creating a DLC to be uesd while making drag and drop from
        /// the 'Object List Browser'
        /// </summary>
        /// <returns></returns>
        protected override IDlc OnRequestNewInstance()
        {
            // A new resolver is created on every request, so no resolver state carries over from
            // one drag to the next.
            return new DragingBrowsableObjectResolver();
        }


        /// <summary>
        /// Define the macro string to be stored in the undo queue for this command.
        /// </summary>
        /// <param name="command">The command for which a macro should be created.</param>
        /// <returns>The macro string.</returns>
        public string CreateMacro(ICommand command)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            // No macro text is recorded. The undo entry for this command holds an empty string
            // even though GetUndoBehavior reports the command as undoable.
            return string.Empty;
        }

        /// <summary>
        /// This method executes the drag and drop command once the user has confirmed it.
        /// It sets the attribute sets of dragged node with the target node
        /// and refreshes the graphical grid.
        /// </summary>
        /// <param name="command">The command to execute</param>
        /// <returns>The command execution result.</returns>
        public CommandResult Execute(ICommand command)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            // The result starts as Fail and changes only inside the confirmed branch. An unknown
            // command ID and a declined dialog both report Fail.
            CommandResult cmdResult = new CommandResult(CommandReturnCodes.Fail);

            if ("PNVNode.DragDropObject" == command.CommandID)
            {
                // The drop target node is passed as the link argument, so the confirmation checks
                // its name and its parent's connection list. On Yes, any connections of that
                // parent are already deleted before the handler below runs. On No, nothing is
                // changed.
                if (DeleteNodeConfirmation(WorkingContext, m_DestCoreInstance))
                {
                  // The handler takes source, destination, destination link and source link in
                  // that order, all as last stored by UpdateCommandUI.
                  PnvDragAndDropCommandHandler pnvDragDropHandler = new PnvDragAndDropCommandHandler(WorkingContext,
                  m_SrcCoreInstance, m_DestCoreInstance, m_DestLinkCoreInstance, m_SrcLinkCoreInstance);
                  pnvDragDropHandler.ChangeAttributeSetValuesOnDrag();
                  cmdResult.ReturnCode = CommandReturnCodes.Success;
                  // The grid is refreshed only after the attribute sets have changed, so the
                  // graphic shows the dragged values.
                  ApplicationHelper.SingletonInstance.RefreshGraphicalGrid(WorkingContext);
                }
            }
            return cmdResult;
        }


        /// <summary>
        /// This method is used to set the text for tool tip, simple description and detailed description
        /// </summary>
        /// <param name="command">Holds the command</param>
        /// <param name="simpleDescription">Gives the Simple description</param>
        /// <param name="detailedDescription">Gives the Detail description</param>
        /// <param name="tooltipText">Gives the Tool tip</param>
        public void GetDescription(ICommand command, out MultiLanguageString simpleDescription, out MultiLanguageString detailedDescription, out MultiLanguageString tooltipText)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            // All three out parameters receive the same MultiLanguageString instance, which holds
            // empty text.
            detailedDescription = tooltipText = simpleDescription = new MultiLanguageString(String.Empty);
        }


        /// <summary>
        /// This method is used to set the state of the undo queue depending on the condition
        /// Determines whether the Edit command is undoable or not
        /// </summary>
        /// <param name="command">Holds the command</param>
        /// <returns>Returns TargetUndoBehavior.Undoable</returns>
        public TargetUndoBehavior GetUndoBehavior(ICommand command)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            return TargetUndoBehavior.Undoable;
        }

        /// <summary>
        /// Determines whether the command can be executed by this command target instance
        /// </summary>
        /// <param name="command">The command to check.</param>
        /// <returns>True if this command can be executed.False if this command can't be executed.</returns>
        public bool IsResponsible(ICommand command)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            // String equality here is ordinal and case sensitive. Execute and UpdateCommandUI
            // compare against the same ID, and all three must stay in step.
            if ("PNVNode.DragDropObject" == command.CommandID)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Updates the command user interface
        /// It determines whether the target and the drag node are unique then command will be enabled
        /// </summary>
        /// <param name="command">The command for which the user interface is being updated.</param>
        /// <param name="updateUI">Object that provides functions to update the command activation status.</param> 
        /// <returns> Returns true when the command is successfully set </returns>
        public bool UpdateCommandUI(ICommand command, ICommandUIUpdate updateUI)
        {
            if (null == command)
                throw new ArgumentNullException("command");
            if (null == updateUI)
                throw new ArgumentNullException("updateUI");

            if (command.CommandID == "PNVNode.DragDropObject")
            {
                // The drop target is the single command object. A command without one throws
                // instead of simply leaving the command disabled.
                m_DestCoreInstance = CommandHelper.GetSingleCommandObject<ICoreObject>(command);
                if (null == m_DestCoreInstance)
                    throw new AutomationException(string.Format(CultureInfo.CreateSpecificCulture("en-US"),
                        "Command '{0}' must contain a command object of type '{1}'.", command.CommandID, typeof(ICoreObject)));


                // Only the first dragged object is used; any further clipboard entries are
                // ignored.
                IBrowsable[] sourceBrowsable = ApplicationHelper.SingletonInstance.GetClipboardData(command);
                // This is cleared first so that a source left over from an earlier update cannot
                // pass the null check below.
                m_SrcCoreInstance = null;
                if (null != sourceBrowsable && null != sourceBrowsable[0])
                {
                    m_SrcCoreInstance = sourceBrowsable[0] as ICoreObject;
                }
                if (null == m_SrcCoreInstance)
                    throw new AutomationException(string.Format(CultureInfo.CreateSpecificCulture("en-US"),
                        "Command '{0}' must contain a command object of type '{1}'.", command.CommandID, typeof(ICoreObject)));

                //Get the link adapter of the source pnv node.
                m_SrcLinkCoreInstance = m_SrcCoreInstance.GetParent();
                // The parent of each node is treated as its link. The command can be enabled only
                // if both parents have core attributes with non-empty names.
                if (null != m_SrcLinkCoreInstance && null != m_SrcLinkCoreInstance.GetAttributeSet(typeof(ICoreAttributes), false))
                {
                    string sLinkObjectName = (m_SrcLinkCoreInstance.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                    m_DestLinkCoreInstance = m_DestCoreInstance.GetParent();
                    string sCoreName = string.Empty;
                    //Get the link adapter of the target pnv node.
                    if (null != m_DestLinkCoreInstance && null != m_DestLinkCoreInstance.GetAttributeSet(typeof(ICoreAttributes), false))
                    {
                        sCoreName = (m_DestLinkCoreInstance.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                    }
 
                    //Enable the command if the source and the traget node are unique
                    if (!string.IsNullOrEmpty(sLinkObjectName) && !string.IsNullOrEmpty(sCoreName) && !sLinkObjectName.Equals(sCoreName))
                    {
                        updateUI.Enabled = true;
                    }
                }
                // True means this target handled the command ID, whether or not the drop was
                // enabled.
                return true;
            }
            return false;

        }


        /// <summary>
        /// Confirmation message for deleting the PNV Node(s)
        /// </summary>
        /// <param name="workingContext">IWorkingContext</param>
        /// <param name="targLink">ICoreObject</param>
        /// <returns>bool</returns>
        internal bool DeleteNodeConfirmation(IWorkingContext workingContext, ICoreObject targLink)
        {
            // Returns true only when the user answers Yes. If targLink has no core attributes or
            // no parent, it returns false and shows no dialog.
            if (null == workingContext)
                throw new ArgumentNullException("workingContext");
            string sMsgConfDelete = string.Empty;
            bool isDeleteConnections = false;
            if (null != targLink && null != targLink.GetAttributeSet(typeof(ICoreAttributes), false))
            {
                string sLinkObjName = (targLink.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;

                // The parent is the object that owns the connection list, and its name fills the
                // message texts.
                ICoreObject targetCoreObj = targLink.GetParent();
                if (null != targetCoreObj)
                {
                    string sTargetObjName = (targetCoreObj.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                    // Both lookups pass Ignore_if_object_not_found, and each result is checked for
                    // null before use.
                    ICoreObject targetLinkObj = targetCoreObj.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList",
                    GetLinkedObjectsFlags.Warn_if_multiple_objects | GetLinkedObjectsFlags.Ignore_if_object_not_found);
                    if (null != targetLinkObj)
                    {
                        ICoreObjectCollection connList = targetLinkObj.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", 
                                GetLinkedObjectsFlags.Warn_if_multiple_objects | GetLinkedObjectsFlags.Ignore_if_object_not_found);
                        if (null != connList)
                        {
                            // The connection variant of each message is chosen only when at least
                            // one connection exists. An empty list gets the plain message.
                            if (connList.Count > 0)
                            {
                                isDeleteConnections = true;
                            }
                        }
                    }

                    MessageResult result = null;
                    string sHeaderMessage = string.Empty;
                    if (!string.IsNullOrEmpty(sLinkObjName))
                    {
                        // Contains is case sensitive. "ProviderNode" gets the provider texts,
                        // while "providerNode" and every other non-empty name get the consumer
                        // texts. With an empty name both texts stay empty and the dialog is still
                        // shown.
                        if (sLinkObjName.Contains("Provider"))
                        {
                            sHeaderMessage = String.Format(CultureInfo.CreateSpecificCulture("en-US"),
                            Resources.COM_CoreProviderResX, sTargetObjName);
                            if (isDeleteConnections)
                            {
                                sMsgConfDelete = String.Format(CultureInfo.CreateSpecificCulture("en-US"),
                                Resources.COM_MessageProviderConnResX, sTargetObjName);
                            }
                            else
                            {
                                sMsgConfDelete = String.Format(CultureInfo.CreateSpecificCulture("en-US"),
                           Resources.COM_MessageProviderResX, sTargetObjName);
                            }
                        }
                        else
                        {
                            sHeaderMessage = String.Format(CultureInfo.CreateSpecificCulture("en-US"),
                            Resources.COM_CoreConsumerResX, sTargetObjName);
                            if (isDeleteConnections)
                            {
                                sMsgConfDelete = String.Format(CultureInfo.CreateSpecificCulture("en-US"),
                               Resources.COM_MessageConsumerConnResX, sTargetObjName);
                            }
                            else
                            {
                                sMsgConfDelete = String.Format(CultureInfo.CreateSpecificCulture("en-US"),
                             Resources.COM_MessageConsumerResX, sTargetObjName);
                            }
                        }

                    }
                    result = MessageBox.Show(sHeaderMessage, sMsgConfDelete, Resources.Message_DialogHeader_ConfirmationResX,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result.MessageBoxDialogResult == MessageBoxDialogResult.Yes)
                    {
                        // Connections are deleted here, as part of the confirmation, so they are
                        // gone before the caller changes any attribute set.
                        if (isDeleteConnections)
                        {
                            DeleteAllConnections(workingContext, targetCoreObj);
                            isDeleteConnections = false;
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This will delete all the connceted nodes
        /// </summary>
        /// <param name="workingContext">IWorkingContext</param>
        /// <param name="linkObj">ICoreObject</param>
        internal void DeleteAllConnections(IWorkingContext workingContext, ICoreObject linkObj)
        {
            if (null == workingContext)
                throw new ArgumentNullException("workingContext");
            if (null == linkObj)
                throw new ArgumentNullException("CoreObject");

            ICoreObject connListObj =
                    linkObj.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList",
                    GetLinkedObjectsFlags.Warn_if_multiple_objects | GetLinkedObjectsFlags.Ignore_if_object_not_found);

            if (null != connListObj)
            {
                ICoreObjectCollection connList = connListObj.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection",
                    GetLinkedObjectsFlags.Warn_if_multiple_objects | GetLinkedObjectsFlags.Ignore_if_object_not_found);
                if (null != connList)
                {
                    // DeleteCoreObjects takes a List, so the collection is copied in full before
                    // any object is deleted.
                    List<ICoreObject> allCoreConnections = new List<ICoreObject>();
                    foreach (ICoreObject coreConn in connList)
                    {
                        allCoreConnections.Add(coreConn);
                    }
                    // reset the ConnectionInEdit
                    ApplicationLogic.SingletonInstance.ResetConnectionInEdit(linkObj.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings", 
                                GetLinkedObjectsFlags.Warn_if_multiple_objects | GetLinkedObjectsFlags.Ignore_if_object_not_found));
                    // No dialog is shown here, unlike ApplicationLogic.DeleteAllConnections. The
                    // user has already confirmed in DeleteNodeConfirmation.
                    ApplicationLogic.SingletonInstance.DeleteCoreObjects(workingContext, allCoreConnections);
                }
            } 
        }
    }
}
