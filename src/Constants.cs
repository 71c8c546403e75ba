/*
 * Shared executable names and command-line fragments for starting AutomationManager and PowerShell
 * processes.
 */
namespace AutomationManager.Common
{
    public static class Constants
    {
        public const string ExecutableFileName = "AutomationManager.exe";
        /// <summary>
        /// Command-line switch name, written with its leading slash.
        /// </summary>
        public const string CmdParameterDuplicityProcess = "/DuplicateProcessId";

        public const string PowerShellExecutableFileName = "powershell.exe";
        /// <summary>
        /// Skips the execution policy, logo, user profile and interactive prompts, and hides the
        /// window; it is meant to be followed by the script-specific arguments.
        /// </summary>
        public const string PowerShellExecutableCommonArguments = "-executionPolicy ByPass -NoLogo -NonInteractive -NoProfile -WindowStyle Hidden";
    }

}
