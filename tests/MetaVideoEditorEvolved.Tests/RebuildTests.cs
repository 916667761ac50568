/*
 * Tests the rebuild path after a normal start. A new video is added and Alien's sidecar is
 * rewritten. The KernelHelper steps are then replayed by hand: clear the cache, reload the items,
 * clear the checks, bind the session to the kernel, reread each item's local data into the cache
 * and its UI entity, then refresh. The UI kernel must then list Brazil as a movie and show the new
 * sidecar values.
 */
using System.IO;
using MetaVideoEditorEvolved.Helper;
using MetaVideoEditorEvolved.UI;
using MetaVideoEditorEvolved.UI.Entity;
using mveEngine;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class RebuildTests
    {
        [Fact]
        public void RebuildShowsNewFilesAndChangedSidecars()
        {
            var library = new TestLibrary();
            library.Start();
            File.WriteAllText(Path.Combine(library.Library, "Brazil.mkv"), "video");
            library.WriteSidecar("Alien.avi", "Changed sidecar", "John Hurt");

            // SplashScreenVM's rebuild branch, in its order.
            var helper = new KernelHelper();
            helper.ClearCache();
            helper.ReloadItemCollection();
            helper.ClearCheckedItems();
            KernelSessionManager.SessionInstance.RealKernel = Kernel.Instance;
            foreach (FileMediaElement element in KernelSessionManager.SessionInstance.KernelUiEntity.FlatListOfMediaItems)
            {
                var item = Kernel.Instance.ItemCollection.FindById(element.Id);
                // Each item is reread from its local files rather than from the cache, which is
                // how Alien's changed sidecar reaches the entity.
                helper.LoadLocalDataAndSaveToCache(item);
                item.CopyToMediaUiEntity(element);
            }

            helper.RefreshData();

            var uiKernel = KernelSessionManager.SessionInstance.KernelUiEntity;
            Assert.IsType<MovieMediaItem>(TestLibrary.Find(uiKernel, "Brazil"));
            Assert.Equal("Changed sidecar", TestLibrary.Find(uiKernel, "Alien").Overview);
            Assert.Equal(new[] { "John Hurt" }, TestLibrary.Find(uiKernel, "Alien").Actors);
        }
    }
}
