using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.Client;

namespace BralaTro.SharePoint
{
    public partial class SharePointItems
    {
        /// <summary>
        /// The titles of the site's lists, each as both name and value.
        /// </summary>
        private List<BralaTro.ExpressionBuilder.Model.ListItem> ListTitles()
        {
            using (ClientContext clientContext = new ClientContext(_url))
            {
                ListCollection lists = clientContext.Web.Lists;
                clientContext.Load(lists);
                clientContext.ExecuteQuery();

                return lists.Select(l => new BralaTro.ExpressionBuilder.Model.ListItem(l.Title, l.Title)).ToList();
            }
        }
    }
}
