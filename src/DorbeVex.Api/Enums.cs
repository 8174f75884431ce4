using System.Linq;
using System.Runtime.InteropServices;

namespace DorbeVex.Api
{
    [ComVisible(true)]
    public enum ResultCode
    {
        /// <summary>
        /// Operation was executed successfully
        /// </summary>
        Success = 0,

        /// <summary>
        /// Operation can not be performed unless user is authenticated
        /// </summary>
        UserNotAuthenticated = 1,

        /// <summary>
        /// Operation was cancelled by user
        /// </summary>
        UserCancelled = 2,

        #region Online Backup
        /// <summary>
        /// Unexpected application error.
        /// </summary>
        UnexpectedError = 3,

        /// <summary>
        /// Wrong values for input parameters
        /// </summary>
        InvalidInputParameters = 4,

        /// <summary>
        /// Server returns invalid values, or server is unavailable.
        /// </summary>
        UnknownServerResponse = 5,
        #endregion Online Backup

        #region Protect

        /// <summary>
        /// Operation can not be performed while there is backup in progress
        /// </summary>
        BackupAlreadyRunning = 1003,

        #endregion Protect

        #region Backup
        /// <summary>
        /// Temporary file cannot be deleted. Perhaps, not all data has been stored on server.
        /// </summary>
        CannotDeleteTemporaryFiles = 1004,

        /// <summary>
        /// No backups were performed
        /// </summary>
        NoBackupsWerePerformed = 1013,

        #endregion Backup

        #region Schedule
        /// <summary>
        /// Can not create schedule
        /// </summary>
        UnableCreateSchedule = 1015,

        /// <summary>
        /// Schedule does not exist
        /// </summary>
        ScheduleNotExist = 1016,

        /// <summary>
        /// Schedule is not supported
        /// </summary>
        ScheduleNotSupported = 1017,

        #endregion Schedule

        #region Recovery
        /// <summary>
        /// Recovery of backup files is unavailable until successful refresh of recover data from the server
        /// </summary>
        RefreshRecoveryDataNeverSuccessfulFinished = 1018,

        #endregion Recovery

        #region Errors
        /// <summary>
        /// Error code wasn't found
        /// </summary>
        ErrorCodeNotFound = 1007,

        /// <summary>
        /// Backup set file is busy, online backup was not able to run as it required exclusive access to backup set file
        /// </summary>
        BackupSetFileIsBusy = 1008,

        /// <summary>
        /// Files or folders do not exist
        /// </summary>
        FolderNotExist = 1009,

        /// <summary>
        /// File doesn't exist
        /// </summary>
        FileNotExist = 1010,

        /// <summary>
        /// Files access is denied
        /// </summary>
        FileAccessDenied = 1011,

        /// <summary>
        /// Folder access is denied
        /// </summary>
        FolderAccessDenied = 1012,

        /// <summary>
        /// Error in the configuration files
        /// </summary>
        ConfigurationError = 1014,
        #endregion Error

        /// <summary>
        /// SOSUploadagent not found
        /// </summary>
        SOSUploadagentNotFound = 1005,

        /// <summary>
        /// User Account is disabled
        /// </summary>
        AccountDisabled = 1019,

        /// <summary>
        /// User Account is end-of-life or expired.
        /// </summary>
        AccountExpired = 1020,

        /// <summary>
        /// Wrong Login ID or Password.
        /// </summary>
        WrongLoginOrPassword = 1021,

        /// <summary>
        /// No Internet Connection
        /// </summary>
        NoInternetConnection = 1022,

        /// <summary>
        /// Upgrade is required to continue.
        /// </summary>
        LoginPatch = 1023,

        /// <summary>
        /// Please patch (upgrade) to continue.
        /// </summary>
        LoginPatchMust = 1024,

        /// <summary>
        /// System error. Please try again later.
        /// </summary>
        LoginServerError = 1025,

        #region CreateAccount
        /// <summary>
        /// Create account failed, unhandled exception occured
        /// </summary>
        CreateAccount_Failure = 1100,

        /// <summary>
        /// Invalid input parameters
        /// </summary>
        CreateAccount_InvalidInputParameters = 1101,

