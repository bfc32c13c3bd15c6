/*
 * Lists the view names of a SQL database. The connection string builder comes from the
 * "ConnectionStringBuilder" metadata entry. When the owner activity's "SqlConnectionBuilder" item
 * is a Sequence holding a ConnectionBuilderActivity, that activity's data source and initial
 * catalog expressions overwrite the builder's values before the builder is passed to
 * Common.ViewNames.
 */
using System.Collections.Generic;
using System.Linq;
using BralaTro.ExpressionBuilder.Model;
using System.Data.SqlClient;
using BralaTro.ExpressionBuilder.BaseExtensions;
using BralaTro.Activities.SQLAzure;
using System.Activities;
using System.Activities.Presentation.Model;
using BralaTro.Activities;
using System.Collections.ObjectModel;
using System.Activities.Statements;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "SqlViewNamesItemsProvider", Description = "", ImagePath = "")]
    public class SqlViewNamesItemsProvider: ExpressionBuilderItemsProviderBase
    {
        protected override List<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            var ownerActivity = metadata.Where(m => m.Name == "OwnerActivity").Select(m => m.Value).First() as ModelItem;
            // The builder from the metadata is changed in place below, so the instance held in the
            // metadata sees the new server and database too.
            SqlConnectionStringBuilder sqlConnectionStringBuilder = metadata.Where(m => m.Name == "ConnectionStringBuilder").Select(m => m.Value).First() as SqlConnectionStringBuilder;
            if (ownerActivity != null)
            {
                ModelItem sqlConnectionBuilder = ownerActivity.SequenceActivity("SqlConnectionBuilder");
                // Only a Sequence is searched; any other item type leaves the builder untouched.
                if (sqlConnectionBuilder.ItemType == typeof(Sequence))
                {
                    // The children are read from the sequence's computed Activities property. The
                    // match below compares exact types, so a subclass of ConnectionBuilderActivity
                    // is not picked.
                    var activities = sqlConnectionBuilder.Properties["Activities"].ComputedValue as Collection<System.Activities.Activity>;
                    // Null when the sequence holds no ConnectionBuilderActivity; the builder from
                    // the metadata is then used as it is.
                    var activity = activities.Where(m => (m.GetType() == typeof(ConnectionBuilderActivity))).FirstOrDefault() as ConnectionBuilderActivity;

                    if (activity != null)
                    {
                        // The text of each argument's expression is stored, not an evaluated
                        // value.
                        sqlConnectionStringBuilder.DataSource = activity.DataSource.Expression.ToString();
                        sqlConnectionStringBuilder.InitialCatalog = activity.InitialCatalog.Expression.ToString();
                    }
                }
            }


            return Common.ViewNames(sqlConnectionStringBuilder);
        }
    }
}
