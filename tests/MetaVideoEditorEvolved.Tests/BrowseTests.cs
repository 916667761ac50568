/*
 * Checks that running the main window's loaded command over the TestLibrary folder gives a single
 * root folder holding a series branch and a movie, with the episode title and the sidecar overview
 * filled in.
 */
using MetaVideoEditorEvolved.UI.Entity;
using MetaVideoEditorEvolved.ViewModel;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class BrowseTests
    {
        [Fact]
        public void LoadedCommandGivesTheTreeOfTheLibrary()
        {
            new TestLibrary().Start();
            var vm = new MainWindowVM();

            vm.LoadedCommand.Execute(null);

            var root = Assert.IsType<FolderMediaItem>(Assert.Single(vm.UiKernel.MediaItems));
            var serie = Assert.IsType<SerieMediaItem>(root.Children[0]);
            var season = Assert.IsType<SeasonMediaItem>(Assert.Single(serie.Children));
            var episode = Assert.IsType<EpisodeMediaItem>(Assert.Single(season.Children));
            var movie = Assert.IsType<MovieMediaItem>(root.Children[1]);
            // notes.txt is not a video, so the root holds only the show and Alien.
            Assert.Equal(2, root.Children.Count);
            Assert.Equal("Show 1x01", episode.Title);
            Assert.Equal("From the sidecar", movie.Overview);
            // The flat list puts each parent before its children, so the whole series branch comes
            // before the movie that follows it in the root.
            Assert.Equal(new MediaItemBaseEntity[] { root, serie, season, episode, movie }, vm.UiKernel.FlatListOfMediaItems);
        }
    }
}
