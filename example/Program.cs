/*
 * Takes the path of an XML settings file and writes each of its lines, encrypted with the
 * AMAgentStart key, to a sibling ".encrypted" file. It then reads that copy back through
 * SettingsXmlHelper and prints both assembly lists. Next it lists the versions RegistryHelper
 * finds, sorts them newest first with DescendedNormalizedVersionComparer, and reports whether
 * IsVersionInstalled holds for each. Returns 1 when the argument is missing or the file doesn't
 * exist, otherwise 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using AutomationManager.Common.Comparers;
using AutomationManager.Common.Helpers;
using AutomationManager.Common.Models;
using AutomationManager.Common.Utils;

namespace AutomationManager.Common.Example
{
    /// <summary>
    /// Encrypts a settings file as it is kept, reads it back, and lists the versions in the registry.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !File.Exists(args[0]))
            {
                Console.WriteLine("Usage: AutomationManager.Common.Example.exe <ConfigurationSettings XML file>");
                return 1;
            }

            string encryptedPath = args[0] + ".encrypted";
            // Each line is encrypted on its own, the same layout SettingsXmlHelperTests writes
            // before calling GetConfigurationSettings.
            File.WriteAllLines(encryptedPath, File.ReadLines(args[0]).Select(line => EncryptUtil.EncryptAMAgentStart(line, Encoding.UTF8)));
            Console.WriteLine("Encrypted settings: " + encryptedPath);

            ConfigurationSettings settings = SettingsXmlHelper.GetConfigurationSettings(encryptedPath);
            Console.WriteLine("Internal assemblies: " + string.Join(", ", settings.InternalAssemlies));
            Console.WriteLine("Third-party assemblies: " + string.Join(", ", settings.ThirdPartyAssemblies));

            var registryHelper = new RegistryHelper();
            var versions = registryHelper.GetInstalledVersions().Select(version => new NormalizedVersion(version)).ToList();
            versions.Sort(new DescendedNormalizedVersionComparer());
            Console.WriteLine("Automation Manager versions in the registry: " + versions.Count);
            foreach (var version in versions)
            {
                bool installed = registryHelper.IsVersionInstalled(version.Version);
                Console.WriteLine("  {0} {1}", version.Version, installed ? "installed" : "not installed");
            }
            return 0;
        }
    }
}
