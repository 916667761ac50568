/*
 * Tests CreateMediaFolderVM, which moves each loose video in a folder, together with its .xml
 * sidecar, into a new folder named after the video. Setting Path fills Items, and ExecuteCommand
 * does the moves. Each test then polls until Brazil.mkv has left the root before it checks the
 * result. The second test blocks one target folder and expects the other video to move anyway.
 */
using System.IO;
using System.Threading;
using MetaVideoEditorEvolved.ViewModel;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class CreateMediaFolderTests
    {
        [Fact]
        public void ExecutePutsEachVideoAndItsSidecarInAFolderOfItsOwn()
        {
            var folder = new TestLibrary().Library;
            File.WriteAllText(Path.Combine(folder, "Brazil.mkv"), "video");
            var vm = new CreateMediaFolderVM();

            vm.Path = folder;
            // Two items are expected: Alien.avi and Brazil.mkv. notes.txt is not a video, and the
            // episode lies in a subfolder.
            Assert.Equal(2, vm.Items.Count);
            vm.ExecuteCommand.Execute(null);
            // Polls up to 100 times at 50 ms each, five seconds in all, until Brazil.mkv is gone
            // from the root.
            for (int wait = 0; wait < 100 && File.Exists(Path.Combine(folder, "Brazil.mkv")); wait++)
            {
                Thread.Sleep(50);
            }

            Assert.True(File.Exists(Path.Combine(folder, "Alien", "Alien.avi")));
            Assert.True(File.Exists(Path.Combine(folder, "Alien", "Alien.avi.xml")));
            Assert.True(File.Exists(Path.Combine(folder, "Brazil", "Brazil.mkv")));
            Assert.False(File.Exists(Path.Combine(folder, "Alien.avi")));
            // Files that are not videos stay where they are.
            Assert.True(File.Exists(Path.Combine(folder, "notes.txt")));
        }

        [Fact]
        public void AnItemThatFailsDoesNotStopTheOthers()
        {
            var folder = new TestLibrary().Library;
            File.WriteAllText(Path.Combine(folder, "Brazil.mkv"), "video");
            // A plain file named Alien stands where Alien.avi's folder would be created.
            File.WriteAllText(Path.Combine(folder, "Alien"), "not a folder");
            var vm = new CreateMediaFolderVM();

            vm.Path = folder;
            vm.ExecuteCommand.Execute(null);
            // Only Brazil.mkv is waited on, because Alien.avi is expected to stay put.
            for (int wait = 0; wait < 100 && File.Exists(Path.Combine(folder, "Brazil.mkv")); wait++)
            {
                Thread.Sleep(50);
            }

            Assert.True(File.Exists(Path.Combine(folder, "Brazil", "Brazil.mkv")));
            // Alien.avi and its sidecar stay in the root because their folder could not be made.
            Assert.True(File.Exists(Path.Combine(folder, "Alien.avi")));
        }
    }
}
