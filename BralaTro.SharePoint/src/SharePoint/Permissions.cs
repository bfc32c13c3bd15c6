/*
 * Talks to the SharePoint site whose base URL comes from the application settings, in two ways. It
 * uses an OData data context over ListData.svc to read the user information list, and a client
 * object model context to check permissions. User wraps a Permissions instance and reports the
 * Windows identity name and whether that identity holds ManageWeb. Every read of UserInfoList or
 * PersonUserInfoList runs the query again, and nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BralaTro.SharePoint.TeamSiteServiceReference;
using System.Net;
using Microsoft.SharePoint.Client;
using System.Security.Principal;
using System.Windows.Forms;

namespace BralaTro.SharePoint
{
    public class Permissions
    {
        public string serviceUrl = BralaTro.SharePoint.Properties.Settings.Default.SharePointUrl + "/_vti_bin/ListData.svc";
        public ClientContext clientContext = new ClientContext(BralaTro.SharePoint.Properties.Settings.Default.SharePointUrl);
        public TeamSiteDataContext DataContext;
        
        public Permissions()
        {
            DataContext = new TeamSiteDataContext(new Uri(serviceUrl, UriKind.Absolute));
            // Requests to the list data service authenticate as the current Windows user.
            DataContext.Credentials = CredentialCache.DefaultCredentials;            
        }

        public User CurrentUser { get { return new User(this); } }

        public List<UserInformationListItem> UserInfoList { get { return DataContext.UserInformationList.Execute().ToList(); } }

        public List<SimpleUserInformation> PersonUserInfoList
        {
            get {
                // Keeps only Person entries and drops the two named built-in accounts, then
                // projects each row to Id, Name and Account.
                var result = from u in UserInfoList
                             where u.ContentType == "Person" & u.Name != "System Account" & u.Name != "NT AUTHORITY\\LOCAL SERVICE"
                             select new SimpleUserInformation {
                                 Id = u.Id,
                                 Name = u.Name,
                                 Account = u.Account
                             };
                return result.ToList();
            }
        }
  
        public bool DoesUserHavePermissions(BasePermissions basePermissions)
        {
            var web = clientContext.Web;
            // This only queues the check, and Value is filled in when ExecuteQuery runs.
            ClientResult<Boolean> doesCurrentUserHaveRequiredPermission = web.DoesUserHavePermissions(basePermissions);

            // Any exception from ExecuteQuery is caught and ignored, so Value is read even after a
            // failed request.
            try
            {
                this.clientContext.ExecuteQuery();
            }
            catch (Exception)
            {
            }

            return doesCurrentUserHaveRequiredPermission.Value;
        }
        
        public class User
        {
            private Permissions _parent;
            public User(Permissions parent)
            {
                _parent = parent;
            }

            public Permissions Parent { get { return _parent; } set { _parent = value; } }
            /// <summary>
            /// Takes the name from the running process's Windows identity, not from SharePoint.
            /// </summary>
            public string Name { get { return WindowsIdentity.GetCurrent().Name; } }
            public bool CanManage
            {
                get
                {
                    // The mask has only ManageWeb set, so CanManage asks about that single right.
                    BasePermissions basePermissions = new BasePermissions();
                    basePermissions.Set(PermissionKind.ManageWeb);
                    return _parent.DoesUserHavePermissions(basePermissions);
                }
            }
        }

        public class SimpleUserInformation
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Account { get; set; }
        }
    }
}
