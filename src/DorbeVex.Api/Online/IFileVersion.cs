using System;
using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online
{
    /// <summary>
    /// One stored version of a backed-up file. FileVersionID identifies the version rather than the
    /// file, so a single path can yield several entries.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("571705f8-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    public interface IFileVersion
    {
        /// <summary>
        /// File version identificator
        /// </summary>
        int FileVersionID
        {
            get; set;
        }

        /// <summary>
        /// File version date
        /// </summary>
        DateTime VersionDate
        {
            get; set;
        }

        /// <summary>
        /// File size
        /// </summary>
        long Size
        {
            get; set;
        }
    }
}
