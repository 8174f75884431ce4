using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online.Backup
{
    /// <summary>
    /// Dual COM interface, so the property order fixes its dispatch layout.
    /// FileTypeFilterExtensions is only meaningful together with FileTypeFilterState, which decides
    /// whether the list includes or excludes.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("571705ef-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    public interface IOnlineBackupProperties
    {
        /// <summary>
        /// How much kBytes can be transferred per second.
        /// </summary>
        int ConnectionSpeed { get; set; }

        /// <summary>
        /// Report recipient email address
        /// </summary>
        string ReportsEmailAddress { get; set; }

        /// <summary>
        /// Toggle sending email reports
        /// </summary>
        bool SendEmailReport { get; set; }

        /// <summary>
        /// Get choosen filter state
        /// </summary>
        FileTypeFilterState FileTypeFilterState { get; set; }

        /// <summary>
        /// File type filter to used. This parameter is ignored if FilterState = NoFilter
        /// </summary>
        string FileTypeFilterExtensions { get; set; }
    }
}