        /// <summary>
        /// Invalid SOAP credentials
        /// </summary>
        CreateAccount_InvalidSoapCredentials = 1102,

        /// <summary>
        /// Could not generate username because license key is empty
        /// </summary>
        CreateAccount_LicenseKeyIsEmpty = 1103,

        /// <summary>
        /// Trial backup plan not found in the backup server
        /// </summary>
        CreateAccount_NoTrialBackupPlanFound = 1104,

        /// <summary>
        /// Unable to check whether its a trial backup plan
        /// </summary>
        CreateAccount_UnableToCheckIsTrialBackupPlan = 1105,

        /// <summary>
        /// Unable to get backup plan by payment plan id
        /// </summary>
        CreateAccount_UnableToGetBackupPlanByPaymentPlanID = 1106,

        /// <summary>
        /// Get backup plan by payment plan id failed
        /// </summary>
        CreateAccount_GetBackupPlanByPaymentPlanIDFailed = 1107,

        /// <summary>
        /// Unable to get client by client id
        /// </summary>
        CreateAccount_UnableToGetClientByClientID = 1108,

        /// <summary>
        /// Get client by client id failed
        /// </summary>
        CreateAccount_GetClientByClientIDFailed = 1109,

        /// <summary>
        /// Get backup plans failed
        /// </summary>
        CreateAccount_GetBackupPlansFailed = 1110,

        /// <summary>
        /// Unable to get backup plans
        /// </summary>
        CreateAccount_UnableToGetBackupPlans = 1111,

        /// <summary>
        /// Unable to check whether Ums InfiniScale username already exists
        /// </summary>
        CreateAccount_UnableToCheckIsInfiniScaleUserNameFound = 1112,

        /// <summary>
        /// UserName already taken, please obtain a new username
        /// </summary>
        CreateAccount_UserNameAlreadyTaken = 1113,

        /// <summary>
        /// Failed to find any available backup server
        /// </summary>
        CreateAccount_BackupServerIDNotFound = 1114,

        /// <summary>
        /// Unable to obtain a default backup server
        /// </summary>
        CreateAccount_UnableToGetBackupServerID = 1115,

        /// <summary>
        /// Unable to create UMS account
        /// </summary>
        CreateAccount_UnableToCreateAccount = 1116,

        /// <summary>
        /// Account creation failed
        /// </summary>
        CreateAccount_CreateAccountFailed = 1117,

        /// <summary>
        /// Unable to get entity id by email address and entity type code
        /// </summary>
        CreateAccount_UnableToGetEntityID = 1118,

        /// <summary>
        /// Unable to send notification emails
        /// </summary>
        CreateAccount_SendMailFailed = 1119,

        /// <summary>
        /// Unable to get provider type id
        /// </summary>
        CreateAccount_UnableToGetProviderTypeID = 1120,

        /// <summary>
        /// Unable to get current biller entity id
        /// </summary>
        CreateAccount_UnableToGetCurrentBillerEntityID = 1121,

        /// <summary>
        /// Add new user backup plan failed
        /// </summary>
        CreateAccount_AddUserBackupPlanFailed = 1122,

        /// <summary>
        /// Unable to add new user backup plan
        /// </summary>
        CreateAccount_UnableToAddUserBackupPlan = 1123,

        /// <summary>
        /// Unable to add new user account
        /// </summary>
        CreateAccount_UnableToAddUserAccount = 1124,

        /// <summary>
        /// Add new user customer type failed
        /// </summary>
        CreateAccount_AddUserCustomerTypeFailed = 1125,

        /// <summary>
        /// Unable to add new user customer type
        /// </summary>
        CreateAccount_UnableToAddUserCustomerType = 1126,

        /// <summary>
        /// Add new user provider failed
        /// </summary>
        CreateAccount_AddUserProviderFailed = 1127,

        /// <summary>
        /// Unable to add new user provider
        /// </summary>
        CreateAccount_UnableToAddUserProvider = 1128,

        /// <summary>
        /// Add new user biller failed
        /// </summary>
        CreateAccount_AddUserBillerFailed = 1129,

        /// <summary>
        /// Unable to add new user biller
        /// </summary>
        CreateAccount_UnableToAddUserBiller = 1130,

