/*
 * Exception for errors of the IDB configuration. The protected constructor restores it from
 * SerializationInfo, which the [Serializable] mark needs so the exception can pass through runtime
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// An error of the IDB configuration
    /// </summary>
    [Serializable]
    public class IdbcsException : Exception
    {
        public IdbcsException()
        {
        }

        public IdbcsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected IdbcsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
