using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online.Recover
{
    /// <summary>
    /// Dual COM interface with its own GUID and member order. Login, Logout and the proxy calls
    /// match IOnlineBackupApi's signatures but are declared separately, so a change to one
    /// interface does not carry over to the other. RecoverFilesOrFolders selects files through
    /// RecoveryFileInfo, which includes a version ID, while folders are plain path strings. Only
    /// individual files can therefore be recovered at a chosen version. ResultCode has a dedicated
    /// member for recovery attempted before a successful refresh of recovery data.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("571705f1-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    public interface IOnlineRecoveryApi
    {
        /// <summary>
        /// Authenticates user
        /// </summary>
        [Category("Appearance"),
        Description("Authenticates user")]
        ResultCode Login(string username, string password);

        /// <summary>
        /// Performs user logout
        /// </summary>
        [Category("Appearance"),
        Description("Performs user logout")]
        ResultCode Logout();

        /// <summary>
        /// Sets up proxy settings
        /// </summary>
        [Category("Appearance"),
        Description("Sets up proxy settings")]
        ResultCode SetProxySettings(bool enableProxy, string address, int port, string username, string password);

        /// <summary>
        /// Gets proxy settings
        /// </summary>
        [Category("Appearance"),
        Description("Gets proxy settings")]
        ResultCode GetProxySettings(out bool enableProxy, out string address, out int port, out string username, out string password);

        /// <summary>
        /// Starts refreshing recovery data from server
        /// </summary>
        [Category("Appearance"),
        Description("Starts refreshing recovery data from server")]
        ResultCode RefreshRecoveryCache();

        /// <summary>
        /// Cancels the process of refreshing recovery data from server
        /// </summary>
        [Category("Appearance"),
        Description("Cancels the process of refreshing recovery data from server")]
        ResultCode CancelRefreshRecoveryCache();

        /// <summary>
        /// Gets systems for which user has performed backups
        /// </summary>
        [Category("Appearance"),
        Description("Gets systems for which user has performed backups")]
        ResultCode GetSystems(out string[] systemsList);

        /// <summary>
        /// Gets the list of items, stored at given user system
        /// </summary>
        [Category("Appearance"),
        Description("Gets the list of items, stored at given user system")]
        ResultCode GetRecoveryItemsForSystem(string systemName, bool useFilter, out string[] recoveryItemList, OnlineRecoveryProperties properties);

        /// <summary>
        /// Gets given file version information
        /// </summary>
        [Category("Appearance"),
        Description("Gets given file version information")]
        ResultCode GetFileVersionInfo(string filePath, string systemName, out FileVersion[] fileVersions);

        /// <summary>
        /// Starts recovery process for given items
        /// </summary>
        [Category("Appearance"),
        Description("Starts recovery process for given items")]
        ResultCode RecoverFilesOrFolders(RecoveryFileInfo[] filesList, string[] foldersList, string recoveryPath, bool includeOriginalPath);

    }
}
