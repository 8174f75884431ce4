/*
 * A COM-visible record for one recoverable file, exposed through IRecoveryFileInfo under a fixed
 * Guid. It pairs a file version ID with a system name and path, all plain settable values.
 */
using System;
using System.Runtime.InteropServices;
using DorbeVex.Common;

namespace DorbeVex.Api.Online.Recover
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("571705f7-0509-11e0-b88e-001d60af2322")]
    public class RecoveryFileInfo : IRecoveryFileInfo
    {
        private Int32 fileVersionID;
        public Int32 FileVersionID
        {
            get { return fileVersionID; }
            set { fileVersionID = value; }
        }

        private string systemName;
        public string SystemName
        {
            get { return systemName; }
            set { systemName = value; }
        }

        private string filePath;
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }


    }
}
