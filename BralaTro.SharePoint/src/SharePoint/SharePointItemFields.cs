/*
 * Holds a SharePoint item's URL and title and exposes its fields as expression-builder list items.
 */
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.Model;
using Microsoft.SharePoint.Client;

namespace BralaTro.SharePoint
{
    public partial class SharePointItemFields : SharePointItemBase
    {
        public SharePointItemFields(string url, string title)
        {
            Url = url;
            Title = title;
        }

        public override string Title { get; set; }

        /// <summary>
        /// GetFields is called on every read of Items, and its result is not stored.
        /// </summary>
        public List<BralaTro.ExpressionBuilder.Model.ListItem> Items
        {
            get 
            {
                return GetFields();
            }
        }
    }
}