        /// <summary>
        /// New user user account and user backup plan details added successfully
        /// </summary>
        CreateAccount_UserDetailsAdded = 1131,

        /// <summary>
        /// Unable to assign new user values
        /// </summary>
        CreateAccount_UnableAssignNewUserValues = 1132,

        /// <summary>
        /// Unable to add new user backup plan details
        /// </summary>
        CreateAccount_UnabletoAddUserBackupPlanDetails = 1133,

        /// <summary>
        /// UMS account not found for this user.
        /// </summary>
        CreateAccount_UMSInfiniScaleUserNotFound = 1134,

        /// <summary>
        /// UMS biller user account not found for this user.
        /// </summary>
        CreateAccount_UMSBackupUserNotFound = 1135,

        /// <summary>
        /// UMS password doesn't match for this user.
        /// </summary>
        CreateAccount_UMSInvalidPassword = 1136,

        /// <summary>
        /// Unable to get original payment plan id
        /// </summary>
        CreateAccount_UnableToGetOriginalPaymentPlanID = 1137,

        /// <summary>
        /// Unable to get upgrade backup plan by payment plan id
        /// </summary>
        CreateAccount_UnabletoGetUpgradeBackupPlanByPaymentPlanID = 1138,

        /// <summary>
        /// UMS account has already been cancelled.
        /// </summary>
        CreateAccount_UMSAlreadyCanceled = 1139,

        /// <summary>
        /// Unable to get user account process status
        /// </summary>
        CreateAccount_UnabletoGetUserAccountProcessStatus = 1140,

        /// <summary>
        /// Unable to get Merchant Account ID by currency code
        /// </summary>
        CreateAccount_UnableToGetMerchantAccountIDByCurrencyCode = 1141,

        /// <summary>
        /// Unable to get current user backup plan by user name
        /// </summary>
        CreateAccount_UnableToGetCurrentUserBackupPlanByUserName = 1142,

        /// <summary>
        /// Unable to get pro rated upgrade charge
        /// </summary>
        CreateAccount_UnableToGetProRatedUpgradeCharge = 1143,

        /// <summary>
        /// UMS upgrade response success
        /// </summary>
        CreateAccount_UMSUpgradeResponseSuccess = 1144,

        /// <summary>
        /// UMS upgrade response username not found
        /// </summary>
        CreateAccount_UMSUpgradeResponseUserNameNotFound = 1145,

        /// <summary>
        /// UMS upgrade response user process status is pending
        /// </summary>
        CreateAccount_UMSUpgradeResponseUserProcessStatusPending = 1146,

        /// <summary>
        /// UMS upgrade response server not found
        /// </summary>
        CreateAccount_UMSUpgradeResponseServerNotFound = 1147,

        /// <summary>
        /// UMS upgrade response server is not active
        /// </summary>
        CreateAccount_UMSUpgradeResponseServerIsNotActive = 1148,

        /// <summary>
        /// UMS upgrade response server is active but insufficient space
        /// </summary>
        CreateAccount_UMSUpgradeResponseServerIsActiveButInsufficientSpace = 1149,

        /// <summary>
        /// UMS upgrade response server is active but already full
        /// </summary>
        CreateAccount_UMSUpgradeResponseServerIsActiveButAlreadyFull = 1150,

        /// <summary>
        /// UMS upgrade response undefined error
        /// </summary>
        CreateAccount_UMSUpgradeResponseUndefinedError = 1151,

        /// <summary>
        /// Unable to get backup server by username
        /// </summary>
        CreateAccount_UnableToGetbackupServerByUserName = 1152,

        /// <summary>
        /// Unable to add event log
        /// </summary>
        CreateAccount_UnableToAddEventLog = 1153,

        /// <summary>
        /// Unable to get administrator email
        /// </summary>
        CreateAccount_UnableToGetAdministratorEmail = 1154,

        /// <summary>
        /// Unable to send upgrade event log mail
        /// </summary>
        CreateAccount_UnableToSendUpgradeEventLogMail = 1155,

        /// <summary>
        /// UMS user backup plan insert failed
        /// </summary>
        CreateAccount_UMSUserBackupPlanInsertFailed = 1156,

