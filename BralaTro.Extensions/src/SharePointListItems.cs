/*
 * Lists the items of a SharePoint list. The site URL comes from the "Url" expression on the
 * "SharePointBaseActivity" base activity, and the list name comes from the metadata. Both are
 * handed to SharePointItems, and its Items property is returned.
 */
using System.Collections.Generic;
using System.Linq;
using BralaTro.ExpressionBuilder.Model;
using System.Activities.Presentation.Model;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.Activities;
using BralaTro.SharePoint;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "SharePointListItems", Description = "", ImagePath = "")]
    public class SharePointListItems : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            var ownerActivity = metadata.Where(m => m.Name == "OwnerActivity").Select(m => m.Value).First() as ModelItem;
            
            var baseActivity = ownerActivity.BaseActivity("SharePointBaseActivity");

            // If no base activity is found, the URL stays empty and is still passed on.
            string url = string.Empty;
            if (baseActivity != null)
            {
                url = baseActivity.Expression<string>("Url").ToString();
            }
            
            // The list name is taken by position (index 1), not by name, so metadata with fewer
            // than two entries throws here.
            string list = metadata.Select(m => m).ToList()[1].Value as string;


            var items = new SharePointItems(url, list);

            return items.Items;
        }
    }
}
