using System.Runtime.InteropServices;
using DorbeVex.Client.Library.Backup;
using DorbeVex.Common;

namespace DorbeVex.Api.Online.Backup
{
    /// <summary>
    /// Settings container exposed to COM through its interface only. The fixed Guid must stay
    /// stable for registered clients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("571705f0-0509-11e0-b88e-001d60af2322")]
    public class OnlineBackupProperties : IOnlineBackupProperties
    {
        /// <summary>
        /// The connection speed configre for the online backup in 
        /// kilobytes per second
        /// </summary>
        public int ConnectionSpeed
        {
            get;
            set;            
        }

        /// <summary>
        /// When a summary report is generated, it will be mailed to this
        /// email address.
        /// </summary>
        public string ReportsEmailAddress
        {
            get; 
            set; 
        }

        /// <summary>
        /// If true, a summary report of the last backup execution 
        /// will be mailed to the #ReportsEmailAddress#
        /// </summary>
        public bool SendEmailReport
        {
            get; 
            set; 
        }

        /// <summary>
        /// Indicates if only files with selected extensions are 
        /// backed up.
        /// </summary>
        public FileTypeFilterState FileTypeFilterState
        {
            get; 
            set; 
        }

        /// <summary>
        /// Files with these extensions are backed up, all others files
        /// are not backed up when the FileTypeFilterState is set to 
        /// FilterOn.
        /// </summary>
        public string FileTypeFilterExtensions
        {
            get; 
            set;
        }
    }
}
