/*
 * Keeps the program's settings as a flat map from names to strings, stored in the XML config file
 * and shared through one cached instance. Load reads each child element of the file's root into
 * the map, and the typed properties read it back through Get, GetBool and GetInt, each with a
 * default for a missing key. Every setter goes through Set, which stores the text and rewrites the
 * whole file, so nothing stays unsaved between calls. Values are written and parsed with the
 * invariant culture, so the file reads the same on any machine.
 */
namespace mveEngine
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// The program's settings, kept as XML in the application data folder. Each setter writes the file.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Set only by Load, and replaced on every call to it.
        /// </summary>
        private static Config instance;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Gets the settings, read from the file on first use.
        /// </summary>
        public static Config Instance
        {
            // The first read finds no cached instance and calls Load, which stores the result, so
            // later reads reuse it without touching the disk.
            get { return instance ?? Load(); }
        }

        /// <summary>
        /// Reads the settings file again; a missing file gives the defaults.
        /// </summary>
        public static Config Load()
        {
            var config = new Config();
            if (File.Exists(ApplicationPaths.ConfigFile))
            {
                // Only direct children of the root are read, and the root's own name is not
                // checked; if two elements share a name, the last one wins.
                foreach (XElement element in XDocument.Load(ApplicationPaths.ConfigFile).Root.Elements())
                {
                    config.values[element.Name.LocalName] = element.Value;
                }
            }

            // Replacing the cache here means a Config obtained earlier keeps its old values, while
            // Instance returns the fresh one.
            instance = config;
            return config;
        }

        public List<string> RootFolders
        {
            // The folders are kept as one '|'-separated string, and empty pieces are dropped, so
            // "C:\A||D:\B" gives two folders and a missing key gives an empty list.
            get { return this.Get("RootFolders", string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList(); }
            set { this.Set("RootFolders", string.Join("|", value)); }
        }

        public bool IsFirstRun
        {
            get { return this.GetBool("IsFirstRun", true); }
            set { this.Set("IsFirstRun", value); }
        }

        public string TraceLevel
        {
            get { return this.Get("TraceLevel", "Error"); }
            set { this.Set("TraceLevel", value); }
        }

        public bool EnableTraceLogging
        {
            get { return this.GetBool("EnableTraceLogging", false); }
            set { this.Set("EnableTraceLogging", value); }
        }

        public bool AddMissingData
        {
            get { return this.GetBool("AddMissingData", false); }
            set { this.Set("AddMissingData", value); }
        }

        public string FilmExtension
        {
            // A comma-separated list that FileUtil.IsVideo compares with each file's extension,
            // trimming spaces and ignoring case.
            get { return this.Get("FilmExtension", ".avi,.mkv,.mp4,.mpg,.ts,.wmv"); }
            set { this.Set("FilmExtension", value); }
        }

        public int MinBackdropWidth
        {
            // A missing key reads as 0, through GetInt's default.
            get { return this.GetInt("MinBackdropWidth"); }
            set { this.Set("MinBackdropWidth", value); }
        }

        public int MaxBdSaved
        {
            get { return this.GetInt("MaxBdSaved"); }
            set { this.Set("MaxBdSaved", value); }
        }

        public string Background
        {
            get { return this.Get("Background", "wmc"); }
            set { this.Set("Background", value); }
        }

        public bool FullscreenMode
        {
            get { return this.GetBool("FullscreenMode", false); }
            set { this.Set("FullscreenMode", value); }
        }

        public bool UseTreeColor
        {
            get { return this.GetBool("UseTreeColor", false); }
            set { this.Set("UseTreeColor", value); }
        }

        public bool RenameEpisodes
        {
            get { return this.GetBool("RenameEpisodes", false); }
            set { this.Set("RenameEpisodes", value); }
        }

        public bool RenameMovies
        {
            get { return this.GetBool("RenameMovies", false); }
            set { this.Set("RenameMovies", value); }
        }

        public bool RenameSeasons
        {
            get { return this.GetBool("RenameSeasons", false); }
            set { this.Set("RenameSeasons", value); }
        }

        public bool RenameSeries
        {
            get { return this.GetBool("RenameSeries", false); }
            set { this.Set("RenameSeries", value); }
        }

        public bool RemoveAccents
        {
            get { return this.GetBool("RemoveAccents", false); }
            set { this.Set("RemoveAccents", value); }
        }

        public string EpisodePattern
        {
            get { return this.Get("EpisodePattern", string.Empty); }
            set { this.Set("EpisodePattern", value); }
        }

        public string MoviePattern
        {
            get { return this.Get("MoviePattern", string.Empty); }
            set { this.Set("MoviePattern", value); }
        }

        public string SeasonPattern
        {
            get { return this.Get("SeasonPattern", string.Empty); }
            set { this.Set("SeasonPattern", value); }
        }

        public string SeriesPattern
        {
            get { return this.Get("SeriesPattern", string.Empty); }
            set { this.Set("SeriesPattern", value); }
        }

        public string VlcPath
        {
            get { return this.Get("VlcPath", string.Empty); }
            set { this.Set("VlcPath", value); }
        }

        public bool useProxy
        {
            get { return this.GetBool("useProxy", false); }
            set { this.Set("useProxy", value); }
        }

        private string Get(string name, string defaultValue)
        {
            string value;
            return this.values.TryGetValue(name, out value) ? value : defaultValue;
        }

        private bool GetBool(string name, bool defaultValue)
        {
            // The default goes through ToString, giving "True" or "False", which is the same form
            // Set stores, so bool.Parse reads both; any other text in the file throws a
            // FormatException.
            return bool.Parse(this.Get(name, defaultValue.ToString()));
        }

        private int GetInt(string name)
        {
            return int.Parse(this.Get(name, "0"), CultureInfo.InvariantCulture);
        }

        private void Set(string name, object value)
        {
            // The value is stored as invariant-culture text, which GetInt and GetBool parse back;
            // the null check keeps every stored value a string.
            this.values[name] = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            // The folder is created first, so the first save works before the application data
            // folder exists.
            Directory.CreateDirectory(ApplicationPaths.AppDataPath);
            // Each key becomes an element under a Config root, so keys must be valid XML element
            // names, which the property names are.
            new XDocument(new XElement("Config", this.values.Select(v => new XElement(v.Key, v.Value)))).Save(ApplicationPaths.ConfigFile);
        }
    }
}
