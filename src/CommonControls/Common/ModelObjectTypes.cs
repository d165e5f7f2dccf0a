namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// The kinds of provider and consumer, named as their model types; the view and helper names are aliases of them.
    /// </summary>
    public enum ModelObjectTypes
    {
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
        OPCUAConsumerData,

        SCALE = DatabaseProviderData, OSProvider = DatabaseProviderData,
        UATAGPROVIDER = DyDatabaseProviderData, AlarmProvider = DyDatabaseProviderData,
        OPCDATAACCESSTAGPROVIDER = OPCDAProviderData, ArchiveTagsLongTerm = OPCDAProviderData,
        PROJECT = OPCXMLProviderData, GraphicalObject = OPCXMLProviderData,
        SERVER = SendReceiveProviderData, OtherProvider = SendReceiveProviderData,
        INTERNALCONNECTION = WinCCUAProviderData, TagProvider = WinCCUAProviderData,
        EXTERNALOBJECTCOLUMN = WinCCOLEDBProviderData, ArchiveTagsShortTerm = WinCCOLEDBProviderData,
        SCALETABLE = OPCUAProviderData, UserAdminProvider = OPCUAProviderData,
        CHARACTERSET = DatabaseConsumerData, OSConsumer = DatabaseConsumerData,
        LANGUAGE = DyDatabaseConsumerData, AlarmNotification = DyDatabaseConsumerData,
        ANALOGFORMATTING = OPCDAConsumerData, S7AlarmViewTagNotification = OPCDAConsumerData,
        APPLICATION = OPCXMLConsumerData, S7AlarmViewUserNotification = OPCXMLConsumerData,
        CHANNEL = SendReceiveConsumerData, GraphicalObjectNotification = SendReceiveConsumerData,
        CHANNELCONNECTION = WinCCUAConsumerData, S7TagViewNotification = WinCCUAConsumerData,
        ANALOGDISPLAYVALUE = CSVConsumerData, LongTermArchiveViewNotification = CSVConsumerData,
        ACTIVATIONPROFILEANALOG = ExcelConsumerData, ReportNotification = ExcelConsumerData,
        UNIT = IDBOPCServerConsumerData, ShortTermArchiveViewNotification = IDBOPCServerConsumerData,
        MESSAGE = FreeTextEditorConsumerData, StandardTagViewNotification = FreeTextEditorConsumerData,
        DISCRETEDISPLAYVALUE = OPCUAConsumerData, UserAdminViewNotification = OPCUAConsumerData
    }

    /// <summary>
    /// How a default connection name is made; the names the option views tag their radio buttons with are aliases.
    /// </summary>
    public enum CustomNameTypes
    {
        Provider,
        Consumer,
        ProviderToConsumer,

        NameEqualToSource = Provider, AutoTarget = Provider,
        NameEqualToTarget = Consumer, TargetToSource = Consumer,
        NameEqualToTargetSource = ProviderToConsumer, SourceToTarget = ProviderToConsumer
    }
}
