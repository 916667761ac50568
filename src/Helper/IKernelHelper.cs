namespace MetaVideoEditorEvolved.Helper
{
    using mveEngine;

    /// <summary>
    /// What the splash screen asks of the engine while it loads or rebuilds the library.
    /// </summary>
    public interface IKernelHelper
    {
        void InitKernel();

        void ReloadItemCollection();

        void ClearCheckedItems();

        void ClearCache();

        Item LoadItemFromCache(string id);

        void CopyDataFromCache(Item itemInCollection, Item itemFromCache);

        void LoadLocalDataAndSaveToCache(Item item);

        void UpdateLocalItemWithOptionsFromPlugin(Item newItem, Item cachedItem);

        void RefreshData();

        string GetString(string key);
    }
}
