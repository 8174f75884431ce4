using System.IO;

namespace DorbeVex.Common.DB
{
    /// <summary>
    /// The configuration of the client's local store: plain files in the data folder
    /// </summary>
    public static class DB
    {
        public static DBConfig Config()
        {
            return new DBConfig(Path.Combine(ApplicationSettings.DataFolder, "store"));
        }
    }

    public class DBConfig
    {
        public DBConfig(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; private set; }
    }
}
