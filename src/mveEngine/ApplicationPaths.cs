namespace mveEngine
{
    using System;
    using System.IO;

    /// <summary>
    /// The folders where the program keeps its data, its cache, its logs and finds its add-ins.
    /// </summary>
    public static class ApplicationPaths
    {
        private static string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MetaVideoEditorEvolved");
        private static string mbStartupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MediaBrowser", "StartupFolder");

        /// <summary>
        /// Gets or sets the folder holding the configuration, the cache and the logs.
        /// </summary>
        public static string AppDataPath
        {
            get { return appDataPath; }
            set { appDataPath = value; }
        }

        /// <summary>
        /// Gets the cache folder: one file per item, named by its Id, and the cache version.
        /// </summary>
        public static string AppCachePath
        {
            get { return Path.Combine(AppDataPath, "Cache"); }
        }

        /// <summary>
        /// Gets the folder of the trace files.
        /// </summary>
        public static string AppLogPath
        {
            get { return Path.Combine(AppDataPath, "Logs"); }
        }

        /// <summary>
        /// Gets the configuration file.
        /// </summary>
        public static string ConfigFile
        {
            get { return Path.Combine(AppDataPath, "Config.xml"); }
        }

        /// <summary>
        /// Gets the add-ins folder beside the running program.
        /// </summary>
        public static string AppAddInsPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddIns"); }
        }

        /// <summary>
        /// Gets or sets the startup folder of MB, whose *.vf files name the folders it shows.
        /// </summary>
        public static string MBStartupPath
        {
            get { return mbStartupPath; }
            set { mbStartupPath = value; }
        }
    }
}
