/*
 * Carries out the splash screen's engine steps by handing each call to the static Kernel, the
 * reader add-ins or the cache folder. Loading local data runs each reader add-in on the item in
 * Index order and then writes the item to the cache, so the cache holds what the readers found.
 * RefreshData gives Kernel.Instance to the session manager, whose setter rebuilds the UI tree from
 * the kernel's current item collection.
 */
namespace MetaVideoEditorEvolved.Helper
{
    using System;
    using System.IO;
    using System.Linq;
    using Engine;
    using Engine.Entity;
    using mveEngine;
    using UI;

    /// <summary>
    /// Joins the engine, the reader add-ins, the cache and the session's UI kernel.
    /// </summary>
    public class KernelHelper : IKernelHelper
    {
        public void InitKernel()
        {
            Kernel.Init();
        }

        public void ReloadItemCollection()
        {
            Kernel.Instance.LoadItemCollection();
        }

        public void ClearCheckedItems()
        {
            // Before the first RefreshData there is no UI kernel, so there is nothing to untick.
            if (KernelSessionManager.SessionInstance.KernelUiEntity != null)
            {
                KernelSessionManager.SessionInstance.KernelUiEntity.FlatListOfMediaItems.ForEach(element => element.IsChecked = false);
            }
        }

        public void ClearCache()
        {
            if (Directory.Exists(ApplicationPaths.AppCachePath))
            {
                Array.ForEach(Directory.GetFiles(ApplicationPaths.AppCachePath), File.Delete);
            }
        }

        public Item LoadItemFromCache(string id)
        {
            return Kernel.LoadItemFromCache(id);
        }

        public void CopyDataFromCache(Item itemInCollection, Item itemFromCache)
        {
            // Passes every AddInProperty value, so no kind of metadata is left out of the copy.
            itemInCollection.CopyDataFrom(itemFromCache, Enum.GetValues(typeof(AddInProperty)).Cast<AddInProperty>(), false);
        }

        public void LoadLocalDataAndSaveToCache(Item item)
        {
            AddInReaderManager.Current.Read(item);
            Kernel.SaveItemToCache(item);
        }

        public void UpdateLocalItemWithOptionsFromPlugin(Item newItem, Item cachedItem)
        {
            this.CopyDataFromCache(newItem, cachedItem);
            this.LoadLocalDataAndSaveToCache(newItem);
        }

        public void RefreshData()
        {
            KernelSessionManager.SessionInstance.RealKernel = Kernel.Instance;
        }

        public string GetString(string key)
        {
            return Kernel.Instance.GetString(key);
        }
    }
}
