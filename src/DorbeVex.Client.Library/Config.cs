/*
 * Keeps the client's auto-login flag and last login in one lazily created shared instance. Save
 * writes both as the two lines of config.txt in the data folder.
 */
using System.IO;
using DorbeVex.Common;

namespace DorbeVex.Client.Library
{
    /// <summary>
    /// The client's own settings, saved in the data folder
    /// </summary>
    public class Config
    {
        private static Config instance;

        public static Config Instance
        {
            get { return instance ?? (instance = new Config()); }
        }

        public bool AutoLogin { get; set; }

        public string LastLogin { get; set; }

        public void Save()
        {
            Directory.CreateDirectory(ApplicationSettings.DataFolder);
            // Line one is True or False and line two is the login; a null LastLogin gives an empty
            // second line.
            File.WriteAllLines(Path.Combine(ApplicationSettings.DataFolder, "config.txt"), new[] { AutoLogin.ToString(), LastLogin });
        }
    }
}
