// Stand-in for the DorbeVex upload agent (SOSUploadAgent), which is not part of this library.
// Started by TaskService with a login: it uploads that login's protected files and the files under its
// protected folders to the backup server (system: this machine's name), records the backup time on the
// account, and exits. Built into a native program named SOSUploadAgent, so that ProcessHelper finds it by name.
using System;
using System.IO;
using System.Linq;
using DorbeVex.Client.Library.Repositories;
using DorbeVex.Client.Library.TaskSheduler;
using DorbeVex.Common;
using DorbeVex.Common.DB;
using DorbeVex.Common.Logging;
using DorbeVex.Common.Remoting;

namespace DorbeVex.Stubs
{
    public static class SOSUploadAgent
    {
        private static readonly ILog log = LogManager.GetLog(typeof(SOSUploadAgent));

        public static void Main(string[] args)
        {
            // Mono's shutdown after Main returns at times never ends under load: exit at once instead
            Environment.Exit(Run(args));
        }

        private static int Run(string[] args)
        {
            try
            {
                var login = args[0];
                var accountRepository = new AccountRepository(DB.Config());
                var account = accountRepository.Load(login);
                InternetSettings.Instance.ApplyProxy();

                var files = ProtectRepository.GetProtectFiles(login)
                    .Concat(ProtectRepository.GetProtectFolders(login)
                        .Where(Directory.Exists)
                        .SelectMany(folder => Directory.GetFiles(folder, "*", SearchOption.AllDirectories)))
                    .Where(File.Exists)
                    .Distinct();

                var client = new RemotingClient(account.Login, account.Password);
                var backupTime = DateTime.Now;
                foreach (var file in files)
                {
                    // upload from a copy in the temporary folder, so that the file may change meanwhile
                    var copy = Path.Combine(TaskService.TemporaryFolder, Guid.NewGuid().ToString("N"));
                    File.Copy(file, copy);
                    client.Upload(Environment.MachineName, file, backupTime, File.ReadAllBytes(copy));
                    File.Delete(copy);
                    log.Info("Uploaded [{0}]", file);
                }

                accountRepository.SetLastOnlineBackupTime(login, backupTime);
                return 0;
            }
            catch (Exception ex)
            {
                log.Error(ex, "Online backup failed");
                return 1;
            }
        }
    }
}
