/*
 * Adds paths to a stored account's protect lists after choosing a login and checking the account's
 * size allowance. One stored login is used directly, several are offered in a selection dialog,
 * and none or a failed lookup yields a warning box. The allowance check uses the value computed
 * for the new paths plus the sizes already recorded for that login. True is returned only when the
 * lists were updated.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DorbeVex.Client.Library.Backup;
using DorbeVex.Client.Library.Core.User;
using DorbeVex.Client.Library.Repositories;
using DorbeVex.Client.Library.UI;
using DorbeVex.Common;
using DorbeVex.Common.DB;
using DorbeVex.Common.Logging;

namespace DorbeVex.Api
{
    public static class RightClick
    {
        private static readonly FSCacheProcess fsCacheProcess = new FSCacheProcess();

        private static AccountRepository accountRepository;

        /// <summary>
        /// Holds the account loaded by the latest Protect call; it is overwritten each time a login
        /// is chosen.
        /// </summary>
        private static Account account = null;

        private static readonly ILog log = LogManager.GetLog(MethodBase.GetCurrentMethod().DeclaringType);

        public static bool Protect(List<string> folderList, List<string> filesList)
        {
            accountRepository = new AccountRepository(DB.Config());

            IList<string> allLogins = null;

            try
            {
                allLogins = accountRepository.GetAllLogins();
            }
            catch (Exception e)
            {
                // A failed lookup is logged and then handled the same as having no logins.
                SysLog.Error(e, "Cannot get logins");
            }

            if (allLogins == null || allLogins.Count == 0)
            {
                string message = string.Format(Resources.MB_RightClickProtect_NoAuthenticated_Content, ApplicationSettings.ApplicationCaption);
                SOSMessageBox.Show(null, message, Resources.MB_RightClickProtect_NoAuthenticated_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Info("RightClick Protect: No user accounts have been authenticated.");
                return false;
            }

            string login;

            if (allLogins.Count == 1)
            {
                login = allLogins[0];

                log.Info("RightClick Protect: User [{0}] authenticated.", login);
            }
            else
            {
                using (var frmAuthentication = new FrmAuthentication() { Icon = ImageResource.ApplicationIcon, Text = ApplicationSettings.ApplicationCaption })
                {
                    frmAuthentication.Users = allLogins;
                    // Closing or cancelling the selection dialog returns false before any account
                    // is loaded or any path added.
                    if (frmAuthentication.ShowDialog() != DialogResult.OK)
                        return false;
                    login = frmAuthentication.SelectedUser;
                }
            }

            account = accountRepository.Load(login);

            long fsCacheSize = fsCacheProcess.Calc(folderList, filesList);
            long accountFilesSize = ProtectRepository.GetProtectFilesSize(login);
            long accountFoldersSize = ProtectRepository.GetProtectFoldersSize(login);

            // Example: Calc returns 500, stored files 200 and stored folders 300, so selectedSize
            // is 500 and totalSize 1000 is what IsAllowedToBackup checks.
            long selectedSize = accountFilesSize + accountFoldersSize;
            long totalSize = fsCacheSize + selectedSize;

            if (!account.IsAllowedToBackup(totalSize))
            {
                using (var frmSpace = new FrmTooMuchDataToBackUp(account, totalSize) { Icon = ImageResource.ApplicationIcon })
                {
                    frmSpace.ShowDialog();
                }
                // The size dialog is modal; false is returned after it closes, leaving the protect
                // lists unchanged.
                return false;
            }

            ProtectRepository.AddToProtectLists(login, filesList, folderList);

            // The message is built only when debug logging is on; folders [A] and files [b] yield
            // "Folders: A, Files: b, ".
            if (log.IsDebugEnabled)
            {
                var sb = new StringBuilder();
                sb.Append("Folders: ");
                foreach (var folder in folderList)
                {
                    sb.Append(folder);
                    sb.Append(", ");
                }

                sb.Append("Files: ");
                foreach (var file in filesList)
                {
                    sb.Append(file);
                    sb.Append(", ");
                }
                log.Debug("RightClick Protect: [{0}]", sb);
            }

            return true;
        }
    }
}
