/*
 * Offers two fixed sheet names, each repeated as its own value; the metadata is ignored and a new
 * list is made on every call.
 */
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "TestViewItemsProvider", Description = "", ImagePath = "")]
    public class ViewItems : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            return new List<ListItem>
            {
                new ListItem { Name = "Sheet1", Value = "Sheet1" },
                new ListItem { Name = "Sheet2", Value = "Sheet2" }
            };
        }
    }
}
