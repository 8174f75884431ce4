/*
 * Exercises OnlineBackupApi and ClientAPI against the backup server that TestEnvironment starts:
 * login outcomes, proxy settings shared between API instances, the protect and live-protect lists,
 * a full online backup checked by listing the versions that reached the server, and backup
 * properties. Each test starts from Reset, which points the client at a new data folder, and from
 * a newly added account whose password is "secret". Calls that touch account data answer
 * UserNotAuthenticated until Login succeeds. Results come back as ResultCode values, and any data
 * comes back through out parameters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using DorbeVex.Api;
using DorbeVex.Api.Online;
using DorbeVex.Api.Online.Backup;
using DorbeVex.Api.Online.Recover;
using DorbeVex.Client.Library;
using DorbeVex.Client.Library.Tools;
using DorbeVex.Common;
using DorbeVex.Common.Remoting;
using Xunit;

namespace DorbeVex.Tests
{
    public class OnlineBackupApiTests
    {
        /// <summary>
        /// A new API object is created with each test object, so nothing in this field carries over
        /// between tests.
        /// </summary>
        private readonly OnlineBackupApi api = new OnlineBackupApi();

        private readonly string login;

        public OnlineBackupApiTests()
        {
            // Reset must come before AddAccount, because AddAccount writes into the server folder
            // that Reset creates on its first call.
            TestEnvironment.Reset();
            login = TestEnvironment.AddAccount();
        }

        [Fact]
        public void Login_AnswersEachOutcome_AndLogoutEndsTheSession()
        {
            // The failing logins come first, because once this instance is logged in a further
            // Login answers AlreadyAuthenticated.
            Assert.Equal(ResultCode.WrongLoginOrPassword, api.Login(login, "wrong"));
            Assert.Equal(ResultCode.AccountExpired, api.Login(TestEnvironment.AddAccount(state: "expired"), "secret"));
            Assert.Equal(ResultCode.Success, api.Login(login, "secret"));
            // The account file written on login must not hold the password as text. Single also
            // requires exactly one .account file, so the failed logins left none behind.
            Assert.DoesNotContain("secret", File.ReadAllLines(Directory.GetFiles(ApplicationSettings.DataFolder, "*.account", SearchOption.AllDirectories).Single()));
            Assert.Equal(ResultCode.AlreadyAuthenticated, api.Login(login, "secret"));

            Assert.Equal(ResultCode.Success, api.Logout());
            string[] files, folders;
            // After Logout the session is gone, so a call that needs an account answers
            // UserNotAuthenticated.
            Assert.Equal(ResultCode.UserNotAuthenticated, api.GetProtectedFilesOrFolders(out files, out folders));

            // FreePort hands back a port whose listener is already stopped, so nothing answers
            // there and Login on a separate OnlineRecoveryApi must report NoInternetConnection.
            // WithServerAt restores the real address afterwards.
            TestEnvironment.WithServerAt(TestEnvironment.FreePort(),
                () => Assert.Equal(ResultCode.NoInternetConnection, new OnlineRecoveryApi().Login(login, "secret")));
        }

        [Fact]
        public void ProxySettings_SetByOneInstance_AreReadByAnother()
        {
            // The finally block turns the proxy off even when an assertion fails, so neither the
            // stored settings nor the process-wide WebRequest.DefaultWebProxy carry over into
            // later tests.
            try
            {
                Assert.Equal(ResultCode.Success, api.SetProxySettings(true, "proxy.example.com", 8080, "user", "pass"));

                bool enable;
                string address, user, password;
                int port;
                // The settings are read back through a different API type, which shows they are
                // stored rather than held in the first instance.
                Assert.Equal(ResultCode.Success, new OnlineRecoveryApi().GetProxySettings(out enable, out address, out port, out user, out password));
                Assert.Equal(new object[] { true, "proxy.example.com", 8080, "user", "pass" }, new object[] { enable, address, port, user, password });
                // InternetSettings keeps the flag, address and port, and the next assertion
                // requires that the password does not appear as text in its file.
                Assert.Equal(new object[] { true, "proxy.example.com", 8080 },
                    new object[] { InternetSettings.Load().ProxyEnable, InternetSettings.Load().Address, InternetSettings.Load().Port });
                Assert.DoesNotContain("pass", File.ReadAllLines(Path.Combine(ApplicationSettings.DataFolder, "internet.settings")));
                // Setting the proxy also installs it as WebRequest.DefaultWebProxy, so requests
                // made through WebRequest go through the configured host and port.
                Assert.Equal(new Uri("http://proxy.example.com:8080/"), WebRequest.DefaultWebProxy.GetProxy(new Uri("http://backup.example.com/")));
            }
            finally
            {
                api.SetProxySettings(false, "", 0, "", "");
            }
            // Disabling the proxy sets DefaultWebProxy to null rather than leaving the old proxy
            // in place.
            Assert.Null(WebRequest.DefaultWebProxy);
        }

        [Fact]
        public void ProtectAndLiveProtect_AddListAndRemove()
        {
            var folder = TestEnvironment.NewFolder("protect");
            var file = Path.Combine(folder, "a.txt");
            File.WriteAllText(file, "a");
            string[] errorFiles, errorFolders, files, folders;
            // Before Login, protecting answers UserNotAuthenticated even for a file that exists.
            Assert.Equal(ResultCode.UserNotAuthenticated, api.ProtectFilesOrFolders(new[] { file }, null, out errorFiles, out errorFolders));
            api.Login(login, "secret");

            // Null file and folder arrays together mean there is nothing to protect.
            Assert.Equal(ResultCode.NothingToProtect, api.ProtectFilesOrFolders(null, null, out errorFiles, out errorFolders));
            // One existing file plus a missing file and a missing folder give
            // FileOrFolderDoesNotExistOrAccessDenied. Only the missing paths come back in the
            // error arrays.
            Assert.Equal(ResultCode.FileOrFolderDoesNotExistOrAccessDenied,
                api.ProtectFilesOrFolders(new[] { file, folder + "/missing.txt" }, new[] { folder + "/missing" }, out errorFiles, out errorFolders));
            Assert.Equal(new[] { folder + "/missing.txt" }, errorFiles);
            Assert.Equal(new[] { folder + "/missing" }, errorFolders);

            // The protect and live-protect lists are separate. The file goes into both, the folder
            // only into the protected list, and each getter returns its own list.
            Assert.Equal(ResultCode.Success, api.ProtectFilesOrFolders(new[] { file }, new[] { folder }, out errorFiles, out errorFolders));
            Assert.Equal(ResultCode.Success, api.LiveProtectFilesOrFolders(new[] { file }, null, out errorFiles, out errorFolders));
            api.GetProtectedFilesOrFolders(out files, out folders);
            Assert.Equal(new[] { new[] { file }, new[] { folder } }, new[] { files, folders });
            api.GetLiveProtectedFilesOrFolders(out files, out folders);
            Assert.Equal(new[] { file }, files);

            // Null arrays to unprotect answer NothingToUnProtect, just as null arrays to protect
            // answer NothingToProtect.
            Assert.Equal(ResultCode.NothingToUnProtect, api.UnProtectFilesOrFolders(null, null));
            Assert.Equal(ResultCode.Success, api.UnProtectFilesOrFolders(new[] { file }, new[] { folder }));
            Assert.Equal(ResultCode.Success, api.UnLiveProtectFilesOrFolders(new[] { file }, null));
            api.GetProtectedFilesOrFolders(out files, out folders);
            // Concat checks both arrays at once. The getter returns empty arrays, not null, once
            // everything is removed.
            Assert.Empty(files.Concat(folders));
            api.GetLiveProtectedFilesOrFolders(out files, out folders);
            Assert.Empty(files);
        }

        [Fact]
        public void RunOnlineBackup_UploadsTheProtectedFiles_AndRecordsTheTime()
        {
            var folder = TestEnvironment.NewFolder("protect");
            File.WriteAllText(Path.Combine(folder, "in-folder.txt"), "folder content");
            var file = Path.Combine(TestEnvironment.NewFolder("single"), "single.txt");
            File.WriteAllText(file, "file content");
            string[] errorFiles, errorFolders;
            DateTime lastBackup;
            api.Login(login, "secret");
            api.ProtectFilesOrFolders(new[] { file }, new[] { folder }, out errorFiles, out errorFolders);
            // No backup has run yet for this account, so the last backup time answers
            // UnexpectedError.
            Assert.Equal(ResultCode.UnexpectedError, api.GetLastOnlineBackupTime(out lastBackup));

            // RunOnlineBackup returns while the backup keeps running. The status read right after
            // is RunningBackup, and a second start is refused.
            Assert.Equal(ResultCode.Success, api.RunOnlineBackup());
            OnlineBackupStatus status;
            api.GetOnlineBackupStatus(out status);
            Assert.Equal(OnlineBackupStatus.RunningBackup, status);
            Assert.Equal(ResultCode.BackupAlreadyRunning, api.RunOnlineBackup());
            // WaitFor polls every 50 ms for up to 30 seconds until the status is back to
            // BackupIsNotRunning.
            TestEnvironment.WaitFor(() => api.GetOnlineBackupStatus(out status) == ResultCode.Success && status == OnlineBackupStatus.BackupIsNotRunning);

            Assert.Equal(ResultCode.Success, api.GetLastOnlineBackupTime(out lastBackup));
            // The recorded time must lie within a minute of local DateTime.Now.
            Assert.True(DateTime.Now - lastBackup < TimeSpan.FromMinutes(1));
            // A separate RemotingClient with the same login lists what reached the server. It
            // should hold one version for the file inside the protected folder and one for the
            // single protected file, each tagged with this machine's name. Both sides are sorted
            // because upload order is not checked.
            var uploaded = new RemotingClient(login, "secret").ListVersions();
            Assert.Equal(new[] { Path.Combine(folder, "in-folder.txt"), file }.OrderBy(p => p), uploaded.Select(v => v.Path).OrderBy(p => p));
            Assert.All(uploaded, v => Assert.Equal(Environment.MachineName, v.System));

            // Pointing DORBEVEX_UPLOAD_AGENT at a path in an empty folder makes the next run
            // answer SOSUploadagentNotFound. Reset sets the variable again for the next test.
            Environment.SetEnvironmentVariable("DORBEVEX_UPLOAD_AGENT", Path.Combine(TestEnvironment.NewFolder("none"), "SOSUploadAgent"));
            Assert.Equal(ResultCode.SOSUploadagentNotFound, api.RunOnlineBackup());
        }

        [Fact]
        public void OnlineBackupProperties_SetAreReadBack()
        {
            api.Login(login, "secret");

            Assert.Equal(ResultCode.Success, api.SetOnlineBackupProperties(new OnlineBackupProperties { ReportsEmailAddress = "reports@example.com", SendEmailReport = true }));
            OnlineBackupProperties properties;
            Assert.Equal(ResultCode.Success, api.GetOnlineBackupProperties(out properties));

            Assert.Equal("reports@example.com", properties.ReportsEmailAddress);
            Assert.True(properties.SendEmailReport);
            // Saving the API's Account through the global repository and loading it by login shows
            // that SendEmailReport is part of the stored account.
            Global.AccountRepository.Save(api.Account);
            Assert.True(Global.AccountRepository.Load(login).SendEmailReport);
        }

        [Fact]
        public void ClientApi_LocalBackupSetsAndStatus_BackupNowOnline_LastBackupTime()
        {
            var clientApi = new ClientAPI();
            string[] sets;
            // ClientAPI has its own authentication, so until Authenticate is called, enumerating
            // sets answers UserNotAuthenticated.
            Assert.Equal(ResultCode.UserNotAuthenticated, clientApi.EnumerateLocalBackupSets(out sets));
            clientApi.Authenticate(login, "secret");
            var tasks = Path.Combine(ApplicationSettings.DataFolder, "tasks");
            Directory.CreateDirectory(tasks);
            // Each .task file in the data folder's tasks folder counts as one local backup set,
            // named by the file name without its extension. Empty content is enough.
            File.WriteAllText(Path.Combine(tasks, "Documents.task"), "");
            File.WriteAllText(Path.Combine(tasks, "Photos.task"), "");

            Assert.Equal(ResultCode.Success, clientApi.EnumerateLocalBackupSets(out sets));
            Assert.Equal(new[] { "Documents", "Photos" }, sets);

            BackupStatus status;
            clientApi.GetLocalBackupStatus(out status);
            Assert.Equal(BackupStatus.BackupNotRunning, status);
            // A copy of /bin/sleep named ProcessHelper.LocalBackupProcessName gives a running
            // process with that name for 30 seconds. The status read while it runs reports a local
            // backup as running, and the process is killed before the assertion.
            var program = Path.Combine(TestEnvironment.NewFolder("local"), ProcessHelper.LocalBackupProcessName);
            File.Copy("/bin/sleep", program);
            using (var process = Process.Start(program, "30"))
            {
                clientApi.GetLocalBackupStatus(out status);
                process.Kill();
            }
            Assert.Equal(BackupStatus.BackupIsRunning, status);

            // A second BackupNowOnline while the upload agent runs answers BackupAlreadyRunning.
            // The test then waits until no upload agent process is left before it reads the last
            // backup time.
            Assert.Equal(ResultCode.Success, clientApi.BackupNowOnline());
            Assert.Equal(ResultCode.BackupAlreadyRunning, clientApi.BackupNowOnline());
            TestEnvironment.WaitFor(() => !ProcessHelper.IsUploadAgentRunning());
            DateTime lastBackup;
            // This overload takes the login explicitly instead of using the authenticated session.
            Assert.Equal(ResultCode.Success, clientApi.GetLastOnlineBackupTime(login, out lastBackup));
            Assert.True(DateTime.Now - lastBackup < TimeSpan.FromMinutes(1));
        }
    }
}
