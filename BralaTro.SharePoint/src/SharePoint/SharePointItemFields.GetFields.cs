using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.Client;

namespace BralaTro.SharePoint
{
    public partial class SharePointItemFields
    {
        /// <summary>
        /// The fields of the list titled Title at Url, each named by its internal name, the name
        /// that CAML and item field values use; the value is left for the user to fill in.
        /// </summary>
        private List<BralaTro.ExpressionBuilder.Model.ListItem> GetFields()
        {
            using (ClientContext clientContext = new ClientContext(Url))
            {
                FieldCollection fields = clientContext.Web.Lists.GetByTitle(Title).Fields;
                clientContext.Load(fields);
                clientContext.ExecuteQuery();

                return fields.Select(f => new BralaTro.ExpressionBuilder.Model.ListItem(f.InternalName)).ToList();
            }
        }
    }
}
