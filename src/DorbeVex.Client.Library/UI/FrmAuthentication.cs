/*
 * Builds a fixed-size dialog that lists login names above OK and Cancel buttons. The caller sets
 * Users, shows the form and reads SelectedUser once OK was chosen. The first name is preselected,
 * so OK picks it without a click.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DorbeVex.Client.Library.UI
{
    /// <summary>
    /// Lets the user pick one of the accounts that have logged in here
    /// </summary>
    public class FrmAuthentication : Form
    {
        private readonly ListBox usersList = new ListBox { Dock = DockStyle.Fill };

        public FrmAuthentication()
        {
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { okButton, cancelButton });

            // The Fill list is added first because docking lays out from the last added control,
            // so the buttons and label take their edges before the list fills the rest.
            Controls.Add(usersList);
            Controls.Add(new Label { Text = "Choose the account to protect the files with:", Dock = DockStyle.Top });
            Controls.Add(buttons);
            // Enter presses OK and Esc presses Cancel; a button's DialogResult closes the dialog
            // when it is shown modally.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public IList<string> Users
        {
            // Returns a new list; changing it does not change the list box.
            get { return usersList.Items.Cast<string>().ToList(); }
            set
            {
                usersList.Items.Clear();
                // The getter's Cast<string> relies on this setter being the only place that fills
                // the private list box, with strings.
                usersList.Items.AddRange(value.Cast<object>().ToArray());
                if (usersList.Items.Count > 0)
                {
                    usersList.SelectedIndex = 0;
                }
            }
        }

        public string SelectedUser
        {
            // Null when nothing is selected, as with an empty Users list.
            get { return usersList.SelectedItem as string; }
        }
    }
}
