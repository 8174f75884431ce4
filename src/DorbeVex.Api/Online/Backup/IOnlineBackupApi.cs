using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online.Backup
{
    /// <summary>
    /// Dual COM interface: early-bound clients depend on the member order and late-bound clients on
    /// the names. New members belong at the end, and existing ones keep their order and signatures.
    /// Every method reports its outcome as a ResultCode and returns data through out parameters. A
    /// failure is therefore a returned code that the caller must check, not an exception crossing
    /// the COM boundary. The Category and Description attributes are designer metadata only and do
    /// not change COM behaviour. SetProxySettings and GetProxySettings take the same five values in
    /// the same order, so one side's layout must change together with the other's. The plain and
    /// Live variants of the protect, unprotect and list calls keep separate lists, so protecting a
    /// path one way does not show up in the other list.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("571705eb-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    public interface IOnlineBackupApi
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
        /// Adds files or folders for protection
        /// </summary>
        /// <param name="filesList">List of files to be protected</param>
        /// <param name="folderList">List of folders to be protected</param>
        /// <param name="errorFiles">List of files that do not exist or user has no appropriate rights to</param>
        /// <param name="errorFolders">List of folders that do not exist or user has no appropriate rights to</param>
        [Category("Appearance"),
        Description("Adds files or folders for protection")]
        ResultCode ProtectFilesOrFolders(string[] filesList, string[] folderList, out string[] errorFiles, out string[] errorFolders);

        /// <summary>
        /// Adds foles or folders for Live protection
        /// </summary>
        [Category("Appearance"),
        Description("Adds foles or folders for Live protection")]
        ResultCode LiveProtectFilesOrFolders(string[] filesList, string[] folderList, out string[] errorFiles, out string[] errorFolders);

        /// <summary>
        /// Removes protection from files or folders
        /// </summary>
        /// <param name="filesList">List of files to be unprotected</param>
        /// <param name="folderList">List of folders to be unprotected</param>
        [Category("Appearance"),
        Description("Removes protection from files or folders")]
        ResultCode UnProtectFilesOrFolders(string[] filesList, string[] folderList);

        /// <summary>
        /// Removes Live protection from files or folders
        /// </summary>
        [Category("Appearance"),
        Description("Removes Live protection from files or folders")]
        ResultCode UnLiveProtectFilesOrFolders(string[] filesList, string[] folderList);

        /// <summary>
        /// Gets list of protected files and folders
        /// </summary>
        /// <param name="filesList">List of protected files</param>
        /// <param name="folderList">List of protected folders</param>
        [Category("Appearance"),
        Description("Gets list of protected files and folders")]
        ResultCode GetProtectedFilesOrFolders(out string[] filesList, out string[] folderList);

        /// <summary>
        /// Gets list of Live protected files and folders
        /// </summary>
        [Category("Appearance"),
        Description("Gets list of Live protected files and folders")]
        ResultCode GetLiveProtectedFilesOrFolders(out string[] filesList, out string[] folderList);

        /// <summary>
        /// Returns the last DateTime stamp when online backup was performed 
        /// </summary>
        [Category("Appearance"),
        Description("Returns the last DateTime stamp when online backup was performed")]
        ResultCode GetLastOnlineBackupTime(out DateTime lastOnlineBackupTime);

        /// <summary>
        /// Runs online backup procedure
        /// </summary>
        [Category("Appearance"),
        Description("Runs online backup procedure")]
        ResultCode RunOnlineBackup();

        /// <summary>
        /// Gets current online backup status
        /// </summary>
        [Category("Appearance"),
        Description("Gets current online backup status")]
        ResultCode GetOnlineBackupStatus(out OnlineBackupStatus status);

        /// <summary>
        /// Sets properties for online backup
        /// </summary>
        [Category("Appearance"),
        Description("Sets properties for online backup")]
        ResultCode SetOnlineBackupProperties(OnlineBackupProperties properties);

        /// <summary>
        /// Gets properties for online backup
        /// </summary>
        [Category("Appearance"),
        Description("Gets properties for online backup")]
        ResultCode GetOnlineBackupProperties(out OnlineBackupProperties properties);
    }
}
