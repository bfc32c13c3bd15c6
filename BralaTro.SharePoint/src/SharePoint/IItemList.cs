using System.Collections.Generic;

namespace BralaTro.SharePoint
{
    /// <summary>
    /// Items offered to the expression editor, read afresh on every access.
    /// </summary>
    public interface IItemList
    {
        List<BralaTro.ExpressionBuilder.Model.ListItem> Items { get; }
    }
}
