/*
 * Tests the expression extensions. The converters turn a list of name and value items into
 * expression text, VariableItems reads variable names from its metadata, and every type name in
 * the designer's map must match an exported extension that MEF can compose. TwoItems is shared and
 * holds a quoted string and a number, so both kinds of value appear in the output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using BralaTro.ExpressionBuilder;
using BralaTro.ExpressionBuilder.Interfaces;
using BralaTro.ExpressionBuilder.Model;
using BralaTro.Extensions;
using Xunit;
using DesignerSettings = BralaTro.Workflow.Designer.Properties.Settings;

namespace BralaTro.Tests
{
    public class ExtensionsTests
    {
        private static readonly List<ListItem> TwoItems = new List<ListItem> { new ListItem("Title", "\"Plan\""), new ListItem("Hours", 6) };

        /// <summary>
        /// CommitedText returns an object; every converter tested here returns a string.
        /// </summary>
        private static string Convert(IExpressionTypeConverter converter, List<ListItem> items)
        {
            return (string)converter.CommitedText(items);
        }

        [Fact]
        public void ConvertersWriteTheirExpressionForTwoItemsAndForNone()
        {
            var none = new List<ListItem>();

            // The string converter writes the first item's value unchanged, so the already quoted
            // text stays as it is.
            Assert.Equal("\"Plan\"", Convert(new StringExpressionTypeConverter(), TwoItems));
            Assert.Equal("", Convert(new StringExpressionTypeConverter(), none));
            // QuotedValueExpressionTypeConverter wraps the value again, doubling the quotes; with
            // no items it writes an empty quoted string.
            Assert.Equal("\"\"Plan\"\"", Convert(new QuotedValueExpressionTypeConverter(), TwoItems));
            Assert.Equal("\"\"", Convert(new QuotedValueExpressionTypeConverter(), none));
            // Dictionary and list converters write one braced entry per item, joined by commas,
            // and nothing when there are no items. The Expression variants put the same text
            // inside a Visual Basic New … From{} initializer, which stays valid when empty.
            Assert.Equal("{\"Title\", \"Plan\"},{\"Hours\", 6}", Convert(new DictionaryTypeConverter(), TwoItems));
            Assert.Equal("", Convert(new DictionaryTypeConverter(), none));
            Assert.Equal("New System.Collections.Generic.Dictionary(Of String, Object) From{{\"Title\", \"Plan\"},{\"Hours\", 6}}", Convert(new SharePointExpressionTypeConverter(), TwoItems));
            Assert.Equal("New System.Collections.Generic.Dictionary(Of String, Object) From{}", Convert(new SharePointExpressionTypeConverter(), none));
            Assert.Equal("{\"Title\"},{\"Hours\"}", Convert(new ListTypeConverter(), TwoItems));
            Assert.Equal("", Convert(new ListTypeConverter(), none));
            Assert.Equal("New System.Collections.Generic.List(Of String) From{{\"Title\"},{\"Hours\"}}", Convert(new ListExpressionTypeConverter(), TwoItems));
            Assert.Equal("New System.Collections.Generic.List(Of String) From{}", Convert(new ListExpressionTypeConverter(), none));
        }

        [Fact]
        public void VariableItemsAreTheVariableNamesOfTheMetadata()
        {
            var provider = new VariableItems { MetaData = new List<ListItem> { new ListItem("Path", "Assign"), new ListItem("VariableNames", new List<string> { "budget", "owner" }) } };

            // Items come from the VariableNames metadata entry; without that entry, reading Items
            // throws an InvalidOperationException.
            Assert.Equal(new[] { "budget", "owner" }, provider.Items.Select(i => (string)i.Value));
            provider.MetaData = new List<ListItem>();
            Assert.Throws<InvalidOperationException>(() => provider.Items);
        }

        [Fact]
        public void ExtensionsAreExportedUnderEachNameTheMapGives()
        {
            Type[] types;
            try
            {
                // GetTypes throws ReflectionTypeLoadException when some types cannot load, and the
                // catch keeps the types that did load.
                types = typeof(StringExpressionTypeConverter).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            // Each exported extension carries one ExpressionBuilderMetadata attribute, and its
            // Name is the key that the map refers to.
            Func<Type, string> name = t => ((ExpressionBuilderMetadata)t.GetCustomAttributes(typeof(ExpressionBuilderMetadata), false)[0]).Name;
            var exported = types.Where(t => t.IsDefined(typeof(ExpressionBuilderMetadata), false)).ToList();
            var names = new HashSet<string>(exported.Select(name));
            var mappings = ExpressionMappings.Fill(DesignerSettings.Default.ExpressionEditor).Values;

            foreach (ExpressionMapping mapping in mappings)
            {
                Assert.Contains(mapping.BuilderTypeName, names);
                Assert.Contains(mapping.ConverterTypeName, names);
                // An empty provider name means the mapping uses no items provider.
                Assert.True(mapping.ItemsProviderTypeName == "" || names.Contains(mapping.ItemsProviderTypeName), mapping.ItemsProviderTypeName);
            }

            // MEF composes the converters and items providers by those names; the builders, whose
            // base class holds a WPF control, do not load under Mono.
            var composed = new HashSet<string>(mappings.SelectMany(m => new[] { m.ConverterTypeName, m.ItemsProviderTypeName }));
            // Only types named as a converter or provider in the map go into the catalog.
            var exports = new CompositionContainer(new TypeCatalog(exported.Where(t => composed.Contains(name(t)))))
                .GetExports<IExpressionExtension, IExpressionBuilderMetadata>();
            Assert.IsType<ColorItemsProvider>(exports.Single(e => e.Metadata.Name == "ColorItemsProvider").Value);
            Assert.IsType<SharePointExpressionTypeConverter>(exports.Single(e => e.Metadata.Name == "SharePointExpressionTypeConverter").Value);
            // composed contains the empty name from mappings with no provider, so it is dropped
            // before comparing. Ordinal sorting puts both sequences in the same order.
            Assert.Equal(composed.Where(n => n != "").OrderBy(n => n, StringComparer.Ordinal), exports.Select(e => e.Metadata.Name).OrderBy(n => n, StringComparer.Ordinal));
        }
    }
}
