/*
 * Keeps four path lists per login: protected files, protected folders, live-protected files and
 * live-protected folders. Each list is a text file with one path per line, under the store folder
 * in a folder named by the escaped login. Every change reads the whole list, merges or removes the
 * given paths and rewrites the file. The size queries read a list and sum, through FSCacheProcess,
 * the bytes of whatever still exists on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorbeVex.Client.Library.Backup;
using DorbeVex.Common.DB;

namespace DorbeVex.Client.Library.Repositories
{
    /// <summary>
    /// The protect and live protect lists of each login, plain files in the local store
    /// </summary>
    public static class ProtectRepository
    {
        /// <summary>
        /// The files list and the folders list are each read and rewritten on their own, one after
        /// the other.
        /// </summary>
        public static void AddToProtectLists(string login, IEnumerable<string> files, IEnumerable<string> folders)
        {
            Change(login, "files", files, true);
            Change(login, "folders", folders, true);
        }

        public static void RemoveFromProtectLists(string login, IEnumerable<string> files, IEnumerable<string> folders)
        {
            Change(login, "files", files, false);
            Change(login, "folders", folders, false);
        }

        public static void AddToLiveProtectLists(string login, IEnumerable<string> files, IEnumerable<string> folders)
        {
            Change(login, "livefiles", files, true);
            Change(login, "livefolders", folders, true);
        }

        public static void RemoveFromLiveProtectLists(string login, IEnumerable<string> files, IEnumerable<string> folders)
        {
            Change(login, "livefiles", files, false);
            Change(login, "livefolders", folders, false);
        }

        public static List<string> GetProtectFiles(string login)
        {
            return Read(login, "files");
        }

        public static List<string> GetProtectFolders(string login)
        {
            return Read(login, "folders");
        }

        public static List<string> GetLiveProtectFiles(string login)
        {
            return Read(login, "livefiles");
        }

        /// <summary>
        /// Bytes on disk of the protected files
        /// </summary>
        public static long GetProtectFilesSize(string login)
        {
            // Files that no longer exist are skipped by Calc and add nothing to the sum.
            return new FSCacheProcess().Calc(new string[0], GetProtectFiles(login));
        }

        /// <summary>
        /// Bytes on disk of the files under the protected folders
        /// </summary>
        public static long GetProtectFoldersSize(string login)
        {
            // Every file under each existing folder counts, at any depth.
            return new FSCacheProcess().Calc(GetProtectFolders(login), new string[0]);
        }

        /// <summary>
        /// Union and Except both yield distinct items with ordinal, case-sensitive comparison, so
        /// after any change the list holds no duplicates. For example, ["a","b"] plus ["b","c"]
        /// gives ["a","b","c"], and removing ["a"] then leaves ["b","c"]. The directory is created
        /// first so the first write for a new login succeeds.
        /// </summary>
        private static void Change(string login, string list, IEnumerable<string> paths, bool add)
        {
            var items = Read(login, list);
            var changed = add ? items.Union(paths) : items.Except(paths);
            var path = PathOf(login, list);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, changed.ToArray());
        }

        private static List<string> Read(string login, string list)
        {
            var path = PathOf(login, list);
            // A list that was never written reads as empty instead of failing.
            return File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
        }

        private static string PathOf(string login, string list)
        {
            // Escaping the login keeps characters such as a slash from adding path levels; "a/b"
            // becomes the single folder "a%2Fb".
            return Path.Combine(DB.Config().Folder, "protect", Uri.EscapeDataString(login), list + ".txt");
        }
    }
}
