namespace Siemens.Welrator.Hmi.WinCCIDB.Common
{
    /// <summary>
    /// Constant Members
    /// </summary>
    internal sealed class ConstantMembers
    {
        #region Constructors
        /// <summary>
        /// Prevents a default instance of the <see cref="ConstantMembers"/> class from being created.
        /// </summary>
        private ConstantMembers()
        {
        }
        #endregion

        #region Resource Strings
        /// <summary>
        /// Member variable Group.
        /// </summary>
        internal const string Group = "Group";

        /// <summary>
        /// Member variable Uid.
        /// </summary>
        internal const string Uid = "UID";

        /// <summary>
        /// Member variable ConnectionOnly.
        /// </summary>
        internal const string ConnectionOnly = "Connection";

        /// <summary>
        /// Member variable LinkOnly.
        /// </summary>
        internal const string LinkOnly = "Link";

        /// <summary>
        /// Member variable Bridges.
        /// </summary>
        internal const string Bridges = "Bridges";

        /// <summary>
        /// Member variable ProjectMenuNewCommand.
        /// </summary>
        internal const string ProjectMenuNewCommand = "ProjectMenu.NewCommand";

        /// <summary>
        /// Member variable EditorID.
        /// </summary>
        internal const string EditorID = "EditorID";

        /// <summary>
        /// Member variable ProjectTreeViewID.
        /// </summary>
        internal const string ProjectTreeViewID = "ProjectTreeViewID";

        /// <summary>
        /// Member variable InspectorViewID.
        /// </summary>
        internal const string InspectorViewID = "InspectorViewID";

        /// <summary>
        /// Member variable ApplicationShowInspectorView.
        /// </summary>
        internal const string ApplicationShowInspectorView = "Application.ShowInspectorView";

        /// <summary>
        /// Member variable ApplicationShowPNVView.
        /// </summary>
        internal const string ApplicationShowPNVView = "Application.ShowPNVView";

        /// <summary>
        /// Member variable ConfigMenuAddNewLink.
        /// </summary>
        internal const string ConfigMenuAddNewLink = "ConfigurationMenu.AddNewLinkCommand";

        /// <summary>
        /// Member variable ApplicationEditObject.
        /// </summary>
        internal const string ApplicationEditObject = "Application.EditObject";

        /// <summary>
        /// Member variable ProjectMenuSaveCommand.
        /// </summary>
        internal const string ProjectMenuSaveCommand = "ProjectMenu.SaveCommand";

        /// <summary>
        /// Member variable ApplicationSaveProject.
        /// </summary>
        internal const string ApplicationSaveProject = "Application.SaveProject";

        /// <summary>
        /// Member variable ApplicationNewProject.
        /// </summary>
        internal const string ApplicationNewProject = "Application.NewProject";

        /// <summary>
        /// Member variable ProjectMenuOpenCommand.
        /// </summary>
        internal const string ProjectMenuOpenCommand = "ProjectMenu.OpenCommand";

        /// <summary>
        /// Member variable ApplicationOpenProject.
        /// </summary>
        internal const string ApplicationOpenProject = "Application.OpenProject";

        /// <summary>
        /// Member variable PnvDeleteConnection.
        /// </summary>
        internal const string PnvDeleteConnection = "PNV.ConnectionNode.Delete";

        /// <summary>
        /// Member variable Common Delete.
        /// </summary>
        internal const string CommonDelete = "Common.Delete";

        /// <summary>
        /// Member variable ConnectionsView.
        /// </summary>
        internal const string ConnectionsView = "Siemens.Welrator.Hmi.WinCCIDB.ConnectionsView";

        /// <summary>
        /// Member variable MappingOptionsConnectionsView.
        /// </summary>
        internal const string MappingOptionsConnectionsView = "Siemens.Welrator.Hmi.WinCCIDB.MappingOptions.ConnectionsView";

        /// <summary>
        /// Member variable ConnectionMappingOptions.
        /// </summary>
        internal const string ConnectionMappingOptions = "Siemens.Welrator.Hmi.WinCCIDB.ConnectionMappingOptions";

        /// <summary>
        /// Member variable ApplicationGotoNavigation.
        /// </summary>
        internal const string ApplicationGotoNavigation = "Application.GotoNavigation";

