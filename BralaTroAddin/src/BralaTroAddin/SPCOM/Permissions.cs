using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Diagnostics;
using System.Net;
using BralaTro.SharePoint.TeamSiteServiceReference;
using Microsoft.SharePoint.Client;

namespace BralaTroAddin.SPCOM
{
    class Permissions
    {
        public TeamSiteDataContext DataContext;

        /// <summary>
        /// The field initializer reads the setting once, when the object is created. ListData.svc
        /// is the REST endpoint that TeamSiteDataContext queries.
        /// </summary>
        public string serviceUrl = Properties.Settings.Default.SharePointUrl + @"/_vti_bin/ListData.svc";

        public Permissions()
        {
            DataContext = new TeamSiteDataContext(new Uri(serviceUrl, UriKind.Absolute));
            // Requests go out under the current Windows login's credentials.
            DataContext.Credentials = CredentialCache.DefaultCredentials;
        }

        /// <summary>
        /// Returns current user information object
        /// </summary>
        public User CurrentUser
        {
            get
            {
                // Each read returns a new User bound to this instance.
                return new User(this);
            }
        }

        /// <summary>
        /// Gets a list of the UserInformationListItem objects contained in the UserInformationList
        /// </summary>
        public List<UserInformationListItem> UserInfoList
        {
            get
            {
                // Every read runs a fresh query on the service, with no caching.
                return DataContext.UserInformationList.Execute().ToList();
            }
        }

        /// <summary>
        /// Gets a list of "Person" ContentType UserInformationListItem objects contained in the UserInformationList
        /// </summary>
        public List<SimpleUserInformation> PersonUserInfoList
        {
            get
            {
                // The non-short-circuit & evaluates all three tests. Service accounts are left out
                // so that only real people are listed.
                var personUserInfoList = from u in UserInfoList
                                         where u.ContentType == "Person" &
                                         u.Name != "System Account" &
                                         u.Name != @"NT AUTHORITY\LOCAL SERVICE"
                                         select new SimpleUserInformation { Id = u.Id, Name = u.Name, Account = u.Account };
                return personUserInfoList.ToList();
            }
        }

        /// <summary>
        /// Checks whether the current user has the given permissions on the site
        /// </summary>
        /// <param name="basePermissions">The permissions to check.</param>
        /// <returns>True if the current user has the permissions.</returns>

        public Boolean DoesUserHavePermissions(BasePermissions basePermissions)
        {
            Web web = clientContext.Web;
            ClientResult<Boolean> result = web.DoesUserHavePermissions(basePermissions);

            try
            {
                // A failed query is logged and not rethrown.
                clientContext.ExecuteQuery();
            }
            catch (Exception ex)
            {
                BralaTroAddin.Logging.Log(TraceEventType.Error,"DoesUserHavePermissions",ex.Message);
            }
            // If ExecuteQuery failed, the result was never filled, and reading Value returns the
            // type's default.
            return result.Value;
        }

        /// <summary>
        /// One ClientContext is made per Permissions instance and reused by every permission check.
        /// </summary>
        public ClientContext clientContext = new ClientContext(BralaTroAddin.Properties.Settings.Default.SharePointUrl);

        /// <summary>
        /// An object of type User corresponds to the current Windows user and their rights on the SharePoint Team Site.
        /// </summary>
        public class User
        {
            private Permissions _parent;
            public User(Permissions parent)
            {
                _parent = parent;
            }

            public Permissions Parent
            {
                get
                {
                    return _parent;
                }
                set
                {
                    _parent = value;
                }
            }

            public string Name
            {
                get
                {
                    // This is the local Windows identity, not the name SharePoint holds for the
                    // user.
                    return WindowsIdentity.GetCurrent().Name;
                }
            }

            /// <summary>
            /// Users with the Manage Web permission can manage current multi-user settings
            /// </summary>
            /// <returns>Boolean indicating if current user can manage current settings</returns>
            public Boolean CanManage
            {
                get
                {
                    BasePermissions basePermissions = new BasePermissions();
                    // Only ManageWeb is tested, so other rights do not count as managing.
                    basePermissions.Set(PermissionKind.ManageWeb);

                    return _parent.DoesUserHavePermissions(basePermissions);
                }
            }
        }

        /// <summary>
        /// Provides an object for Simple User Information
        /// </summary>
        public class SimpleUserInformation
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Account { get; set; }
        }
    }
}
