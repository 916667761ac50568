/*
 * Builds a throwaway library and application data folder under the temp path for each test, then
 * drives the startup sequence by hand. The constructor points ApplicationPaths and Config at the
 * new folders and reloads the add-in managers and Messenger, replacing state left by an earlier
 * test. Start then runs the kernel and fills every UI entity from the cache or from local files.
 * Tests share these static singletons, which is why parallel test runs are turned off.
 */
using System.Collections.Generic;
using System.IO;
using GalaSoft.MvvmLight.Messaging;
using MetaVideoEditorEvolved.Engine;
using MetaVideoEditorEvolved.Helper;
using MetaVideoEditorEvolved.UI;
using MetaVideoEditorEvolved.UI.Entity;
using mveEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MetaVideoEditorEvolved.Tests
{
    /// <summary>
    /// A library in a temp folder: Alien.avi with a sidecar, and Show/Season 1/Show 1x01.mkv.
    /// The application data goes to a temp folder too, and the add-ins start unconfigured.
    /// </summary>
    public class TestLibrary
    {
        public TestLibrary()
        {
            // A random folder name keeps each test's files apart from those of every other test
            // and run.
            Root = Path.Combine(Path.GetTempPath(), "mvve-" + Path.GetRandomFileName());
            ApplicationPaths.AppDataPath = Path.Combine(Root, "data");
            Library = Path.Combine(Root, "library");
            Directory.CreateDirectory(Path.Combine(Library, "Show", "Season 1"));
            File.WriteAllText(Path.Combine(Library, "Show", "Season 1", "Show 1x01.mkv"), "video");
            File.WriteAllText(Path.Combine(Library, "Alien.avi"), "video");
            File.WriteAllText(Path.Combine(Library, "notes.txt"), "not a video");
            WriteSidecar("Alien.avi", "From the sidecar", "Sigourney Weaver");
            // The library becomes the only root folder of the config loaded after AppDataPath was
            // changed.
            Config.Load().RootFolders = new List<string> { Library };
            AddInReaderManager.Current.LoadAllConfigurationFileAddIn();
            AddInProviderManager.Current.LoadAllConfigurationFileAddIn();
            AddInSaverManager.Current.LoadAllConfigurationFileAddIn();
            // Messenger.Reset drops the registrations that view models of earlier tests left on
            // the default messenger.
            Messenger.Reset();
        }

        public string Root { get; private set; }

        public string Library { get; private set; }

        public void WriteSidecar(string name, string overview, string actor)
        {
            // The title is the file name without its extension, so Alien.avi gives Alien, the
            // title Find looks up.
            var sidecar = new Item { Title = Path.GetFileNameWithoutExtension(name), Overview = overview };
            sidecar.Actors.Add(actor);
            // The sidecar is saved next to the video as its full name plus .xml, for example
            // Alien.avi.xml.
            sidecar.ToFile(Path.Combine(Library, name + ".xml"));
        }

        public void WriteCatalogue(params Item[] entries)
        {
            // File.Create replaces any earlier Catalogue.xml in the application data folder.
            using (var stream = File.Create(Path.Combine(ApplicationPaths.AppDataPath, "Catalogue.xml")))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(List<Item>)).Serialize(stream, new List<Item>(entries));
            }
        }

        /// <summary>
        /// The first start, through KernelHelper in the order SplashScreenVM calls it.
        /// </summary>
        public KernelEntity Start()
        {
            var helper = new KernelHelper();
            helper.InitKernel();
            KernelSessionManager.SessionInstance.RealKernel = Kernel.Instance;
            var uiKernel = KernelSessionManager.SessionInstance.KernelUiEntity;
            // Checks are cleared before the version test and before any item data is loaded.
            helper.ClearCheckedItems();
            // A cache of another version is emptied and stamped before any item is read from it.
            if (uiKernel.Cache.DetectedVersion != uiKernel.Cache.SupportedVersion)
            {
                helper.ClearCache();
                Kernel.SetSupportedVersionInCache();
            }

            foreach (FileMediaElement element in uiKernel.FlatListOfMediaItems)
            {
                // An item with a cache file named by its Id is filled from the cache. Otherwise
                // its local data is read and saved to the cache, so the next Start takes the first
                // branch.
                if (File.Exists(Path.Combine(ApplicationPaths.AppCachePath, element.Id)))
                {
                    var cached = helper.LoadItemFromCache(element.Id);
                    // The cached values go into the engine item too, so later edits through
                    // ItemCollection start from them.
                    helper.CopyDataFromCache(Kernel.Instance.ItemCollection.FindById(element.Id), cached);
                    cached.CopyToMediaUiEntity(element);
                }
                else
                {
                    var item = Kernel.Instance.ItemCollection.FindById(element.Id);
                    helper.LoadLocalDataAndSaveToCache(item);
                    item.CopyToMediaUiEntity(element);
                }
            }

            return uiKernel;
        }

        /// <summary>
        /// Returns the first entity with exactly that title, or null if there is none. The cast
        /// throws if the match is not a video entity.
        /// </summary>
        public static VideoMediaElement Find(KernelEntity uiKernel, string title)
        {
            return (VideoMediaElement)uiKernel.FlatListOfMediaItems.Find(e => e.Title == title);
        }
    }
}
