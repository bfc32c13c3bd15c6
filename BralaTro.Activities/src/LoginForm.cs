/*
 * Sign-in dialog: OK packs the three text boxes into a NetworkCredential and hands it, together
 * with the SQL Azure check box state, to Login subscribers in an ActivityFormEventArgs.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace BralaTro.Activities
{
    /// <summary>
    /// Takes a user name, password and domain; OK raises Login with them.
    /// </summary>
    public partial class LoginForm : Form
    {
        public event EventHandler<ActivityFormEventArgs> Login;

        public LoginForm()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (Login != null)
            {
                Login(this, new ActivityFormEventArgs(new NetworkCredential(userNameTextBox.Text, passwordTextBox.Text, domainTextBox.Text), sqlAzureCheckBox.Checked));
            }
            // The dialog closes whether or not anyone subscribed, so with no Login handler the
            // typed input is simply dropped.
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
