/*
 * A COM-visible record of one server-side version of a backed-up file, exposed through
 * IFileVersion under a fixed Guid. It holds an ID, date and size as plain settable values.
 */
using System;
using System.Runtime.InteropServices;
using DorbeVex.Client.Library.Repositories;
using DorbeVex.Common;
using DorbeVex.Common.Remoting;

namespace DorbeVex.Api.Online
{
    /// <summary>
    /// Describes the version of file backed up on the server.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("571705f9-0509-11e0-b88e-001d60af2322")]
    public class FileVersion : IFileVersion
    {
        private int fileVersionID;
        public int FileVersionID
        {
            get { return fileVersionID; }
            set { fileVersionID = value; }
        }

        /// <summary>
        /// Until assigned, VersionDate is DateTime.MinValue.
        /// </summary>
        private DateTime versionDate;
        public DateTime VersionDate
        {
            get { return versionDate; }
            set { versionDate = value; }
        }

        private Int64 size;
        public Int64 Size
        {
            get { return size; }
            set { size = value; }
        }


    }
}
