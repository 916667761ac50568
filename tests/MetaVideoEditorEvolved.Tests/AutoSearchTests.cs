/*
 * Checks that an automatic search fills an item from the first matching result, and that it leaves
 * an item with no match unchanged.
 */
using mveEngine;
using mveEngine.Processes;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class AutoSearchTests
    {
        [Fact]
        public void MatchingItemGetsTheFirstResultAndTheOtherIsNotFound()
        {
            var library = new TestLibrary();
            // "Alien" is contained in both titles, so the check on "First" relies on results
            // coming back in catalogue order.
            library.WriteCatalogue(new Item { Title = "Alien", Overview = "First" }, new Item { Title = "Aliens", Overview = "Second" });
            var alien = new Item { Title = "Alien" };
            var unknown = new Item { Title = "Unknown", Overview = "Kept" };

            Assert.True(SearchProcess.AutoSearch(alien));
            Assert.False(SearchProcess.AutoSearch(unknown));

            Assert.Equal("First", alien.Overview);
            Assert.Equal("Unknown", unknown.Title);
            Assert.Equal("Kept", unknown.Overview);
        }
    }
}
