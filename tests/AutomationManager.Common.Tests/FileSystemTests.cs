/*
 * Checks FileSystem against a real temporary file: FileExists and GetFileContent see it while it
 * exists, and FileExists is false once it is deleted.
 */
using System.IO;
using AutomationManager.Common.Utils;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class FileSystemTests
    {
        [Fact]
        public void FileExistsAndGetFileContent_ReadTheFile()
        {
            var fileSystem = new FileSystem();
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "<ConfigurationSettings />");

                Assert.True(fileSystem.FileExists(path));
                Assert.Equal("<ConfigurationSettings />", fileSystem.GetFileContent(path));
            }
            finally
            {
                File.Delete(path);
            }
            // Runs after the finally block has deleted the file.
            Assert.False(fileSystem.FileExists(path));
        }
    }
}
