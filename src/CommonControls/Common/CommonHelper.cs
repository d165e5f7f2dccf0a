using System.Globalization;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.FrameApplication.ViewManager;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// Helpers on the model objects of a link.
    /// </summary>
    public class CommonHelper
    {
        /// <summary>
        /// Created when the type is first used, so SingletonInstance is never null.
        /// </summary>
        private static readonly CommonHelper s_SingletonInstance = new CommonHelper();

        private CommonHelper()
        {
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static CommonHelper SingletonInstance
        {
            get { return s_SingletonInstance; }
        }

        /// <summary>
        /// The property container of a core object
        /// </summary>
        public IPropertyContainer RetrievePropertyContainer(ICoreObject coreObject)
        {
            IBrowsable browsable = coreObject as IBrowsable;
            // A core object that is not browsable, or offers no property container, gives null.
            return browsable == null ? null : browsable.GetService(typeof(IPropertyContainer)) as IPropertyContainer;
        }

        /// <summary>
        /// The settings object of the link that holds a connection
        /// </summary>
        public ICoreObject SettingsFromConnection(ICoreObject connection)
        {
            // Walks connection, then connection list, then link, then the link's Settings; a null
            // at any step gives null.
            ICoreObject connectionList = connection == null ? null : connection.GetParent();
            ICoreObject link = connectionList == null ? null : connectionList.GetParent();
            return link == null ? null : link.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings", GetLinkedObjectsFlags._ContainmentOrLink);
        }

        /// <summary>
        /// The connections of the link that holds a settings object
        /// </summary>
        public ICoreObjectCollection ConnectionsFromSettings(ICoreObject settings)
        {
            ICoreObject link = settings == null ? null : settings.GetParent();
            // The reverse walk: settings, then link, then its ConnectionList, then that list's
            // Connection objects; null if any step is missing.
            ICoreObject connectionList = link == null ? null : link.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", GetLinkedObjectsFlags._ContainmentOrLink);
            return connectionList == null ? null : connectionList.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags._ContainmentOrLink);
        }

        /// <summary>
        /// Whether a text is a whole number
        /// </summary>
        public bool IsInteger(string text)
        {
            int value;
            // Invariant culture with Integer style: "-12" and " 7 " pass; "1,000", "1.5", null and
            // out-of-range values such as "2147483648" fail.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The property that names the item or column of a provider or consumer connection object
        /// </summary>
        public string GetObjectType(ICoreObject coreObject, string typeName)
        {
            if (coreObject == null)
            {
                return string.Empty;
            }

            IPropertyContainer container = RetrievePropertyContainer(coreObject);
            // "First Byte" is tried before "Tag"; the first one the container holds is returned.
            foreach (string field in new[] { "First Byte", "Tag" })
            {
                if (container != null && container[field] != null)
                {
                    return field;
                }
            }

            // Otherwise an object with an IColumnName attribute set gets its full property path,
            // e.g.
            // "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName".
            if (coreObject.GetAttributeSet(typeof(IColumnName), false) != null)
            {
                return typeof(IColumnName).FullName + ".ColumnName";
            }

            return string.Empty;
        }

        /// <summary>
        /// The data type of the object behind a property container
        /// </summary>
        public string GetDatatype(IPropertyContainer propertyContainer, string fieldName)
        {
            // The property is looked up by its full path, e.g. "...ModelData.IDataType.DataType";
            // a missing container, property or value gives an empty string.
            IPropertyAdapter dataType = propertyContainer == null ? null : propertyContainer[typeof(IDataType).FullName + ".DataType"];
            return dataType == null || dataType.PropertyValue == null ? string.Empty : dataType.PropertyValue.ToString();
        }

        /// <summary>
        /// Asks the host to query the state of its commands again
        /// </summary>
        public static void RefreshGlobalToolBar(IWorkingContext workingContext)
        {
            new ViewBlock(null).UpdateToolbar();
        }
    }
}
