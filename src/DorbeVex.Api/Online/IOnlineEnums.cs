using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online
{
    /// <summary>
    /// NoFilter is zero, so a default-initialised state turns filtering off.
    /// </summary>
    [ComVisible(true)]
    public enum FileTypeFilterState
    {
        /// <summary>
        /// No filter will be used
        /// </summary>
        NoFilter = 0,

        /// <summary>
        /// Inclusion filter will be used
        /// </summary>
        InclusionFilter = 1,

        /// <summary>
        /// Exclusion filter will be used
        /// </summary>
        ExclusionFilter = 2,
    }

    /// <summary>
    /// The values are implicit, 0 to 3 in declaration order. Inserting or reordering members
    /// changes the numbers COM callers receive.
    /// </summary>
    [ComVisible(true)]
    public enum OnlineBackupStatus
    {
        /// <summary>
        /// Backup is preparing
        /// </summary>
        PreparingBackup,

        /// <summary>
        /// Backup is running
        /// </summary>
        RunningBackup,

        /// <summary>
        /// The last backup has finished
        /// </summary>
        BackupFinished,

        /// <summary>
        /// No backups were performed
        /// </summary>
        BackupIsNotRunning,
    }
}
