/*
 * Tests that settings persist. An add-in reader's index and property list survive a save, followed
 * by a reload that discards later edits. Config values survive a fresh kernel start.
 * FileUtil.GetMBfolders gathers the folder lines from the .vf files in the startup path.
 */
using System.Collections.Generic;
using System.IO;
using MetaVideoEditorEvolved.Engine;
using MetaVideoEditorEvolved.Engine.Entity;
using MetaVideoEditorEvolved.Helper;
using mveEngine;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void AddInConfigurationIsSavedAndCancelReloadsIt()
        {
            new TestLibrary();
            // TestLibrary leaves the add-ins unconfigured, so the single reader starts at index 0
            // with 8 retrieve properties.
            var reader = Assert.Single(AddInReaderManager.Current.AddIns);
            Assert.Equal(0, reader.Index);
            Assert.Equal(8, reader.RetrieveProperty.Count);

            reader.Index = 3;
            reader.RetrieveProperty = new List<AddInProperty> { AddInProperty.Overview, AddInProperty.Actors };
            AddInReaderManager.Current.SaveAllConfiguration();
            // These edits are never saved, so the reload must bring back index 3 and the two
            // properties.
            reader.Index = 7;
            reader.RetrieveProperty = new List<AddInProperty>();
            AddInReaderManager.Current.LoadAllConfigurationFileAddIn();

            Assert.Equal(3, reader.Index);
            Assert.Equal(new List<AddInProperty> { AddInProperty.Overview, AddInProperty.Actors }, reader.RetrieveProperty);
        }

        [Fact]
        public void ConfigValueIsReadBackAfterTheKernelStartsAgain()
        {
            new TestLibrary();
            // These values are set on the live Config before InitKernel starts the kernel again,
            // and they must still hold afterwards.
            Config.Instance.FilmExtension = ".xyz";
            Config.Instance.MaxBdSaved = 4;

            new KernelHelper().InitKernel();

            Assert.Equal(".xyz", Config.Instance.FilmExtension);
            Assert.Equal(4, Config.Instance.MaxBdSaved);
        }

        [Fact]
        public void GetMBfoldersReadsTheFolderLinesOfTheVfFiles()
        {
            var library = new TestLibrary();
            ApplicationPaths.MBStartupPath = Path.Combine(library.Root, "startup");
            Directory.CreateDirectory(ApplicationPaths.MBStartupPath);
            // Movies.vf has two folder lines with a space after the colon, Shows.vf has one
            // without, and the name line is not a folder. notes.txt is not a .vf file, so three
            // folders are expected.
            File.WriteAllText(Path.Combine(ApplicationPaths.MBStartupPath, "Movies.vf"), "name: Movies\nfolder: /videos/movies\nfolder: /videos/more\n");
            File.WriteAllText(Path.Combine(ApplicationPaths.MBStartupPath, "Shows.vf"), "folder:/videos/shows\n");
            File.WriteAllText(Path.Combine(ApplicationPaths.MBStartupPath, "notes.txt"), "folder: /videos/ignored\n");

            var folders = FileUtil.GetMBfolders();

            // Sorting makes the check independent of the order in which files and lines are read.
            folders.Sort();
            Assert.Equal(new[] { "/videos/more", "/videos/movies", "/videos/shows" }, folders);
        }
    }
}
