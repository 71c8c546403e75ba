/*
 * Thin IFileSystem implementation over System.IO for existence checks and whole-file reads.
 */
using System.IO;

namespace AutomationManager.Common.Utils
{
    public class FileSystem : IFileSystem
    {
        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public string GetFileContent(string filePath)
        {
            // StreamReader detects the encoding from a byte-order mark and otherwise reads UTF-8;
            // the using block closes the file even if reading throws.
            using (StreamReader streamReader = new StreamReader(filePath))
            {
                return streamReader.ReadToEnd();
            }
        }        
    }
}
