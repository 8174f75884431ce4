/*
 * A COM-visible set of settable recovery criteria exposed through IOnlineRecoveryProperties under
 * a fixed Guid. No field is validated.
 */
using System;
using System.Runtime.InteropServices;
using DorbeVex.Common;

namespace DorbeVex.Api.Online.Recover
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("571705f5-0509-11e0-b88e-001d60af2322")]
    public class OnlineRecoveryProperties : IOnlineRecoveryProperties
    {
        #region Properties

        private string condition;
        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        private int sizeKB;
        public int SizeKB
        {
            get { return sizeKB; }
            set { sizeKB = value; }
        }

        /// <summary>
        /// Defaults to ".*" rather than null, so reading Extension before it is set still yields a
        /// string.
        /// </summary>
        private string extension = ".*";
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null. Condition, by contrast, stays null until
        /// set.
        /// </summary>
        private string fileNameTemplate = "";
        public string FileNameTemplate
        {
            get { return fileNameTemplate; }
            set { fileNameTemplate = value; }
        }


        private DateTime backupDate;
        public DateTime BackupDate
        {
            get { return backupDate; }
            set { backupDate = value; }
        }
        #endregion
    }
}
