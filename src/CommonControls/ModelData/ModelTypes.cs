/*
 * Declares the core object model of a link and its parts. Most properties are stored through the
 * CoreObject Get and Set accessors; a settings object's provider and consumer connections are
 * stored as named links instead. Each provider kind has an endpoint, a connection object and a
 * settings type. Each consumer kind has an endpoint and a connection object marked with the
 * settings consumer containment link. The endpoint class names equal the ModelObjectTypes members.
 * The AttributeSets interfaces let views read data type, column, OPC item and active-consumer mode
 * in the same way across kinds.
 */
using System.ComponentModel;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData
{
    /// <summary>
    /// A link: Provider, Consumer, Settings and ConnectionList
    /// </summary>
    public class LinkData : CoreObject
    {
        /// <summary>
        /// Each model class's TypeId is computed through TypeId.Of on every read rather than
        /// cached.
        /// </summary>
        public static TypeId TypeId { get { return TypeId.Of<LinkData>(); } }
    }

    /// <summary>
    /// The connections of a link
    /// </summary>
    public class ConnectionListData : CoreObject
    {
        public static TypeId TypeId { get { return TypeId.Of<ConnectionListData>(); } }
    }

    /// <summary>
    /// Unlike SettingsData, which keeps its provider and consumer connection objects as named
    /// links, a connection stores them as ordinary properties alongside the short descriptions of
    /// each side.
    /// </summary>
    public class ConnectionData : CoreObject, IConnectionData
    {
        public static TypeId TypeId { get { return TypeId.Of<ConnectionData>(); } }
        public ICoreObject ProviderConnectionType { get { return Get<ICoreObject>(); } set { Set(value); } }
        public ICoreObject ConsumerConnectionType { get { return Get<ICoreObject>(); } set { Set(value); } }
        public string ShortDescProvider { get { return Get<string>(); } set { Set(value); } }
        public string ShortDescConsumer { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>
    /// The "New Link" node of a project
    /// </summary>
    [ContainmentLink("Siemens.Automation.ObjectFrame.CoreDataContainer.NewLinkToProject")]
    public class NewLinkData : CoreObject
    {
        public static TypeId TypeId { get { return TypeId.Of<NewLinkData>(); } }
    }

    /// <summary>
    /// The "Add Links Graphical" node of a project; toggling RefreshLinks redraws the graphical links view
    /// </summary>
    [ContainmentLink("Siemens.Automation.ObjectFrame.CoreDataContainer.LinkGraphicToProject")]
    public class AddLinksGraphicalData : CoreObject, ISelectedLink
    {
        public static TypeId TypeId { get { return TypeId.Of<AddLinksGraphicalData>(); } }
        public bool RefreshLinks { get { return Get<bool>(); } set { Set(value); } }
    }

    /// <summary>
    /// The settings of a link, with the connection name logic; the provider and consumer connection objects it edits are linked to it
    /// </summary>
    [ReadOnlyProperties("Siemens.Automation.ObjectFrame.ICoreAttributes.Name")]
    [BusinessLogic(typeof(CustomNameLogicFactory), typeof(ConnectionNameLogicFactory))]
    public class SettingsData : CoreObject, ISettingsData, IConnectionName
    {
        /// <summary>
        /// The two connection objects are links named by ConstantMembers. The consumer connection
        /// classes below carry the consumer link name as their containment link; the provider
        /// connection classes carry none.
        /// </summary>
        public ICoreObject ProviderConnectionType { get { return GetLink(ConstantMembers.SettingsProviderConnection); } set { SetLink(ConstantMembers.SettingsProviderConnection, value); } }
        public ICoreObject ConsumerConnectionType { get { return GetLink(ConstantMembers.SettingsConsumerConnection); } set { SetLink(ConstantMembers.SettingsConsumerConnection, value); } }
        public bool EnableDefault { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// When nothing is stored, a new empty list is returned but not stored, so items added to
        /// it persist only once the list is assigned back through the setter.
        /// </summary>
        public SelectedConnectionsList SelectedConnections { get { return Get<SelectedConnectionsList>() ?? new SelectedConnectionsList(); } set { Set(value); } }
        /// <summary>
        /// ConnectionInEdit and ConnectionName read as an empty string, never null, when unset.
        /// </summary>
        public string ConnectionInEdit { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public CustomNameTypes CustomName { get { return Get<CustomNameTypes>(); } set { Set(value); } }
        public CustomNameTypes TempCustomName { get { return Get<CustomNameTypes>(); } set { Set(value); } }
        public string ConnectionName { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
    }

    /// <summary>
    /// A provider or consumer of a link
    /// </summary>
    public class EndpointData : CoreObject
    {
    }

    /// <summary>
    /// What a provider or consumer connection carries: its data type and the column it maps
    /// </summary>
    public class ConnectionObjectData : CoreObject, IDataType, IArrayType, IColumnName, ISelectedIndex
    {
        /// <summary>
        /// The column (or item) of a connection object that is not mapped yet
        /// </summary>
        public const string DefaultColumn = "<Default Column>";

        public string DataType { get { return Get<string>(); } set { Set(value); } }
        public bool ArrayType { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// DataType has no fallback, while ColumnName reads DefaultColumn when nothing is stored,
        /// so an unmapped column shows "&lt;Default Column&gt;".
        /// </summary>
        public string ColumnName { get { return Get<string>() ?? DefaultColumn; } set { Set(value); } }
        public int SelectedIndex { get { return Get<int>(); } set { Set(value); } }
    }

    /// <summary>
    /// A connection object addressing OPC items
    /// </summary>
    public class OPCConnectionObjectData : ConnectionObjectData, IItemID, IOPCConnection
    {
        /// <summary>
        /// ItemID falls back to DefaultColumn like ColumnName. Its display name "Tag" and
        /// SendReceive's "First Byte" are the field names CommonHelper.GetObjectType probes before
        /// it checks ColumnName.
        /// </summary>
        public string ItemID { get { return Get<string>() ?? DefaultColumn; } set { Set(value); } }
        /// <summary>
        /// Fixed to true for every OPC connection class; the non-OPC classes don't implement
        /// IOPCConnection at all.
        /// </summary>
        public bool IsOPCConnection { get { return true; } }
    }

    /// <summary>
    /// A consumer connection whose connections may be restricted by a WHERE condition or a tag prefix
    /// </summary>
    public class ActiveConsumerConnectionData : ConnectionObjectData, IActiveConsumer
    {
        /// <summary>
        /// Holds which restriction view is active; only the DatabaseConsumer, DyDatabaseConsumer
        /// and WinccUAConsumer connection classes derive from this class.
        /// </summary>
        public ActiveConsumerView ActiveConsumer { get { return Get<ActiveConsumerView>(); } set { Set(value); } }
    }

    /// <summary>
    /// Provider kinds: each has an endpoint, a connection object and a SettingsData subclass, eight
    /// kinds in all. The OPCDA, OPCXML and OPCUA connections add the OPC item.
    /// </summary>
    public class DatabaseProviderData : EndpointData { }
    public class DatabaseProviderConnectionData : ConnectionObjectData { }
    public class DatabaseSettingsData : SettingsData { }

    public class DyDatabaseProviderData : EndpointData { }
    public class DyDatabaseProviderConnectionData : ConnectionObjectData { }
    public class DyDatabaseSettingsData : SettingsData { }

    public class OPCDAProviderData : EndpointData { }
    public class OPCDAProviderConnectionData : OPCConnectionObjectData { }
    public class OPCDASettingsData : SettingsData { }

    public class OPCXMLProviderData : EndpointData { }
    public class OPCXMLProviderConnectionData : OPCConnectionObjectData { }
    public class OPCXMLSettingsData : SettingsData { }

    public class SendReceiveProviderData : EndpointData { }
    public class SendReceiveProviderConnectionData : ConnectionObjectData { }
    public class SendReceiveSettingsData : SettingsData { }

    public class WinCCUAProviderData : EndpointData { }
    public class WinCCUAProviderConnectionData : ConnectionObjectData { }
    public class WinCCUASettingsData : SettingsData { }

    public class WinCCOLEDBProviderData : EndpointData { }
    public class WinCCOLEDBProviderConnectionData : ConnectionObjectData { }
    public class WinCCOLEDBSettingsData : SettingsData { }

    public class OPCUAProviderData : EndpointData { }
    public class OPCUAProviderConnectionData : OPCConnectionObjectData { }
    public class OPCUASettingsData : SettingsData { }

    public class DatabaseConsumerData : EndpointData { }
    /// <summary>
    /// Consumer kinds: each has an endpoint and a connection object, eleven kinds in all, and none
    /// has a settings subclass. Every consumer connection carries the settings consumer containment
    /// link, the same name SettingsData.ConsumerConnectionType links through.
    /// </summary>
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class DatabaseConsumerConnectionData : ActiveConsumerConnectionData { }

    public class DyDatabaseConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class DyDatabaseConsumerConnectionData : ActiveConsumerConnectionData { }

    public class OPCDAConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class OPCDAConsumerConnectionData : OPCConnectionObjectData
    {
        /// <summary>
        /// Only the OPCDA and OPCXML consumer connections add AccessRights, a plain string with no
        /// fallback.
        /// </summary>
        [DisplayName("Access rights")]
        public string AccessRights { get { return Get<string>(); } set { Set(value); } }
    }

    public class OPCXMLConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class OPCXMLConsumerConnectionData : OPCConnectionObjectData
    {
        [DisplayName("Access rights")]
        public string AccessRights { get { return Get<string>(); } set { Set(value); } }
    }

    public class SendReceiveConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class SendReceiveConsumerConnectionData : ConnectionObjectData
    {
        /// <summary>
        /// FirstByte reads DefaultColumn when unset, like ColumnName.
        /// </summary>
        [DisplayName("First Byte")]
        public string FirstByte { get { return Get<string>() ?? DefaultColumn; } set { Set(value); } }
    }

    public class WinCCUAConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class WinccUAConsumerConnectionData : ActiveConsumerConnectionData { }

    public class CSVConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class CSVConsumerConnectionData : ConnectionObjectData { }

    public class ExcelConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class ExcelConsumerConnectionData : ConnectionObjectData { }

    /// <summary>
    /// The IDBOPCServer consumer derives from the OPC connection class, so it has an item id and
    /// reports IsOPCConnection as true.
    /// </summary>
    public class IDBOPCServerConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class IDBOPCServerConsumerConnectionData : OPCConnectionObjectData { }

    public class FreeTextEditorConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class FreeTextEditorConsumerConnectionData : ConnectionObjectData { }

    public class OPCUAConsumerData : EndpointData { }
    [ContainmentLink(ConstantMembers.SettingsConsumerConnection)]
    public class OPCUAConsumerConnectionData : OPCConnectionObjectData { }
}
