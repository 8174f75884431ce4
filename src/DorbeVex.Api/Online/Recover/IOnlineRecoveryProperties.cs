using System;
using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online.Recover
{
    /// <summary>
    /// Search filter for GetRecoveryItemsForSystem. Condition is a string that should hold one of
    /// the listed option names, and it is not type-checked. SizeKB is an int in kilobytes, so its
    /// ceiling is int.MaxValue KB, which is 2,147,483,647 KB or roughly 2 TB.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("571705f4-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    public interface IOnlineRecoveryProperties
    {
        /// <summary>
        /// Condition on selecting Min, Max, Less, Contains
        /// 
        ///   SearchOptionCondMin,
        ///   SearchOptionCondMax,
        ///   SearchOptionCondLess,
        ///   SearchOptionCondContains
        /// </summary>
        string Condition { get; set; }

        /// <summary>
        /// File size to search on selected condition
        /// </summary>
        int SizeKB { get; set; }

        /// <summary>
        /// File extension to filter search results
        /// </summary>
        string Extension { get; set; }

        /// <summary>
        /// Filter search result by the template name
        /// </summary>
        string FileNameTemplate { get; set; }

        /// <summary>
        /// Filter search result by the backup date
        /// </summary>
        DateTime BackupDate { get; set; }
    }
}
