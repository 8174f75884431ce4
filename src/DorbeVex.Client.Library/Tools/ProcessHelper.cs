/*
 * Tells whether the upload agent or the local backup program runs on this machine by looking for
 * any process with the matching name.
 */
using System.Diagnostics;
using System.IO;
using DorbeVex.Common;

namespace DorbeVex.Client.Library.Tools
{
    public static class ProcessHelper
    {
        /// <summary>
        /// Process name of the local backup program
        /// </summary>
        public const string LocalBackupProcessName = "SOSLocalBackup";

        public static bool IsUploadAgentRunning()
        {
            // The name is the agent path's file name without extension, as
            // Process.GetProcessesByName expects.
            return IsRunning(Path.GetFileNameWithoutExtension(ApplicationSettings.UploadAgentPath));
        }

        public static bool IsLocalBackupRunning()
        {
            return IsRunning(LocalBackupProcessName);
        }

        private static bool IsRunning(string processName)
        {
            var processes = Process.GetProcessesByName(processName);
            foreach (var process in processes)
            {
                // The processes are only counted, so each is disposed at once; the array's length
                // is still valid afterwards.
                process.Dispose();
            }
            return processes.Length > 0;
        }
    }
}
