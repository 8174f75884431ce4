using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DorbeVex.Client.Library.Tools;
using DorbeVex.Common;

namespace DorbeVex.Client.Library.TaskSheduler
{
    /// <summary>
    /// The client's scheduled tasks and the start of the upload agent. Windows' Task Scheduler is not
    /// here: the local backup tasks are kept as plain files (one *.task file a task) in the data folder.
    /// </summary>
    public static class TaskService
    {
        public enum SOSUARunMode
        {
            Normal,
            RunningBackup
        }

        public enum SOSUARunResult
        {
            Success,
            SOSUANotFound,
            SOSUAAlreadyRunning,
            BackupIsRunning = SOSUAAlreadyRunning,
            TemporaryFilesError,
            TemporaryBackupFilesNotDeleted = TemporaryFilesError
        }

        /// <summary>
        /// The upload agent's temporary folder, cleared before each start
        /// </summary>
        public static string TemporaryFolder
        {
            get { return Path.Combine(ApplicationSettings.DataFolder, "temp"); }
        }

        public static List<LocalBackupTask> GetTasksLocalBackup()
        {
            var folder = Path.Combine(ApplicationSettings.DataFolder, "tasks");
            if (!Directory.Exists(folder))
            {
                return new List<LocalBackupTask>();
            }

            return Directory.GetFiles(folder, "*.task")
                .Select(file => new LocalBackupTask { Name = Path.GetFileNameWithoutExtension(file) })
                .OrderBy(task => task.Name)
                .ToList();
        }

        public static SOSUARunResult StartSOSUA(string login)
        {
            return StartSOSUA(login, SOSUARunMode.Normal);
        }

        /// <summary>
        /// Starts the upload agent, which backs up the login's protected files and exits
        /// </summary>
        public static SOSUARunResult StartSOSUA(string login, SOSUARunMode runMode)
        {
            var agentPath = ApplicationSettings.UploadAgentPath;
            if (!File.Exists(agentPath))
            {
                return SOSUARunResult.SOSUANotFound;
            }

            if (ProcessHelper.IsUploadAgentRunning())
            {
                return SOSUARunResult.SOSUAAlreadyRunning;
            }

            try
            {
                if (Directory.Exists(TemporaryFolder))
                {
                    Directory.Delete(TemporaryFolder, true);
                }
                Directory.CreateDirectory(TemporaryFolder);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return SOSUARunResult.TemporaryFilesError;
            }

            using (var process = Process.Start(new ProcessStartInfo(agentPath, "\"" + login + "\"") { UseShellExecute = false }))
            {
                // under Mono the new process takes the agent's name a moment later: wait, so the status says running
                while (!ProcessHelper.IsUploadAgentRunning() && !process.WaitForExit(10)) { }
                return SOSUARunResult.Success;
            }
        }
    }

    public class LocalBackupTask
    {
        public string Name { get; set; }
    }
}
