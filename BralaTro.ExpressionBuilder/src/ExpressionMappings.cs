/*
 * Parses an XML mapping document into ExpressionMapping entries keyed by path, so a path can be
 * looked up to find its builder, converter and items provider types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BralaTro.ExpressionBuilder
{
    public static class ExpressionMappings
    {
        /// <summary>
        /// Member names spell the attribute names Fill reads, though Fill itself uses string
        /// literals.
        /// </summary>
        public enum ExtensionAttributes
        {
            builderType,
            converterType,
            itemsProviderType
        }
        /// <summary>
        /// Example: &lt;ExpressionMap&gt;&lt;ModelItem path="Text"
        /// builderType="B"/&gt;&lt;/ExpressionMap&gt; gives one entry keyed "Text" with null
        /// converter and items provider names; a duplicate or missing path attribute throws in
        /// ToDictionary.
        /// </summary>
        public static Dictionary<string, ExpressionMapping> Fill(string value)
        {
            // ReSharper disable PossibleNullReferenceException
            return XDocument.Load(new StringReader(value))
                .Element("ExpressionMap")
                .Elements("ModelItem")
                .Select(mapElement =>
                    new ExpressionMapping(
                        (string)mapElement.Attribute("path"),
                        mapElement,
                        (string)mapElement.Attribute("converterType"),
                        (string)mapElement.Attribute("builderType"),
                        (string)mapElement.Attribute("itemsProviderType"))
                    ).ToDictionary(m => m.Path);
            // ReSharper restore PossibleNullReferenceException
        }
    }
}
