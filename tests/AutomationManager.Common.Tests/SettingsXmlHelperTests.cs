/*
 * Writes a small ConfigurationSettings document to a temporary file, with each line encrypted on
 * its own under the AMAgentStart key. Then checks that GetConfigurationSettings decrypts and
 * parses the file into the internal and third-party assembly lists, in document order.
 */
using System.IO;
using System.Linq;
using System.Text;
using AutomationManager.Common.Helpers;
using AutomationManager.Common.Utils;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class SettingsXmlHelperTests
    {
        [Fact]
        public void GetConfigurationSettings_ReadsFileEncryptedLineByLine()
        {
            // The element names InternalAssemlies and InternalAssemly must stay spelled exactly as
            // the settings model reads them.
            string[] lines =
            {
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                "<ConfigurationSettings>",
                "  <InternalAssemlies>",
                "    <InternalAssemly>AutomationManager.Engine.dll</InternalAssemly>",
                "    <InternalAssemly>AutomationManager.Common.dll</InternalAssemly>",
                "  </InternalAssemlies>",
                "  <ThirdPartyAssemblies>",
                "    <ThirdPartyAssembly>Newtonsoft.Json.dll</ThirdPartyAssembly>",
                "  </ThirdPartyAssemblies>",
                "</ConfigurationSettings>"
            };
            string path = Path.GetTempFileName();
            try
            {
                // Each plain line becomes one base64 line, so the file has as many lines as the
                // document.
                File.WriteAllLines(path, lines.Select(line => EncryptUtil.EncryptAMAgentStart(line, Encoding.UTF8)));

                var settings = SettingsXmlHelper.GetConfigurationSettings(path);

                Assert.Equal(new[] { "AutomationManager.Engine.dll", "AutomationManager.Common.dll" }, settings.InternalAssemlies);
                Assert.Equal(new[] { "Newtonsoft.Json.dll" }, settings.ThirdPartyAssemblies);
            }
            finally
            {
                // The file is deleted even when an assertion fails.
                File.Delete(path);
            }
        }
    }
}
