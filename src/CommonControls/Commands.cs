/*
 * Gives the plug-in's command id strings readable names, grouped by where the command appears: the
 * project, runtime, configuration and help menus, application-wide actions and project tree nodes.
 * Each name only aliases a ConstantMembers constant. Because these are C# constants, their values
 * are copied into every assembly that uses them when that assembly is compiled, so a changed
 * ConstantMembers value reaches those assemblies only after they are rebuilt.
 */
using Siemens.Welrator.Hmi.WinCCIDB.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls
{
    /// <summary>
    /// Commands of the plug-in's menus and project tree
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Command ids, as ConstantMembers holds them
        /// </summary>
        public static class CommandID
        {
            /// <summary>
            /// CommandTargetBase.CreateMacro returns a command's id as its macro text, so these
            /// strings are also what macros record.
            /// </summary>
            public const string ProjectMenu_New = ConstantMembers.ProjectMenuNewCommand;
            public const string ProjectMenu_Open = ConstantMembers.ProjectMenuOpenCommand;
            public const string ProjectMenu_SaveAs = ConstantMembers.ProjectMenuSaveAsCommand;
            public const string ProjectMenu_Close = ConstantMembers.ProjectMenuCloseCommand;
            public const string ProjectMenu_Delete = ConstantMembers.ProjectMenuDeleteCommand;
            public const string ProjectMenu_ImportXml = ConstantMembers.ProjectMenuImportXMLCommand;
            public const string ProjectMenu_ExportXml = ConstantMembers.ProjectMenuExportXMLCommand;
            /// <summary>
            /// Runtime start and stop sit with the project menu names but take the RTStart and
            /// RTStop constants.
            /// </summary>
            public const string ProjectMenu_StartRT = ConstantMembers.RTStartCommand;
            public const string ProjectMenu_StopRT = ConstantMembers.RTStopCommand;
            public const string RuntimeMenu_RuntimeConfiguration = ConstantMembers.RuntimeMenuRuntimeConfigurationCommand;
            /// <summary>
            /// The application ids belong to no menu: they cover saving the project and editing an
            /// object.
            /// </summary>
            public const string Application_SaveProject = ConstantMembers.ApplicationSaveProject;
            public const string Application_EditObject = ConstantMembers.ApplicationEditObject;
            public const string ConfigurationMenu_AddNewLink = ConstantMembers.ConfigMenuAddNewLinkCommand;
            public const string ConfigurationMenu_DeleteAllLinks = ConstantMembers.ConfigMenuDeleteAllLinksCommand;
            public const string ConfigurationMenu_Connect = ConstantMembers.ConfigMenuConnectCommand;
            public const string ConfigurationMenu_DeleteConnection = ConstantMembers.ConfigMenuDeleteConnectionCommand;
            public const string ConfigurationMenu_ModifyConnection = ConstantMembers.ConfigMenuModifyConnectionCommand;
            public const string ConfigurationMenu_DeleteAllConnections = ConstantMembers.ConfigurationMenuDeleteAllConnections;
            public const string ConfigurationMenu_AddLinkGraphic = ConstantMembers.ConfigurationMenuAddLinkGraphicCommand;
            /// <summary>
            /// Project tree ids use their own Pnv constants, so deleting a link or all connections
            /// from a tree node uses a different command name from the configuration menu entry for
            /// the same action.
            /// </summary>
            public const string FolderService_CreateFolder = ConstantMembers.PnvGroupFolderCreate;
            public const string PNV_LinkNode_Delete = ConstantMembers.PnvDeleteLinkCommand;
            public const string PNV_LinkNode_AddLinksXml = ConstantMembers.PnvAddLinkCommand;
            public const string PNV_LinkNode_ExportLinks = ConstantMembers.PnvExportLinkCommand;
            public const string PNV_ConnectionNode_Delete = ConstantMembers.PnvDeleteConnection;
            public const string PNV_ConnectionList_DeleteAllConnections = ConstantMembers.PnvDeleteAllConnections;
            public const string HelpMenu_ShowHelp = ConstantMembers.HelpMenuShowHelpCommand;
            public const string HelpMenu_About = ConstantMembers.HelpMenuAboutCommand;
        }
    }

    /// <summary>
    /// Holder of the properties the custom name logic adds to a settings object (Settings.CustomNameOptions,
    /// Settings.TempCustomNameOptions)
    /// </summary>
    public static class Settings
    {
    }
}
