/*
 * Tests RegistryHelper and UacHelper against the real HKEY_LOCAL_MACHINE hive, so they need write
 * access there. Each test creates version subkeys under the product path, each with an executable
 * path value, and deletes them in finally so later runs start clean. The tests use different major
 * numbers (91, 92 and 93) so that none of them sees another's keys.
 */
using System;
using System.IO;
using AutomationManager.Common.Helpers;
using Microsoft.Win32;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class RegistryTests
    {
        /// <summary>
        /// Ends with a backslash so a version name can be appended directly.
        /// </summary>
        private const string AMRegistryPath = @"SOFTWARE\BranoVik Technologies\Automation Manager\";
        private const string UacPath = @"Software\Microsoft\Windows\CurrentVersion\Policies\System";

        /// <summary>
        /// Creates or opens the subkey for the version and sets its executable path value; the
        /// using block disposes the key.
        /// </summary>
        private static void AddVersion(string version, string executablePath)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(AMRegistryPath + version))
            {
                key.SetValue(RegistryHelper.Keys.ExecutablePathKey, executablePath);
            }
        }

        private static void RemoveKey(string path)
        {
            // false means a missing key is not an error, so cleanup still works after a test has
            // already removed the key.
            Registry.LocalMachine.DeleteSubKeyTree(path, false);
        }

        [Fact]
        public void GetStringValue_ReadsVersionValue()
        {
            AddVersion("91.0.0.1", "/opt/am");
            try
            {
                Assert.Equal("/opt/am", new RegistryHelper().GetStringValue(new Version(91, 0, 0, 1), RegistryHelper.Keys.ExecutablePathKey));
            }
            finally
            {
                RemoveKey(AMRegistryPath + "91.0.0.1");
            }
        }

        [Fact]
        public void IsVersionInstalled_NeedsExecutableInPath()
        {
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            // An empty file with the expected executable name is enough for IsVersionInstalled to
            // give true.
            File.WriteAllText(Path.Combine(directory, Constants.ExecutableFileName), "");
            AddVersion("92.0.0.1", directory);
            // Points at a directory that doesn't exist, so the executable check fails for this
            // version.
            AddVersion("92.0.0.2", Path.Combine(directory, "missing"));
            try
            {
                var helper = new RegistryHelper();

                Assert.True(helper.IsVersionInstalled(new Version(92, 0, 0, 1)));
                Assert.False(helper.IsVersionInstalled(new Version(92, 0, 0, 2)));
                // No subkey exists for this version at all.
                Assert.False(helper.IsVersionInstalled(new Version(92, 0, 0, 3)));
            }
            finally
            {
                RemoveKey(AMRegistryPath + "92.0.0.1");
                RemoveKey(AMRegistryPath + "92.0.0.2");
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void GetInstalledVersions_ListsVersionsUntilRemoved()
        {
            AddVersion("93.0.0.1", "/opt/am");
            // A two-part name shows that versions are listed as written: this key is found as
            // Version(93, 0), which does not equal Version(93, 0, 0, 0).
            AddVersion("93.0", "/opt/am");
            // A subkey whose name doesn't parse as a version; GetInstalledVersions must still
            // return a list.
            AddVersion("Settings", "/opt/am");
            try
            {
                var helper = new RegistryHelper();

                var versions = helper.GetInstalledVersions();
                Assert.Contains(new Version(93, 0, 0, 1), versions);
                Assert.Contains(new Version(93, 0), versions);

                // The removal is checked through a fresh call to GetInstalledVersions.
                helper.RemoveVersionFromRegistry(new Version(93, 0, 0, 1));

                Assert.DoesNotContain(new Version(93, 0, 0, 1), helper.GetInstalledVersions());
            }
            finally
            {
                RemoveKey(AMRegistryPath + "93.0.0.1");
                RemoveKey(AMRegistryPath + "93.0");
                RemoveKey(AMRegistryPath + "Settings");
            }
        }

        [Fact]
        public void IsUacEnabled_FollowsEnableLua()
        {
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(UacPath))
                {
                    // EnableLUA 1 means UAC is enabled and 0 means disabled; the flip between the
                    // two asserts shows that IsUacEnabled reads the value again each time.
                    key.SetValue("EnableLUA", 1);
                    Assert.True(UacHelper.IsUacEnabled);
                    key.SetValue("EnableLUA", 0);
                    Assert.False(UacHelper.IsUacEnabled);
                }
            }
            finally
            {
                // Removes the whole policy key, together with every value in it.
                RemoveKey(UacPath);
            }
        }
    }
}