        /// <summary>
        /// Member variable ApplicationSaveAsProject.
        /// </summary>
        internal const string ApplicationSaveAsProject = "Application.SaveProjectAs";

        /// <summary>
        /// Member variable ApplicationDeleteProject.
        /// </summary>
        internal const string ApplicationDeleteProject = "Application.DeleteProject";

        /// <summary>
        /// Member variable ApplicationCloseProject.
        /// </summary>
        internal const string ApplicationCloseProject = "Application.CloseProject";

        /// <summary>
        /// Member variable ProjectMenuSaveAsCommand.
        /// </summary>
        internal const string ProjectMenuSaveAsCommand = "ProjectMenu.SaveAsCommand";

        /// <summary>
        /// Member variable ProjectMenuDeleteCommand.
        /// </summary>
        internal const string ProjectMenuDeleteCommand = "ProjectMenu.DeleteCommand";

        /// <summary>
        /// Member variable ProjectMenuCloseCommand.
        /// </summary>
        internal const string ProjectMenuCloseCommand = "ProjectMenu.CloseCommand";

        /// <summary>
        /// Member variable ProjectMenuImportXMLCommand.
        /// </summary>
        internal const string ProjectMenuImportXMLCommand = "ProjectMenu.ImportXMLCommand";

        /// <summary>
        /// Member variable ProjectMenuExportXMLCommand.
        /// </summary>
        internal const string ProjectMenuExportXMLCommand = "ProjectMenu.ExportXMLCommand";

        /// <summary>
        /// Member variable RTStartCommand.
        /// </summary>
        internal const string RTStartCommand = "ProjectMenu.StartRTCommand";

        /// <summary>
        /// Member variable RTStopCommand.
        /// </summary>
        internal const string RTStopCommand = "ProjectMenu.StopRTCommand";

        /// <summary>
        /// Member variable ConfigMenuConnectCommand.
        /// </summary>
        internal const string ConfigMenuConnectCommand = "ConfigurationMenu.ConnectCommand";

        /// <summary>
        /// Member variable PnvDeleteAllConnections.
        /// </summary>
        internal const string PnvDeleteAllConnections = "PNV.ConnectionList.DeleteAllConnections";

        /// <summary>
        /// Member variable ConfigMenuDeleteConnectionCommand.
        /// </summary>
        internal const string ConfigMenuDeleteConnectionCommand = "ConfigurationMenu.DeleteConnectionCommand";

        /// <summary>
        /// Member variable ConfigurationMenuModifyConnectionCommand.
        /// </summary>
        internal const string ConfigMenuModifyConnectionCommand = "ConfigurationMenu.ModifyConnectionCommand";

        /// <summary>
        /// Member variable ConfigurationMenuDeleteAllConnections.
        /// </summary>
        internal const string ConfigurationMenuDeleteAllConnections = "ConfigurationMenu.DeleteAllConnections";

        /// <summary>
        /// Member variable ConfigMenuAddNewLinkCommand.
        /// </summary>
        internal const string ConfigMenuAddNewLinkCommand = "ConfigurationMenu.AddNewLinkCommand";

        /// <summary>
        /// Member variable ConfigMenuDeleteAllLinksCommand.
        /// </summary>
        internal const string ConfigMenuDeleteAllLinksCommand = "ConfigurationMenu.DeleteAllLinksCommand";

        /// <summary>
        /// Member variable RuntimeMenuRuntimeConfigurationCommand.
        /// </summary>
        internal const string RuntimeMenuRuntimeConfigurationCommand = "RuntimeMenu.RuntimeConfigurationCommand";

        /// <summary>
        /// Member variable HelpMenuShowHelpCommand.
        /// </summary>
        internal const string HelpMenuShowHelpCommand = "HelpMenu.ShowHelpCommand";

        /// <summary>
        /// Member variable HelpMenuAboutCommand.
        /// </summary>
        internal const string HelpMenuAboutCommand = "HelpMenu.AboutCommand";

        /// <summary>
        /// Member variable ApplicationEditObjectCommand.
        /// </summary>
        internal const string ApplicationEditObjectCommand = "Application.EditObject";

        /// <summary>
        /// Member variable PnvDeleteLinkCommand.
        /// </summary>
        internal const string PnvDeleteLinkCommand = "PNV.LinkNode.Delete";

