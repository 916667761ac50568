namespace MetaVideoEditorEvolved.Helper
{
    using System.Collections.ObjectModel;
    using mveEngine;
    using UI.Entity;

    /// <summary>
    /// Copies engine items into the UI elements.
    /// </summary>
    public static class ItemExtensions
    {
        /// <summary>
        /// Copies the title and the metadata of an item into its UI element.
        /// </summary>
        public static void CopyToMediaUiEntity(this Item item, FileMediaElement element)
        {
            element.Title = item.Title;
            var video = element as VideoMediaElement;
            if (video != null)
            {
                video.Overview = item.Overview;
                video.Actors = new ObservableCollection<string>(item.Actors);
                video.Crew = new ObservableCollection<string>(item.Crew);
                video.Posters = new ObservableCollection<string>(item.Posters);
                video.Backdrops = new ObservableCollection<string>(item.Backdrops);
                video.Banners = new ObservableCollection<string>(item.Banners);
                video.Trailers = new ObservableCollection<string>(item.Trailers);
            }
        }
    }
}
