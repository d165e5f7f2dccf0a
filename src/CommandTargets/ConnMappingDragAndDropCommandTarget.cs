/*
 * Handles the "MyCommand.DragObject" drag command, which drops a dragged connection item onto a
 * destination row. UpdateCommandUI calls IsUpdate, which reads the dragged items from the
 * command's clipboard data, fills the fields with source and destination core objects, containers,
 * type names and field types, builds a fresh ConnectionColumnMgr, and rejects the drop by link,
 * type and column rules. Execute reads those same fields and never sets them, so it depends on
 * UpdateCommandUI having run for the same drag. Execute then checks AccessRights, maps the column
 * (through a dialog for "First Byte") and runs "ConfigurationMenu.ConnectCommand".
 */
using System;
using System.Security.Principal;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Meta;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.CommonServices;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities.BrowsableGrid;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.SR;
using Siemens.Welrator.Hmi.WinCCIDB.SR.Views;
using Siemens.Automation.UI.Controls;



namespace Siemens.Welrator.Hmi.WinCCIDB.CommandTargets
{
	/// <summary>
	/// Command target class for connection mapping drag and drop commands
	/// </summary>
	public class ConnMappingDragAndDropCommandTarget : CommandTargetBase
	{
		/// <summary>
		/// Type name of the destination core object, set in IsUpdate and compared against
		/// connection data type names in both IsUpdate and Execute.
		/// </summary>
		private string m_DestinationObjectName = string.Empty;
		/// <summary>
		/// Key of the destination column property, obtained from CommonHelper.GetObjectType;
		/// Execute only maps when it is non-empty.
		/// </summary>
		private string m_DestinationFieldType = string.Empty;
		private string m_SourceObjectName = string.Empty;
		private string m_SourceFieldType = string.Empty;
		private IPropertyContainer m_DestinationPropCont = null;
		private IBrowsable[] m_SourceBrowsableList = null;
		private ICoreObject m_DestinationCoreObject = null;
		private ICoreObject m_SourceCoreObject = null;
		/// <summary>
		/// Built anew by IsUpdate for each drag; while it is null, Execute skips all mapping work.
		/// </summary>
		private Common.ConnectionColumnMgr m_ColInfo = null;
		private IPropertyContainer m_SourcePropertyContainer = null;

