/*
 * Tests the first start and the cache version check. A first start reads Alien's sidecar and
 * writes a cache file named by the item's Id. After the sidecar is deleted, a second start still
 * shows its data, which can then only come from that cache. A cache stamped with another version
 * is emptied and restamped with the supported one.
 */
using System.IO;
using mveEngine;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartReadsTheSidecarAndTheNextStartReadsTheCache()
        {
            var library = new TestLibrary();

            var alien = TestLibrary.Find(library.Start(), "Alien");

            Assert.Equal("From the sidecar", alien.Overview);
            Assert.Equal(new[] { "Sigourney Weaver" }, alien.Actors);
            Assert.True(File.Exists(Path.Combine(ApplicationPaths.AppCachePath, alien.Id)));

            File.Delete(Path.Combine(library.Library, "Alien.avi.xml"));
            alien = TestLibrary.Find(library.Start(), "Alien");

            Assert.Equal("From the sidecar", alien.Overview);
            // The cached data is copied into the engine item as well as into the UI entity.
            Assert.Equal("From the sidecar", Kernel.Instance.ItemCollection.FindById(alien.Id).Overview);
        }

        [Fact]
        public void CacheOfAnotherVersionIsClearedAndStamped()
        {
            var library = new TestLibrary();
            Directory.CreateDirectory(ApplicationPaths.AppCachePath);
            // A version file that differs from the supported version makes Start clear the cache
            // before reading it.
            File.WriteAllText(Path.Combine(ApplicationPaths.AppCachePath, "version"), "99");
            File.WriteAllText(Path.Combine(ApplicationPaths.AppCachePath, "stale"), "old format");

            library.Start();

            Assert.False(File.Exists(Path.Combine(ApplicationPaths.AppCachePath, "stale")));
            // SetSupportedVersionInCache runs after the clear, so the stamp survives it.
            Assert.Equal(Kernel.SupportedCacheVersion, Kernel.GetCacheVersion());
        }
    }
}