        /// <summary>
        /// UMS User backup plan update failed
        /// </summary>
        CreateAccount_UMSUserBackupPlanUpdateFailed = 1157,

        /// <summary>
        /// UMS User customer type update failed
        /// </summary>
        CreateAccount_UMSUserCustomerTypeUpdateFailed = 1158,

        /// <summary>
        /// Upgrade failed for this user
        /// </summary>
        CreateAccount_UMSUserUpgradeFailure = 1159,

        /// <summary>
        /// UMS User profile not modified.
        /// </summary>
        CreateAccount_UMSUserProfileNotModified = 1160,

        /// <summary>
        /// UMS User transfer pending for this user.
        /// </summary>
        CreateAccount_UMSTransferPending = 1161,

        /// <summary>
        /// UMS User account cancelled successfully.
        /// </summary>
        CreateAccount_UMSUserAccountCancelled = 1162,

        /// <summary>
        /// UMS User account was not cancelled.
        /// </summary>
        CreateAccount_UMSUserAccountNotCancelled = 1163,

        /// <summary>
        /// Unable To Get Original backup plan id by payment plan id
        /// </summary>
        CreateAccount_UnableToGetOriginalBackupPlanByPaymentPlanID = 1164,

        /// <summary>
        /// Unable to get account limit for customer type code
        /// </summary>
        CreateAccount_UnableToGetAccountLimitForCustomerTypeCode = 1165,

        /// <summary>
        /// Account Limit Reached For License Key
        /// </summary>
        CreateAccount_AccountLimitReachedForLicenseKey = 1166,

        /// <summary>
        /// Unable to add user product type code
        /// </summary>
        CreateAccount_UnableToAddUserProductTypeCode = 1167,

        /// <summary>
        /// Unable to validate license key integration
        /// </summary>
        CreateAccount_UnableToValidateLicenseKeyIntegration = 1168,

        /// <summary>
        /// Unable to get user first name and email id
        /// </summary>
        CreateAccount_UnableToGetUserFirstNameAndEmailID = 1169,

        /// <summary>
        /// Unable to get customer type code
        /// </summary>
        CreateAccount_UnabletoGetCustomerTypeCode = 1170,
        #endregion

        #region Backup API ErrorCodes

