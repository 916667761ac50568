/*
 * Tests applying search results. The first test writes a two-entry catalogue, searches for Alien
 * in upper case and applies the single hit to the selected UI item. The second calls
 * SearchProcess.ApplyResult directly to show how Config.AddMissingData chooses between filling
 * blanks and overwriting.
 */
using MetaVideoEditorEvolved.UI.Entity;
using MetaVideoEditorEvolved.ViewModel;
using mveEngine;
using mveEngine.Processes;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class SearchTests
    {
        [Fact]
        public void SelectedResultIsAppliedToTheSelectedItem()
        {
            var library = new TestLibrary();
            // Only one of the two entries matches the query, so Results must hold exactly one.
            library.WriteCatalogue(new Item { Title = "Alien, the director's cut", Overview = "From the catalogue", Url = "http://localhost/alien" }, new Item { Title = "Brazil" });
            library.Start();
            var vm = new MainWindowVM();
            vm.LoadedCommand.Execute(null);
            vm.SelectedUiMediaItem = TestLibrary.Find(vm.UiKernel, "Alien");
            var search = new SearchVM(vm.SelectedUiMediaItem);

            // The upper-case query still matches the mixed-case title, so the search ignores case.
            search.Query = "ALIEN";
            search.SearchMedia();
            search.SelectedResult = Assert.Single(search.Results);
            // Writes the selected result onto the selected item, replacing its title and overview
            // and marking it as changed.
            search.UpdateItemSelected();

            var movie = (VideoMediaElement)vm.SelectedUiMediaItem;
            Assert.Equal("http://localhost/alien", search.SelectedResult.Item.Url);
            Assert.Equal("From the catalogue", movie.Overview);
            Assert.Equal("Alien, the director's cut", movie.Title);
            Assert.True(movie.HasChanged);
        }

        [Fact]
        public void AddMissingDataFillsOnlyTheEmptyFields()
        {
            // Constructed only for what it sets up: temp application paths, the config and
            // unconfigured add-ins.
            new TestLibrary();
            var result = new Item { Title = "Result", Overview = "Result overview" };
            result.Actors.Add("Result actor");
            var item = new Item { Title = "Mine", Overview = "My overview" };

            // With AddMissingData on, the Title and Overview already set on the item are kept, and
            // only the empty Actors list takes the result's value.
            Config.Instance.AddMissingData = true;
            SearchProcess.ApplyResult(item, result);

            Assert.Equal("Mine", item.Title);
            Assert.Equal("My overview", item.Overview);
            Assert.Equal(new[] { "Result actor" }, item.Actors);

            // With it off, the result's values replace the item's.
            Config.Instance.AddMissingData = false;
            SearchProcess.ApplyResult(item, result);

            Assert.Equal("Result overview", item.Overview);
        }
    }
}
