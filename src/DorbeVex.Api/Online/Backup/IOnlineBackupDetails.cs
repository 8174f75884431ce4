using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online.Backup
{
    /// <summary>
    /// Provides online backup details that can be used to provide details of online backup operation in GUI
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("571705ed-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    public interface IOnlineBackupDetails
    {
        /// <summary>
        /// Gets number of files processed from total number of files
        /// </summary>
        int FilesProcessed { get; set;}

        /// <summary>
        /// Gets total files to be backed up
        /// </summary>
        int FilesTotal { get; set;}

        /// <summary>
        /// Gets Number of files in backup
        /// </summary>
        int FilesInBackup { get; set; }

        /// <summary>
        /// Gets Number of unconfirmed files (the ones that were compressed and encrypted)
        /// </summary>
        int FilesConfirmed { get; set; }

        /// <summary>
        /// Gets File that is currently processed
        /// </summary>
        string CurrentFileProcessed { get; set; }

        /// <summary>
        /// Gets Step of process that is currently running
        /// </summary>
        string ProcessingStep { get; set; }

        /// <summary>
        /// Gets Current package being transferred to server
        /// </summary>
        string CurrentPackageTransferred { get; set; }

        /// <summary>
        /// Gets Size of current package in KB
        /// </summary>
        long SizeOfCurrentPackage { get; set; }

        /// <summary>
        /// Gets The amount of data transferred in KB
        /// </summary>
        long KBytesOfCurrentPackageTrasferred { get; set; }
    }
}
