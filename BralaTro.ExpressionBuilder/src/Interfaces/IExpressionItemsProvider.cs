/*
 * Contract for item sources: callers assign MetaData, then read Items to get the list derived from
 * it.
 */
using BralaTro.ExpressionBuilder.Model;
using System.Collections.Generic;

namespace BralaTro.ExpressionBuilder.Interfaces
{
    public interface IExpressionItemsProvider
    {
        IEnumerable<ListItem> MetaData { get; set; }
        List<ListItem> Items { get; }
    }
}
