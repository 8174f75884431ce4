using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DorbeVex.Client.Library;
using DorbeVex.Client.Library.AppServices;
using DorbeVex.Client.Library.Core.Recovery;
using DorbeVex.Client.Library.Core.User;
using DorbeVex.Client.Library.Exceptions;
using DorbeVex.Client.Library.Repositories;
using DorbeVex.Client.Library.TaskSheduler;
using DorbeVex.Client.Library.Tools;
using DorbeVex.Client.Library.UI;
using DorbeVex.Common;
using Xunit;

namespace DorbeVex.Tests
{
    public class ClientLibraryTests
    {
        public ClientLibraryTests()
        {
            TestEnvironment.Reset();
        }

        [Fact]
        public void Authenticate_SavesTheAccount_AndRefusesWrongPasswordAndExpiredAccount()
        {
            var login = TestEnvironment.AddAccount(space: 5000);
            var expired = TestEnvironment.AddAccount(state: "expired");

            new AccountService().Authenticate(new UserCredentials(login, "secret"));

            Assert.Equal(new[] { login }, Global.AccountRepository.GetAllLogins());
            Assert.Equal(5000, Global.AccountRepository.Load(login).Space);
            Assert.Throws<ConnectionException>(() => new AccountService().Authenticate(new UserCredentials(login, "wrong")));
            Assert.Throws<AuthException>(() => new AccountService().Authenticate(new UserCredentials(expired, "secret")));
        }

        [Fact]
        public void ProtectLists_AddWithoutDuplicates_Remove_AndCountBytesOnDisk()
        {
            var folder = TestEnvironment.NewFolder("protect");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllBytes(Path.Combine(folder, "sub", "deep.bin"), new byte[300]);
            var file = Path.Combine(TestEnvironment.NewFolder("files"), "a.bin");
            File.WriteAllBytes(file, new byte[20]);

            ProtectRepository.AddToProtectLists("user", new[] { file, file }, new[] { folder });
            ProtectRepository.AddToProtectLists("user", new[] { file }, new string[0]);

            Assert.Equal(new[] { file }, ProtectRepository.GetProtectFiles("user"));
            Assert.Equal(20, ProtectRepository.GetProtectFilesSize("user"));
            Assert.Equal(300, ProtectRepository.GetProtectFoldersSize("user"));

            ProtectRepository.RemoveFromProtectLists("user", new[] { file }, new[] { folder });
            Assert.Empty(ProtectRepository.GetProtectFiles("user"));
            Assert.Empty(ProtectRepository.GetProtectFolders("user"));
        }

        [Fact]
        public void StartSOSUA_RunsTheAgentOnce_WhichUploadsAndRecordsTheBackupTime()
        {
            var account = new AccountService().Authenticate(new UserCredentials(TestEnvironment.AddAccount(), "secret"));
            var file = Path.Combine(TestEnvironment.NewFolder("files"), "a.txt");
            File.WriteAllText(file, "to back up");
            ProtectRepository.AddToProtectLists(account.Login, new[] { file }, new string[0]);

            Assert.Equal(TaskService.SOSUARunResult.Success, TaskService.StartSOSUA(account.Login, TaskService.SOSUARunMode.RunningBackup));
            Assert.Equal(TaskService.SOSUARunResult.SOSUAAlreadyRunning, TaskService.StartSOSUA(account.Login));
            TestEnvironment.WaitFor(() => !ProcessHelper.IsUploadAgentRunning());

            Assert.NotEqual(default(DateTime), Global.AccountRepository.GetLastOnlineBackupTime(account.Login));
            var service = RecoveryService.Get(account);
            service.StartRefresh();
            TestEnvironment.WaitFor(() => service.RefreshFinished);
            var version = Assert.Single(service.Versions);
            Assert.Equal(file, version.Path);
            Assert.Equal("to back up", Encoding.UTF8.GetString(service.Download(version)));

            Environment.SetEnvironmentVariable("DORBEVEX_UPLOAD_AGENT", Path.Combine(TestEnvironment.NewFolder("none"), "SOSUploadAgent"));
            Assert.Equal(TaskService.SOSUARunResult.SOSUANotFound, TaskService.StartSOSUA(account.Login));
        }

        [Fact]
        public void StopRefresh_IsTrueOnlyWhileARefreshRuns()
        {
            var service = RecoveryService.Get(new Account { Login = TestEnvironment.AddAccount(), Password = "secret" });

            Assert.False(service.StopRefresh());
            service.StartRefresh();
            Assert.True(service.StopRefresh());
            Assert.False(service.StopRefresh());
        }

        [Fact]
        public void LocalBackup_TasksComeFromTheDataFolder_AndItsProcessIsSeenByName()
        {
            var tasks = Path.Combine(ApplicationSettings.DataFolder, "tasks");
            Directory.CreateDirectory(tasks);
            File.WriteAllText(Path.Combine(tasks, "Documents.task"), "");
            File.WriteAllText(Path.Combine(tasks, "Photos.task"), "");

            Assert.Equal(new[] { "Documents", "Photos" }, TaskService.GetTasksLocalBackup().Select(t => t.Name));

            Assert.False(ProcessHelper.IsLocalBackupRunning());
            var program = Path.Combine(TestEnvironment.NewFolder("local"), ProcessHelper.LocalBackupProcessName);
            File.Copy("/bin/sleep", program);
            using (var process = Process.Start(program, "30"))
            {
                Assert.True(ProcessHelper.IsLocalBackupRunning());
                process.Kill();
            }
        }

        [Fact]
        public void Dialogs_OpenWithTheirControls()
        {
            using (var authentication = new FrmAuthentication { Icon = ImageResource.ApplicationIcon })
            {
                authentication.Users = new List<string> { "first", "second" };
                authentication.Show();
                Assert.Equal("first", authentication.SelectedUser);
                Assert.Contains(Descendants(authentication), c => c is ListBox);
            }

            using (var space = new FrmTooMuchDataToBackUp(new Account { Login = "user", Space = 2048 }, 4096))
            {
                space.Show();
                Assert.Contains(Descendants(space), c => c is Label && c.Text.Contains("4 KB") && c.Text.Contains("2 KB"));
            }
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
