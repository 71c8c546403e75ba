/*
 * P/Invoke declarations for Win32 calls that together can start a process as another session's
 * user. The sequence is: take the session user's token, duplicate it as a primary token, build
 * that user's environment block, create the process, then destroy the block and close the handles.
 * Every declaration except IsUserAnAdmin returns a Win32 BOOL as int, nonzero on success. Because
 * SetLastError is set, the failure code can be read with Marshal.GetLastWin32Error right after the
 * call.
 */
using System;
using System.Runtime.InteropServices;

namespace AutomationManager.Common.Native
{
    public static class NativeMethods
    {
        /// <summary>
        /// On success, token holds the primary token of the user logged on to sessionId, and the
        /// caller must close it with CloseHandle.
        /// </summary>
        [DllImport("wtsapi32.dll", SetLastError = true)]
        public static extern int WTSQueryUserToken(int sessionId, ref IntPtr token);

        /// <summary>
        /// tokenInformation is a caller-owned buffer of tokenInformationLength bytes, and
        /// returnLength reports how many bytes were written or needed.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int GetTokenInformation(IntPtr tokenHandle, NativeConstants.TokenInformationClass tokenInformationClass,
            IntPtr tokenInformation, uint tokenInformationLength, out uint returnLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int DuplicateTokenEx(IntPtr existingToken, uint desiredAccess, IntPtr tokenAttributes,
            NativeConstants.SecurityImpersonationLevel impersonationLevel, NativeConstants.TokenType tokenType, out IntPtr newToken);

        [DllImport("userenv.dll", SetLastError = true)]
        public static extern int CreateEnvironmentBlock(out IntPtr environment, IntPtr token, bool inherit);

        [DllImport("userenv.dll", SetLastError = true)]
        public static extern int DestroyEnvironmentBlock(IntPtr environment);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CloseHandle(IntPtr handle);

        /// <summary>
        /// CharSet.Unicode binds the wide-character entry point, so the strings and StartupInfo
        /// marshal as UTF-16. On success, processInformation holds process and thread handles that
        /// the caller owns and must close.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int CreateProcessAsUser(IntPtr token, string applicationName, string commandLine,
            IntPtr processAttributes, IntPtr threadAttributes, bool inheritHandles, NativeConstants.CreationFlags creationFlags,
            IntPtr environment, string currentDirectory, ref NativeStructs.StartupInfo startupInfo,
            out NativeStructs.ProcessInformation processInformation);

        /// <summary>
        /// Returns a managed bool directly and sets no last error, so no failure code is available.
        /// </summary>
        [DllImport("shell32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsUserAnAdmin();

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);
    }
}
