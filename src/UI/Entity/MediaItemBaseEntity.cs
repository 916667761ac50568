namespace MetaVideoEditorEvolved.UI.Entity
{
    using System.Collections.ObjectModel;
    using GalaSoft.MvvmLight;

    /// <summary>
    /// An element of the library tree.
    /// </summary>
    public class MediaItemBaseEntity : ObservableObject
    {
        private string title;
        private bool isChecked;

        public MediaItemBaseEntity()
        {
            this.Children = new ObservableCollection<MediaItemBaseEntity>();
        }

        public string Title
        {
            get { return this.title; }
            set { this.Set("Title", ref this.title, value); }
        }

        public ObservableCollection<MediaItemBaseEntity> Children { get; private set; }

        /// <summary>
        /// Gets or sets whether the element is ticked in the tree.
        /// </summary>
        public bool IsChecked
        {
            get { return this.isChecked; }
            set { this.Set("IsChecked", ref this.isChecked, value); }
        }

        public override string ToString()
        {
            return this.Title;
        }
    }

    /// <summary>
    /// An element that stands for an item of the engine.
    /// </summary>
    public class FileMediaElement : MediaItemBaseEntity
    {
        /// <summary>
        /// Gets or sets the Id of the engine item.
        /// </summary>
        public string Id { get; set; }
    }

    /// <summary>
    /// An element with metadata.
    /// </summary>
    public class VideoMediaElement : FileMediaElement
    {
        private bool hasChanged;
        private string overview;
        private ObservableCollection<string> actors, crew, posters, backdrops, banners, trailers;

        /// <summary>
        /// Gets or sets whether the metadata changed since it was last saved.
        /// </summary>
        public bool HasChanged
        {
            get { return this.hasChanged; }
            set { this.Set("HasChanged", ref this.hasChanged, value); }
        }

        public string Overview
        {
            get { return this.overview; }
            set { this.Set("Overview", ref this.overview, value); }
        }

        public ObservableCollection<string> Actors
        {
            get { return this.actors; }
            set { this.Set("Actors", ref this.actors, value); }
        }

        public ObservableCollection<string> Crew
        {
            get { return this.crew; }
            set { this.Set("Crew", ref this.crew, value); }
        }

        public ObservableCollection<string> Posters
        {
            get { return this.posters; }
            set { this.Set("Posters", ref this.posters, value); }
        }

        public ObservableCollection<string> Backdrops
        {
            get { return this.backdrops; }
            set { this.Set("Backdrops", ref this.backdrops, value); }
        }

        public ObservableCollection<string> Banners
        {
            get { return this.banners; }
            set { this.Set("Banners", ref this.banners, value); }
        }

        public ObservableCollection<string> Trailers
        {
            get { return this.trailers; }
            set { this.Set("Trailers", ref this.trailers, value); }
        }
    }

    public class MovieMediaItem : VideoMediaElement
    {
    }

    public class SerieMediaItem : VideoMediaElement
    {
    }

    public class SeasonMediaItem : VideoMediaElement
    {
    }

    public class EpisodeMediaItem : VideoMediaElement
    {
    }

    public class FolderMediaItem : VideoMediaElement
    {
    }
}
