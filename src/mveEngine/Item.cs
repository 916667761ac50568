namespace mveEngine
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using MetaVideoEditorEvolved.Engine.Entity;

    /// <summary>
    /// The kinds of element in the library.
    /// </summary>
    public enum ItemType
    {
        Folder,
        Movie,
        Serie,
        Season,
        Episode
    }

    /// <summary>
    /// One element of the library and its metadata. Path, type and children are not written to
    /// the cache or the sidecar files.
    /// </summary>
    public class Item
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Item));

        public Item()
        {
            this.Children = new List<Item>();
            this.Actors = new List<string>();
            this.Crew = new List<string>();
            this.Posters = new List<string>();
            this.Backdrops = new List<string>();
            this.Banners = new List<string>();
            this.Trailers = new List<string>();
        }

        /// <summary>
        /// Gets or sets the Id, derived from the path so that it stays the same across runs.
        /// </summary>
        public string Id { get; set; }

        public string Title { get; set; }

        public string Url { get; set; }

        public string Overview { get; set; }

        public List<string> Actors { get; set; }

        public List<string> Crew { get; set; }

        public List<string> Posters { get; set; }

        public List<string> Backdrops { get; set; }

        public List<string> Banners { get; set; }

        public List<string> Trailers { get; set; }

        [XmlIgnore]
        public string Path { get; set; }

        [XmlIgnore]
        public ItemType Type { get; set; }

        [XmlIgnore]
        public List<Item> Children { get; set; }

        /// <summary>
        /// Reads an item written by <see cref="ToFile"/>.
        /// </summary>
        public static Item FromFile(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (Item)Serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Writes the item's metadata as XML.
        /// </summary>
        public void ToFile(string path)
        {
            using (var stream = File.Create(path))
            {
                Serializer.Serialize(stream, this);
            }
        }

        /// <summary>
        /// Copies the named metadata from another item.
        /// </summary>
        /// <param name="source">The item to copy from.</param>
        /// <param name="properties">The metadata to copy.</param>
        /// <param name="onlyMissing">if set to <c>true</c> only the empty fields are filled.</param>
        public void CopyDataFrom(Item source, IEnumerable<AddInProperty> properties, bool onlyMissing)
        {
            foreach (AddInProperty property in properties)
            {
                if (property == AddInProperty.Title)
                {
                    this.Title = !onlyMissing || string.IsNullOrEmpty(this.Title) ? source.Title : this.Title;
                }
                else if (property == AddInProperty.Overview)
                {
                    this.Overview = !onlyMissing || string.IsNullOrEmpty(this.Overview) ? source.Overview : this.Overview;
                }
                else if (!onlyMissing || this.GetList(property).Count == 0)
                {
                    var values = source.GetList(property).ToList();
                    this.GetList(property).Clear();
                    this.GetList(property).AddRange(values);
                }
            }
        }

        private List<string> GetList(AddInProperty property)
        {
            switch (property)
            {
                case AddInProperty.Actors: return this.Actors;
                case AddInProperty.Crew: return this.Crew;
                case AddInProperty.Posters: return this.Posters;
                case AddInProperty.Backdrops: return this.Backdrops;
                case AddInProperty.Banners: return this.Banners;
                default: return this.Trailers;
            }
        }
    }

    /// <summary>
    /// The root items of the library.
    /// </summary>
    public class ItemCollection : List<Item>
    {
        /// <summary>
        /// Finds an item by its Id anywhere in the tree.
        /// </summary>
        /// <returns>The item, or null when none has this Id.</returns>
        public Item FindById(string id)
        {
            var pending = new Stack<Item>(this);
            while (pending.Count > 0)
            {
                var item = pending.Pop();
                if (item.Id == id)
                {
                    return item;
                }

                item.Children.ForEach(pending.Push);
            }

            return null;
        }
    }
}
