/*
 * Turns the variable names passed in the metadata under "VariableNames" into items whose name and
 * value are both the variable name, keeping the list's order and any duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "VariableItemsProvider", Description = "", ImagePath = "")]
    public class VariableItems : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            List<ListItem> itemsList = new List<ListItem>();

            // First throws when no entry has that name; a value that is not a List<string> becomes
            // null.
            var variableNames = metadata.Where(m => m.Name == "VariableNames").Select(m => m.Value).First() as List<string>;

            foreach (var vName in variableNames)
            {
                itemsList.Add(new ListItem
                {
                    Name = vName,
                    Value = vName
                });
            }

            return itemsList;
        }
    }
}
