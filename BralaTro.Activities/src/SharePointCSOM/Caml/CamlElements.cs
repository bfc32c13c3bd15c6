/*
 * Builds a CAML Where fragment with one comparison element, named by comparisonOperator, that
 * wraps a FieldRef by name and a typed Value, and returns it as XElement text.
 */
using System;

using System.Xml.Linq;

namespace BralaTro.Activities.SharePointCSOM.Caml
{
    public static class CamlElements
    {
        public static string WhereElement(string comparisonOperator, string name, string camlType, object value)
        {
            XElement expression = new XElement("Where", new XElement(comparisonOperator,
                   new XElement("FieldRef", new XAttribute("Name", name)),
                   new XElement("Value", value, new XAttribute("Type", camlType))));
            return expression.ToString();
        }
    }
}
