/*
 * Checks ExpressionMappings.Fill against the designer's stored expression-editor map and its
 * duplicate-path rule, and checks the QuotedValue and NonQuotedValue string extensions.
 */
using System;
using BralaTro.ExpressionBuilder;
using BralaTro.ExpressionBuilder.Model;
using Xunit;
using DesignerSettings = BralaTro.Workflow.Designer.Properties.Settings;

namespace BralaTro.Tests
{
    public class ExpressionBuilderTests
    {
        [Fact]
        public void FillMapsEachPathOfTheDesignersMapToItsExtensions()
        {
            var map = ExpressionMappings.Fill(DesignerSettings.Default.ExpressionEditor);

            // Each entry names a converter, a builder and an items provider by type name; a path
            // with no provider has an empty name, as ModelItem.Url does.
            Assert.Equal(13, map.Count);
            ExpressionMapping fieldRef = map["ModelItem.FieldRef"];
            Assert.Equal("QuotedValueExpressionTypeConverter", fieldRef.ConverterTypeName);
            Assert.Equal("NameValueFormBuilder", fieldRef.BuilderTypeName);
            Assert.Equal("SPFieldsItemsProvider", fieldRef.ItemsProviderTypeName);
            Assert.Equal("ModelItem.FieldRef", (string)fieldRef.ExtensionElement.Attribute("path"));
            Assert.Equal("", map["ModelItem.Url"].ItemsProviderTypeName);
        }

        [Fact]
        public void FillRejectsTwoModelItemsWithOnePath()
        {
            // The path keys the map, so a repeated path throws an ArgumentException.
            Assert.Throws<ArgumentException>(() => ExpressionMappings.Fill(
                "<ExpressionMap><ModelItem path=\"Assign\" builderType=\"A\"/><ModelItem path=\"Assign\" builderType=\"B\"/></ExpressionMap>"));
        }

        [Fact]
        public void QuotedValueWrapsAndNonQuotedValueStripsEveryQuote()
        {
            Assert.Equal("\"Tasks\"", "Tasks".QuotedValue());
            // Null counts as empty: it quotes to two quote marks and strips to the empty string.
            // NonQuotedValue removes inner quotes as well as outer ones.
            Assert.Equal("\"\"", ((string)null).QuotedValue());
            Assert.Equal("ab", "\"a\"b\"".NonQuotedValue());
            Assert.Equal("", ((string)null).NonQuotedValue());
        }
    }
}
