using System.Activities;
using System.Net;
using Microsoft.SharePoint.Client;

namespace BralaTro.Activities.SharePointCSOM
{
    /// <summary>
    /// Base of the activities that work on a list of a SharePoint site through the client object
    /// model. The expression editor finds it by this name (ModelItem.BaseActivity) to read Url.
    /// </summary>
    public abstract class SharePointBaseActivity : NativeActivity
    {
        /// <summary>
        /// The site's full URL
        /// </summary>
        public InArgument<string> Url { get; set; }

        /// <summary>
        /// The title of the SharePoint list
        /// </summary>
        public InArgument<string> ListTitle { get; set; }

        /// <summary>
        /// The credentials to sign in with; none signs in as the current user
        /// </summary>
        public InArgument<ICredentials> NetworkCredential { get; set; }

        /// <summary>
        /// A client context on the site at Url with the given credentials
        /// </summary>
        protected ClientContext ClientContext(ActivityContext context)
        {
            return new ClientContext(Url.Get(context)) { Credentials = NetworkCredential.Get(context) };
        }
    }
}
