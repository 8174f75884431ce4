/*
 * Logs a user in at the server through RemotingClient and saves the resulting account in the local
 * store. A 401 reply becomes ConnectionException and a 403 reply becomes AuthException. Any other
 * failure passes up unchanged. Nothing is saved unless the login call returned.
 */
using System.Net;
using DorbeVex.Client.Library.Core.User;
using DorbeVex.Client.Library.Exceptions;
using DorbeVex.Common.Remoting;

namespace DorbeVex.Client.Library.AppServices
{
    public class AccountService
    {
        /// <summary>
        /// Logs in at the server, saves the account in the local store and returns it
        /// </summary>
        public Account Authenticate(UserCredentials credentials)
        {
            RemoteAccount remoteAccount;
            try
            {
                remoteAccount = new RemotingClient(credentials.Login, credentials.Password).Login();
            }
            catch (WebException ex)
            {
                // Response is null when no HTTP reply arrived, for example after a connection
                // failure, so such errors reach the rethrow below.
                var response = ex.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new ConnectionException("Wrong login or password", ex);
                }
                if (response != null && response.StatusCode == HttpStatusCode.Forbidden)
                {
                    throw new AuthException("The account is expired or disabled", ex);
                }
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }

            // Login and password come from the credentials, while space and email come from the
            // server's reply.
            var account = new Account
            {
                Login = credentials.Login,
                Password = credentials.Password,
                Space = remoteAccount.Space,
                EmailAddressToSendReportsTo = remoteAccount.Email
            };
            Global.AccountRepository.Save(account);
            return account;
        }
    }
}
