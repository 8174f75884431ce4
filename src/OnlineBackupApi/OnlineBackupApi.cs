/*
 * Exposes online backup operations to COM clients as calls that return a ResultCode rather than
 * throwing. Where a method catches exceptions, it logs them and returns UnexpectedError, or
 * InvalidInputParameters for an InvalidCastException in the property methods. The session lives in
 * the single ClientAPI held in clientApi: Login replaces it and authenticates, and Account and
 * Authentificated read through to it. Every operation except Login, Logout and the proxy calls
 * first requires Authentificated to be true. Protect calls validate paths with
 * ItemsExistAndAccessible before handing them to ProtectRepository under the account's login,
 * while unprotect calls pass paths straight through. Backup runs are delegated to TaskService, and
 * the AccountRepository used for backup times is created lazily through the overridable
 * CreateProxy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using DorbeVex.Client.Library.Repositories;
using DorbeVex.Client.Library.TaskSheduler;
using DorbeVex.Client.Library.Tools;
using DorbeVex.Common;
using DorbeVex.Common.DB;
using DorbeVex.Common.Logging;
using DorbeVex.Client.Library.Core.User;

namespace DorbeVex.Api.Online.Backup
{
    /// <summary>
    /// Provide set of methods to work with online backup
    /// </summary>
    [ComVisible(true)]
    [Guid("571705ec-0509-11e0-b88e-001d60af2322")]
    [ClassInterface(ClassInterfaceType.None)]
    public class OnlineBackupApi : IOnlineBackupApi
    {
        #region Private Fields

        /// <summary>
        /// Holds the filter state from the last SetOnlineBackupProperties call; unlike the e-mail
        /// settings, it is kept only in this instance and is not copied to Account.
        /// </summary>
        private FileTypeFilterState fileTypeFilterState;

        /// <summary>
        /// Backing field for the lazy AccountRepository property; it stays null until the first
        /// access calls CreateProxy.
        /// </summary>
        private AccountRepository accountRepository;

        /// <summary>
        /// Created up front so Account, Authentificated and the proxy methods have an object to
        /// delegate to before any Login; Login swaps in a fresh instance.
        /// </summary>
        private ClientAPI clientApi = new ClientAPI();

        /// <summary>
        /// Copies of the last values passed to SetOnlineBackupProperties; the same values are also
        /// written to Account, and GetOnlineBackupProperties reads them back from Account, not from
        /// these fields.
        /// </summary>
        private bool sendEmailReport;

        /// <summary>
        /// Starts as an empty string, not null, until SetOnlineBackupProperties overwrites it with
        /// whatever the caller supplied.
        /// </summary>
        private string reportsEmailAddress = string.Empty;

        /// <summary>
        /// Logger named after the declaring type; inside a field initializer GetCurrentMethod
        /// returns the constructor, whose DeclaringType is this class.
        /// </summary>
        private readonly ILog log = LogManager.GetLog(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        /// <summary>
        /// COM creates the object through this parameterless constructor, so the stored proxy
        /// configuration is applied once per instance before any method runs.
        /// </summary>
        public OnlineBackupApi()
        {
            // Apply proxy settings when the api class is instantiated
            InternetSettings.Instance.ApplyProxy();
        }

        #region Public Methods

        /// <summary>
        /// While the current ClientAPI reports authentication, a second Login, even with other
        /// credentials, returns AlreadyAuthenticated and does not switch accounts; otherwise a new
        /// ClientAPI replaces the old one and its Authenticate result is returned unchanged.
        /// </summary>
        public ResultCode Login(string username, string password)
        {
            try
            {
                // this account is already authentificated, return the result
                if (Authentificated)
                {
                    return ResultCode.AlreadyAuthenticated;
                }

                // create the new client api if this is the first time running
                clientApi = new ClientAPI();
                return clientApi.Authenticate(username, password);
            }
            catch (Exception ex)
            {
                log.Error(ex, "Login(string username, string password) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// Clears the account on the current ClientAPI without an authentication check and always
        /// reports Success; the ClientAPI instance itself is kept, and no exception is caught here.
        /// </summary>
        public ResultCode Logout()
        {
            clientApi.Account = null;
            return ResultCode.Success;
        }

        /// <summary>
        /// Passes the settings to ClientAPI unchecked and maps its boolean result to Success or
        /// UnexpectedError; no login is required, and exceptions are not caught here.
        /// </summary>
        public ResultCode SetProxySettings(bool enableProxy, string address, int port, string username, string password)
        {
            if (!clientApi.SetProxySettings(enableProxy, address, port, username, password))
            {
                log.Info("SetupProxySettings method, result = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
            else
            {
                return ResultCode.Success;
            }
        }

        /// <summary>
        /// Mirror of SetProxySettings: the out values come straight from ClientAPI, which must
        /// assign them even when it reports failure, since they are out parameters.
        /// </summary>
        public ResultCode GetProxySettings(out bool enableProxy, out string address, out int port, out string username, out string password)
        {
            if (!clientApi.GetProxySettings(out enableProxy, out address, out port, out username, out password))
            {
                log.Info("GetProxySettings method, result = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
            else
            {
                return ResultCode.Success;
            }
        }

        /// <summary>
        /// ResultCode: 
        ///     Success
        ///     UserNotAuthenticated
        ///     FileOrFolderDoesNotExistOrAccessDenied
        ///     NothingToProtect
        ///     UnexpectedError
        /// </summary>
        public ResultCode ProtectFilesOrFolders(string[] filesList, string[] folderList, out string[] errorFiles, out string[] errorFolders)
        {
            // Out arrays start null, so callers get null on every early return and for any list
            // that had no errors.
            errorFiles = null;
            errorFolders = null;

            // The check sits outside the try block, so an exception from Authentificated reaches
            // the caller instead of becoming UnexpectedError.
            if (!Authentificated)
            {
                log.Info("ProtectFileOrFolder(string[] filesList, string[] folderList) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                // if the input parameters are empty then return error 
                if (filesList == null && folderList == null)
                {
                    // Only both arrays being null counts as nothing to protect; two empty arrays
                    // pass validation trivially and reach AddToProtectLists as empty lists.
                    return ResultCode.NothingToProtect;
                }

                // convert to list for easier manipulation
                var protectFiles = new List<string>();
                if (filesList != null) protectFiles.AddRange(filesList);

                var protectFolders = new List<string>();
                if (folderList != null) protectFolders.AddRange(folderList);

                // elements that do not exist or file path does not have access to list
                var elementsNotExisting = new List<string>();
                var elementsNotAccessible = new List<string>();

                // check if the files and folders are valid and can be accessed with the current system account 
                if (!ItemsExistAndAccessible(protectFiles, protectFolders, out elementsNotExisting, out elementsNotAccessible))
                {
                    // split the results by file and folder list
                    if (elementsNotExisting.Count != 0)
                    {
                        // elementsNotExisting holds only entries from the file list and
                        // elementsNotAccessible only entries from the folder list, so the split
                        // lines up with the inputs: a missing a.txt and an unreadable or missing
                        // folder C:\data give errorFiles = {a.txt} and errorFolders = {C:\data}.
                        errorFiles = new string[elementsNotExisting.Count];
                        elementsNotExisting.CopyTo(errorFiles, 0);
                    }

                    if (elementsNotAccessible.Count != 0)
                    {
                        errorFolders = new string[elementsNotAccessible.Count];
                        elementsNotAccessible.CopyTo(errorFolders, 0);
                    }

                    // A single failing item rejects the whole request, and nothing is added to the
                    // protect lists; if the helper stopped on an unexpected exception, both out
                    // arrays can still be null with this code.
                    return ResultCode.FileOrFolderDoesNotExistOrAccessDenied;
                }

                // add the files and folders to the protect lists
                ProtectRepository.AddToProtectLists(Account.Login, protectFiles, protectFolders);

                // everything went well, return Success
                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "ProtectFileOrFolder(string[] filesList, string[] folderList) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// Same validation and error reporting as ProtectFilesOrFolders but aimed at the live
        /// protect lists; folders are checked for access, yet only the files reach
        /// AddToLiveProtectLists, with a new empty list in the folder position.
        /// </summary>
        public ResultCode LiveProtectFilesOrFolders(string[] filesList, string[] folderList, out string[] errorFiles, out string[] errorFolders)
        {
            errorFiles = null;
            errorFolders = null;

            if (!Authentificated)
            {
                log.Info("LiveProtectFileOrFolder(string[] filesList, string[] folderList) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                // if the input parameters are empty then return error 
                if (filesList == null && folderList == null)
                {
                    return ResultCode.NothingToProtect;
                }

                // convert to list for easier manipulation
                var protectFiles = new List<string>();
                if (filesList != null) protectFiles.AddRange(filesList);

                var protectFolders = new List<string>();
                if (folderList != null) protectFolders.AddRange(folderList);

                // elements that do not exist or file path does not have access to list
                var elementsNotExisting = new List<string>();
                var elementsNotAccessible = new List<string>();

                // check if the files and folders are valid and can be accessed with the current system account 
                if (!ItemsExistAndAccessible(protectFiles, protectFolders, out elementsNotExisting, out elementsNotAccessible))
                {
                    // split the results by file and folder list
                    if (elementsNotExisting.Count != 0)
                    {
                        errorFiles = new string[elementsNotExisting.Count];
                        elementsNotExisting.CopyTo(errorFiles, 0);
                    }

                    if (elementsNotAccessible.Count != 0)
                    {
                        errorFolders = new string[elementsNotAccessible.Count];
                        elementsNotAccessible.CopyTo(errorFolders, 0);
                    }

                    return ResultCode.FileOrFolderDoesNotExistOrAccessDenied;
                }

                // add the files and folders to the protect lists
                ProtectRepository.AddToLiveProtectLists(Account.Login, protectFiles, new List<string>());

                // everything went well, return Success
                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "LiveProtectFileOrFolder(string[] filesList, string[] folderList) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// Unlike the protect calls, paths are not checked on disk, so entries for items already
        /// deleted can still be removed; empty arrays also pass through and report Success.
        /// </summary>
        public ResultCode UnProtectFilesOrFolders(string[] filesList, string[] folderList)
        {
            if (!Authentificated)
            {
                log.Info("UnProtectFileOrFolder(string[] filesList, string[] folderList) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                // if the input parameters are empty then return error 
                if (filesList == null && folderList == null)
                {
                    // Same null-and-null rule as the protect calls, but answered with
                    // NothingToUnProtect.
                    return ResultCode.NothingToUnProtect;
                }

                // convert to list for easier manipulation
                var protectFiles = new List<string>();
                if (filesList != null) protectFiles.AddRange(filesList);

                var protectFolders = new List<string>();
                if (folderList != null) protectFolders.AddRange(folderList);

                // remove the files and folders to the protect lists
                ProtectRepository.RemoveFromProtectLists(Account.Login, protectFiles, protectFolders);

                // everything went well, return Success
                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "UnProtectFileOrFolder(string[] filesList, string[] folderList) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// Removes only file entries from the live lists; the folder argument is collected into a
        /// list, but a new empty list is what RemoveFromLiveProtectLists receives.
        /// </summary>
        public ResultCode UnLiveProtectFilesOrFolders(string[] filesList, string[] folderList)
        {
            if (!Authentificated)
            {
                log.Info("UnLiveProtectFileOrFolder(string[] filesList, string[] folderList) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                // if the input parameters are empty then return error 
                if (filesList == null && folderList == null)
                {
                    return ResultCode.NothingToUnProtect;
                }

                // convert to list for easier manipulation
                var protectFiles = new List<string>();
                if (filesList != null) protectFiles.AddRange(filesList);

                var protectFolders = new List<string>();
                if (folderList != null) protectFolders.AddRange(folderList);

                // remove the files and folders to the protect lists
                ProtectRepository.RemoveFromLiveProtectLists(Account.Login, protectFiles, new List<string>());

                // everything went well, return Success
                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "UnLiveProtectFileOrFolder(string[] filesList, string[] folderList) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// Both out arrays stay null when the user is not authenticated; on Success both are
        /// non-null arrays, possibly empty.
        /// </summary>
        public ResultCode GetProtectedFilesOrFolders(out string[] filesList, out string[] folderList)
        {
            folderList = null;
            filesList = null;

            if (!Authentificated)
            {
                log.Info("GetProtectedFilesOrFolders(out string[] protectedFilesOrFolders) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                var protectFiles = ProtectRepository.GetProtectFiles(Account.Login);
                var protectFolders = ProtectRepository.GetProtectFolders(Account.Login);

                // Arrays are sized from the repository lists so CopyTo fills them exactly; for
                // example, three stored files give a three-element filesList.
                filesList = new string[protectFiles.Count];
                protectFiles.CopyTo(filesList, 0);

                folderList = new string[protectFolders.Count];
                protectFolders.CopyTo(folderList, 0);

                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "GetProtectedFilesOrFolders(out string[] protectedFilesOrFolders) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// Only filesList is filled; folderList is null on every path, Success included.
        /// </summary>
        public ResultCode GetLiveProtectedFilesOrFolders(out string[] filesList, out string[] folderList)
        {
            folderList = null;
            filesList = null;

            if (!Authentificated)
            {
                log.Info("GetLiveProtectedFileOrFolder(out string[] protectedFilesOrFolders) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                var protectFiles = ProtectRepository.GetLiveProtectFiles(Account.Login);

                filesList = new string[protectFiles.Count];
                protectFiles.CopyTo(filesList, 0);

                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "GetLiveProtectedFileOrFolder(out string[] protectedFilesOrFolders) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        public ResultCode GetLastOnlineBackupTime(out DateTime lastOnlineBackupTime)
        {
            // new DateTime() equals default(DateTime), the same value used below to detect a
            // missing backup time.
            lastOnlineBackupTime = new DateTime();

            if (!Authentificated)
            {
                // This path returns without writing a log entry.
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                // The AccountRepository property creates the repository through CreateProxy on
                // first use and reuses it afterwards.
                lastOnlineBackupTime = AccountRepository.GetLastOnlineBackupTime(Account.Login);

                // A stored time equal to default(DateTime) is reported as UnexpectedError, but
                // that value is still handed back in the out parameter.
                var status = lastOnlineBackupTime == default(DateTime) ? ResultCode.UnexpectedError : ResultCode.Success;
                log.Debug("[{0}] GetLastOnlineBackupTime(out DateTime [{1}])", status, lastOnlineBackupTime);
                return status;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// Starts the upload agent in backup mode for the logged-in account and translates each
        /// TaskService outcome into a ResultCode.
        /// </summary>
        public ResultCode RunOnlineBackup()
        {
            // we can only run online backup if the user is authenticated, otherwise return this error
            if (!Authentificated)
            {
                log.Info("RunOnlineBackup(bool sendEmailReport) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                var soSuaRunResult = TaskService.StartSOSUA(Account.Login, TaskService.SOSUARunMode.RunningBackup);

                switch (soSuaRunResult)
                {
                    case TaskService.SOSUARunResult.Success:
                        log.Info("RunOnlineBackup(bool sendEmailReport) = ResultCode.Success");
                        return ResultCode.Success;
                    case TaskService.SOSUARunResult.SOSUANotFound:
                        log.Info("RunOnlineBackup(bool sendEmailReport) = ResultCode.SOSUploadagentNotFound");
                        return ResultCode.SOSUploadagentNotFound;
                    case TaskService.SOSUARunResult.SOSUAAlreadyRunning:
                        log.Info("RunOnlineBackup(bool sendEmailReport) = ResultCode.BackupAlreadyRunning");
                        return ResultCode.BackupAlreadyRunning;
                    case TaskService.SOSUARunResult.TemporaryFilesError:
                        log.Info("RunOnlineBackup(bool sendEmailReport) = ResultCode.CannotDeleteTemporaryFiles");
                        return ResultCode.CannotDeleteTemporaryFiles;
                    default:
                        // An outcome without a mapping throws here, and the catch below turns it
                        // into UnexpectedError.
                        throw new NotSupportedException();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "RunOnlineBackup(bool sendEmailReport) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// The status depends only on ProcessHelper.IsUploadAgentRunning, which is not given the
        /// account, so it does not tell which user started the run or whether a run succeeded.
        /// </summary>
        public ResultCode GetOnlineBackupStatus(out OnlineBackupStatus status)
        {
            // Preset so the out value is BackupIsNotRunning on the not-authenticated and exception
            // paths.
            status = OnlineBackupStatus.BackupIsNotRunning;

            if (!Authentificated)
            {
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                if (ProcessHelper.IsUploadAgentRunning())
                {
                    status = OnlineBackupStatus.RunningBackup;
                }
                else
                {
                    status = OnlineBackupStatus.BackupIsNotRunning;
                }

                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "Exception occured while running GetOnlineBackupStatus()");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// The e-mail settings go both to this instance's fields and to Account, while the filter
        /// state goes only to its field; an InvalidCastException during these assignments is
        /// reported as InvalidInputParameters.
        /// </summary>
        public ResultCode SetOnlineBackupProperties(OnlineBackupProperties properties)
        {
            if (!Authentificated)
            {
                log.Info("SetOnlineBackupProperties(OnlineBackupProperties[] properties) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                reportsEmailAddress = properties.ReportsEmailAddress;
                sendEmailReport = properties.SendEmailReport;
                fileTypeFilterState = properties.FileTypeFilterState;

                // Writing to Account is what makes these values visible to
                // GetOnlineBackupProperties.
                Account.EmailAddressToSendReportsTo = reportsEmailAddress;
                Account.SendEmailReport = sendEmailReport;

                return ResultCode.Success;
            }
            catch (InvalidCastException ex)
            {
                log.Error(ex, "SetOnlineBackupProperties(OnlineBackupProperties[] properties) = ResultCode.InvalidInputParameters");
                return ResultCode.InvalidInputParameters;
            }
            catch (Exception ex)
            {
                log.Error(ex, "SetOnlineBackupProperties(OnlineBackupProperties[] properties) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        /// <summary>
        /// properties is created first so callers get a fresh instance even when not authenticated
        /// or on error; values come from Account, and FileTypeFilterExtensions is always set to an
        /// empty string.
        /// </summary>
        public ResultCode GetOnlineBackupProperties(out OnlineBackupProperties properties)
        {
            properties = new OnlineBackupProperties();

            if (!Authentificated)
            {
                log.Info("GetOnlineBackupProperties(OnlineBackupProperties[] properties) = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                // set the online backup properties
                properties.ReportsEmailAddress = Account.EmailAddressToSendReportsTo;
                properties.SendEmailReport = Account.SendEmailReport;
                properties.FileTypeFilterExtensions = string.Empty;

                return ResultCode.Success;
            }
            catch (InvalidCastException ex)
            {
                log.Error(ex, "GetOnlineBackupProperties(OnlineBackupProperties properties) = ResultCode.InvalidInputParameters");
                return ResultCode.InvalidInputParameters;
            }
            catch (Exception ex)
            {
                log.Error(ex, "GetOnlineBackupProperties(OnlineBackupProperties properties) = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called only by the AccountRepository getter, once per instance; being protected and
        /// virtual, it lets a derived class supply a different repository.
        /// </summary>
        protected virtual AccountRepository CreateProxy()
        {
            return new AccountRepository(DB.Config());
        }

        /// <summary>
        /// Returns true only when every file exists and every folder can be listed; failing items
        /// are collected rather than stopping at the first one, so one call reports all of them.
        /// </summary>
        private bool ItemsExistAndAccessible(List<string> files, List<string> folders, out List<string> errorFiles, out List<string> errorFolders)
        {
            errorFiles = new List<string>();
            errorFolders = new List<string>();

            var inputCheckSucceed = true;

            try
            {
                foreach (var file in files)
                {
                    // File.Exists also returns false for a directory path, a null or empty path,
                    // or a file the process lacks permission for, so all of these land in
                    // errorFiles as not existing.
                    if (!File.Exists(file))
                    {
                        inputCheckSucceed = false;
                        errorFiles.Add(file);
                    }
                }

                foreach (var folder in folders)
                {
                    try
                    {
                        // The listing is discarded; the call only forces the existence and access
                        // check, so both a missing folder and a denied folder fail here.
                        Directory.GetFiles(folder);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        errorFolders.Add(folder);
                        log.Error(ex, "Directory cannot be accessed");
                        inputCheckSucceed = false;
                    }
                    catch (DirectoryNotFoundException ex)
                    {
                        errorFolders.Add(folder);
                        log.Error(ex, "Folder not found");
                        inputCheckSucceed = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception, such as an ArgumentNullException for a null folder path,
                // ends the whole check: the remaining items are not examined, and false is
                // returned with the lists filled so far.
                log.Error(ex, "General exception occured while checking files and folders for protection");
                return false;
            }

            return inputCheckSucceed;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads the current clientApi each time, so it follows the instance swap made by Login and
        /// the reset made by Logout.
        /// </summary>
        public Account Account
        {
            get
            {
                return clientApi.Account;
            }
        }

        /// <summary>
        /// Every guarded method checks this first; its value is decided entirely by ClientAPI.
        /// </summary>
        public bool Authentificated
        {
            get
            {
                return clientApi.Authentificated;
            }
        }

        /// <summary>
        /// Created on first access through CreateProxy and then kept for the life of the instance;
        /// Login does not reset it.
        /// </summary>
        protected AccountRepository AccountRepository
        {
            get
            {
                if (accountRepository == null)
                {
                    accountRepository = CreateProxy();
                }

                return accountRepository;
            }
        }

        #endregion
    }
}
