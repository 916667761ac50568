namespace mveEngine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// File helpers of the engine.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// Gets the folders that MB already shows: each "folder: path" line of the *.vf files in its
        /// startup folder.
        /// </summary>
        public static List<string> GetMBfolders()
        {
            var folders = new List<string>();
            if (Directory.Exists(ApplicationPaths.MBStartupPath))
            {
                foreach (string file in Directory.GetFiles(ApplicationPaths.MBStartupPath, "*.vf"))
                {
                    folders.AddRange(File.ReadAllLines(file)
                        .Where(line => line.StartsWith("folder:", StringComparison.OrdinalIgnoreCase))
                        .Select(line => line.Substring("folder:".Length).Trim()));
                }
            }

            return folders;
        }

        /// <summary>
        /// Tells whether the file's extension is one of Config.FilmExtension.
        /// </summary>
        public static bool IsVideo(string path)
        {
            return Config.Instance.FilmExtension.Split(',')
                .Any(extension => string.Equals(extension.Trim(), Path.GetExtension(path), StringComparison.OrdinalIgnoreCase));
        }
    }
}
