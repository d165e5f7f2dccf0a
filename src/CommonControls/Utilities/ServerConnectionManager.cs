using System;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities
{
    /// <summary>
    /// Data types of the connections: CLR type names to the canonical types of the IDB and back to text
    /// </summary>
    public class ServerConnectionManager
    {
        private static readonly ServerConnectionManager s_SingletonInstance = new ServerConnectionManager();

        private ServerConnectionManager()
        {
        }

        public static ServerConnectionManager SingletonInstance
        {
            get { return s_SingletonInstance; }
        }

        /// <summary>
        /// The canonical type of a CLR type name ("System.Int32" or "Int32"); text when the name is not known
        /// </summary>
        public object ClrtoCanonicalDataType(string clrType)
        {
            TypeCode typeCode;
            // Only the text after the last dot is parsed, so "System.Int32" and "Int32" both give
            // Int32; null or empty input gives an empty name.
            string name = string.IsNullOrEmpty(clrType) ? string.Empty : clrType.Substring(clrType.LastIndexOf('.') + 1);
            // Parsing ignores case and also accepts numeric text; Empty, Object, DBNull and
            // unknown names all fall back to String.
            return Enum.TryParse(name, true, out typeCode) && typeCode > TypeCode.DBNull ? typeCode : TypeCode.String;
        }

        /// <summary>
        /// The name of a canonical type
        /// </summary>
        public string DataTypeString(object canonicalType)
        {
            // Anything that is not a TypeCode is named as String, which matches the fallback
            // above.
            return canonicalType is TypeCode ? canonicalType.ToString() : TypeCode.String.ToString();
        }
    }
}
