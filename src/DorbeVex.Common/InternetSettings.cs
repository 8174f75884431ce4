/*
 * Holds the proxy settings in one lazily loaded instance per process, stored as five lines in
 * "internet.settings" in the data folder with the password encrypted. ApplyProxy puts them into
 * WebRequest.DefaultWebProxy, so they only take effect after that call. Load reads the lines in
 * the order Save writes them.
 */
using System;
using System.IO;
using System.Net;

namespace DorbeVex.Common
{
    /// <summary>
    /// Proxy settings of the client, saved in the data folder
    /// </summary>
    public class InternetSettings
    {
        private static InternetSettings instance;

        public static InternetSettings Instance
        {
            // The file is read on first access only, and the same object is returned afterwards.
            get { return instance ?? (instance = Load()); }
        }

        public bool ProxyEnable { get; set; }

        public string Address { get; set; }

        public int Port { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        private static string FilePath
        {
            get { return Path.Combine(ApplicationSettings.DataFolder, "internet.settings"); }
        }

        /// <summary>
        /// Sets the proxy that every web request of the client uses, or none
        /// </summary>
        public void ApplyProxy()
        {
            if (!ProxyEnable)
            {
                // A null default proxy sends requests directly, without any system proxy.
                WebRequest.DefaultWebProxy = null;
                return;
            }

            var proxy = new WebProxy(Address, Port);
            if (!string.IsNullOrEmpty(User))
            {
                // Credentials are attached only when a user name is set; otherwise the proxy is
                // used without authentication.
                proxy.Credentials = new NetworkCredential(User, Password);
            }
            WebRequest.DefaultWebProxy = proxy;
        }

        public void Save()
        {
            Directory.CreateDirectory(ApplicationSettings.DataFolder);
            File.WriteAllLines(FilePath, new[] { ProxyEnable.ToString(), Address, Port.ToString(), User, DataProtection.Protect(Password) });
        }

        internal static InternetSettings Load()
        {
            if (!File.Exists(FilePath))
            {
                // A missing file gives the defaults: proxy off, null address and Port 0.
                return new InternetSettings();
            }

            var lines = File.ReadAllLines(FilePath);
            // An unparsable bool or port throws FormatException, and a file with fewer than five
            // lines throws IndexOutOfRangeException.
            return new InternetSettings
            {
                ProxyEnable = bool.Parse(lines[0]),
                Address = lines[1],
                Port = int.Parse(lines[2]),
                User = lines[3],
                Password = DataProtection.Unprotect(lines[4])
            };
        }
    }
}
