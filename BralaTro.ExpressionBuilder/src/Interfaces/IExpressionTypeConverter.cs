/*
 * Contract that turns a list of selected name/value items into one object returned by
 * CommitedText.
 */
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.ExpressionBuilder.Interfaces
{
    public interface IExpressionTypeConverter
    {
        object CommitedText(List<ListItem> nameValues);
    }
}
