namespace MetaVideoEditorEvolved.Helper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Entity;
    using mveEngine;

    /// <summary>
    /// Puts each video file of a folder into a folder of its own.
    /// </summary>
    public class CreateMediaFolderHelper
    {
        private readonly string path;

        public CreateMediaFolderHelper(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Lists each video file directly in the folder with the folder named after it.
        /// </summary>
        public List<CreateMediaFolderItem> GetMediaFolder()
        {
            return Directory.GetFiles(this.path).Where(FileUtil.IsVideo).OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                .Select(file => new CreateMediaFolderItem { FilePath = file, FolderPath = Path.Combine(this.path, Path.GetFileNameWithoutExtension(file)) })
                .ToList();
        }

        /// <summary>
        /// Creates the item's folder and moves into it the file and the files whose names begin
        /// with the file's name, such as its sidecar.
        /// </summary>
        public void CreateMediaFolder(CreateMediaFolderItem item)
        {
            Directory.CreateDirectory(item.FolderPath);
            string fileName = Path.GetFileName(item.FilePath);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(item.FilePath)).Where(f => Path.GetFileName(f).StartsWith(fileName, StringComparison.OrdinalIgnoreCase)))
            {
                File.Move(file, Path.Combine(item.FolderPath, Path.GetFileName(file)));
            }
        }
    }
}
