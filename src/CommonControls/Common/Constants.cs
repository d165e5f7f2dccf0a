using System;
using System.Globalization;
using Siemens.Welrator.Hmi.WinCCIDB.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// Culture the plug-in formats and parses with
    /// </summary>
    public static class CommonConstants
    {
        public static IFormatProvider FormatProviderCultureInfo
        {
            // A new en-US culture on every read, so numbers use a period as the decimal separator,
            // e.g. 1234.5 formats as "1234.5".
            get { return CultureInfo.CreateSpecificCulture("en-US"); }
        }
    }

    /// <summary>
    /// Ids of the views of the settings editor
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// View ids come from ConstantMembers as compile-time constants, like the command ids.
        /// </summary>
        public const string ConnectionMappingOptionsId = ConstantMembers.ConnectionMappingOptions;
        public const string ConnectionsViewID = ConstantMembers.ConnectionsView;
        public const string MappingOptionsConnectionsViewID = ConstantMembers.MappingOptionsConnectionsView;
    }

    /// <summary>
    /// Link names the graphical links view follows
    /// </summary>
    internal static class GraphicalLinkConstants
    {
        /// <summary>
        /// The link names the graphical view follows: from the project to the graphic data, then to
        /// links, then to provider and consumer.
        /// </summary>
        public const string GraphicDataContainer = ConstantMembers.LinkGraphicToProject;
        public const string ProjectLink = ConstantMembers.Link;
        public const string ProviderLink = ConstantMembers.Provider;
        public const string ConsumerLink = ConstantMembers.Consumer;
    }
}
