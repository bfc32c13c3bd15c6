/*
 * Returns a fixed list of three field names without reading the metadata.
 */
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "TestItemsProvider", Description = "", ImagePath = "")]
    public class TestItemsProvider : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            // Only Name is set on each item, so every Value is left at its default, unlike the
            // providers that copy the name into Value.
            return new List<ListItem>
            {
                new ListItem { Name = "Title" },
                new ListItem { Name = "Body" },
                new ListItem { Name = "Status" }
            };
        }
    }
}
