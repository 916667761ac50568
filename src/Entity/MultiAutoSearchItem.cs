namespace MetaVideoEditorEvolved.Entity
{
    using GalaSoft.MvvmLight;
    using UI.Entity;

    /// <summary>
    /// An element being auto-searched and its outcome.
    /// </summary>
    public class MultiAutoSearchItem : ObservableObject
    {
        private bool? isFound;

        public MultiAutoSearchItem(VideoMediaElement element)
        {
            this.Element = element;
        }

        public VideoMediaElement Element { get; private set; }

        /// <summary>
        /// Gets or sets whether a result was found; null until the element has been searched.
        /// </summary>
        public bool? IsFound
        {
            get { return this.isFound; }
            set { this.Set("IsFound", ref this.isFound, value); }
        }
    }
}
