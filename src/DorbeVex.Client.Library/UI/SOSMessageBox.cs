/*
 * Shows a standard message box with the given owner, text, caption, buttons and icon, and returns
 * the button the user chose.
 */
using System.Windows.Forms;

namespace DorbeVex.Client.Library.UI
{
    public static class SOSMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
