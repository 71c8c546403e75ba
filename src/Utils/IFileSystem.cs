/*
 * File-access abstraction: check whether a file exists and read its text.
 */
namespace AutomationManager.Common.Utils
{
    public interface IFileSystem
    {
        bool FileExists(string filePath);

        string GetFileContent(string filePath);
    }
}
