/*
 * Loads ConfigurationSettings from a file whose lines are each passed through
 * EncryptUtil.DecryptAMAgentStart with UTF-8, collecting the results in memory and then
 * XML-deserializing the whole buffer.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using AutomationManager.Common.Models;
using AutomationManager.Common.Utils;

namespace AutomationManager.Common.Helpers
{
    public static class SettingsXmlHelper
    {
        public static ConfigurationSettings GetConfigurationSettings(string configSettingsPath)
        {
            ConfigurationSettings config;

            using (var memoryStream = new MemoryStream())
            using (var streamWriter = new StreamWriter(memoryStream))
            using (var streamReader = new StreamReader(configSettingsPath))
            {
                string line;
                // Peek returns -1 only at end of file, so every line is read, including a last one
                // without a newline.
                while (streamReader.Peek() >= 0)
                {
                    var encryptedLine = streamReader.ReadLine();
                    line = EncryptUtil.DecryptAMAgentStart(encryptedLine, Encoding.UTF8);
                    streamWriter.WriteLine(line);
                    // Flushing pushes the writer's buffer into memoryStream; without it the
                    // deserializer could see truncated bytes.
                    streamWriter.Flush();
                }
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConfigurationSettings));
                // Rewinds the stream that the writer left at its end; deserializing stays inside
                // the using block because disposing the writer also closes memoryStream.
                memoryStream.Seek(0, SeekOrigin.Begin);
                config = (ConfigurationSettings)xmlSerializer.Deserialize(memoryStream);
            }

            return config;
        }
    }
}
