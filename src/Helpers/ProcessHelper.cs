using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using AutomationManager.Common.Native;

namespace AutomationManager.Common.Helpers
{
    public static class ProcessHelper
    {
        /// <remarks>Based off of: https://stackoverflow.com/a/4702375</remarks>
        public static Process StartElevatedProcess(int sessionId, string executablePath, string arguments)
        {
            // The session's user token is the starting point; WTSQueryUserToken needs the caller
            // to run as LocalSystem with the TCB privilege.
            var token = IntPtr.Zero;

            if (NativeMethods.WTSQueryUserToken(sessionId, ref token) == 0)
            {
                throw new NativeException("Error: 'WTSQueryUserToken'");
            }

            var tokenSize = IntPtr.Size;
            // The buffer holds exactly one handle, which is the size TokenLinkedToken returns.
            var tokenInfo = Marshal.AllocHGlobal(tokenSize);

            if (tokenInfo == IntPtr.Zero)
            {
                throw new NativeException("Error: 'pLinked'");
            }

            // Now we need to get the Administrator's token. First, get the linked token, which will be the
            // elevated one, if session 1 is an elevated session.
            uint requiredSize;

            IntPtr linkedToken;
            // If the query fails, for example because no linked token exists when UAC is off, the
            // user's own token is used instead.
            if (NativeMethods.GetTokenInformation(token, NativeConstants.TokenInformationClass.TokenLinkedToken, tokenInfo, (uint)tokenSize, out requiredSize) == 0)
            {
                linkedToken = token;
            }
            else
            {
                linkedToken = Marshal.ReadIntPtr(tokenInfo);
            }
            Marshal.FreeHGlobal(tokenInfo);

            // Now, get a dup'ed copy of the elevated process token.
            IntPtr dupedToken;
            IntPtr environmentBlock;

            try
            {
                if (NativeMethods.DuplicateTokenEx(linkedToken, 0, IntPtr.Zero, NativeConstants.SecurityImpersonationLevel.SecurityImpersonation, NativeConstants.TokenType.TokenPrimary, out dupedToken) == 0)
                {
                    throw new NativeException("Error: 'DuplicateTokenEx'");
                }

                // Terminal Services: When processes are run in different terminal server sessions,
                // each user must receive their own copy of the environment block. Because Process1
                // is an existing session, we must retrieve the environment block for session 1. 
                // This task is performed by creating a block for the user, then later passing
                // the environment block to CreateProcessAsUser.
                if (NativeMethods.CreateEnvironmentBlock(out environmentBlock, token, true) == 0)
                {
                    throw new NativeException("Error: 'CreateEnvironmentBlock'");
                }
            }
            finally
            {
                // Close the extra token handles.
                NativeMethods.CloseHandle(linkedToken);

                // When no linked token was found, linkedToken and token are the same handle, and
                // this check keeps it from being closed twice.
                if (token != linkedToken)
                {
                    NativeMethods.CloseHandle(token);
                }
            }

            NativeStructs.StartupInfo startupInfo;

            try
            {
                startupInfo = new NativeStructs.StartupInfo();
                // Cb must hold the structure size, or CreateProcessAsUser rejects the call.
                startupInfo.Cb = Marshal.SizeOf(startupInfo);

                NativeStructs.ProcessInformation processInformation;

                try
                {
                    // Launch the new process under a different environment.
                    if (NativeMethods.CreateProcessAsUser(dupedToken, executablePath, arguments, IntPtr.Zero, IntPtr.Zero, false,
                                                     NativeConstants.CreationFlags.UnicodeEnvironment, environmentBlock,
                                                     Path.GetDirectoryName(executablePath), ref startupInfo, out processInformation) == 0)
                    {
                        throw new NativeException("Error: 'CreateProcessAsUser'");
                    }
                }
                finally
                {
                    // The environment block is released whether or not the process started,
                    // because CreateProcessAsUser copies it.
                    NativeMethods.DestroyEnvironmentBlock(environmentBlock);
                }

                // The native process and thread handles are closed because the returned Process
                // object opens its own handle by pid.
                NativeMethods.CloseHandle(processInformation.Process);
                NativeMethods.CloseHandle(processInformation.Thread);

                // If the child exits before this line runs, GetProcessById throws
                // ArgumentException.
                return Process.GetProcessById(processInformation.ProcessId);
            }
            finally
            {
                NativeMethods.CloseHandle(dupedToken);
            }
        }

        /// <summary>
        /// Gets the process by pid.
        /// If process with pid is not found null is returned.
        /// </summary>
        public static Process GetExistingProcessById(int pid)
        {
            try
            {
                // GetProcessById throws ArgumentException when no process with the pid is running,
                // and this method maps that case to null.
                return Process.GetProcessById(pid);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Kills the process and optionally all its child processes.
        /// </summary>
        /// <remarks>
        /// Kill method available in .NET sometimes fails with Access Denied. This method uses external taskkill utility.
        /// </remarks>
        public static void KillProcess(int pid, bool withChildren)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = "taskkill.exe";
                // The call blocks until taskkill exits, and its exit code is never checked.
                process.StartInfo.Arguments = "/PID " + pid + " /F";
                if (withChildren)
                {
                    process.StartInfo.Arguments += " /T";
                }
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Checks if the current process is running under admin elevation.
        /// </summary>
        public static bool IsCurrentUserAdmin()
        {
            return NativeMethods.IsUserAnAdmin();
        }
    }
}
