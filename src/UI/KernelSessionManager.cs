/*
 * Holds one process-wide session that pairs the engine's kernel with a UI tree built from it.
 * Assigning RealKernel walks the kernel's item collection depth-first. For each item it makes a
 * typed element, copies the item's metadata into it, and records it in a flat list alongside the
 * nested tree. The new KernelEntity replaces the old one only after it is complete.
 */
namespace MetaVideoEditorEvolved.UI
{
    using System.Collections.Generic;
    using Entity;
    using Helper;
    using mveEngine;

    /// <summary>
    /// Holds the session's kernel and the UI kernel built from it.
    /// </summary>
    public class KernelSessionManager
    {
        private static readonly KernelSessionManager sessionInstance = new KernelSessionManager();
        private Kernel realKernel;

        public static KernelSessionManager SessionInstance
        {
            get { return sessionInstance; }
        }

        /// <summary>
        /// Gets the UI kernel built from <see cref="RealKernel"/>.
        /// </summary>
        public KernelEntity KernelUiEntity { get; private set; }

        /// <summary>
        /// Gets or sets the engine's kernel; setting it builds <see cref="KernelUiEntity"/>.
        /// </summary>
        public Kernel RealKernel
        {
            get
            {
                return this.realKernel;
            }

            set
            {
                this.realKernel = value;
                var uiKernel = new KernelEntity();
                foreach (Item item in value.ItemCollection)
                {
                    uiKernel.MediaItems.Add(CreateElement(item, uiKernel.FlatListOfMediaItems));
                }

                // Assigned only after the whole tree is built, so KernelUiEntity keeps the
                // previous tree until then.
                this.KernelUiEntity = uiKernel;
            }
        }

        private static FileMediaElement CreateElement(Item item, List<FileMediaElement> flatList)
        {
            FileMediaElement element;
            switch (item.Type)
            {
                case ItemType.Movie: element = new MovieMediaItem(); break;
                case ItemType.Serie: element = new SerieMediaItem(); break;
                case ItemType.Season: element = new SeasonMediaItem(); break;
                case ItemType.Episode: element = new EpisodeMediaItem(); break;
                // Any other item type becomes a FolderMediaItem.
                default: element = new FolderMediaItem(); break;
            }

            element.Id = item.Id;
            item.CopyToMediaUiEntity(element);
            // Added before its children, so the flat list is in pre-order: a series, then its
            // first season, then that season's episodes.
            flatList.Add(element);
            foreach (Item child in item.Children)
            {
                element.Children.Add(CreateElement(child, flatList));
            }

            return element;
        }
    }
}
