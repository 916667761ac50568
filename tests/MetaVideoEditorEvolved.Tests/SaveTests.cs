/*
 * Checks a save round trip. Alien is edited through its engine item, its UI entity is flagged as
 * changed, and it is saved through MainWindowVM. The cache is then cleared and the library started
 * again, so the values can only come from what the save wrote.
 */
using MetaVideoEditorEvolved.Helper;
using MetaVideoEditorEvolved.ViewModel;
using mveEngine;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SavedDataIsReadBackAfterTheCacheIsCleared()
        {
            var library = new TestLibrary();
            library.Start();
            var vm = new MainWindowVM();
            vm.LoadedCommand.Execute(null);
            var alien = TestLibrary.Find(vm.UiKernel, "Alien");
            var item = Kernel.Instance.ItemCollection.FindById(alien.Id);
            item.Overview = "Edited";
            item.Crew.Add("Ridley Scott");
            // The save must clear this flag once the entity is written.
            alien.HasChanged = true;

            vm.Save(new[] { alien });

            Assert.False(alien.HasChanged);
            new KernelHelper().ClearCache();
            // With the cache cleared, Start rereads Alien's local data, so matching values prove
            // the save reached disk.
            alien = TestLibrary.Find(library.Start(), "Alien");
            Assert.Equal("Edited", alien.Overview);
            Assert.Equal(new[] { "Ridley Scott" }, alien.Crew);
        }
    }
}
