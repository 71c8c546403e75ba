/*
 * Builds fixed install and data folder paths once, when the class is first used, from Windows
 * special folders plus a vendor folder and product subfolders. The machine-wide application data
 * folder holds the product root with its Logs and Temp subfolders, Program Files holds the Windows
 * Agent script temp folder, and Program Files (x86) holds the engine and agent base folders.
 */
using System;
using System.IO;

namespace AutomationManager.Common.Helpers
{
    public class PathHelper
    {
        private const string BranoVikDirectoryName = "BranoVik Technologies";
        private const string AutomationManagerDirectoryName = "AutomationManager";

        private const string AutomationManagerEngineDirectoryName = "AutomationManagerEngine";
        private const string AutomationManagerAgentDirectoryName = "AutomationManagerAgent";
        private const string WindowsAgentDirectoryName = "Windows Agent";

        private const string ProgramDataLogsDirectoryName = "Logs";
        private const string ProgramDataTempDirectoryName = "Temp";

        /// <summary>
        /// CommonApplicationData is the machine-wide data folder shared by all users, not a
        /// per-user profile folder.
        /// </summary>
        public static readonly string AutomationManagerProgramDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), BranoVikDirectoryName, AutomationManagerDirectoryName);
        public static readonly string AutomationManagerProgramDataLogsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
            BranoVikDirectoryName, AutomationManagerDirectoryName, ProgramDataLogsDirectoryName);

        public static readonly string AutomationManagerProgramDataTempPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            BranoVikDirectoryName, AutomationManagerDirectoryName, ProgramDataTempDirectoryName);

        /// <summary>
        /// The "Temp\Script" segment already contains a separator, so Path.Combine keeps it and the
        /// path gains two levels before the product folder.
        /// </summary>
        public static readonly string AutomationManagerProgramFilesTempAmPath =
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                BranoVikDirectoryName,
                WindowsAgentDirectoryName,
                @"Temp\Script",
                AutomationManagerDirectoryName);

        /// <summary>
        /// On 64-bit Windows ProgramFilesX86 resolves to the 32-bit Program Files folder, so these
        /// two paths differ from the Program Files based path above.
        /// </summary>
        public static readonly string AutomationManagerEngineBasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), BranoVikDirectoryName, AutomationManagerEngineDirectoryName);
        public static readonly string AutomationManagerAgentBasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), BranoVikDirectoryName, AutomationManagerAgentDirectoryName);
    }
}