        /// <summary>
        /// Member variable PnvAddLinkCommand.
        /// </summary>
        internal const string PnvAddLinkCommand = "PNV.LinkNode.AddLinksXml";

        /// <summary>
        /// Member variable PnvExportLinkCommand.
        /// </summary>
        internal const string PnvExportLinkCommand = "PNV.LinkNode.ExportLinks";

        /// <summary>
        /// Member variable NewLinkToProject.
        /// </summary>
        internal const string NewLinkToProject = "Siemens.Automation.ObjectFrame.CoreDataContainer.NewLinkToProject";

        /// <summary>
        /// Member variable Link.
        /// </summary>
        internal const string Link = "Siemens.Automation.ObjectFrame.CoreDataContainer.LinkToProject";

        /// <summary>
        /// Member variable Provider.
        /// </summary>
        internal const string Provider = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Provider";

        /// <summary>
        /// Member variable Consumer.
        /// </summary>
        internal const string Consumer = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer";

        /// <summary>
        /// Member variable Settings.
        /// </summary>
        internal const string Settings = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings";

        /// <summary>
        /// Member variable Setting.
        /// </summary>
        internal const string Setting = "Setting";

        /// <summary>
        /// Member variable SettingsProviderConnection.
        /// </summary>
        internal const string SettingsProviderConnection = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.SettingsData.SettingsToProviderConnectionData";

        /// <summary>
        /// Member variable SettingsConsumerConnection.
        /// </summary>
        internal const string SettingsConsumerConnection = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.SettingsData.SettingsToConsumerConnectionData";

        /// <summary>
        /// Member variable SettingsConsumerConnectionAttribute.
        /// </summary>
        internal const string SettingsConsumerConnectionAttribute = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConsumerConnectionType";

        /// <summary>
        /// Member variable ConnectionList.
        /// </summary>
        internal const string ConnectionList = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList";

        /// <summary>
        /// Member variable Connection.
        /// </summary>
        internal const string Connection = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection";

        /// <summary>
        /// Member variable ConnectionName.
        /// </summary>
        internal const string ConnectionName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName";

        /// <summary>
        /// Member variable CustomNameExt.
        /// </summary>
        internal const string CustomNameExt = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.CustomNameOptions";

        /// <summary>
        /// Member variable TempCustomNameExt.
        /// </summary>
        internal const string TempCustomNameExt = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions";

        /// <summary>
        /// Member variable EnableDefault.
        /// </summary>
        internal const string EnableDefault = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.EnableDefault";

        /// <summary>
        /// Member variable TempCustomName.
        /// </summary>
        internal const string TempCustomName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.TempCustomName";

        /// <summary>
        /// Member variable CustomName.
        /// </summary>
        internal const string CustomName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.CustomName";

        /// <summary>
        /// Member variable ShortDescProvider
        /// </summary>
        internal const string ShortDescProvider = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData.ShortDescProvider";
        
        /// <summary>
        /// Member variable ShortDescProviderOnly
        /// </summary>
        internal const string ShortDescProviderOnly = "ShortDescProvider";

        /// <summary>
        /// Member variable ShortDescConsumer
        /// </summary>
        internal const string ShortDescConsumer = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData.ShortDescConsumer";
       
        /// <summary>
        /// Member variable ShortDescConsumerOnly
        /// </summary>
        internal const string ShortDescConsumerOnly = "ShortDescConsumer";

        /// <summary>
        /// Member variable IDBRTProcessName.
        /// </summary>
        internal const string IDBRTProcessName = "idb_v7_rt";

        /// <summary>
        /// Member variable IDBRTCFGFilePath.
        /// </summary>
        internal const string IDBRTCFGFilePath = @"C:\ProgramData\Siemens\IndustrialDataBridge\idbrtservice.cfg";

        /// <summary>
        /// Member variable IDBRTCFGAutoStartFileNode.
        /// </summary>
        internal const string IDBRTCFGAutoStartFileNode = "/IDBRTService/AutoStartFile";

        /// <summary>
        /// Member variable IDBRTCFGAutoStartNode.
        /// </summary>
        internal const string IDBRTCFGAutoStartNode = "/IDBRTService/AutoStart";

        /// <summary>
        /// Member variable IDBRTServiceName.
        /// </summary>
        internal const string IDBRTServiceName = "IndustrialDataBridge Runtime";

