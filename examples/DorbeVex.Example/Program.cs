// Does a COM client's part: creates the API classes and calls them in order, printing each ResultCode.
// Usage: DorbeVex.Example.exe <login> <password> <recovery folder> <file or folder>...
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorbeVex.Api;
using DorbeVex.Api.Online;
using DorbeVex.Api.Online.Backup;
using DorbeVex.Api.Online.Recover;

namespace DorbeVex.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Fewer than three arguments throws IndexOutOfRangeException here, before any API
            // object is created.
            string login = args[0], password = args[1], recoveryFolder = args[2];
            var paths = args.Skip(3).Select(Path.GetFullPath).ToArray();
            var backup = new OnlineBackupApi();
            var recovery = new OnlineRecoveryApi();

            Print("OnlineBackupApi.Login", backup.Login(login, password));
            string[] errorFiles, errorFolders;
            Print("ProtectFilesOrFolders", backup.ProtectFilesOrFolders(paths.Where(File.Exists).ToArray(), paths.Where(Directory.Exists).ToArray(), out errorFiles, out errorFolders));
            Print("RunOnlineBackup", backup.RunOnlineBackup());
            OnlineBackupStatus status;
            // Polls every 200 ms while the backup reports RunningBackup. The loop also ends as
            // soon as the status call returns anything but Success.
            while (backup.GetOnlineBackupStatus(out status) == ResultCode.Success && status == OnlineBackupStatus.RunningBackup)
            {
                Thread.Sleep(200);
            }
            DateTime lastBackup;
            Print("GetLastOnlineBackupTime", backup.GetLastOnlineBackupTime(out lastBackup), lastBackup);

            Print("OnlineRecoveryApi.Login", recovery.Login(login, password));
            Print("RefreshRecoveryCache", recovery.RefreshRecoveryCache());
            string[] systems;
            ResultCode result;
            // Waits while GetSystems keeps answering RefreshRecoveryDataNeverSuccessfulFinished,
            // i.e. until the refresh started above has finished once. Any other result ends the
            // loop and is printed.
            while ((result = recovery.GetSystems(out systems)) == ResultCode.RefreshRecoveryDataNeverSuccessfulFinished)
            {
                Thread.Sleep(200);
            }
            Print("GetSystems", result, systems);

            string[] items;
            var system = Environment.MachineName;
            Print("GetRecoveryItemsForSystem", recovery.GetRecoveryItemsForSystem(system, false, out items, null), items);
            // A null item list becomes an empty array, so nothing is recovered and no version
            // lookups are made.
            var files = (items ?? new string[0]).Select(item =>
            {
                FileVersion[] versions;
                Print("GetFileVersionInfo " + item, recovery.GetFileVersionInfo(item, system, out versions), versions.Length + " version(s)");
                // Takes the last entry of the version array, in the order GetFileVersionInfo
                // returned it.
                return new RecoveryFileInfo { FileVersionID = versions.Last().FileVersionID, SystemName = system, FilePath = item };
            }).ToArray();

            var finished = new ManualResetEvent(false);
            recovery.RecoveryItemSuccess += (key, fileName, version, size, folder, processed, total) => Console.WriteLine("  recovered {0} into {1}", fileName, folder);
            recovery.RecoveryError += (type, message) => Console.WriteLine("  recovery error {0}: {1}", type, message);
            recovery.Finish += recoverResult => { Console.WriteLine("  recovery finished: {0}", recoverResult); finished.Set(); };
            result = recovery.RecoverFilesOrFolders(files, null, recoveryFolder, true);
            Print("RecoverFilesOrFolders", result);
            // Waits only when the recovery started, so a failed start doesn't block on a Finish
            // that isn't awaited.
            if (result == ResultCode.Success)
            {
                finished.WaitOne();
            }

            // the user answers the message box that Protect shows
            var timer = new System.Windows.Forms.Timer { Interval = 2000 };
            // A Windows Forms timer ticks on this thread's message loop, which the modal dialog's
            // own loop keeps running. Every 2 s it answers each open modal form with OK, and
            // setting DialogResult closes it.
            timer.Tick += (sender, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                {
                    Console.WriteLine("  dialog shown: {0}", form.Text);
                    form.DialogResult = DialogResult.OK;
                }
            };
            // Started before Protect, because Protect blocks while its dialog is open.
            timer.Start();
            new RightClickProtect().Protect(paths);
            Console.WriteLine("RightClickProtect.Protect: done");
        }

        private static void Print(string call, ResultCode result, object value = null)
        {
            // String arrays print joined with ", " and other values print with ToString, while
            // null prints nothing. For example, ("GetSystems", Success, {"A","B"}) gives
            // "GetSystems: Success A, B".
            var list = value as string[];
            Console.WriteLine("{0}: {1} {2}", call, result, list != null ? string.Join(", ", list) : value);
        }
    }
}
