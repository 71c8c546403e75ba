/*
 * Reads and removes per-version installation entries under a fixed HKLM path, where each version
 * has its own subkey named by the four-part version string. Single values are read from a
 * version's subkey. A version counts as installed only when its subkey holds a non-blank
 * executable directory that contains the expected executable file. Installed versions are listed
 * by parsing the subkey names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using AutomationManager.Logging;

namespace AutomationManager.Common.Helpers
{
    public class RegistryHelper : IRegistryHelper
    {
        private static readonly Log _log = new Log();
        private const string AMRegistryPath = @"SOFTWARE\BranoVik Technologies\Automation Manager\";

        public static class Keys
        {
            /// <summary>
            /// Value naming the directory of the executable; IsVersionInstalled joins it with the
            /// executable file name.
            /// </summary>
            public static string ExecutablePathKey = "ExecutablePath";
        }

        public string GetStringValue(Version version, string name)
        {
            // ToString(4) needs all four version parts; a Version built from two parts (e.g. 1.2)
            // throws ArgumentException.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(Path.Combine(AMRegistryPath, version.ToString(4)));
            // A missing subkey gives null, the same as an absent value or one that isn't a string.
            if (key == null)
            {
                return null;
            }
            string value = key.GetValue(name) as string;
            key.Close();
            return value;

        }
        public void RemoveVersionFromRegistry(Version version)
        {
            try
            {
                // The parent key is opened writable so the version subkey and everything beneath
                // it can be deleted; with no parent there is nothing to remove.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(AMRegistryPath, writable: true);
                if (key == null)
                {
                    return;
                }
                key.DeleteSubKeyTree(version.ToString(4), throwOnMissingSubKey: false);
                key.Close();
            }
            catch (UnauthorizedAccessException e)
            {
                // Only access denial is logged and swallowed here; other exceptions reach the
                // caller.
                _log.Error($"Failed attempt to remove registry key: {Path.Combine(AMRegistryPath, version.ToString(4))}. Unauthorized access: ", e);
            }
        }

        public bool IsVersionInstalled(Version version)
        {
            RegistryKey amKey = Registry.LocalMachine.OpenSubKey(Path.Combine(AMRegistryPath, version.ToString(4)));
            if (amKey == null)
            {
                _log.InfoFormat("Automation Manager with specific version: {0} is not in registry {1}", version.ToString(), AMRegistryPath);
                return false;
            }

            string executablePath = amKey.GetValue(Keys.ExecutablePathKey) as string;
            amKey.Close();
            if (string.IsNullOrWhiteSpace(executablePath))
            {
                _log.ErrorFormat("Automation Manager with specific version: {0} doesn't have executablePath set", version.ToString());
                return false;
            }

            bool isExecutablePathValid = File.Exists(Path.Combine(executablePath, Constants.ExecutableFileName));
            if (!isExecutablePathValid)
            {
                _log.ErrorFormat("AutomationManager executable is not in specified path: {0} but in registry exists.", executablePath);
            }

            return isExecutablePathValid;
        }

        public IEnumerable<Version> GetInstalledVersions()
        {
            RegistryKey amKey = Registry.LocalMachine.OpenSubKey(AMRegistryPath);

            if (amKey == null)
            {
                _log.InfoFormat("Automation Manager versions are not in registry {0}", AMRegistryPath);
                // This is an iterator, so the registry is read only when the caller enumerates,
                // and read again on each new enumeration.
                yield break;
            }

            using (amKey)
            {
                foreach (var subKeyName in amKey.GetSubKeyNames())
                {
                    Version version;
                    // Subkeys whose names don't parse as a version, e.g. "Settings", are skipped
                    // with a warning.
                    if (!Version.TryParse(subKeyName, out version))
                    {
                        _log.WarnFormat("Subkey {0} found in {1} registry path. Only Version type is allowed", subKeyName, AMRegistryPath);
                        continue;
                    }
                    yield return version;
                }
            }
        }
    }
}
