using System.Windows.Forms;

namespace BralaTroAddin.SPCOM
{
    /// <summary>
    /// Shows the current user, whether they can manage the team site, and the site's people.
    /// </summary>
    public partial class PermissionsForm : Form
    {
        public PermissionsForm()
        {
            InitializeComponent();

            Permissions permissions = new Permissions();
            Permissions.User currentUser = permissions.CurrentUser;
            userLabel.Text = "User: " + currentUser.Name;
            canManageLabel.Text = "Can manage the site: " + (currentUser.CanManage ? "Yes" : "No");
            foreach (Permissions.SimpleUserInformation person in permissions.PersonUserInfoList)
            {
                peopleListView.Items.Add(new ListViewItem(new[] { person.Name, person.Account }));
            }
        }
    }
}
