/*
 * Shows the chosen data size and the account's space, both in KB, in a fixed centred dialog that
 * the user closes with OK.
 */
using System.Windows.Forms;
using DorbeVex.Client.Library.Core.User;
using DorbeVex.Common;

namespace DorbeVex.Client.Library.UI
{
    /// <summary>
    /// Tells the user that what was chosen does not fit in the account's space
    /// </summary>
    public class FrmTooMuchDataToBackUp : Form
    {
        public FrmTooMuchDataToBackUp(Account account, long totalSize)
        {
            // Integer division truncates: 1,536,000 bytes shows as 1,500 KB, and anything under
            // 1024 bytes shows as 0. N0 adds group separators.
            var message = string.Format(
                "The files and folders chosen for protection take {0:N0} KB, but the account {1} has {2:N0} KB of space. " +
                "Choose fewer files or folders, or enlarge the account.",
                totalSize / 1024, account.Login, account.Space / 1024);
            // With DialogResult set, a click closes a form shown by ShowDialog with OK.
            // AcceptButton makes Enter do the same.
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill });
            Controls.Add(okButton);
            AcceptButton = okButton;
            Text = ApplicationSettings.ApplicationCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