        /// <summary>
        /// Member variable IDBRTEXEName.
        /// </summary>
        internal const string IDBRTEXEName = "idb_v7_rt.exe";

        /// <summary>
        /// Member variable Zero.
        /// </summary>
        internal const string Zero = "0";

        /// <summary>
        /// Member variable One.
        /// </summary>
        internal const string One = "1";

        /// <summary>
        /// Member variable Two.
        /// </summary>
        internal const string Two = "2";

        /// <summary>
        /// Member variable Three.
        /// </summary>
        internal const string Three = "3";

        /// <summary>
        /// Member variable Thousand.
        /// </summary>
        internal const string Thousand = "1000";

        /// <summary>
        /// Member variable AutoStartFilePathNode.
        /// </summary>
        internal const string AutoStartFilePathNode = "AutoStartFile";

        /// <summary>
        /// Member variable WaitTimeNode.
        /// </summary>
        internal const string WaitTimeNode = "AutoStartZeit";

        /// <summary>
        /// Member variable AutoStartNode.
        /// </summary>
        internal const string AutoStartNode = "AutoStart";

        /// <summary>
        /// Member variable AutoTraceNode.
        /// </summary>
        internal const string AutoTraceNode = "AutoStartTrace";

        /// <summary>
        /// Member variable Version.
        /// </summary>
        internal const string Version = "version";

        /// <summary>
        /// Member variable PnvNodeDragDropObject.
        /// </summary>
        internal const string PnvNodeDragDropObject = "PNVNode.DragDropObject";

        /// <summary>
        /// Member variable ProviderData.
        /// </summary>
        internal const string ProviderData = "ProviderData";

        /// <summary>
        /// Member variable Enus.
        /// </summary>
        internal const string Enus = "en-US";

        /// <summary>
        /// Member variable ProvideNode.
        /// </summary>
        internal const string ProvideNode = "Provider";

        /// <summary>
        /// Member variable PnvGroupFolderCreate.
        /// </summary>
        internal const string PnvGroupFolderCreate = "FolderService.CreateFolder";

        /// <summary>
        /// Member variable ProjectPath.
        /// </summary>
        internal const string ProjectPath = "ProjectPath";

        /// <summary>
        /// Member variable ProjectComment.
        /// </summary>
        internal const string ProjectComment = "ProjectComment";

        /// <summary>
        /// Member variable ProjectAuthor.
        /// </summary>
        internal const string ProjectAuthor = "ProjectAuthor";

        /// <summary>
        /// Member variable ProjectSaveAsRequired.
        /// </summary>
        internal const string ProjectSaveAsRequired = "ProjectSaveAsRequired";

        /// <summary>
        /// Member variable Flags.
        /// </summary>
        internal const string Flags = "Flags";

        /// <summary>
        /// Member variable LastChange.
        /// </summary>
        internal const string LastChange = "LastChange";

        /// <summary>
        /// Member variable ConnectionNameType.
        /// </summary>
        internal const string ConnectionNameType = "ConnectionNameType";

        /// <summary>
        /// Member variable Version10.
        /// </summary>
        internal const string Version10 = "1.0";

        /// <summary>
        /// Member variable Utf8.
        /// </summary>
        internal const string Utf8 = "utf-8";

        /// <summary>
        /// Member variable ConnectionNameTypeNS.
        /// </summary>
        internal const string ConnectionNameTypeNS = "NS";

        /// <summary>
        /// Member variable Grp.
        /// </summary>
        internal const string Grp = "Grp";
        #endregion

        #region Graphical Links Constants
        /// <summary>
        /// Member variable ProviderHorizontalPosition.
        /// </summary>
        internal const int ProviderHorizontalPosition = 224;

        /// <summary>
        /// Member variable LinkNameHorizontalPosition.
        /// </summary>
        internal const int LinkNameHorizontalPosition = 12;

        /// <summary>
        /// Member variable GridSpacing.
        /// </summary>
        internal const int GridSpacing = 20;

        /// <summary>
        /// Member variable BlockHeight.
        /// </summary>
        internal const int BlockHeight = 100;

        /// <summary>
        /// Member variable BlockWidth.
        /// </summary>
        internal const int BlockWidth = 120;

        /// <summary>
        /// Member variable LinkNameWidth.
        /// </summary>
        internal const int LinkNameWidth = 200;

