// Stand-in for System.Activities, the .NET Framework's WF4 engine, which no package registry
// serves: loading workflow XAML. The root carries x:Class and x:Members and becomes a
// DynamicActivity; its body is built element by element, attribute values being literals or
// "[Name]" expressions.
using System.Activities.Expressions;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Xml.Linq;
using Microsoft.VisualBasic.Activities;

namespace System.Activities.XamlIntegration
{
    public static class ActivityXamlServices
    {
        private static readonly XNamespace ActivitiesNamespace = "http://schemas.microsoft.com/netfx/2009/xaml/activities";
        private static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static Activity Load(Stream stream)
        {
            return Load(new StreamReader(stream));
        }

        public static Activity Load(TextReader textReader)
        {
            XElement root = XDocument.Load(textReader).Root;
            var activity = new DynamicActivity { Name = (string)root.Attribute(XamlNamespace + "Class") };
            foreach (XElement member in root.Elements(XamlNamespace + "Members").Elements(XamlNamespace + "Property"))
            {
                activity.Properties.Add(new DynamicActivityProperty
                {
                    Name = (string)member.Attribute("Name"),
                    Type = ResolveType((string)member.Attribute("Type"), member)
                });
            }
            XElement body = root.Elements().FirstOrDefault(e => e.Name.Namespace != XamlNamespace && !e.Name.LocalName.Contains("."));
            if (body != null)
            {
                var implementation = (Activity)Build(body);
                activity.Implementation = () => implementation;
            }
            return activity;
        }

        private static object Build(XElement element)
        {
            Type type = ResolveType(element.Name, element);
            var typeArguments = (string)element.Attribute(XamlNamespace + "TypeArguments");
            if (typeArguments != null)
                type = Generic(type, ResolveType(typeArguments, element));
            object instance = Activator.CreateInstance(type);

            // An attribute that names no property of the type makes GetProperty return null, and
            // SetText then throws a NullReferenceException. The XAML loader instead reports the
            // unknown member with an error of its own.
            foreach (XAttribute attribute in element.Attributes().Where(a => a.Name.Namespace == XNamespace.None && !a.Name.LocalName.Contains(".")))
                SetText(instance, type.GetProperty(attribute.Name.LocalName), attribute.Value);

            foreach (XElement child in element.Elements())
            {
                string[] names = child.Name.LocalName.Split('.');
                if (names.Length == 1)
                {
                    var content = (ContentPropertyAttribute)Attribute.GetCustomAttribute(type, typeof(ContentPropertyAttribute));
                    SetValue(instance, type.GetProperty(content.Name), Build(child));
                }
                else if (names[0] == element.Name.LocalName)
                {
                    foreach (XElement item in child.Elements())
                        SetValue(instance, type.GetProperty(names[1]), Build(item));
                }
            }
            return instance;
        }

        private static void SetText(object instance, PropertyInfo property, string text)
        {
            if (!typeof(Argument).IsAssignableFrom(property.PropertyType))
            {
                property.SetValue(instance, Convert(text, property.PropertyType), null);
                return;
            }
            var argument = (Argument)Activator.CreateInstance(property.PropertyType);
            argument.Expression = text.StartsWith("[") && text.EndsWith("]")
                ? (ActivityWithResult)Activator.CreateInstance(typeof(VisualBasicValue<>).MakeGenericType(argument.ArgumentType), text.Substring(1, text.Length - 2))
                : (ActivityWithResult)Activator.CreateInstance(typeof(Literal<>).MakeGenericType(argument.ArgumentType), Convert(text, argument.ArgumentType));
            property.SetValue(instance, argument, null);
        }

        private static void SetValue(object instance, PropertyInfo property, object value)
        {
            var list = property.GetValue(instance, null) as IList;
            if (list != null && !property.PropertyType.IsInstanceOfType(value))
                list.Add(value);
            else
                property.SetValue(instance, value, null);
        }

        private static object Convert(string text, Type type)
        {
            return type == typeof(object) ? text : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        /// <summary>
        /// A type name as XAML writes it: "x:Int32", "local:ValidValueActivity" or
        /// "InArgument(x:String)".
        /// </summary>
        private static Type ResolveType(string name, XElement context)
        {
            Match generic = Regex.Match(name, @"^([\w:]+)\((.+)\)$");
            if (generic.Success)
            {
                return Generic(ResolveType(generic.Groups[1].Value, context), ResolveType(generic.Groups[2].Value, context));
            }
            string[] parts = name.Split(':');
            XNamespace ns = parts.Length == 2 ? context.GetNamespaceOfPrefix(parts[0]) : context.GetDefaultNamespace();
            return ResolveType(ns + parts[parts.Length - 1], context);
        }

        private static Type Generic(Type type, Type typeArgument)
        {
            if (!type.IsGenericTypeDefinition)
                type = type.Assembly.GetType(type.FullName + "`1", true);
            return type.MakeGenericType(typeArgument);
        }

        private static Type ResolveType(XName name, XElement context)
        {
            string typeName = name.LocalName;
            if (name.Namespace == XamlNamespace)
                return Type.GetType("System." + typeName, true);
            if (name.Namespace == ActivitiesNamespace)
            {
                // Only these two namespaces of the Activity assembly are searched, while WF4 maps
                // further namespaces, such as System.Activities.Expressions, to the same XML
                // namespace. A type found in neither makes First throw an
                // InvalidOperationException.
                return new[] { "System.Activities.", "System.Activities.Statements." }
                    .Select(n => typeof(Activity).Assembly.GetType(n + typeName) ?? typeof(Activity).Assembly.GetType(n + typeName + "`1"))
                    .First(t => t != null);
            }
            // xmlns:local="clr-namespace:BralaTroAddin;assembly=BralaTroAddin"
            Match clr = Regex.Match(name.NamespaceName, @"^clr-namespace:([^;]+)(;assembly=(.+))?$");
            string fullName = clr.Groups[1].Value + "." + typeName;
            Assembly assembly = clr.Groups[3].Success
                ? AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == clr.Groups[3].Value) ?? Assembly.Load(clr.Groups[3].Value)
                : AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetType(fullName) != null);
            return assembly.GetType(fullName, true);
        }
    }
}
