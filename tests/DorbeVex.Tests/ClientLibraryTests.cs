/*
 * Checks the per-login protect lists kept by ProtectRepository. A path added twice, in one call or
 * across calls, is stored once. The size sums count the bytes of files on disk, including files in
 * nested folders. Removing the paths empties both lists.
 */
using System.IO;
using DorbeVex.Client.Library.Repositories;
using Xunit;

namespace DorbeVex.Tests
{
    public class ClientLibraryTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Reset runs before every test and gives
        /// each one a fresh data folder.
        /// </summary>
        public ClientLibraryTests()
        {
            TestEnvironment.Reset();
        }

        [Fact]
        public void ProtectLists_AddWithoutDuplicates_Remove_AndCountBytesOnDisk()
        {
            var folder = TestEnvironment.NewFolder("protect");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllBytes(Path.Combine(folder, "sub", "deep.bin"), new byte[300]);
            var file = Path.Combine(TestEnvironment.NewFolder("files"), "a.bin");
            File.WriteAllBytes(file, new byte[20]);

            // The file is passed twice here and again in the next call, yet the assertions expect
            // one entry. The folder's 300 bytes sit one level down, so the folder size must
            // include subfolders.
            ProtectRepository.AddToProtectLists("user", new[] { file, file }, new[] { folder });
            ProtectRepository.AddToProtectLists("user", new[] { file }, new string[0]);

            Assert.Equal(new[] { file }, ProtectRepository.GetProtectFiles("user"));
            Assert.Equal(20, ProtectRepository.GetProtectFilesSize("user"));
            Assert.Equal(300, ProtectRepository.GetProtectFoldersSize("user"));

            ProtectRepository.RemoveFromProtectLists("user", new[] { file }, new[] { folder });
            Assert.Empty(ProtectRepository.GetProtectFiles("user"));
            Assert.Empty(ProtectRepository.GetProtectFolders("user"));
        }
    }
}
