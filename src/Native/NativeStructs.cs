/*
 * Sequential-layout mirrors of the Win32 STARTUPINFO and PROCESS_INFORMATION structures that
 * CreateProcessAsUser takes by reference. Field order and field sizes must match the native layout
 * exactly, or the call reads the wrong memory.
 */
using System;
using System.Runtime.InteropServices;

namespace AutomationManager.Common.Native
{
    public static class NativeStructs
    {
        /// <summary>
        /// STARTUPINFO
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct StartupInfo
        {
            /// <summary>
            /// Must hold the size of this struct, from Marshal.SizeOf, before the struct is passed
            /// to CreateProcessAsUser.
            /// </summary>
            public int Cb;
            public string Reserved;
            public string Desktop;
            public string Title;
            public int X;
            public int Y;
            public int XSize;
            public int YSize;
            public int XCountChars;
            public int YCountChars;
            public int FillAttribute;
            public int Flags;
            public short ShowWindow;
            public short Reserved2Size;
            public IntPtr Reserved2;
            public IntPtr StdInput;
            public IntPtr StdOutput;
            public IntPtr StdError;
        }

        /// <summary>
        /// PROCESS_INFORMATION
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ProcessInformation
        {
            /// <summary>
            /// After a successful call, Process and Thread are handles owned by the caller, to be
            /// released with CloseHandle.
            /// </summary>
            public IntPtr Process;
            public IntPtr Thread;
            public int ProcessId;
            public int ThreadId;
        }
    }
}
