/*
 * Supplies a fixed list of four choices to the expression builder, each with the same text as its
 * name and value; the metadata argument is never read, so every call returns a fresh, identical
 * list.
 */
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "ColorItemsProvider", Description = "", ImagePath = "")]
    public class ColorItemsProvider : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            return new List<ListItem> 
                { 
                    new ListItem { Name = "Normal", Value = "Normal" },
                    new ListItem { Name = "Bad", Value = "Bad" },
                    new ListItem { Name = "Good", Value = "Good" },
                    new ListItem { Name = "Neutral", Value = "Neutral" }
                };
        }
    }
}
