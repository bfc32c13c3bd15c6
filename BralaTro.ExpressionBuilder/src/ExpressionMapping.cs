/*
 * Plain holder for one mapping entry: the key path, the XML element it came from, and the type
 * names of the converter, builder and items provider tied to it. ExpressionMappings.Fill builds
 * these and keys them by Path.
 */
using System.Xml.Linq;

namespace BralaTro.ExpressionBuilder
{
    public class ExpressionMapping
    {
        public ExpressionMapping(string path, XElement extensionElement, string converterTypeName, string builderTypeName, string itemsProviderTypeName)
        {
            Path = path;
            ExtensionElement = extensionElement;
            ConverterTypeName = converterTypeName;
            BuilderTypeName = builderTypeName;
            ItemsProviderTypeName = itemsProviderTypeName;
        }
        public string Path { get; set; }
        public string ConverterTypeName { get; set; }
        public string BuilderTypeName { get; set; }
        public string ItemsProviderTypeName { get; set; }
        public XElement ExtensionElement { get; set; }
    }
}
