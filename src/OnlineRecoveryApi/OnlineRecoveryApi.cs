using System;
using System.Runtime.InteropServices;
using DorbeVex.Client.Library.Core.Recovery;
using DorbeVex.Common;
using DorbeVex.Common.Logging;
using DorbeVex.Client.Library.Core.User;

namespace DorbeVex.Api.Online.Recover
{
    [ComVisible(true)]
    [Guid("571705f3-0509-11e0-b88e-001d60af2322")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IOnlineRecoveryEvents))]
    public partial class OnlineRecoveryApi : IOnlineRecoveryApi
    {
        /// <summary>
        /// These delegate signatures define the events raised to COM clients through
        /// IOnlineRecoveryEvents, so changing any of them changes that event contract.
        /// </summary>
        public delegate void RecoveryErrorHandler(RecoveryErrorType errorType, string errorMessage);

        public delegate void RecoveryItemStartHandler(string key, string fileName, int version, long size, string designationFolder, int itemProcessed, int itemTotal);

        public delegate void RecoveryItemSuccessHandler(string key, string fileName, int version, long size, string designationFolder, int itemProcessed, int itemTotal);

        public delegate void RecoveryProgressHandler(RecoveryProgressStep step, RecoveryItemType itemType, long byteProcessed, long byteTotal, int stepProcessed, int stepTotal);

        public delegate void FinishHandler(RecoverResult result);

        #region Private Fields

        /// <summary>
        /// Created up front so Account and Authentificated work before Login. Each Login replaces
        /// it.
        /// </summary>
        private ClientAPI clientApi = new ClientAPI();

        #endregion

        private readonly ILog log = LogManager.GetLog(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public OnlineRecoveryApi()
        {
            // Apply proxy settings when the api class is instantiated
            InternetSettings.Instance.ApplyProxy();
        }

        #region Public Properties

        /// <summary>
        /// return Account object if successfully authenticated,
        /// otherwise return null
        /// </summary>
        public Account Account
        {
            get
            {
                return clientApi.Account;
            }
        }

        public bool Authentificated
        {
            get
            {
                return clientApi.Authentificated;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// This event informs about an error that occured during recovery.
        /// </summary>
        public event RecoveryErrorHandler RecoveryError;

        /// <summary>
        /// This method informs about an error that occured during recovery.
        /// </summary>
        protected void OnRecoveryError(RecoveryErrorType errorType, string errorMessage)
        {
            // A null delegate means no handler is attached, so the event is raised only when there
            // is a subscriber. Handlers run synchronously, and their exceptions reach the caller
            // of this method.
            if (RecoveryError != null)
            {
                RecoveryError(errorType, errorMessage);
            }
        }

        /// <summary>
        /// This event informs that a recovery item (file or folder) starts.
        /// </summary>
        public event RecoveryItemStartHandler RecoveryItemStart;

        /// <summary>
        /// This event informs that a recovery item (file or folder) starts.
        /// </summary>
        protected void OnRecoveryItemStart(string key, string fileName, int version, long size, string designationFolder, int itemProcessed, int itemTotal)
        {
            // Same rule as OnRecoveryError: the event is raised only when a handler is attached.
            if (RecoveryItemStart != null)
            {
                RecoveryItemStart(key, fileName, version, size, designationFolder, itemProcessed, itemTotal);
            }
        }

        /// <summary>
        /// This event informs that a recovery item (file or folder) is successfully over.
        /// </summary>
        public event RecoveryItemSuccessHandler RecoveryItemSuccess;

        /// <summary>
        /// This event informs that a recovery item (file or folder) is successfully over.
        /// </summary>
        protected void OnRecoveryItemSuccess(string key, string fileName, int version, long size, string designationFolder, int itemProcessed, int itemTotal)
        {
            // Raised only when a handler is attached.
            if (RecoveryItemSuccess != null)
            {
                RecoveryItemSuccess(key, fileName, version, size, designationFolder, itemProcessed, itemTotal);
            }
        }

        /// <summary>
        /// This event informs about the progress of a recovery item (file or folder).
        /// </summary>
        public event RecoveryProgressHandler RecoveryProgress;

        /// <summary>
        /// This event informs about the progress of a recovery item (file or folder).
        /// </summary>
        protected void OnRecoveryProgress(RecoveryProgressStep step, RecoveryItemType itemType, long byteProcessed, long byteTotal, int stepProcessed, int stepTotal)
        {
            // Raised only when a handler is attached, and once for every progress report.
            if (RecoveryProgress != null)
            {
                RecoveryProgress(step, itemType, byteProcessed, byteTotal, stepProcessed, stepTotal);
            }
        }

        /// <summary>
        /// This event informs that recovery is over.
        /// </summary>
        public event FinishHandler Finish;

        /// <summary>
        /// This method informs that recovery is over.
        /// </summary>
        protected void OnFinish(RecoverResult result)
        {
            // Raised only when a handler is attached.
            if (Finish != null)
            {
                Finish(result);
            }
        }

        #endregion

        #region Public Methods

        public ResultCode Login(string username, string password)
        {
            try
            {
                // this account is already authentificated, return the result
                if (Authentificated)
                {
                    log.Info(ResultCode.AlreadyAuthenticated.ToString());
                    // Returns without re-authenticating; the supplied credentials are ignored
                    // while a session exists.
                    return ResultCode.AlreadyAuthenticated;
                }

                // create new client api if this is the first time running
                clientApi = new ClientAPI();
                // Each login gets a fresh ClientAPI, and the result is logged whether or not it
                // succeeded.
                var loginResult = clientApi.Authenticate(username, password);

                log.Info(loginResult.ToString());
                return loginResult;
            }
            catch (Exception ex)
            {
                log.Error(ex, "Login(string username, string password) = ResultCode.GeneralError");
                return ResultCode.UnexpectedError;
            }
        }

        public ResultCode Logout()
        {
            // No authentication is needed, and the call always returns Success.
            clientApi.Account = null;
            log.Info(ResultCode.Success.ToString());
            return ResultCode.Success;
        }

        public ResultCode SetProxySettings(bool enableProxy, string address, int port, string username, string password)
        {
            // Proxy settings can be changed without logging in.
            if (!clientApi.SetProxySettings(enableProxy, address, port, username, password))
            {
                log.Error("SetupProxySettings method, result = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
            else
            {
                return ResultCode.Success;
            }
        }

        public ResultCode GetProxySettings(out bool enableProxy, out string address, out int port, out string username, out string password)
        {
            if (!clientApi.GetProxySettings(out enableProxy, out address, out port, out username, out password))
            {
                log.Error("GetProxySettings method, result = ResultCode.UnexpectedError");
                return ResultCode.UnexpectedError;
            }
            else
            {
                return ResultCode.Success;
            }
        }

        public ResultCode CancelRefreshRecoveryCache()
        {
            if (!Authentificated)
            {
                log.Info("CancelRefreshRecoveryCache() = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                var recoveryService = RecoveryService.Get(Account);
                var stopped = recoveryService.StopRefresh();

                // When StopRefresh reports that nothing was stopped, the call returns
                // NothingToStop rather than an error code.
                if (!stopped)
                {
                    return ResultCode.NothingToStop;
                }

                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "CancelRefreshRecoveryCache() = ResultCode.GeneralError");
                // Exceptions, including any from RecoveryService.Get, are logged and returned as
                // UnexpectedError.
                return ResultCode.UnexpectedError;
            }
        }

        #endregion
    }
}
