/*
 * Copies a source column's name and data type onto a destination connection object's properties,
 * and offers small lookups on property containers and core objects. The constructor stores the
 * source browsable list and the destination object. SetBrowsableInfo then reads the source values
 * into two fields, after which its private helper SetColNameAndDataType writes those fields into
 * the destination's Name, DataType and either ItemID or ColumnName properties, so the fields must
 * be filled before that helper runs. AccessRights, GetLinkName, ValidateConnectionName and
 * GetPropertyAdapterValue use none of this state and can be called in any order.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;

namespace Siemens.Welrator.Hmi.WinCCIDB.Common
{
    /// <summary>
    /// Connection column manager class
    /// </summary>
    internal class ConnectionColumnMgr
    {
        /// <summary>
        /// List of source column name and data type values
        /// </summary>
        private IBrowsable[] m_SourceBrowsableList;

        /// <summary>
        /// Data type of the source column for which connection is taking place.
        /// </summary>
        private string m_SourceDataType;

        /// <summary>
        /// Source column name.
        /// </summary>
        private string m_SourceColumnName;

        /// <summary>
        /// Consumer connection soure object
        /// </summary>
        private ICoreObject m_DestCoreObject;

        /// <summary>
        /// Initialize the member variables for the connection column manager
        /// </summary>
        /// <param name="sourceBrowsableList">source browsable element</param>
        /// <param name="coreObject">the core object</param>
        public ConnectionColumnMgr(IBrowsable[] sourceBrowsableList, ICoreObject coreObject)
        {
            // The array is kept as passed. SetBrowsableInfo only ever consults its first element.
            m_SourceBrowsableList = sourceBrowsableList;
            // May be null, in which case SetBrowsableInfo reads the source values but writes
            // nothing to a destination.
            m_DestCoreObject = coreObject;
        }

        /// <summary>
        /// Method to set browsable information.
        /// </summary>
        /// <param name="srcCoreObject">Source Core Object</param>
        public void SetBrowsableInfo(ICoreObject srcCoreObject)
        {
            if (srcCoreObject == null)
            {
                throw new System.ArgumentNullException("srcCoreObject");
            }

            // Any ArgumentException raised inside this block is caught below and clears both
            // source fields. Other exception types propagate to the caller.
            try
            {
                IPropertyContainer pc = null;

                // For a null or empty list nothing runs, and the source fields keep whatever
                // values an earlier call left.
                if (m_SourceBrowsableList != null && m_SourceBrowsableList.Length > 0)
                {
                    // Only the first browsable is used. If it is not an IServiceProvider, pc stays
                    // null and the source fields are not refreshed, but the destination update
                    // further down still runs.
                    IServiceProvider serviceProvider = m_SourceBrowsableList[0] as IServiceProvider;
                    if (serviceProvider != null)
                    {
                        pc = serviceProvider.GetService(typeof(IPropertyContainer)) as IPropertyContainer;
                    }

                    if ((pc != null) && (srcCoreObject.GetObjectType() != null))
                    {

                        // The returned key names the source property. It is used both to look up
                        // the data type and to read the column name.
                        string origin = CommonHelper.SingletonInstance.GetObjectType(srcCoreObject, srcCoreObject.GetObjectType().Name);

                        if (!string.IsNullOrEmpty(origin))
                        {
                            m_SourceDataType = CommonHelper.SingletonInstance.GetDatatype(pc, origin);
                            m_SourceColumnName = pc[origin].PropertyValue.ToString();
                        }
                    }

                    // This runs whether or not pc was found, so the destination can receive null
                    // values from construction or stale values from an earlier call.
                    if (m_DestCoreObject != null)
                    {
                        // Get consumer connection type
                        string cConnData = m_DestCoreObject.GetObjectType().Name;
                        // The destination's object type name is later compared against the two
                        // provider connection data names to choose between ItemID and ColumnName.
                        if (!string.IsNullOrEmpty(cConnData))
                        {
                            SetColNameAndDataType(cConnData);
                        }
                    }
                }
            }
            catch (System.ArgumentException)
            {
                // An exception thrown before SetColNameAndDataType leaves the destination
                // untouched. That helper catches its own ArgumentException, so its failures never
                // reach this handler.
                m_SourceColumnName = string.Empty;
                m_SourceDataType = string.Empty;
                return;
            }
        }

        /// <summary>
        /// Get Accessrights flag.
        /// </summary>
        /// <param name="propertyContainer">property container</param>
        /// <returns></returns>
        public bool AccessRights(IPropertyContainer propertyContainer)
        {
            if (propertyContainer == null)
            {
                throw new System.ArgumentNullException("propertyContainer");
            }

            // A missing property or a null value both give false.
            if (propertyContainer["Access rights"] != null && propertyContainer["Access rights"].PropertyValue != null)
            {
                string accessRightsValue = propertyContainer["Access rights"].PropertyValue.ToString();

                // The comparison is exact and case-sensitive. Any other text, such as "readable",
                // returns false.
                if (accessRightsValue == "Readable")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get linkname.
        /// </summary>
        /// <param name="coreObject">Core object</param>
        /// <returns>string with linkname value</returns>
        public string GetLinkName(ICoreObject coreObject)
        {
            if (coreObject == null)
            {
                throw new System.ArgumentNullException("coreObject");
            }

            string linkName = string.Empty;
            // The link name is the ICoreAttributes name of the grandparent (parent of the parent).
            ICoreObject tempCoreObject = coreObject.GetParent();

            if (tempCoreObject != null)
            {
               // Get parent of the link object i.e. link data container
               ICoreObject lDataContainerObject = tempCoreObject.GetParent();

              // Validate linkname to be displayed
              if (lDataContainerObject != null)
              {
                 if (lDataContainerObject.GetAttributeSet(typeof(ICoreAttributes), false) != null)
                 {
                     linkName = (lDataContainerObject.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                 }
              }

               // Returns an empty string when the grandparent is missing or has no
               // ICoreAttributes. Null is returned only when the direct parent is missing.
               return linkName;
            }

            return null;
        }

        /// <summary>
        /// Validate connection name
        /// </summary>
        /// <param name="coreObject">core object</param>
        public void ValidateConnectionName(ICoreObject coreObject)
        {
            if (coreObject == null)
            {
                throw new System.ArgumentNullException("coreObject");
            }

            ICoreObject tempCoreObject = coreObject.GetParent();

            // No check is made, and no message is shown, when the parent is missing or lacks an
            // IConnectionName attribute set.
            if (tempCoreObject != null && tempCoreObject.GetAttributeSet(typeof(IConnectionName), false) != null)
            {
                string connectionName = (tempCoreObject.GetAttributeSet(typeof(IConnectionName), false) as IConnectionName).ConnectionName.ToString();
                if (string.IsNullOrEmpty(connectionName))
                {
                    // Only a modal error box is shown. The method neither throws nor returns a
                    // flag, so callers cannot tell that validation failed.
                    Siemens.Automation.UI.Controls.MessageBox.Show(Resources.MM_ConnectionNameEmptyResX, string.Empty, Resources.Message_DialogHeader_MessageResX, Siemens.Automation.UI.Controls.MessageBoxButtons.OK, Siemens.Automation.UI.Controls.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Get the property adapter values.
        /// </summary>
        /// <param name="propertyContainer">propertycontainer value</param>
        /// <param name="fieldType">field type value</param>
        public string GetPropertyAdapterValue(IPropertyContainer propertyContainer, string fieldType)
        {
            if (propertyContainer == null)
            {
                throw new System.ArgumentNullException("propertyContainer");
            }

            // An empty string is rejected with ArgumentNullException as well, not only null.
            if (string.IsNullOrEmpty(fieldType))
            {
                throw new ArgumentNullException("fieldType");
            }

            // Returns null when the property is absent or its value is null, so callers must
            // handle null.
            if ((propertyContainer[fieldType] != null) && (propertyContainer[fieldType].PropertyValue != null))
            {
                return (propertyContainer[fieldType].PropertyValue.ToString());
            }

            return null;
        }

        /// <summary>
        /// Method to set column names and datatype
        /// </summary>
        /// <param name="consumerConnObjName">Consumer connection object</param>
        private void SetColNameAndDataType(string consumerConnObjName)
        {
            // The container belongs to the destination object. A null container means nothing is
            // written.
            IPropertyContainer pContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_DestCoreObject);
            try
            {
                if (pContainer != null)
                {

                    // Each property is written only if the destination's container exposes it.
                    if (pContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"] != null)
                    {
                        pContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = m_SourceColumnName;
                    }

                    if (pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"] != null)
                    {
                        // The stored source type goes through two conversions: first
                        // ClrtoCanonicalDataType, then DataTypeString, whose result is written to
                        // the destination.
                        pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue
                      = ServerConnectionManager.SingletonInstance.DataTypeString(ServerConnectionManager.SingletonInstance.ClrtoCanonicalDataType(m_SourceDataType));
                    }

                    string cConnName = CommonHelper.SingletonInstance.GetObjectType(m_DestCoreObject, consumerConnObjName);

                    // ItemID receives the column name only when the resolved type is "Tag", the
                    // object type name is neither "DyDatabaseProviderConnectionData" nor
                    // "WinCCUAProviderConnectionData", and ItemID exists. Otherwise ColumnName
                    // receives it if present. For example, "Tag" with
                    // "WinCCUAProviderConnectionData" falls through to ColumnName.
                    if (!string.IsNullOrEmpty(cConnName))
                    {
                        // Assign based on consumerConnName

                        if (cConnName == "Tag" && consumerConnObjName != "DyDatabaseProviderConnectionData" && consumerConnObjName != "WinCCUAProviderConnectionData"
                            && pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IItemID.ItemID"] != null)
                        {
                            pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IItemID.ItemID"].PropertyValue = m_SourceColumnName;
                        }
                        else if (pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"] != null)
                        {
                            pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue = m_SourceColumnName;
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                // The exception is swallowed. Writes completed before it stay in place, so Name
                // may already be updated while DataType is not. Clearing the local variable has no
                // effect outside this method.
                pContainer = null;
            }
        }
    }
}
