/*
 * Builds a pick list from the document set on the owner activity found in the metadata. A Word
 * file yields its content controls, a spreadsheet yields a fixed set of cell names, and any other
 * extension yields null. The document name, site URL and library title all come from expressions
 * on the base activity named "SharePointBaseActivity".
 */
using System.Collections.Generic;
using System.Linq;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.ExpressionBuilder.Model;
using System.Activities.Presentation.Model;
using BralaTro.Activities;
using System.Data.SqlClient;
using System.IO;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "ReferenceItemsProvider", Description = "", ImagePath = "")]
    public class ReferenceItems : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            // First throws if no metadata entry is named "OwnerActivity"; the as cast yields null
            // when that entry's value is not a ModelItem.
            var ownerActivity = metadata.Where(m => m.Name == "OwnerActivity").Select(m => m.Value).First() as ModelItem;
            var baseActivity = ownerActivity.BaseActivity("SharePointBaseActivity");
            var docName = baseActivity.Expression<string>("DocumentName").ToString();
            List<ListItem> list = null;
                        
            if (ownerActivity != null)
            {
                // The comparison ignores case, so ".DOCX" is a Word document too.
                if (Path.GetExtension(docName).ToLowerInvariant() == ".docx")
                {
                    // The site URL, document name and library title are passed to
                    // Common.ContentControls in that order.
                    var contentControls = Common.ContentControls(
                        baseActivity.Expression<string>("Url").ToString(),
                        docName,
                        baseActivity.Expression<string>("LibraryTitle").ToString());

                    // Embedded content controls and controls that hold a table are dropped. Each
                    // remaining control becomes an item named after it, with the control object
                    // itself as the value.
                    list = contentControls
                             .Where(c => !c.IsEmbedded)
                             .Where(c => !c.HasTable)
                             .Select(c => new ListItem { Name = c.Name, Value = c }).ToList();
                }
                else if (Path.GetExtension(docName).ToLowerInvariant() == ".xlsx")
                {
                    // These items set only Name, so their Value stays at its default.
                    list = new List<ListItem>{
                        new ListItem { Name = "A1"},
                        new ListItem { Name = "A2" },
                        new ListItem { Name = "A3" }
                    };
                }
            }
            
            // Null comes back when the extension is neither .docx nor .xlsx.
            return list;
        }
    }
}