        /// <summary>
        /// Error code 2000. File or folder access denied.
        /// </summary>
        LBAPI_FileOrFolderAccessDenied = 2000,
        /// <summary>
        /// Error code 2001. File or folder does not exist in backup file.
        /// </summary>
        LBAPI_FileOrFolderNotExistInBackup = 2001,
        /// <summary>
        /// Error code 2002. File or folder does not exist on the drive.
        /// </summary>
        LBAPI_FileOrFolderNotExistOnDrive = 2002,
        /// <summary>
        /// Error code 2003. Invalid backup type.
        /// </summary>
        LBAPI_InvalidBackupType = 2003,
        /// <summary>
        /// Error code 2004. Invalid compression level.
        /// </summary>
        LBAPI_InvalidCompressionLevel = 2004,
        /// <summary>
        /// Error code 2005. Invalid custom filter criteria.
        /// </summary>
        LBAPI_InvalidCustomFilterCriteria = 2005,
        /// <summary>
        /// Error code 2006. Invalid 'exclude hidden files and folders' value.
        /// </summary>
        LBAPI_InvalidExcludeHiddenFilesAndFolders = 2006,
        /// <summary>
        /// Error code 2007. Invalid 'exclude system files, folders' value.
        /// </summary>
        LBAPI_InvalidExcludeSystemFilesAndFolders = 2007,
        /// <summary>
        /// Error code 2008. Invalid file or folder name.
        /// </summary>
        LBAPI_InvalidFileOrFolderName = 2008,
        /// <summary>
        /// Error code 2009. Invalid items to recovery.
        /// </summary>
        LBAPI_InvalidItemsToRecovery = 2009,
        /// <summary>
        /// Error code 2010. Item list changed.
        /// </summary>
        LBAPI_InvalidItemListChanged = 2010,
        /// <summary>
        /// Error code 2011. Invalid overwrite mode.
        /// </summary>
        LBAPI_InvalidOverwriteMode = 2011,
        /// <summary>
        /// Error code 2012. Invalid password value.
        /// </summary>
        LBAPI_InvalidPassword = 2012,
        /// <summary>
        /// Error code 2013. Invalid recovery path.
        /// </summary>
        LBAPI_InvalidRecoveryPath = 2013,
        /// <summary>
        /// Error code 2014. Invalid time.
        /// </summary>
        LBAPI_InvalidSetCurrentTime = 2014,
        /// <summary>
        /// Error code 2015. Invalid privileges.
        /// </summary>
        LBAPI_InvalidSetFileSystemPrivileges = 2015,
        /// <summary>
        /// Error code 2016. Invalid splitting size.
        /// </summary>
        LBAPI_InvalidSplittingSize = 2016,
        /// <summary>
        /// Error code 2017. Invalid thread priority.
        /// </summary>
        LBAPI_InvalidThreadPriority = 2017,
        /// <summary>
        /// Error code 2018. Method is not implemented.
        /// </summary>
        LBAPI_NotImplemented = 2018,
        /// <summary>
        /// Error code 2019. Unknown error.
        /// </summary>
        LBAPI_UnknownError = 2019,
        /// <summary>
        /// Error code 2020. Invalid parameter.
        /// </summary>
        LBAPI_InvalidParameter = 2020,
        /// <summary>
        /// Error code 2021. Cannot open backup set.
        /// </summary>
        LBAPI_CannotOpenBackupSet = 2021,
        /// <summary>
        /// Error code 2022. Cannot close backup set.
        /// </summary>
        LBAPI_CannotCloseBackupSet = 2022,
        /// <summary>
        /// Error code 2023. File is a directory.
        /// </summary>
        LBAPI_FileIsDirectory = 2023,
        /// <summary>
        /// Error code 2024. Cannot read backup set.
        /// </summary>
        LBAPI_CannotReadBackupSet = 2024,
        /// <summary>
        /// Error code 2025. File is not a backup set.
        /// </summary>
        LBAPI_FileIsNotBackupSet = 2025,
        /// <summary>
        /// Error code 2026. Cannot create object.
        /// </summary>
        LBAPI_CannotCreateCOMObject = 2026,
        /// <summary>
        /// Error code 2027. Backup set or part is not found.
        /// </summary>
        LBAPI_BackupSetOrPartNotFound = 2027,
        /// <summary>
        /// Error code 2028. Backup set is not opened.
        /// </summary>
        LBAPI_BackupSetIsNotOpened = 2028,
        /// <summary>
        /// Error code 2029. Cannot obtain exclusion filter.
        /// </summary>
        LBAPI_CannotObtainExclusionFilter = 2029,
        /// <summary>
        /// Error code 2030. Not enough memory.
        /// </summary>
        LBAPI_NotEnoughMemory = 2030,
        /// <summary>
        /// Error code 2031. File set is empty.
        /// </summary>
        LBAPI_CannotBuildFileSet = 2031,
        /// <summary>
        /// Error code 2032. Cannot edit incremental backup.
        /// </summary>
        LBAPI_CannotEditIncrementalBackup = 2032,
        /// <summary>
        /// Error code 2033. Cannot enable password protection.
        /// </summary>
        LBAPI_CannotEnablePasswordProtection = 2033,
        /// <summary>
        /// Error code 2034. Cannot change password protection mode.
        /// </summary>
        LBAPI_CannotChangePasswordProtectionMode = 2034,
        /// <summary>
        /// Error code 2035. Cannot set compression level.
        /// </summary>
        LBAPI_CannotSetCompressionLevel = 2035,
        /// <summary>
        /// Error code 2036. Protection password is empty.
        /// </summary>
        LBAPI_ProtectionPasswordIsEmpty = 2036,
        /// <summary>
        /// Error code 2037. Trailing digits are not allowed.
        /// </summary>
        LBAPI_TrailingDigitsAreNotAllowed = 2037,
        /// <summary>
        /// Error code 2038. Cannot create backup set.
        /// </summary>
        LBAPI_CannotCreateBackupSet = 2038,
        /// <summary>
        /// Error code 2039. Backup is not opened for editing - cannot add file to backup.
        /// </summary>
        LBAPI_BackupWasNotOpenedForEditing = 2039,
        /// <summary>
        /// Error code 2040. Reached maximum number of files per backup set part.
        /// </summary>
        LBAPI_MaximumNumberOfBackupSetIsReached = 2040,
        /// <summary>
        /// Error code 2041. Operation is aborted by user.
        /// </summary>
        LBAPI_OperationIsAbortedByUser = 2041,
        /// <summary>
        /// Error code 2042. Cannot commit backup set.
        /// </summary>
        LBAPI_CannotCommitBackupSet = 2042,
        /// <summary>
        /// Error code 2043. File set is empty.
        /// </summary>
        LBAPI_FileSetIsEmpty = 2043,
        /// <summary>
        /// Error code 2044. Error has occurred while processing files and folders.
        /// </summary>
        LBAPI_BackupFilesAndFoldersProcessingError = 2044,
        /// <summary>
        /// Error code 2045. Backup set is not committed.
        /// </summary>
        LBAPI_BackupSetIsNotCommitted = 2045,
        /// <summary>
        /// Error code 2046. Backup set is not password protected.
        /// </summary>
        LBAPI_BackupSetIsNotPasswordProtected = 2046,
        /// <summary>
        /// Error code 2047. Cannot set exclusion filter.
        /// </summary>
        LBAPI_CannotSetExclusionFilter = 2047,
        /// <summary>
        /// Error code 2048. Incorrect password.
        /// </summary>
        LBAPI_IncorrectPassword = 2048,
        /// <summary>
        /// Error code 2049. Recovery is not run.
        /// </summary>
        LBAPI_RecoveryNotRunned = 2049,
        /// <summary>
        /// Error code 2050. Backup is not run.
        /// </summary>
        LBAPI_BackupNotRunned = 2050,
        /// <summary>
        /// Error code 2051. Directory is a file.
        /// </summary>
        LBAPI_DirectoryIsFile = 2051,
        /// <summary>
        /// Error code 2052. Backup is aleady running.
        /// </summary>
        LBAPI_BackupIsAlreadyRunning = 2052,
        /// <summary>
        /// Error code 2053. Recovery is aleady running.
        /// </summary>
        LBAPI_RecoveryIsAlreadyRunning = 2053,

