namespace mveEngine
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// The engine: the library scanned from the root folders, its cache and the program's strings.
    /// </summary>
    public class Kernel
    {
        /// <summary>
        /// The version of the cache format that this program reads and writes.
        /// </summary>
        public const int SupportedCacheVersion = 1;

        /// <summary>
        /// Gets the running kernel.
        /// </summary>
        public static Kernel Instance { get; private set; }

        /// <summary>
        /// Gets the root items of the library.
        /// </summary>
        public ItemCollection ItemCollection { get; private set; }

        private static string CacheVersionFile
        {
            get { return Path.Combine(ApplicationPaths.AppCachePath, "version"); }
        }

        /// <summary>
        /// Starts the kernel: reads the settings and scans the root folders.
        /// </summary>
        public static void Init()
        {
            Config.Load();
            Instance = new Kernel();
            Instance.LoadItemCollection();
        }

        /// <summary>
        /// Writes the supported cache version into the cache folder.
        /// </summary>
        public static void SetSupportedVersionInCache()
        {
            Directory.CreateDirectory(ApplicationPaths.AppCachePath);
            File.WriteAllText(CacheVersionFile, SupportedCacheVersion.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the version stamped in the cache folder, 0 when there is none.
        /// </summary>
        public static int GetCacheVersion()
        {
            return File.Exists(CacheVersionFile) ? int.Parse(File.ReadAllText(CacheVersionFile), CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// Reads an item from its cache file.
        /// </summary>
        public static Item LoadItemFromCache(string id)
        {
            return Item.FromFile(Path.Combine(ApplicationPaths.AppCachePath, id));
        }

        /// <summary>
        /// Writes the item's cache file.
        /// </summary>
        public static void SaveItemToCache(Item item)
        {
            Directory.CreateDirectory(ApplicationPaths.AppCachePath);
            item.ToFile(Path.Combine(ApplicationPaths.AppCachePath, item.Id));
        }

        /// <summary>
        /// Scans Config.RootFolders into the item collection.
        /// </summary>
        public void LoadItemCollection()
        {
            var items = new ItemCollection();
            items.AddRange(Config.Instance.RootFolders.Where(Directory.Exists).Select(folder => ScanFolder(folder, ItemType.Folder)));
            this.ItemCollection = items;
        }

        /// <summary>
        /// Gets a string of the program's resources.
        /// </summary>
        public string GetString(string key)
        {
            return MetaVideoEditorEvolved.Properties.Resources.ResourceManager.GetString(key, MetaVideoEditorEvolved.Properties.Resources.Culture);
        }

        private static Item ScanFolder(string path, ItemType parentType)
        {
            var folders = Directory.GetDirectories(path).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
            bool isSerie = folders.Any(IsSeasonFolder);
            var item = NewItem(path, Path.GetFileName(path), parentType == ItemType.Serie && IsSeasonFolder(path) ? ItemType.Season : (isSerie ? ItemType.Serie : ItemType.Folder));
            item.Children.AddRange(folders.Select(folder => ScanFolder(folder, item.Type)));
            item.Children.AddRange(Directory.GetFiles(path).Where(FileUtil.IsVideo).OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                .Select(file => NewItem(file, Path.GetFileNameWithoutExtension(file), item.Type == ItemType.Season ? ItemType.Episode : ItemType.Movie)));
            return item;
        }

        private static bool IsSeasonFolder(string path)
        {
            return Path.GetFileName(path).StartsWith("Season", StringComparison.OrdinalIgnoreCase);
        }

        private static Item NewItem(string path, string title, ItemType type)
        {
            string fullPath = Path.GetFullPath(path);
            using (var md5 = MD5.Create())
            {
                var id = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(fullPath.ToLowerInvariant()))).ToString("N");
                return new Item { Id = id, Path = fullPath, Title = title, Type = type };
            }
        }
    }
}
