using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DorbeVex.Client.Library.Backup
{
    public class FSCacheProcess
    {
        /// <summary>
        /// Bytes on disk of the given files and of the files under the given folders, recursively
        /// </summary>
        public long Calc(IEnumerable<string> folders, IEnumerable<string> files)
        {
            var all = files.Where(File.Exists)
                .Concat(folders.Where(Directory.Exists).SelectMany(folder => Directory.GetFiles(folder, "*", SearchOption.AllDirectories)));
            return all.Sum(file => new FileInfo(file).Length);
        }
    }
}
