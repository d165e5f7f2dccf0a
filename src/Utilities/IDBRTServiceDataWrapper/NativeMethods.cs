/*
 * Declares P/Invoke entry points into IDBRTServiceData.dll that write and read two flags, a wait
 * time and a config file object, each call returning an Int32 status.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.Welrator.Hmi.WinCCIDB.Utilities.IDBRTServiceDataWrapper
{
   class NativeMethods
   {
      /// <summary>
      /// Both bools marshal as 4-byte Win32 BOOL values. Because SetLastError is false, no native
      /// error code is kept after the call.
      /// </summary>
      [DllImport("IDBRTServiceData.dll", SetLastError = false, EntryPoint = "SetServiceData")]
      internal static extern Int32 SetServiceData(
          [MarshalAs(UnmanagedType.Bool)] bool autoStart,
          [MarshalAs(UnmanagedType.Bool)] bool autoTrace,
          [MarshalAs(UnmanagedType.U4)] Int32 waitTime,
          Object configFile
       );

      /// <summary>
      /// Every argument is passed by ref so the native side can fill it in, and C# requires callers
      /// to initialize each one first.
      /// </summary>
      [DllImport("IDBRTServiceData.dll", SetLastError = false, EntryPoint = "GetServiceData")]
      internal static extern Int32 GetServiceData(
          [MarshalAs(UnmanagedType.Bool)] ref bool autoStart,
          [MarshalAs(UnmanagedType.Bool)] ref bool autoTrace,
          [MarshalAs(UnmanagedType.U4)] ref Int32 waitTime,
          ref Object configFile
       );
      /// <summary>
      /// The private constructor stops instances from being created, since the class holds only
      /// static externs.
      /// </summary>
      private NativeMethods() { }
   }
}
