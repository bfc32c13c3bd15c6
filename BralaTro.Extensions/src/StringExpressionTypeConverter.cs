/*
 * Converters that turn the name/value items chosen in a builder into expression text, each
 * override being reached through the base class's CommitedText. The string converters use only the
 * first item's Value, and the quoted one passes it through QuotedValue. The dictionary and list
 * converters join every item into brace groups, and the SharePoint and list-expression converters
 * wrap those results in a Visual Basic collection initializer.
 */
using System;
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.Model;
using BralaTro.ExpressionBuilder.BaseExtensions;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "StringExpressionTypeConverter", Description = "", ImagePath = "")]
    public class StringExpressionTypeConverter : ExpressionTypeConverterBase
    {
        /// <summary>
        /// Only the first item counts, and any later items are dropped.
        /// </summary>
        protected override object CommitedTextExtension(List<ListItem> nameValues)
        {
            // A null Value in the first item gives an empty string too.
            object returnValue = nameValues.Count > 0 ? nameValues[0].Value : string.Empty;
            return Convert.ToString(returnValue);
        }
    }

    [ExpressionBuilderMetadata(Name = "QuotedValueExpressionTypeConverter", Description = "", ImagePath = "")]
    public class QuotedValueExpressionTypeConverter : ExpressionTypeConverterBase
    {
        protected override object CommitedTextExtension(List<ListItem> nameValues)
        {
            // An empty list gives QuotedValue applied to an empty string.
            object returnValue = nameValues.Count > 0 ? nameValues[0].Value : string.Empty;
            return Convert.ToString(returnValue).QuotedValue();
        }
    }

    [ExpressionBuilderMetadata(Name = "DictionaryTypeConverter", Description = "", ImagePath = "")]
    public class DictionaryTypeConverter : ExpressionTypeConverterBase
    {
        protected override object CommitedTextExtension(List<ListItem> nameValues)
        {
            string name = string.Empty;
            string value = string.Empty;
            string returnValue = string.Empty;
            if (nameValues.Count > 0)
            {
                foreach (ListItem item in nameValues)
                {
                    name = item.Name;
                    // Each item adds {quoted name, value} with the value as raw text plus a
                    // trailing comma, and a null Value leaves the value part empty.
                    value = item.Value == null ? string.Empty : item.Value.ToString();
                    returnValue += "{" + name.QuotedValue() + ", " + value + "},";
                }
            }
            // The last trailing comma is cut off, so items A=1 and B=2 give {qA, 1},{qB, 2}, where
            // qA is A after QuotedValue; no items give an empty string.
            if (returnValue.Length > 0)
                returnValue = returnValue.Substring(0, returnValue.Length - 1);
            return returnValue;
        }
    }

    [ExpressionBuilderMetadata(Name = "SharePointExpressionTypeConverter", Description = "", ImagePath = "")]
    public class SharePointExpressionTypeConverter : ExpressionTypeConverterBase
    {
        protected override object CommitedTextExtension(List<ListItem> nameValues)
        {
            // This builds on DictionaryTypeConverter's output, so no items give an empty From{}
            // initializer.
            string dictionary = new DictionaryTypeConverter().CommitedText(nameValues).ToString();
            return "New System.Collections.Generic.Dictionary(Of String, Object) From{" + dictionary + "}";
        }
    }

    [ExpressionBuilderMetadata(Name = "ListTypeConverter", Description = "", ImagePath = "")]
    public class ListTypeConverter : ExpressionTypeConverterBase
    {
        protected override object CommitedTextExtension(List<ListItem> nameValues)
        {
            string name = string.Empty;
            string value = string.Empty;
            string returnValue = string.Empty;
            if (nameValues.Count > 0)
            {
                foreach (ListItem item in nameValues)
                {
                    name = item.Name;
                    // Only names are used, each becoming {quoted name}, and any Value is ignored.
                    returnValue += "{" + name.QuotedValue() + "},";
                }
            }
            if (returnValue.Length > 0)
                returnValue = returnValue.Substring(0, returnValue.Length - 1);
            return returnValue;
        }
    }

    [ExpressionBuilderMetadata(Name = "ListExpressionTypeConverter", Description = "", ImagePath = "")]
    public class ListExpressionTypeConverter : ExpressionTypeConverterBase
    {
        protected override object CommitedTextExtension(List<ListItem> nameValues)
        {
            // This wraps the ListTypeConverter output the same way as the SharePoint converter but
            // as a list of strings, so no items give From{}.
            string list = new ListTypeConverter().CommitedText(nameValues).ToString();
            return "New System.Collections.Generic.List(Of String) From{" + list + "}";
        }
    }
}
