/*
 * Lists SQL view names using a connection string builder read from the owner activity's
 * "SqlConnectionBuilder" expression, then hands that builder to Common.ViewNames.
 */
using System.Collections.Generic;
using System.Linq;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.ExpressionBuilder.Model;
using System.Activities.Presentation.Model;
using System.Data.SqlClient;
using BralaTro.Activities;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "ViewNamesItemsProvider", Description = "", ImagePath = "")]
    public class ViewNames : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            // First throws if no metadata entry is named "OwnerActivity".
            var ownerActivity = metadata.Where( m => m.Name == "OwnerActivity").Select(m => m.Value).First() as ModelItem;
            // The as cast gives null when the expression result is not a
            // SqlConnectionStringBuilder, and that null is passed on unchanged.
            var connectionStringBuilder = ownerActivity.Expression<SqlConnectionStringBuilder>("SqlConnectionBuilder") as SqlConnectionStringBuilder;

            return Common.ViewNames(connectionStringBuilder);
        }
    }
}
