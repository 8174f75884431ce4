/*
 * Wraps client-library services behind one object that holds the signed-in account. Authenticate
 * signs in through AccountService, stores the account both here and in Global.Account, and records
 * auto-login in Config. Several methods turn calls into TaskService or ProcessHelper into
 * ResultCode values, logging exceptions instead of throwing them. Proxy settings are read from and
 * written to the shared InternetSettings instance, which Authenticate also applies before
 * contacting the service. Methods that use the account need Authenticate, or the Account setter,
 * to have run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DorbeVex.Api.Online.Backup;
using DorbeVex.Api.Online.Recover;
using DorbeVex.Client.Library;
using DorbeVex.Client.Library.AppServices;
using DorbeVex.Client.Library.Core.User;
using DorbeVex.Client.Library.Exceptions;
using DorbeVex.Client.Library.Repositories;
using DorbeVex.Client.Library.TaskSheduler;
using DorbeVex.Client.Library.Tools;
using DorbeVex.Common;
using DorbeVex.Common.Logging;

namespace DorbeVex.Api
{
	public class ClientAPI
	{
		/// <summary>
		/// The logger is named after the declaring type, resolved once through reflection when the
		/// instance is created.
		/// </summary>
		private readonly ILog log = LogManager.GetLog(MethodBase.GetCurrentMethod().DeclaringType);

		private Account account;

		/// <summary>
		/// A new instance starts signed out, because account is null.
		/// </summary>
		public ClientAPI()
		{
			account = null;
		}

		public Account Account
		{
			get
			{
				return account;
			}
			set
			{
				account = value;
			}
		}

		/// <summary>
		/// True whenever account is non-null, so assigning Account directly counts as signed in
		/// without calling Authenticate.
		/// </summary>
		public Boolean Authentificated
		{
			get
			{
				return account != null;
			}
		}

		/// <summary>
		/// Writes each value to the shared InternetSettings instance, applies it, then saves it.
		/// Any exception returns false, but values assigned before the failing step stay on the
		/// instance.
		/// </summary>
		public Boolean SetProxySettings(bool enableProxy, string address, int port, string username, string password)
		{
			try
			{
				InternetSettings.Instance.ProxyEnable = enableProxy;
				InternetSettings.Instance.Address = address;
				InternetSettings.Instance.Port = port;
				InternetSettings.Instance.User = username;
				InternetSettings.Instance.Password = password;
				InternetSettings.Instance.ApplyProxy();
				InternetSettings.Instance.Save();
                return true;
			}
			catch (Exception ex)
			{
                log.Error(ex, "SetProxySettings(bool enableProxy, string address, int port, string username, string password) = ResultCode.GeneralError");
                return false;
			}
		}

		public Boolean GetProxySettings(out bool enableProxy, out string address, out int port, out string username, out string password)
		{
		    try
		    {
		        enableProxy = InternetSettings.Instance.ProxyEnable;
		        address = InternetSettings.Instance.Address;
		        port = InternetSettings.Instance.Port;
		        username = InternetSettings.Instance.User;
		        password = InternetSettings.Instance.Password;
                return true;
		    }
		    catch (Exception ex)
		    {
		        // Out parameters must be assigned on every path, so the catch fills them with
		        // empty defaults before returning false.
		        enableProxy = false;
		        address = String.Empty;
		        port = 0;
		        username = String.Empty;
		        password = String.Empty;

                log.Error(ex, "GetProxySettings(bool enableProxy, string address, int port, string username, string password) = ResultCode.GeneralError");
                return false;
			}
		}


		public ResultCode Authenticate(string username, string password)
		{

			// This runs outside the try block, so an exception while applying the proxy reaches
			// the caller instead of becoming a ResultCode.
			InternetSettings.Instance.ApplyProxy();

			try
			{
				Global.Account = new AccountService()
					.Authenticate(new UserCredentials(username, password));
			    account = Global.Account;

				// These settings are saved only after sign-in succeeds, so a rejected login leaves
				// AutoLogin and LastLogin unchanged.
				Config.Instance.AutoLogin = true;
				Config.Instance.LastLogin = account.Login;
				Config.Instance.Save();
			}
			catch (ConnectionException ex)
			{
			    log.Error(ex);
				return ResultCode.WrongLoginOrPassword;
			}
			catch (WebException wex)
			{
			    // The HTTP status is added to the log only when the server sent a response. The
			    // response is closed here so its connection is released.
			    var errorResponse = wex.Response as HttpWebResponse;
			    var response = String.Empty;
                if (errorResponse != null)
                {
                    response = String.Format("({0}) {1}", errorResponse.StatusCode, errorResponse.StatusDescription);
                    errorResponse.Close();
                }

                log.Error(wex, wex.Message + Environment.NewLine + response);
				return ResultCode.NoInternetConnection;
			}
			catch (AuthException)
			{
				return ResultCode.AccountExpired;
			}
			catch (Exception ex)
			{
			    log.Error(ex);
				return ResultCode.UnexpectedError;
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// Reads account.Login without a null check, so it needs an authenticated instance.
		/// </summary>
		public void Protect(List<string> folderList, List<string> filesList)
		{
			// The repository takes files before folders, so the two lists are passed in swapped
			// order.
			ProtectRepository.AddToProtectLists(account.Login, filesList, folderList);
		}

		public void ProtectFolders(List<string> foldersList)
		{
			Protect(foldersList, new List<string>());
		}

		public void ProtectFiles(List<string> filesList)
		{
			Protect(new List<string>(), filesList);
		}

		public void UnProtect(List<string> folderList, List<string> filesList)
		{
			ProtectRepository.RemoveFromProtectLists(account.Login, filesList, folderList);
		}

		public void UnProtectFolder(List<string> folderList)
		{
			UnProtect(folderList, new List<string>());
		}

		public void UnProtectFile(List<string> fileList)
		{
			UnProtect(new List<string>(), fileList);
		}

		public StringCollection GetProtectedFiles()
		{
			throw new ApiException("Method not implemented");
		}

		/// <summary>
		/// On success, the array holds one task name per local backup task, in TaskService order.
		/// When unauthenticated or on any exception, it is an empty array rather than null.
		/// </summary>
		public ResultCode EnumerateLocalBackupSets(out string[] localBackupSets)
		{
			if (!Authentificated)
			{
				localBackupSets = new string[0];
                log.Info("EnumerateLocalBackupSets(out string[{0}] localBackupSets=[{1}]) = ResultCode.UserNotAuthenticated",
					localBackupSets.Length, String.Join(", ", localBackupSets));
				return ResultCode.UserNotAuthenticated;
			}

            try
            {
                //get all backup sets available for backup (local)
                var col = TaskService.GetTasksLocalBackup();

                //save it to a buffer
                localBackupSets = new string[col.Count];
                for (int i = 0; i < col.Count; i++)
                {
                    localBackupSets[i] = col[i].Name;
                }
                log.Info("EnumerateLocalBackupSets(out string[{0}] localBackupSets=[{1}]) = ResultCode.Success",
                         localBackupSets.Length, String.Join(", ", localBackupSets));
                return ResultCode.Success;
            }
            catch (Exception e)
            {
                localBackupSets = new string[0];
                log.Error(e, "EnumerateLocalBackupSets(out string[{0}] localBackupSets=[{1}]) = ResultCode.GeneralError",
					localBackupSets.Length, String.Join(", ", localBackupSets));
                return ResultCode.UnexpectedError;
            }

		}

		public ResultCode BackupNowOnline()
		{
			if (!Authentificated)
			{
                log.Info("BackupNowOnline() = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
			}

		    try
		    {
                var result = TaskService.StartSOSUA(Account.Login);
		        switch (result)
		        {
		            case TaskService.SOSUARunResult.Success:
                        log.Info("BackupNowOnline() = ResultCode.Success");
		                return ResultCode.Success;
		            case TaskService.SOSUARunResult.SOSUANotFound:
                        log.Info("BackupNowOnline() = ResultCode.SOSUploadagentNotFound");
                        return ResultCode.SOSUploadagentNotFound;
                    case TaskService.SOSUARunResult.BackupIsRunning:
                        log.Info("BackupNowOnline() = ResultCode.BackupAlreadyRunning");
                        return ResultCode.BackupAlreadyRunning;
                    case TaskService.SOSUARunResult.TemporaryBackupFilesNotDeleted:
                        log.Info("BackupNowOnline() = ResultCode.CannotDeleteTemporaryFiles");
		                return ResultCode.CannotDeleteTemporaryFiles;
                    default:
		                // An unmapped run result throws here, and the catch below turns it into
		                // ResultCode.UnexpectedError. For example, a new SOSUARunResult value
		                // added without a case ends as UnexpectedError.
		                throw new NotSupportedException();
		        }

		    }
		    catch (Exception e)
		    {
		        log.Error(e, "BackupNowOnline() = ResultCode.GeneralError");
                return ResultCode.UnexpectedError;
		    }
		}

		public ResultCode GetLocalBackupStatus(out BackupStatus status)
		{
		    // Set first so the out parameter has a value on every return, including the
		    // unauthenticated and failure paths.
		    status = BackupStatus.BackupNotRunning;

			if (!Authentificated)
			{
				return ResultCode.UserNotAuthenticated;
			}

		    try
		    {
                status = (ProcessHelper.IsLocalBackupRunning() ? BackupStatus.BackupIsRunning : BackupStatus.BackupNotRunning);
		        return ResultCode.Success;
		    }
		    catch (Exception e)
		    {
		        log.Error(e, "Exception occured while running GetLocalBackupStatus()");
		        return ResultCode.UnexpectedError;
		    }
		}

		/// <summary>
		/// Unlike the other account calls, this does not check authentication and has no try block.
		/// It returns Success whenever the repository call returns, and any exception reaches the
		/// caller. It looks up the userName argument, not the signed-in account.
		/// </summary>
		public ResultCode GetLastOnlineBackupTime(string userName, out DateTime lastBackupDate)
		{
		    lastBackupDate = Global.AccountRepository.GetLastOnlineBackupTime(userName);
		    return ResultCode.Success;
		}
	}
}