        #endregion Backup API ErrorCodes

        #region Additional Error Codes

        /// <summary>
        /// Nothing to protect for this account.
        /// </summary>
        NothingToProtect = 3000,

        /// <summary>
        /// Nothing to unprotect for this account.
        /// </summary>
        NothingToUnProtect = 3001,

        /// <summary>
        /// File or folder you are trying to protect does not exist or files access is denied.
        /// </summary>
        FileOrFolderDoesNotExistOrAccessDenied = 3002,

        /// <summary>
        /// No systems found
        /// </summary>
        NoSystemsFound = 3003,

        /// <summary>
        /// No files found
        /// </summary>
        NoFilesFound = 3004,

        /// <summary>
        /// System does not exists
        /// </summary>
        SystemDoesNotExist = 3005,

        /// <summary>
        /// Nothing to stop.
        /// </summary>
        NothingToStop = 3006,

        /// <summary>
        /// User has been already authenticated.
        /// </summary>
        AlreadyAuthenticated = 3007,

        /// <summary>
        /// Method is not implemented
        /// </summary>
        MethodNotImplemented = 3008,

        /// <summary>
        /// Upload agent is not running
        /// </summary>
        UploadAgentIsNotRunning = 3009,

        #endregion Additional Error Codes

    }

    /// <summary>
    /// Zero means running and one means not running, which is the reverse of a true/false mapping,
    /// so do not cast this to or from bool. Unlike ResultCode it has no ComVisible attribute of its
    /// own, so its COM exposure follows the assembly default.
    /// </summary>
    public enum BackupStatus
    {
        /// <summary>
        /// Backup is running
        /// </summary>
        BackupIsRunning = 0,

        /// <summary>
        /// Backup is not running
        /// </summary>
        BackupNotRunning = 1,
    }
}
