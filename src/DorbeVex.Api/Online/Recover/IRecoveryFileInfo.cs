using System;
using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online.Recover
{
    /// <summary>
    /// Identifies one file version to recover. FileVersionID picks the version, and SystemName and
    /// FilePath locate the file it belongs to.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("571705f6-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    public interface IRecoveryFileInfo
    {
        /// <summary>
        /// File version identificator
        /// </summary>
        int FileVersionID { get; set; }

        /// <summary>
        /// System name
        /// </summary>
        string SystemName { get; set; }

        /// <summary>
        /// File path to file
        /// </summary>
        string FilePath { get; set; }
    }
}
