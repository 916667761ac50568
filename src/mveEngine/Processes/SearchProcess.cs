namespace mveEngine.Processes
{
    using System;
    using System.Linq;
    using MetaVideoEditorEvolved.Engine;
    using MetaVideoEditorEvolved.Engine.Entity;

    /// <summary>
    /// Applies search results from the provider add-ins to items.
    /// </summary>
    public static class SearchProcess
    {
        /// <summary>
        /// Copies all the metadata of a search result onto an item; with Config.AddMissingData only
        /// into its empty fields.
        /// </summary>
        public static void ApplyResult(Item item, Item result)
        {
            item.CopyDataFrom(result, Enum.GetValues(typeof(AddInProperty)).Cast<AddInProperty>(), Config.Instance.AddMissingData);
        }

        /// <summary>
        /// Searches the providers by the item's title and applies the first result.
        /// </summary>
        /// <returns><c>true</c> when a result was found.</returns>
        public static bool AutoSearch(Item item)
        {
            var result = AddInProviderManager.Current.Search(item.Title).FirstOrDefault();
            if (result != null)
            {
                ApplyResult(item, result);
            }

            return result != null;
        }
    }
}