		/// <summary>
		/// This method executes the command that checks and set the source and destination property container
		/// </summary>
		/// <param name="command">The command to execute</param>
		/// <returns>The command execution result.</returns>
		public override CommandResult Execute(ICommand command)
		{
			if (null == command)
				throw new ArgumentNullException("command");

			CommandResult cmdResult = new CommandResult(CommandReturnCodes.Fail);

			string sCommandId = command.CommandID;
			if (sCommandId.Equals("MyCommand.DragObject", StringComparison.Ordinal))
			{
                                try
                                {
					// If no drag state has been captured (m_ColInfo still null) or the command has
					// no objects, nothing is mapped and the command still reports Success.
					if (null != command && 0 < command.CommandObjects.Count && null != m_ColInfo)
					{
						BrowsableItem destBrowsableItem = command.CommandObjects[0] as BrowsableItem;

						// Writes the dropped row's Index into the destination container; it relies
						// on m_DestinationCoreObject set by IsUpdate.
						SetIndex(destBrowsableItem);
                                                  
                                                // For these two destination types, a true result
                                                // from AccessRights shows the resource message and
                                                // ends the command with Fail before any mapping.
                                                if (m_DestinationObjectName == "OPCDAConsumerConnectionData" || 
                                                    m_DestinationObjectName == "OPCXMLConsumerConnectionData")
                                                {
                                                    if (m_ColInfo.AccessRights(m_DestinationPropCont))
                                                    {
                                                        MessageBox.Show(Resources.COM_AccessRightWriteResX, string.Empty,
                                                        Resources.OPCXML_ConsumerConnectionResX, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                        return cmdResult;
                                                    }
                                                }

                                                // The same AccessRights check is applied to the
                                                // source container when the source is one of these
                                                // two types.
                                                if (m_SourceObjectName == "OPCDAConsumerConnectionData" || 
                                                   m_SourceObjectName == "OPCXMLConsumerConnectionData")
                                                {
                                                    if (m_ColInfo.AccessRights(m_SourcePropertyContainer)) 
                                                    {
                                                        MessageBox.Show(Resources.COM_AccessRightWriteResX, string.Empty,
                                                        Resources.OPCXML_ConsumerConnectionResX, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                        return cmdResult;
                                                    }
                                                }

                                                if (!(String.IsNullOrEmpty(m_DestinationFieldType)))
                                                {
                                                    // Mapping only happens when the destination column
                                                    // still holds the "<Default Column>" value; each
                                                    // indexer result is checked for null first because
                                                    // the property may be absent.
                                                    if (m_DestinationPropCont != null &&
                                                       m_DestinationPropCont[m_DestinationFieldType] != null &&
                                                       m_DestinationPropCont[m_DestinationFieldType].PropertyValue != null &&
                                                       m_DestinationPropCont[m_DestinationFieldType].PropertyValue.ToString() == "<Default Column>")
                                                    {
                                                        // A "First Byte" column is mapped through
                                                        // SRDialogWindow with the dragged items and the
                                                        // destination; pressing Cancel returns Fail and the
                                                        // connect command does not run.
                                                        if (m_DestinationFieldType == "First Byte")
                                                        {
                                                            SRDialogWindow srDialog = new SRDialogWindow(m_SourceBrowsableList, m_DestinationCoreObject);
                                                            if (null != srDialog)
                                                            {
                                                                srDialog.ShowDialog();
                                                                if (srDialog.CancelButtonPress)
                                                                {
                                                                    return cmdResult;
                                                                }
                                                            }
                                                        }
                                                        else
                                                            m_ColInfo.SetBrowsableInfo(m_SourceCoreObject);
                                                    }
                                                    else if (m_DestinationObjectName == "ExcelConsumerConnectionData")
                                                    {
                                                        m_ColInfo.SetBrowsableInfo(m_SourceCoreObject);
                                                    }
                                                    // Runs for every non-empty field type, mapped or
                                                    // not, and comes before the connect command is
                                                    // executed.
                                                    m_ColInfo.ValidateConnectionName(m_DestinationCoreObject);
                                                    ApplicationLogic.SingletonInstance.ExecuteCommand(WorkingContext, "ConfigurationMenu.ConnectCommand", null,
		                                        null);
                                                }
			    }
			    cmdResult.ReturnCode = CommandReturnCodes.Success;
			}
			catch (Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.IdbcsException ex)
			{
				// IdbcsException is reported as a warning and turned into Fail; any other
				// exception is rethrown unchanged.
				cmdResult.ReturnCode = CommandReturnCodes.Fail;
				MessageBox.Show(ex.Message, string.Empty, Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.DB_InformationResX,
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch
			{
				throw;
			}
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
			// Both arguments are required because updateUI is written in every path for the drag
			// command.
			if (null == command)
				throw new ArgumentNullException("command");
			if (null == updateUI)
				throw new ArgumentNullException("updateUI");

			string sCommandId = command.CommandID;
			if (sCommandId.Equals("MyCommand.DragObject", StringComparison.Ordinal))
			{
				try
				{
					//Set true when the source and destination property container are not null
					bool isUpdate = IsUpdate(command);
					if (isUpdate)
					{
					    updateUI.Enabled = true;
					    // The drag command is fully handled here whether it is enabled or not, so
					    // the base class is not consulted.
					    return true;
					}
					else
					{
				    	updateUI.Enabled = false;
					    return true;
					} 
				}
				catch (CommonControls.Common.IdbcsException)
				{
					// On IdbcsException the command is disabled and control falls through to the
					// base class result.
					updateUI.Enabled = false;
				}
				catch
				{
					throw;
				}
			}

			return base.UpdateCommandUI(command, updateUI);
		}


		/// <summary>
		///  Determines whether the command can be executed by this command target instance
		/// </summary>
		/// <param name="command">The command to check.</param>
		/// <returns>True if this command can be executed.False if this command can't be executed. </returns>
		public override bool IsResponsible(ICommand command)
		{
			if (null == command)
				throw new ArgumentNullException("command");

            if (command.CommandID == "MyCommand.DragObject")
			{
                return true;
			}

			// Other command IDs are left to the base class.
			return base.IsResponsible(command);
		}

		/// <summary>
		/// This method check if both the source and destination property container are empty
		/// </summary>
		/// <param name="command">The command to check.</param>
		/// <returns>True if both the property container are not null</returns>
		private bool IsUpdate(ICommand command)
		{
			if (null == command)
				throw new ArgumentNullException("command");
			try
			{
				// The dragged items come from the command's clipboard data; only the first element
				// is used as the source.
				m_SourceBrowsableList = Utilities.ApplicationHelper.SingletonInstance.GetClipboardData(command);
				// Both core objects are cleared first so a drag without valid objects cannot pass
				// on those from an earlier drag.
				m_DestinationCoreObject = m_SourceCoreObject = null;
				// The container fields are only replaced inside this block; when it is skipped the
				// null core objects make the method return false.
				if (0 < command.CommandObjects.Count && null != m_SourceBrowsableList && 0 < m_SourceBrowsableList.Length)
				{
                     IServiceProvider sp = command.CommandObjects[0] as IServiceProvider;
					if (null != sp)
					{
                        m_DestinationPropCont = sp.GetService(typeof(IPropertyContainer)) as IPropertyContainer;
				        m_DestinationCoreObject = sp.GetService(typeof(ICoreObject)) as ICoreObject;
			        }

			        IServiceProvider srcSp = m_SourceBrowsableList[0] as IServiceProvider;
			        if(null != srcSp)
			        {
				        m_SourceCoreObject = srcSp.GetService(typeof(ICoreObject)) as ICoreObject;
				        m_SourcePropertyContainer = srcSp.GetService(typeof(IPropertyContainer)) as IPropertyContainer;
			        }
					// A new manager is built from the current source list and destination for use
					// by the later checks and by Execute.
					m_ColInfo = new ConnectionColumnMgr(m_SourceBrowsableList, m_DestinationCoreObject);
				}

				if (null == m_DestinationCoreObject || null == m_SourceCoreObject)
					return false;

	            // Type names drive all later decisions; field types are looked up from each core
	            // object together with its type name.
	            m_DestinationObjectName = m_DestinationCoreObject.GetObjectType().Name;
				m_SourceObjectName = m_SourceCoreObject.GetObjectType().Name;
				//Get the metadata of the target core object
                m_DestinationFieldType = CommonControls.Common.CommonHelper.SingletonInstance.GetObjectType(m_DestinationCoreObject, m_DestinationObjectName);
				//Get the metadata of the source core object
                m_SourceFieldType = CommonControls.Common.CommonHelper.SingletonInstance.GetObjectType(m_SourceCoreObject, m_SourceObjectName);

				string sourceLink = m_ColInfo.GetLinkName(m_SourceCoreObject);
				string destinationLink = m_ColInfo.GetLinkName(m_DestinationCoreObject);

				// Drops between different links are refused, e.g. source "A" and destination "B";
				// if either name is empty the check does not reject.
				if (IsDifferentLink(sourceLink, destinationLink))
				    return false;

                // Rejects a drop onto an object of the same type name, such as two objects of one
                // connection type.
                if (IsSameCoreObject())
                    return false;

				// An object whose container exposes a "Connection Name" property is refused,
				// whether it is the source or the destination.
				if(m_SourcePropertyContainer != null)
				{
					if(m_SourcePropertyContainer["Connection Name"] != null)
						return false;
				}

				if(m_DestinationPropCont != null)
				{
					if(m_DestinationPropCont["Connection Name"] != null)
						return false;
				}

				//Set false if the source object name or the destination object name matches
				// for source conn server or provider or consumer
				if (m_SourceObjectName == "IDBOPCServerConsumerConnectionData"
					|| m_SourceObjectName == "SendReceiveProviderConnectionData"
					|| m_SourceObjectName == "SendReceiveConsumerConnectionData"
					)
				{
					return false;
				}
				else if (m_DestinationObjectName == "IDBOPCServerConsumerConnectionData"
					|| m_DestinationObjectName == "SendReceiveConsumerConnectionData")
				{
					// For these destinations a column already mapped to something other than
					// "<Default Column>" blocks the drop; an empty value or the placeholder lets
					// it pass.
					string propertyAdapterValue = m_ColInfo.GetPropertyAdapterValue(m_DestinationPropCont, m_DestinationFieldType);
					if (!string.IsNullOrEmpty(propertyAdapterValue) && propertyAdapterValue != "<Default Column>")
					{
						return false;
					}
				}

				// A source column that itself still holds "<Default Column>" has nothing to map,
				// so the drop is refused.
				string sourcePropertyAdapterValue = m_ColInfo.GetPropertyAdapterValue(m_SourcePropertyContainer, m_SourceFieldType);
				if (!string.IsNullOrEmpty(sourcePropertyAdapterValue) && sourcePropertyAdapterValue == "<Default Column>")
				{
					return false;
				}

				return true;
			}
			catch (Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.IdbcsException)
			{
				// Clearing both containers leaves no stale containers for Execute; the method then
				// returns false.
				m_DestinationPropCont = null;
				m_SourcePropertyContainer = null;
			}
			catch
			{
				throw;
			}

			return false;

		}

		/// <summary>
		/// This method will check that Source and Destination are different links adapters or not.
		/// </summary>
		/// <param name="srcLinkName">source link name</param>
		/// <param name="desLinkName">destination link name</param>
		/// <returns> Returns true if the source and destination link are different </returns>
		private bool IsDifferentLink(string srcLinkName, string desLinkName)
		{
			// True only when both names are non-empty and unequal, e.g. ("A","B") gives true while
			// ("A","") or ("A","A") gives false.
			if (!string.IsNullOrEmpty(srcLinkName) && !string.IsNullOrEmpty(desLinkName) && srcLinkName != desLinkName)
				return true;
			else
				return false;
		}

		/// <summary>
		/// This function determines whether source and destination object are the same
		/// </summary>
private bool IsSameCoreObject()
{
  // Compares type names, not object identity, so two distinct objects of the same type count as
  // the same.
  if (m_DestinationCoreObject != null && m_SourceCoreObject != null &&
     m_DestinationCoreObject.GetObjectType() != null && m_SourceCoreObject.GetObjectType() != null && 
     m_DestinationCoreObject.GetObjectType().Name == m_SourceCoreObject.GetObjectType().Name) 
     return true;
  return false;
}



		/// <summary>
		/// This method will set the index if index property value is not null
		/// </summary>
		private void SetIndex(BrowsableItem destBrowsableItem)
		{
			// The container comes from the destination core object captured by IsUpdate; the index
			// is only written if the property exists and an item was dropped.
			IPropertyContainer propContainer = CommonControls.Common.CommonHelper.SingletonInstance.RetrievePropertyContainer(m_DestinationCoreObject);
			if (null != propContainer && null != destBrowsableItem && 
				null != propContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISelectedIndex.SelectedIndex"])
			{
				propContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISelectedIndex.SelectedIndex"].PropertyValue = destBrowsableItem.Index;
			}
		}
    }
}
