/*
 * Lists the schema of one SQL view. The connection string builder from the
 * "ConnectionStringBuilder" metadata entry is first updated from any ConnectionBuilderActivity
 * found in the owner activity's "SqlConnectionBuilder" sequence. The view name is then read from
 * the owner's "SqlViewName" expression, and both go to Common.ViewSchema.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BralaTro.Activities;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.ExpressionBuilder.Model;
using BralaTro.Activities.SQLAzure;
using System.Activities;
using System.Activities.Presentation.Model;
using System.Collections.ObjectModel;
using System.Activities.Statements;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "SqlViewSchemaItemsProvider", Description = "", ImagePath = "")]
    public class SqlViewSchemaItemsProvider : ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            var ownerActivity = metadata.Where(m => m.Name == "OwnerActivity").Select(m => m.Value).First() as ModelItem;
            // The builder from the metadata is the object modified below, so its new values
            // persist in the metadata entry.
            SqlConnectionStringBuilder sqlConnectionStringBuilder = metadata.Where(m => m.Name == "ConnectionStringBuilder").Select(m => m.Value).First() as SqlConnectionStringBuilder;
            if (ownerActivity != null)
            {
                ModelItem sqlConnectionBuilder = ownerActivity.SequenceActivity("SqlConnectionBuilder");
                // Child activities are searched only when the found item is a Sequence.
                if (sqlConnectionBuilder.ItemType == typeof(Sequence))
                {
                    var activities = sqlConnectionBuilder.Properties["Activities"].ComputedValue as Collection<System.Activities.Activity>;
                    // Null when the sequence holds no ConnectionBuilderActivity.
                    var activity = activities.Where(m => (m.GetType() == typeof(ConnectionBuilderActivity))).FirstOrDefault() as ConnectionBuilderActivity;

                    // Without a matching activity, the server and database already set in the
                    // metadata builder are kept.
                    if (activity != null)
                    {
                        // Each argument's expression text, not an evaluated value, becomes the
                        // data source and catalog.
                        sqlConnectionStringBuilder.DataSource = activity.DataSource.Expression.ToString();
                        sqlConnectionStringBuilder.InitialCatalog = activity.InitialCatalog.Expression.ToString();
                    }
                }
            }

            // The view name is read only after the connection details are settled; the text of its
            // expression is passed as the name.
            var viewName = ownerActivity.Expression<string>("SqlViewName").ToString();

            return Common.ViewSchema(viewName, sqlConnectionStringBuilder);
        }
    }
}
