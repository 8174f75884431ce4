using System;
using System.IO;

namespace DorbeVex.Common
{
    /// <summary>
    /// Settings of the client, each read from the environment with a default on this machine
    /// </summary>
    public static class ApplicationSettings
    {
        public const string ApplicationCaption = "DorbeVex Online Backup";

        /// <summary>
        /// Folder of the client's local store, settings and log (DORBEVEX_DATA)
        /// </summary>
        public static string DataFolder
        {
            get
            {
                return FromEnvironment("DORBEVEX_DATA",
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DorbeVex"));
            }
        }

        /// <summary>
        /// Address of the online backup server (DORBEVEX_SERVER)
        /// </summary>
        public static string ServerAddress
        {
            get { return FromEnvironment("DORBEVEX_SERVER", "http://127.0.0.1:8080/"); }
        }

        /// <summary>
        /// Path of the upload agent program (DORBEVEX_UPLOAD_AGENT)
        /// </summary>
        public static string UploadAgentPath
        {
            get { return FromEnvironment("DORBEVEX_UPLOAD_AGENT", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOSUploadAgent")); }
        }

        private static string FromEnvironment(string name, string defaultValue)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
