namespace MetaVideoEditorEvolved.Data
{
    using System.IO;

    /// <summary>
    /// File access that a test can replace.
    /// </summary>
    public interface IFileManager
    {
        bool Exists(string path);
    }

    /// <summary>
    /// File access on the disk.
    /// </summary>
    public class FileManager : IFileManager
    {
        public bool Exists(string path)
        {
            return File.Exists(path);
        }
    }
}
