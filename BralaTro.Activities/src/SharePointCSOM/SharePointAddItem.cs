using System.Activities;
using System.Collections.Generic;
using Microsoft.SharePoint.Client;

namespace BralaTro.Activities.SharePointCSOM
{
    /// <summary>
    /// Adds an item with the given field values to the list.
    /// </summary>
    public sealed class SharePointAddItem : SharePointBaseActivity
    {
        /// <summary>
        /// The field values by field internal name
        /// </summary>
        public InArgument<Dictionary<string, object>> FieldValues { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            using (ClientContext clientContext = ClientContext(context))
            {
                List list = clientContext.Web.Lists.GetByTitle(ListTitle.Get(context));
                ListItem listItem = list.AddItem(new ListItemCreationInformation());
                foreach (KeyValuePair<string, object> fieldValue in FieldValues.Get(context))
                {
                    listItem[fieldValue.Key] = fieldValue.Value;
                }
                listItem.Update();
                clientContext.ExecuteQuery();
            }
        }
    }
}
