/*
 * Returns a fixed three-entry list whose names equal their values, ignoring the metadata passed
 * in.
 */
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "PartTestItemsProvider", Description = "", ImagePath = "")]
    public class PartTestItemsProvider : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            // A new list is built on each call, so a caller that changes the returned list does
            // not affect later calls.
            return new List<ListItem>
            {
                new ListItem { Name = "Announcements", Value = "Announcements" },
                new ListItem { Name = "Tasks", Value = "Tasks" },
                new ListItem { Name = "Test", Value = "Test" }
            };
        }
    }
}
