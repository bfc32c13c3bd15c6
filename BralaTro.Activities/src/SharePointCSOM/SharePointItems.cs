/*
 * A workflow activity that queries a SharePoint list by title through the client object model and
 * outputs each item's field values as a dictionary. The filter is a CAML Where built from the
 * properties of its child CamlWhere activities. The steps run in a fixed order: build the query,
 * Load, ExecuteQuery, then read the items.
 */
using System.Activities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using BralaTro.Activities.SharePointCSOM.Caml;
using Microsoft.SharePoint.Client;

namespace BralaTro.Activities.SharePointCSOM
{
    /// <summary>
    /// Reads the field values of the list's items that meet all of the CamlWhere clauses.
    /// </summary>
    public sealed class SharePointItems : SharePointBaseActivity
    {
        public SharePointItems()
        {
            Activities = new Collection<Activity>();
        }

        /// <summary>
        /// The CamlWhere clauses; none reads every item
        /// </summary>
        [Browsable(false)]
        public Collection<Activity> Activities { get; set; }

        public OutArgument<List<Dictionary<string, object>>> Items { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The clauses are registered as children but never scheduled; ViewXml only reads their
            // properties.
            metadata.SetChildrenCollection(this.Activities);
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            using (ClientContext clientContext = ClientContext(context))
            {
                ListItemCollection listItems = clientContext.Web.Lists.GetByTitle(ListTitle.Get(context)).GetItems(new CamlQuery { ViewXml = ViewXml() });
                clientContext.Load(listItems);
                // Nothing is fetched until ExecuteQuery sends the batched Load, and only after it
                // are the items' FieldValues filled in.
                clientContext.ExecuteQuery();

                Items.Set(context, listItems.Select(i => i.FieldValues).ToList());
            }
        }

        /// <summary>
        /// The clauses joined by And, two at a time as CAML takes them
        /// </summary>
        private string ViewXml()
        {
            XElement condition = null;
            foreach (CamlWhere where in Activities)
            {
                // Each clause's XML text is parsed and only its root's first child is kept, so the
                // bare comparison element can be nested under And.
                XElement clause = XElement.Parse(CamlElements.WhereElement(
                    where.ComparisonOperator.ToString(),
                    where.FieldRef.Expression.ToString(),
                    where.ValueType.ToString(),
                    where.Value.Expression.ToString())).Elements().First();
                // Three clauses A, B and C give And(And(A, B), C), since each And holds exactly
                // two operands.
                condition = condition == null ? clause : new XElement("And", condition, clause);
            }
            // Otherwise the chain is wrapped as View, Query, Where.
            return condition == null ? string.Empty : new XElement("View", new XElement("Query", new XElement("Where", condition))).ToString();
        }
    }
}
