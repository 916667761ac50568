namespace MetaVideoEditorEvolved.UI.Entity
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using mveEngine;

    /// <summary>
    /// The library as the UI shows it.
    /// </summary>
    public class KernelEntity
    {
        public KernelEntity()
        {
            this.MediaItems = new ObservableCollection<MediaItemBaseEntity>();
            this.FlatListOfMediaItems = new List<FileMediaElement>();
            this.Cache = new CacheEntity { DetectedVersion = Kernel.GetCacheVersion(), SupportedVersion = Kernel.SupportedCacheVersion };
        }

        /// <summary>
        /// Gets the root elements of the tree.
        /// </summary>
        public ObservableCollection<MediaItemBaseEntity> MediaItems { get; private set; }

        /// <summary>
        /// Gets every element of the tree.
        /// </summary>
        public List<FileMediaElement> FlatListOfMediaItems { get; private set; }

        public CacheEntity Cache { get; private set; }
    }

    /// <summary>
    /// The cache version found in the cache folder and the one this program supports.
    /// </summary>
    public class CacheEntity
    {
        public int DetectedVersion { get; set; }

        public int SupportedVersion { get; set; }
    }
}
