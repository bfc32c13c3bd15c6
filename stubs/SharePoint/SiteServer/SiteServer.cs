// Stand-in for a SharePoint site, which can't be had here: a small HTTP server on one site file,
// which holds the users with their permissions, the lists with their fields and items, and the
// document library's files. It answers the client object model stand-in
// (/_vti_bin/client.svc/ProcessQuery), the ListData.svc feed of users
// (/_vti_bin/ListData.svc/UserInformationList, Atom) and the files by their FileRef.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SiteServer
{
    public sealed class SiteServer : IDisposable
    {
        private static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        private static readonly XNamespace Data = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        private static readonly XNamespace Metadata = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";

        private readonly HttpListener _listener = new HttpListener();
        private XElement _site;
        private string _folder;

        /// <summary>
        /// Serves siteFile at url, http://localhost:48080 for instance, until disposed.
        /// </summary>
        public SiteServer(string siteFile, string url)
        {
            Load(siteFile);
            _listener.Prefixes.Add(url.TrimEnd('/') + "/");
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Takes the site from another file; items added since are gone.
        /// </summary>
        public void Load(string siteFile)
        {
            _site = XElement.Load(siteFile);
            _folder = Path.GetDirectoryName(Path.GetFullPath(siteFile));
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            string siteFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site.xml");
            string url = args.Length > 1 ? args[1] : "http://localhost:48080";
            using (new SiteServer(siteFile, url))
            {
                Console.WriteLine("Serving {0} at {1}", siteFile, url);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    Write(context.Response, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                }
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            if (path.EndsWith("/_vti_bin/ListData.svc/UserInformationList"))
            {
                context.Response.AddHeader("DataServiceVersion", "1.0;");
                Write(context.Response, "application/atom+xml;charset=utf-8", Encoding.UTF8.GetBytes(Feed(context.Request.Url).ToString()));
            }
            else if (path.EndsWith("/_vti_bin/client.svc/ProcessQuery"))
            {
                XElement result = Process(XElement.Load(context.Request.InputStream), context.Request.Headers["X-Account"]);
                Write(context.Response, "text/xml", Encoding.UTF8.GetBytes(result.ToString()));
            }
            else
            {
                XElement item = _site.Elements("List").Elements("Item").FirstOrDefault(i => FileRef(i) == path);
                if (item == null)
                    throw new FileNotFoundException("No file at " + path);
                Write(context.Response, "application/octet-stream", File.ReadAllBytes(Path.Combine(_folder, (string)item.Attribute("File"))));
            }
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        private XElement Process(XElement query, string account)
        {
            XElement list;
            switch ((string)query.Attribute("Op"))
            {
                case "DoesUserHavePermissions":
                    XElement user = _site.Elements("User").FirstOrDefault(u => (string)u.Attribute("Account") == (account ?? (string)_site.Attribute("CurrentUser")));
                    string[] granted = user == null ? new string[0] : ((string)user.Attribute("Permissions") ?? string.Empty).Split(' ');
                    return new XElement("Result", ((string)query.Attribute("Permissions")).Split(' ').All(granted.Contains));
                case "Lists":
                    return new XElement("Lists", _site.Elements("List").Select(l => new XElement("List", l.Attribute("Title"))));
                case "Fields":
                    return new XElement("Fields", List(query).Elements("Field"));
                case "Items":
                    list = List(query);
                    XElement where = query.Elements("View").Elements("Query").Elements("Where").Elements().FirstOrDefault();
                    return new XElement("Items", list.Elements("Item").Where(i => where == null || Test(where, list, i)).Select(i => Item(list, i)));
                case "AddItem":
                    list = List(query);
                    var item = new XElement("Item", query.Elements("Field").Select(f => new XAttribute((string)f.Attribute("Name"), f.Value)));
                    list.Add(item);
                    return Item(list, item);
                default:
                    throw new NotSupportedException((string)query.Attribute("Op"));
            }
        }

        private XElement List(XElement query)
        {
            var title = (string)query.Attribute("List");
            XElement list = _site.Elements("List").FirstOrDefault(l => (string)l.Attribute("Title") == title);
            if (list == null)
                throw new ArgumentException(string.Format("List '{0}' does not exist at the site.", title));
            return list;
        }

        private static string FieldType(XElement list, string name)
        {
            return list.Elements("Field").Where(f => (string)f.Attribute("InternalName") == name).Select(f => (string)f.Attribute("Type")).FirstOrDefault() ?? "Text";
        }

        /// <summary>
        /// An item's values: its attributes, its Id, and for a file FileLeafRef and FileRef.
        /// </summary>
        private static string Value(XElement list, XElement item, string name)
        {
            var file = (string)item.Attribute("File");
            switch (name)
            {
                case "ID":
                    // The ID is the item's place in the list counting from 1, so the third Item
                    // gives 3; SharePoint instead stores an ID on each item.
                    return (item.ElementsBeforeSelf("Item").Count() + 1).ToString(CultureInfo.InvariantCulture);
                case "FileLeafRef":
                    return file == null ? null : Path.GetFileName(file);
                case "FileRef":
                    // The list's title stands in for its folder and the site sits at the root,
                    // e.g. title Docs and File a/b.pdf give /Docs/b.pdf; in SharePoint FileRef
                    // follows the library's URL, which can differ from its title, under the site's
                    // own path.
                    return file == null ? null : "/" + (string)list.Attribute("Title") + "/" + Path.GetFileName(file);
                default:
                    return (string)item.Attribute(name);
            }
        }

        private static string FileRef(XElement item)
        {
            return Value(item.Parent, item, "FileRef");
        }

        private static XElement Item(XElement list, XElement item)
        {
            var names = new[] { "ID", "FileLeafRef", "FileRef" }.Concat(item.Attributes().Select(a => a.Name.LocalName)).Where(n => n != "File");
            return new XElement("Item", names
                .Select(n => new { Name = n, Value = Value(list, item, n) })
                .Where(v => v.Value != null)
                .Select(v => new XElement("Field", new XAttribute("Name", v.Name), new XAttribute("Type", v.Name == "ID" ? "Counter" : FieldType(list, v.Name)), v.Value)));
        }

        /// <summary>
        /// A CAML condition: And, or a comparison of a field with a value of the given type.
        /// </summary>
        private static bool Test(XElement condition, XElement list, XElement item)
        {
            string op = condition.Name.LocalName;
            // Only And joins conditions here; CAML's Or and IsNull, which SharePoint accepts,
            // aren't handled.
            if (op == "And")
                return condition.Elements().All(c => Test(c, list, item));

            string actual = Value(list, item, (string)condition.Element("FieldRef").Attribute("Name"));
            XElement value = condition.Element("Value");
            if (actual == null)
                return op == "Neq";
            string type = (string)value.Attribute("Type");
            // Text is compared ordinally, so case counts, e.g. "abc" Lt "B" is false because 'a'
            // sorts after 'B'; SharePoint compares text without regard to case, and Contains and
            // BeginsWith weigh case here as well.
            int comparison = type == "Number" || type == "Integer" || type == "Counter"
                ? double.Parse(actual, CultureInfo.InvariantCulture).CompareTo(double.Parse(value.Value, CultureInfo.InvariantCulture))
                : string.CompareOrdinal(actual, value.Value);
            switch (op)
            {
                case "Eq": return comparison == 0;
                case "Neq": return comparison != 0;
                case "Gt": return comparison > 0;
                case "Lt": return comparison < 0;
                case "Geq": return comparison >= 0;
                case "Leq": return comparison <= 0;
                case "Contains": return actual.Contains(value.Value);
                case "BeginsWith": return actual.StartsWith(value.Value);
                default: throw new NotSupportedException(op);
            }
        }

        /// <summary>
        /// The users as the ListData.svc feed of UserInformationList gives them.
        /// </summary>
        private XElement Feed(Uri url)
        {
            string updated = DateTime.UtcNow.ToString("o");
            return new XElement(Atom + "feed",
                new XAttribute(XNamespace.Xml + "base", url.GetLeftPart(UriPartial.Path).Replace("UserInformationList", string.Empty)),
                new XAttribute(XNamespace.Xmlns + "d", Data),
                new XAttribute(XNamespace.Xmlns + "m", Metadata),
                new XElement(Atom + "title", "UserInformationList"),
                new XElement(Atom + "id", url.GetLeftPart(UriPartial.Path)),
                new XElement(Atom + "updated", updated),
                _site.Elements("User").Select(u => new XElement(Atom + "entry",
                    new XElement(Atom + "id", url.GetLeftPart(UriPartial.Path) + "(" + (string)u.Attribute("Id") + ")"),
                    new XElement(Atom + "title", (string)u.Attribute("Name")),
                    new XElement(Atom + "updated", updated),
                    new XElement(Atom + "author", new XElement(Atom + "name")),
                    new XElement(Atom + "link", new XAttribute("rel", "edit"), new XAttribute("href", "UserInformationList(" + (string)u.Attribute("Id") + ")")),
                    new XElement(Atom + "category", new XAttribute("term", "Microsoft.SharePoint.DataService.UserInformationListItem"), new XAttribute("scheme", "http://schemas.microsoft.com/ado/2007/08/dataservices/scheme")),
                    new XElement(Atom + "content", new XAttribute("type", "application/xml"),
                        new XElement(Metadata + "properties",
                            new XElement(Data + "Id", new XAttribute(Metadata + "type", "Edm.Int32"), (string)u.Attribute("Id")),
                            new XElement(Data + "ContentType", (string)u.Attribute("ContentType")),
                            new XElement(Data + "Name", (string)u.Attribute("Name")),
                            new XElement(Data + "Account", (string)u.Attribute("Account")))))));
        }
    }
}