        /// <summary>
        /// Member variable LinkLineWidth.
        /// </summary>
        internal const int LinkLineWidth = 1;

        /// <summary>
        /// Member variable SelectedLinkLineWidth.
        /// </summary>
        internal const int SelectedLinkLineWidth = 2;

        /// <summary>
        /// Member variable GraphicalLinkView.
        /// </summary>
        internal const string GraphicalLinksView = "Siemens.Welrator.Hmi.WinCCIDB.GraphicalLinksView";

        /// <summary>
        /// Member variable RefreshGridAttribute.
        /// </summary>
        internal const string RefreshGridAttribute = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISelectedLink.RefreshLinks";

        /// <summary>
        /// Member variable ConfigurationMenuAddLinkGraphicCommand.
        /// </summary>
        internal const string ConfigurationMenuAddLinkGraphicCommand = "ConfigurationMenu.AddLinkGraphicCommand";
        
        /// <summary>
        /// Member variable ProviderPointIndex.
        /// </summary>
        internal const int ProviderPointIndex = 0;

        /// <summary>
        /// Member variable FirstBendIndex.
        /// </summary>
        internal const int FirstBendIndex = 1;

        /// <summary>
        /// Member variable SecondBendIndex.
        /// </summary>
        internal const int SecondBendIndex = 2;

        /// <summary>
        /// Member variable ConsumerPointIndex.
        /// </summary>
        internal const int ConsumerPointIndex = 3;

        /// <summary>
        /// Member variable DefaultColumnCount.
        /// </summary>
        internal const int DefaultColumnCount = 10;

        /// <summary>
        /// Member variable DefaultRowCount.
        /// </summary>
        internal const int DefaultRowCount = 65;

        /// <summary>
        /// Member variable LinkGraphicToProject.
        /// </summary>
        internal const string LinkGraphicToProject = "Siemens.Automation.ObjectFrame.CoreDataContainer.LinkGraphicToProject";

        /// <summary>
        /// Member variable GraphicalLinksViewText.
        /// </summary>
        internal const string GraphicalLinksViewText = "Graphical links view";

        /// <summary>
        /// Names the graphical links view uses for the members above.
        /// </summary>
        internal const string RefreshLinkExpression = RefreshGridAttribute;
        /// <summary>
        /// This has the same key text as the Name property that ConnectionColumnMgr writes. The two
        /// are separate literals, so editing one does not change the other.
        /// </summary>
        internal const string CoreAttName = "Siemens.Automation.ObjectFrame.ICoreAttributes.Name";
        /// <summary>
        /// These are aliases rather than independent values. Being const, each is fixed at compile
        /// time to its source constant, for example ProviderHorizontalPosition, 224.
        /// </summary>
        internal const int ProviderConsumerXSpan = ProviderHorizontalPosition;
        /// <summary>
        /// This and the next three lines all equal GridSpacing, 20. Changing GridSpacing moves the
        /// provider and consumer start rows, the link band span and the element spacing together.
        /// </summary>
        internal const int ProviderStartYPosition = GridSpacing;
        internal const int ConsumerStartYPosition = GridSpacing;
        internal const int LinkBandSpan = GridSpacing;
        internal const int ElementYSpan = GridSpacing;
        /// <summary>
        /// The provider element is BlockWidth by BlockHeight, 120 by 100. The consumer X size also
        /// uses BlockWidth, so widening blocks widens both.
        /// </summary>
        internal const int OrgProviderElementXSize = BlockWidth;
        internal const int OrgProviderElementYSize = BlockHeight;
        internal const int OrgConsumerElementXSize = BlockWidth;

        #endregion    
    
        #region Colors
        /// <summary>
        /// The color in which a selected link is drawn.
        /// </summary>
        internal static readonly System.Drawing.Color SelectedLinkColor = System.Drawing.Color.White;

        /// <summary>
        /// The color in which a link is drawn.
        /// </summary>
        internal static readonly System.Drawing.Color LinkColor = System.Drawing.Color.Black;
        #endregion

        #region SR Languange Column Headers
        /// <summary>
        /// Member variable RuntimeServiceName.
        /// </summary>
        internal const string RuntimeServiceName = "IndustrialDataBridge Runtime";
        #endregion
    }
}
