using System.ComponentModel;
using System.Collections.Generic;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData
{
    /// <summary>
    /// Settings of a link: the provider and consumer connection objects being edited and the connection name options
    /// </summary>
    public interface ISettingsData
    {
        /// <summary>
        /// The provider and consumer connection objects currently being edited.
        /// </summary>
        ICoreObject ProviderConnectionType { get; set; }
        ICoreObject ConsumerConnectionType { get; set; }
        bool EnableDefault { get; set; }
        SelectedConnectionsList SelectedConnections { get; set; }
        string ConnectionInEdit { get; set; }
        CustomNameTypes CustomName { get; set; }
        CustomNameTypes TempCustomName { get; set; }
    }

    public interface IConnectionName
    {
        string ConnectionName { get; set; }
    }

    /// <summary>
    /// A connection: copies of the provider and consumer connection objects it joins
    /// </summary>
    public interface IConnectionData
    {
        ICoreObject ProviderConnectionType { get; set; }
        ICoreObject ConsumerConnectionType { get; set; }
        string ShortDescProvider { get; set; }
        string ShortDescConsumer { get; set; }
    }

    /// <summary>
    /// ActiveConsumerNone comes first, so it is the value 0 and the default.
    /// </summary>
    public enum ActiveConsumerView
    {
        ActiveConsumerNone,
        TagPrefix,
        Where
    }

    public interface IActiveConsumer
    {
        ActiveConsumerView ActiveConsumer { get; set; }
    }

    public interface IDataType
    {
        string DataType { get; set; }
    }

    public interface IArrayType
    {
        bool ArrayType { get; set; }
    }

    public interface IOPCConnection
    {
        /// <summary>
        /// Read-only; OPC connection objects answer true.
        /// </summary>
        bool IsOPCConnection { get; }
    }

    public interface ISelectedLink
    {
        bool RefreshLinks { get; set; }
    }

    public interface IItemID
    {
        /// <summary>
        /// Shown as "Tag", the same text CommonHelper.GetObjectType checks for.
        /// </summary>
        [DisplayName("Tag")]
        string ItemID { get; set; }
    }

    public interface IColumnName
    {
        string ColumnName { get; set; }
    }

    public interface ISelectedIndex
    {
        int SelectedIndex { get; set; }
    }

    /// <summary>
    /// Names of the connections selected in the connections view
    /// </summary>
    public class SelectedConnectionsList : List<string>
    {
    }
}
