/*
 * Abstract base for type converters: the public CommitedText passes the selected name/value list
 * unchanged to the subclass's CommitedTextExtension and returns whatever object it produces.
 */
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.Interfaces;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.ExpressionBuilder.BaseExtensions
{
    public abstract class ExpressionTypeConverterBase : IExpressionExtension, IExpressionTypeConverter
    {
        protected abstract object CommitedTextExtension(List<ListItem> nameValues);
        public object CommitedText(List<ListItem> nameValues)
        {
            return CommitedTextExtension(nameValues);
        }
    }
}
