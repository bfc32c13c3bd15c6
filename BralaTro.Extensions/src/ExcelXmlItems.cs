/*
 * Supplies the expression builder, through its items-provider base class, with a fixed list of
 * three items named A1, A2 and A3.
 */
using System.Collections.Generic;
using System.ComponentModel;


namespace BralaTro.Extensions
{
    using BralaTro.ExpressionBuilder.BaseExtensions;
    using BralaTro.ExpressionBuilder.Model;

    [ExpressionBuilderMetadata(Name = "TestReferenceItemsProvider", Description = "", ImagePath = "")]
    public class ExcelXmlItems : ExpressionBuilderItemsProviderBase
    {

        /// <summary>
        /// The metadata argument is never read, so every call returns the same three names whatever
        /// is passed, null included.
        /// </summary>
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            return new List<ListItem>(){
                    new ListItem() {Name = "A1"},
                    new ListItem() {Name = "A2"},
                    new ListItem() {Name = "A3"},
            };
        }
    }

}
