using System.Activities;
using Microsoft.SharePoint.Client;

namespace BralaTro.Activities.SharePointCSOM
{
    /// <summary>
    /// Whether the signed in user has a permission on the site.
    /// </summary>
    public sealed class SharePointPermissions : SharePointBaseActivity
    {
        public SharePointPermissions()
        {
            PermissionKind = PermissionKind.ManageWeb;
        }

        /// <summary>
        /// The permission to check, fixed at design time
        /// </summary>
        public PermissionKind PermissionKind { get; set; }

        public OutArgument<bool> HasPermission { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            using (ClientContext clientContext = ClientContext(context))
            {
                BasePermissions basePermissions = new BasePermissions();
                basePermissions.Set(PermissionKind);
                ClientResult<bool> result = clientContext.Web.DoesUserHavePermissions(basePermissions);
                clientContext.ExecuteQuery();

                HasPermission.Set(context, result.Value);
            }
        }
    }
}
