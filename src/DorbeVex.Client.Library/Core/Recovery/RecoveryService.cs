using System;
using System.Collections.Generic;
using System.Threading;
using DorbeVex.Client.Library.Core.User;
using DorbeVex.Common.Logging;
using DorbeVex.Common.Remoting;

namespace DorbeVex.Client.Library.Core.Recovery
{
    /// <summary>
    /// Keeps in memory the list of an account's file versions on the server, refreshed on a background thread
    /// </summary>
    public class RecoveryService
    {
        private static readonly Dictionary<string, RecoveryService> services = new Dictionary<string, RecoveryService>();

        private static readonly ILog log = LogManager.GetLog(typeof(RecoveryService));

        private readonly Account account;

        private readonly object sync = new object();

        private Thread refreshThread;

        private List<RemoteFileVersion> versions = new List<RemoteFileVersion>();

        private bool refreshFinished;

        private RecoveryService(Account account)
        {
            this.account = account;
        }

        /// <summary>
        /// The service of the account's login, one per login
        /// </summary>
        public static RecoveryService Get(Account account)
        {
            lock (services)
            {
                RecoveryService service;
                if (!services.TryGetValue(account.Login, out service))
                {
                    service = new RecoveryService(account);
                    services.Add(account.Login, service);
                }
                return service;
            }
        }

        /// <summary>
        /// Whether a refresh has ever finished
        /// </summary>
        public bool RefreshFinished
        {
            get { lock (sync) return refreshFinished; }
        }

        /// <summary>
        /// The versions that the last finished refresh fetched
        /// </summary>
        public List<RemoteFileVersion> Versions
        {
            get { lock (sync) return versions; }
        }

        /// <summary>
        /// Starts a refresh on a background thread, unless one is running
        /// </summary>
        public void StartRefresh()
        {
            lock (sync)
            {
                if (refreshThread != null)
                {
                    return;
                }
                refreshThread = new Thread(Refresh) { IsBackground = true };
                refreshThread.Start();
            }
        }

        /// <summary>
        /// Stops the running refresh, whose result is then dropped; false when none was running
        /// </summary>
        public bool StopRefresh()
        {
            lock (sync)
            {
                var running = refreshThread != null;
                refreshThread = null;
                return running;
            }
        }

        public byte[] Download(RemoteFileVersion version)
        {
            return new RemotingClient(account.Login, account.Password).Download(version.Id);
        }

        private void Refresh()
        {
            List<RemoteFileVersion> fetched = null;
            try
            {
                fetched = new RemotingClient(account.Login, account.Password).ListVersions();
            }
            catch (Exception ex)
            {
                log.Error(ex, "Refresh of the recovery data of [{0}] failed", account.Login);
            }

            lock (sync)
            {
                if (refreshThread != Thread.CurrentThread)
                {
                    return;
                }
                refreshThread = null;
                if (fetched != null)
                {
                    versions = fetched;
                    refreshFinished = true;
                }
            }
        }
    }
}
