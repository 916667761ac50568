using System.Linq;
using MetaVideoEditorEvolved.Entity;
namespace MetaVideoEditorEvolved.Messages
{
    /// <summary>
    /// Message class for when the user has selected a new meta tag from the search dialog box
    /// </summary>
    public class MediaItemChanged
    {
        /// <summary>
        /// Gets or sets the media item.
        /// </summary>
        /// <value>The media item.</value>
        public MediaItem MediaItem { get; set; }

        /// <summary>
        /// Gets or sets the AutoSearchItem.
        /// </summary>
        public MultiAutoSearchItem SearchItem { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaItemChanged"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public MediaItemChanged(MediaItem item)
        {
            // Only MediaItem is set by this constructor; SearchItem stays null, so a handler
            // reading SearchItem gets nothing from this form.
            this.MediaItem = item;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaItemChanged"/> class.
        /// </summary>
        /// <param name="item">a Search Item</param>
        public MediaItemChanged(MultiAutoSearchItem item)
        {
            // Only SearchItem is set; MediaItem stays null. MultiAutoSearch uses SearchItem to
            // find the list entry to focus.
            this.SearchItem = item;
        }
    }
}
