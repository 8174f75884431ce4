/*
 * Exposes a COM class that takes a flat list of paths, splits them into folders and files, hands
 * them to RightClick.Protect and reports the outcome in a message box. Success is shown only when
 * that call returns true; any exception from splitting or protecting is logged and shown as an
 * error instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorbeVex.Client.Library.UI;
using DorbeVex.Common;
using DorbeVex.Common.Logging;

namespace DorbeVex.Api
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [GuidAttribute("571705b3-0509-11e0-b88e-001d60af2322")]
    public class RightClickProtect : IRightClickProtect
    {
        #region IRightClickProtect Members

        public void Protect(String[] pathList)
        {
            try
            {
                // separate files and folders
                List<string> fileList;
                List<string> folderList;
                SeparateFilesFolders(pathList, out fileList, out folderList);

                // The argument order is folders first, then files. A false result means RightClick
                // already showed a dialog or the user cancelled, so nothing more is shown here.
                bool isProtected = RightClick.Protect(folderList, fileList);

                if (isProtected)
                {
                    string message = Resources.MB_SuccessfullyProtected;
                    SOSMessageBox.Show(null,
                                       message,
                                       ProtectMenuName,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                SysLog.Error(ex, "RightClickProtect.Protect");

                string message = Resources.MB_ErrorProtected;
                SOSMessageBox.Show(null,
                                   message,
                                   ProtectMenuName,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
            }
        }

        private static void SeparateFilesFolders(IEnumerable<string> pathList, out List<string> fileList, out List<string> folderList)
        {
            fileList = new List<string>();
            folderList = new List<string>();
            
            foreach (var path in pathList)
            {
                var di = new DirectoryInfo(path);
                // A path counts as a folder only if a directory exists there; everything else,
                // including missing paths, goes to the file list, so an existing C:\Docs is a
                // folder and a missing C:\gone.txt is a file.
                if (di.Exists)
                {
                    folderList.Add(path);
                }
                else
                {
                    fileList.Add(path);    
                }
            }
        }

        #endregion //IRightClickProtect Members

        /// <summary>
        /// Used as the title of both message boxes.
        /// </summary>
        private string ProtectMenuName
        {
            get
            {
                return string.Format(Resources.RightClickProtectMenuName, ApplicationSettings.ApplicationCaption);
            }
        }
    }
}
