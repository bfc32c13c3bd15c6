/*
 * Supplies the fields of a SharePoint list as items. It takes the OwnerActivity entry from
 * metadata, asks BaseActivity for the SharePointBaseActivity model item, reads that item's Url and
 * ListTitle expressions, and passes their text to SharePointItemFields.
 */
using System.Collections.Generic;
using System.Linq;
using BralaTro.ExpressionBuilder.Model;
using BralaTro.SharePoint;
using BralaTro.ExpressionBuilder.BaseExtensions;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "SPFieldsItemsProvider", Description = "", ImagePath = "")]
    public class SPFieldsItemsProvider : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            // First throws if metadata has no OwnerActivity entry, and a value that is not a
            // ModelItem becomes null.
            System.Activities.Presentation.Model.ModelItem owner = metadata.Where(m => m.Name == "OwnerActivity").Select(m => m.Value).First() as System.Activities.Presentation.Model.ModelItem;
            System.Activities.Presentation.Model.ModelItem baseModelItem = owner.BaseActivity("SharePointBaseActivity");
            string url = string.Empty;
            string listTitle = string.Empty;
            if (owner != null)
            {
                url = baseModelItem.Expression<string>("Url").ToString();
                listTitle = baseModelItem.Expression<string>("ListTitle").ToString();
            }
            SharePointItemFields spFields = new SharePointItemFields(url, listTitle);
            return spFields.Items;
        }
    }
}
