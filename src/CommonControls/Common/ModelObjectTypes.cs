namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// The kinds of provider and consumer, named as their model types.
    /// </summary>
    public enum ModelObjectTypes
    {
        /// <summary>
        /// NULL comes first, so it is the value 0 and the default of any unset field of this type.
        /// </summary>
        NULL,
        LinkData,
        DatabaseProviderData,
        DyDatabaseProviderData,
        OPCDAProviderData,
        OPCXMLProviderData,
        SendReceiveProviderData,
        WinCCUAProviderData,
        WinCCOLEDBProviderData,
        OPCUAProviderData,
        DatabaseConsumerData,
        DyDatabaseConsumerData,
        OPCDAConsumerData,
        OPCXMLConsumerData,
        SendReceiveConsumerData,
        WinCCUAConsumerData,
        CSVConsumerData,
        ExcelConsumerData,
        IDBOPCServerConsumerData,
        FreeTextEditorConsumerData,
        OPCUAConsumerData
    }

    /// <summary>
    /// How a default connection name is made; the names the option views tag their radio buttons with are aliases.
    /// </summary>
    public enum CustomNameTypes
    {
        Provider,
        Consumer,
        ProviderToConsumer,

        /// <summary>
        /// Each alias has the same value as its partner (NameEqualToSource == Provider == 0), so
        /// ToString or Enum.GetName on such a value may give either name.
        /// </summary>
        NameEqualToSource = Provider,
        NameEqualToTarget = Consumer,
        NameEqualToTargetSource = ProviderToConsumer
    }
}
