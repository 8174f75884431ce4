/*
 * A COM-visible data holder for online backup progress counters and the current file, step and
 * package details. ClassInterfaceType.None means COM clients reach it only through
 * IOnlineBackupDetails, and the fixed Guid keeps its class identity stable for them. Every
 * property is a plain field with no checks.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorbeVex.Client.Library.Backup;
using DorbeVex.Client.Library.Repositories;
using DorbeVex.Client.Library.TaskSheduler;
using DorbeVex.Common;

namespace DorbeVex.Api.Online.Backup
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("571705ee-0509-11e0-b88e-001d60af2322")]
    public class OnlineBackupDetails : IOnlineBackupDetails
    {
        #region Properties

        /// <summary>
        /// Nothing ties the counters together; for example, FilesProcessed can be set above
        /// FilesTotal without error.
        /// </summary>
        private Int32 filesProcessed;
        public Int32 FilesProcessed
        {
            get { return filesProcessed; }
            set { filesProcessed = value; }
        }

        private Int32 filesTotal;
        public Int32 FilesTotal
        {
            get { return filesTotal; }
            set { filesTotal = value; }
        }

        private Int32 filesInBackup;
        public Int32 FilesInBackup
        {
            get { return filesInBackup; }
            set { filesInBackup = value; }
        }

        private Int32 filesConfirmed;
        public Int32 FilesConfirmed
        {
            get { return filesConfirmed; }
            set { filesConfirmed = value; }
        }

        private string currentFileProcessed;
        public string CurrentFileProcessed
        {
            get { return currentFileProcessed; }
            set { currentFileProcessed = value; }
        }

        private string processingStep;
        public string ProcessingStep
        {
            get { return processingStep; }
            set { processingStep = value; }
        }

        private string currentPackageTransferred;
        public string CurrentPackageTransferred
        {
            get { return currentPackageTransferred; }
            set { currentPackageTransferred = value; }
        }

        private Int64 sizeOfCurrentPackage;
        public Int64 SizeOfCurrentPackage
        {
            get { return sizeOfCurrentPackage; }
            set { sizeOfCurrentPackage = value; }
        }

        /// <summary>
        /// Stored as Int64 like SizeOfCurrentPackage, and no unit conversion happens between the
        /// two.
        /// </summary>
        private Int64 kBytesOfCurrentPackageTrasferred;
        public Int64 KBytesOfCurrentPackageTrasferred
        {
            get { return kBytesOfCurrentPackageTrasferred; }
            set { kBytesOfCurrentPackageTrasferred = value; }
        }

        #endregion
    }
}
