namespace MetaVideoEditorEvolved.Entity
{
    using mveEngine;

    /// <summary>
    /// One search result: the item that a provider returned.
    /// </summary>
    public class MediaItem
    {
        public MediaItem(Item item)
        {
            this.Item = item;
        }

        public Item Item { get; private set; }
    }
}
