/*
 * Gives the rest of the program typed access to localized strings and icons embedded in the
 * assembly. Each string property asks one shared ResourceManager for a fixed key in the culture
 * held by Culture, and that manager is created on first use. Each icon property goes through
 * LoadIcon, which opens an embedded .ico stream by name and builds a new Icon from it. All state
 * is static: the cached manager and the chosen culture. Setting Culture changes the language of
 * every later string lookup, while icons do not depend on it.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Siemens.Welrator.Hmi.WinCCIDB.Common
{
    /// <summary>
    /// Strings (Resources.resx) and icons (Icons/*.ico) of the plug-in.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Cached manager. It stays null until the ResourceManager getter first runs, then that one
        /// instance serves every string lookup in the class.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Culture passed to each GetString call. While it is null, ResourceManager uses the
        /// current thread's UI culture, so strings follow the user interface language unless
        /// Culture is set.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// The class holds no instance state and every member is static, so an instance gives
        /// access to nothing extra.
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// Lazily built manager for the embedded string table; every string property below reads
        /// through it.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                // Construction happens only on the first read; later reads return the cached
                // object.
                if (resourceMan == null)
                {
                    // The base name must match the manifest name of the compiled string table in
                    // this assembly. If it does not, a lookup throws
                    // MissingManifestResourceException instead of returning null. Tables for other
                    // cultures are searched for relative to this same assembly.
                    resourceMan = new ResourceManager("Siemens.Welrator.Hmi.WinCCIDB.Common.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the culture for all string properties at once. Every property reads the field
        /// again on each call, so a change affects the next property read but not strings a caller
        /// already holds.
        /// </summary>
        internal static CultureInfo Culture
        {
            // Returns null until a culture has been assigned.
            get { return resourceCulture; }
            // Assigning null restores the fallback to the thread's UI culture.
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Loads an embedded icon by its short name. The full manifest name is the fixed Icons
        /// prefix, then the name, then ".ico"; for example, "ICO_SR" is looked up as the prefix
        /// followed by "ICO_SR.ico". The match is exact, so an icon file must be embedded under
        /// that name for its property to work.
        /// </summary>
        private static Icon LoadIcon(string name)
        {
            // GetManifestResourceStream returns null when no resource has the built name, and the
            // Icon constructor does not accept a null stream. A wrong or missing name therefore
            // fails here, at the first read of the property, not when the assembly loads.
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Siemens.Welrator.Hmi.WinCCIDB.Common.Icons." + name + ".ico"))
            {
                // The Icon is built while the stream is still open, and the using block disposes
                // the stream only after the constructor returns. A new Icon is created on every
                // call, so the caller owns it and nothing in this class disposes it.
                return new Icon(stream);
            }
        }

        /// <summary>
        /// Each string property passes its own key, spelled as it is in the string table. The
        /// lookup is case-sensitive by default, and a key absent from every culture gives null, not
        /// an exception.
        /// </summary>
        internal static string AboutWinCCIDBResX
        {
            // If resourceCulture names a culture that has no entry for this key, ResourceManager
            // falls back through parent cultures to the neutral table before giving up.
            get { return ResourceManager.GetString("AboutWinCCIDBResX", resourceCulture); }
        }

        internal static string COM_AccessRightWriteResX
        {
            get { return ResourceManager.GetString("COM_AccessRightWriteResX", resourceCulture); }
        }

        internal static string COM_CoreConsumerResX
        {
            get { return ResourceManager.GetString("COM_CoreConsumerResX", resourceCulture); }
        }

        internal static string COM_CoreProviderResX
        {
            get { return ResourceManager.GetString("COM_CoreProviderResX", resourceCulture); }
        }

        internal static string COM_IDBConfigHeaderResX
        {
            get { return ResourceManager.GetString("COM_IDBConfigHeaderResX", resourceCulture); }
        }

        internal static string COM_LinkResX
        {
            get { return ResourceManager.GetString("COM_LinkResX", resourceCulture); }
        }

        internal static string COM_MessageConsumerConnResX
        {
            get { return ResourceManager.GetString("COM_MessageConsumerConnResX", resourceCulture); }
        }

        internal static string COM_MessageConsumerResX
        {
            get { return ResourceManager.GetString("COM_MessageConsumerResX", resourceCulture); }
        }

        internal static string COM_MessageProviderConnResX
        {
            get { return ResourceManager.GetString("COM_MessageProviderConnResX", resourceCulture); }
        }

        internal static string COM_MessageProviderResX
        {
            get { return ResourceManager.GetString("COM_MessageProviderResX", resourceCulture); }
        }

        internal static string COM_Msg_AddConnectionErrorResX
        {
            get { return ResourceManager.GetString("COM_Msg_AddConnectionErrorResX", resourceCulture); }
        }

        internal static string COM_VersionInfoLabelResX
        {
            get { return ResourceManager.GetString("COM_VersionInfoLabelResX", resourceCulture); }
        }

        internal static string COM_VersionLabelResX
        {
            get { return ResourceManager.GetString("COM_VersionLabelResX", resourceCulture); }
        }

        internal static string COM_WarningResX
        {
            get { return ResourceManager.GetString("COM_WarningResX", resourceCulture); }
        }

        internal static string DB_ErrorConfigurationResX
        {
            get { return ResourceManager.GetString("DB_ErrorConfigurationResX", resourceCulture); }
        }

        internal static string DB_EwhileSettingDataTypeProviderResX
        {
            get { return ResourceManager.GetString("DB_EwhileSettingDataTypeProviderResX", resourceCulture); }
        }

        internal static string DB_InformationResX
        {
            get { return ResourceManager.GetString("DB_InformationResX", resourceCulture); }
        }

        internal static string MenuBar_RuntimeMenu_RuntimeConfigurationResX
        {
            get { return ResourceManager.GetString("MenuBar_RuntimeMenu_RuntimeConfigurationResX", resourceCulture); }
        }

        internal static string Message_DeleteAllConns_ConfirmationTextResX
        {
            get { return ResourceManager.GetString("Message_DeleteAllConns_ConfirmationTextResX", resourceCulture); }
        }

        internal static string Message_DeleteAllLinks_ConfirmationTextResX
        {
            get { return ResourceManager.GetString("Message_DeleteAllLinks_ConfirmationTextResX", resourceCulture); }
        }

        internal static string Message_DeleteConnection_ConfirmationTextResX
        {
            get { return ResourceManager.GetString("Message_DeleteConnection_ConfirmationTextResX", resourceCulture); }
        }

        internal static string Message_DeleteLink_ConfirmationTextResX
        {
            get { return ResourceManager.GetString("Message_DeleteLink_ConfirmationTextResX", resourceCulture); }
        }

        internal static string Message_DialogHeader_ConfirmationResX
        {
            get { return ResourceManager.GetString("Message_DialogHeader_ConfirmationResX", resourceCulture); }
        }

        internal static string Message_DialogHeader_MessageResX
        {
            get { return ResourceManager.GetString("Message_DialogHeader_MessageResX", resourceCulture); }
        }

        internal static string Message_LinkNameErrorResX
        {
            get { return ResourceManager.GetString("Message_LinkNameErrorResX", resourceCulture); }
        }

        internal static string MM_ArrayTypeNotSupportedResX
        {
            get { return ResourceManager.GetString("MM_ArrayTypeNotSupportedResX", resourceCulture); }
        }

        internal static string MM_CheckAllResX
        {
            get { return ResourceManager.GetString("MM_CheckAllResX", resourceCulture); }
        }

        internal static string MM_ConnectionNameEmptyResX
        {
            get { return ResourceManager.GetString("MM_ConnectionNameEmptyResX", resourceCulture); }
        }

        internal static string MM_DeleteAlreadyExistsResX
        {
            get { return ResourceManager.GetString("MM_DeleteAlreadyExistsResX", resourceCulture); }
        }

        internal static string MM_GraphicalLinksMaxWarnResX
        {
            get { return ResourceManager.GetString("MM_GraphicalLinksMaxWarnResX", resourceCulture); }
        }

        internal static string MM_ProviderConsumerDataTypeMapResX
        {
            get { return ResourceManager.GetString("MM_ProviderConsumerDataTypeMapResX", resourceCulture); }
        }

        internal static string MM_RuntimeServiceMsg_ResX
        {
            get { return ResourceManager.GetString("MM_RuntimeServiceMsg_ResX", resourceCulture); }
        }

        internal static string MM_SelectLinksHeaderResX
        {
            get { return ResourceManager.GetString("MM_SelectLinksHeaderResX", resourceCulture); }
        }

        internal static string MM_WhereAlreadyExistsResX
        {
            get { return ResourceManager.GetString("MM_WhereAlreadyExistsResX", resourceCulture); }
        }

        internal static string MM_WinCCTagAlreadyExistsResX
        {
            get { return ResourceManager.GetString("MM_WinCCTagAlreadyExistsResX", resourceCulture); }
        }

        internal static string OPCXML_ConsumerConnectionResX
        {
            get { return ResourceManager.GetString("OPCXML_ConsumerConnectionResX", resourceCulture); }
        }

        internal static string NewLinkResX
        {
            get { return ResourceManager.GetString("NewLinkResX", resourceCulture); }
        }

        internal static string COM_ConsumerResX
        {
            get { return ResourceManager.GetString("COM_ConsumerResX", resourceCulture); }
        }

        /// <summary>
        /// This key is separate from COM_ProviderResX further down. The two are looked up
        /// independently, so editing one table entry leaves the other text unchanged.
        /// </summary>
        internal static string COM_ProviderColonResX
        {
            get { return ResourceManager.GetString("COM_ProviderColonResX", resourceCulture); }
        }

        internal static string NewLink_LinkNameLabelResX
        {
            get { return ResourceManager.GetString("NewLink_LinkNameLabelResX", resourceCulture); }
        }

        internal static string RC_ConnectActivateLinkResX
        {
            get { return ResourceManager.GetString("RC_ConnectActivateLinkResX", resourceCulture); }
        }

        internal static string StartupOptionGroupBoxResX
        {
            get { return ResourceManager.GetString("StartupOptionGroupBoxResX", resourceCulture); }
        }

        internal static string OpenExistingFileResX
        {
            get { return ResourceManager.GetString("OpenExistingFileResX", resourceCulture); }
        }

        internal static string WaitBeforeConnectResX
        {
            get { return ResourceManager.GetString("WaitBeforeConnectResX", resourceCulture); }
        }

        internal static string COM_AutoActivateTraceResX
        {
            get { return ResourceManager.GetString("COM_AutoActivateTraceResX", resourceCulture); }
        }

        internal static string Settings_ConnectionsPageResX
        {
            get { return ResourceManager.GetString("Settings_ConnectionsPageResX", resourceCulture); }
        }

        internal static string ConnectionMappingSettingsGroupBoxResX
        {
            get { return ResourceManager.GetString("ConnectionMappingSettingsGroupBoxResX", resourceCulture); }
        }

        internal static string NameEqualToSourceRadioButtonResX
        {
            get { return ResourceManager.GetString("NameEqualToSourceRadioButtonResX", resourceCulture); }
        }

        internal static string NameEqualToTargetRadioButtonResX
        {
            get { return ResourceManager.GetString("NameEqualToTargetRadioButtonResX", resourceCulture); }
        }

        internal static string NameEqualToTargetSourceRadioButtonResX
        {
            get { return ResourceManager.GetString("NameEqualToTargetSourceRadioButtonResX", resourceCulture); }
        }

        internal static string EnableDefaultNameCheckBoxResX
        {
            get { return ResourceManager.GetString("EnableDefaultNameCheckBoxResX", resourceCulture); }
        }

        internal static string COM_ConnectionNameResX
        {
            get { return ResourceManager.GetString("COM_ConnectionNameResX", resourceCulture); }
        }

        internal static string MM_DefaultNameOptionsResX
        {
            get { return ResourceManager.GetString("MM_DefaultNameOptionsResX", resourceCulture); }
        }

        internal static string Message_ConsumerComboBox_SelectionErrorResX
        {
            get { return ResourceManager.GetString("Message_ConsumerComboBox_SelectionErrorResX", resourceCulture); }
        }

        internal static string Message_ProviderComboBox_SelectionErrorResX
        {
            get { return ResourceManager.GetString("Message_ProviderComboBox_SelectionErrorResX", resourceCulture); }
        }

        internal static string Message_LinkNameEmptyResX
        {
            get { return ResourceManager.GetString("Message_LinkNameEmptyResX", resourceCulture); }
        }

        internal static string MenuBar_HelpMenu_AboutResX
        {
            get { return ResourceManager.GetString("MenuBar_HelpMenu_AboutResX", resourceCulture); }
        }

        internal static string MM_ConnectionNameLabelResX
        {
            get { return ResourceManager.GetString("MM_ConnectionNameLabelResX", resourceCulture); }
        }

        internal static string COM_ProviderResX
        {
            get { return ResourceManager.GetString("COM_ProviderResX", resourceCulture); }
        }

        internal static string MM_ConsumerLabelResX
        {
            get { return ResourceManager.GetString("MM_ConsumerLabelResX", resourceCulture); }
        }

        internal static string NewLink_ComboBoxItem_DatabaseResX
        {
            get { return ResourceManager.GetString("NewLink_ComboBoxItem_DatabaseResX", resourceCulture); }
        }

        internal static string COM_DyDatabaseResX
        {
            get { return ResourceManager.GetString("COM_DyDatabaseResX", resourceCulture); }
        }

        internal static string COM_OPCDataAccessResX
        {
            get { return ResourceManager.GetString("COM_OPCDataAccessResX", resourceCulture); }
        }

        internal static string NewLink_ComboBoxItem_OPCXMLResX
        {
            get { return ResourceManager.GetString("NewLink_ComboBoxItem_OPCXMLResX", resourceCulture); }
        }

        internal static string NewLink_ComboBoxItem_SendReceiveResX
        {
            get { return ResourceManager.GetString("NewLink_ComboBoxItem_SendReceiveResX", resourceCulture); }
        }

        internal static string NewLink_ComboBoxItem_WinCCUserArchiveResX
        {
            get { return ResourceManager.GetString("NewLink_ComboBoxItem_WinCCUserArchiveResX", resourceCulture); }
        }

        internal static string NewLink_ComboBoxItem_WinCCOLEDBResX
        {
            get { return ResourceManager.GetString("NewLink_ComboBoxItem_WinCCOLEDBResX", resourceCulture); }
        }

        internal static string NewLink_ComboBoxItem_OPCUAResX
        {
            get { return ResourceManager.GetString("NewLink_ComboBoxItem_OPCUAResX", resourceCulture); }
        }

        internal static string COM_CSVTxtResX
        {
            get { return ResourceManager.GetString("COM_CSVTxtResX", resourceCulture); }
        }

        internal static string NewLink_ComboBoxItem_ExcelResX
        {
            get { return ResourceManager.GetString("NewLink_ComboBoxItem_ExcelResX", resourceCulture); }
        }

        internal static string COM_IDBOPCServerResX
        {
            get { return ResourceManager.GetString("COM_IDBOPCServerResX", resourceCulture); }
        }

        /// <summary>
        /// This key ends in "Resx" rather than the "ResX" used by the other keys. Because the
        /// lookup is case-sensitive, the table entry must use this same spelling or the property
        /// returns null.
        /// </summary>
        internal static string ComFreeTextEditorResx
        {
            get { return ResourceManager.GetString("ComFreeTextEditorResx", resourceCulture); }
        }

        /// <summary>
        /// The icon properties work differently from the strings. They ignore Culture, read the
        /// manifest directly instead of going through ResourceManager, and return a fresh Icon on
        /// each read. A caller that reads one repeatedly gets one new object per read, and
        /// disposing each one is up to that caller.
        /// </summary>
        internal static Icon ICO_DB
        {
            // The argument is the file name under Icons without its extension; LoadIcon adds the
            // prefix and ".ico".
            get { return LoadIcon("ICO_DB"); }
        }

        internal static Icon ICO_DyDB
        {
            get { return LoadIcon("ICO_DyDB"); }
        }

        internal static Icon ICO_Excel
        {
            get { return LoadIcon("ICO_Excel"); }
        }

        internal static Icon ICO_FreeTextEditor
        {
            get { return LoadIcon("ICO_FreeTextEditor"); }
        }

        internal static Icon ICO_OPC_DA
        {
            get { return LoadIcon("ICO_OPC_DA"); }
        }

        internal static Icon ICO_OPC_UA
        {
            get { return LoadIcon("ICO_OPC_UA"); }
        }

        internal static Icon ICO_OPC_XML
        {
            get { return LoadIcon("ICO_OPC_XML"); }
        }

        internal static Icon ICO_OPCServer
        {
            get { return LoadIcon("ICO_OPCServer"); }
        }

        internal static Icon ICO_SR
        {
            get { return LoadIcon("ICO_SR"); }
        }

        internal static Icon ICO_TextFile
        {
            get { return LoadIcon("ICO_TextFile"); }
        }

        internal static Icon ICO_WinCC_OLEDB
        {
            get { return LoadIcon("ICO_WinCC_OLEDB"); }
        }

        internal static Icon ICO_WinCC_UA
        {
            // Like the other icon getters, this one throws when read if its embedded file has been
            // removed or renamed, because LoadIcon then gets a null stream.
            get { return LoadIcon("ICO_WinCC_UA"); }
        }
    }
}
