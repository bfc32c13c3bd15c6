// Stand-in for Microsoft.SharePoint.Client, the SharePoint client object model, which no package
// registry serves: the site, its lists, fields, items and files, and permission checks. Each
// object's Query is what ExecuteQuery asks the site for, and Fill takes the answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    public sealed class Web
    {
        private readonly ClientContext _context;

        internal Web(ClientContext context)
        {
            _context = context;
            Lists = new ListCollection(context);
        }

        public ListCollection Lists { get; private set; }

        public ClientResult<bool> DoesUserHavePermissions(BasePermissions permissionMask)
        {
            var check = new PermissionCheck(_context, permissionMask);
            _context.Queue(check);
            return check.Result;
        }

        private sealed class PermissionCheck : ClientObject
        {
            private readonly BasePermissions _permissions;

            public PermissionCheck(ClientContext context, BasePermissions permissions)
                : base(context)
            {
                _permissions = permissions;
                Result = new ClientResult<bool>();
            }

            public ClientResult<bool> Result { get; private set; }

            internal override XElement Query()
            {
                return new XElement("Query", new XAttribute("Op", "DoesUserHavePermissions"),
                    new XAttribute("Permissions", string.Join(" ", _permissions.Kinds)));
            }

            internal override void Fill(XElement result)
            {
                Result.Value = (bool)result;
            }
        }
    }

    /// <summary>
    /// Only five permission kinds are defined in this stub, where the client object model's
    /// PermissionKind has many more.
    /// </summary>
    public enum PermissionKind
    {
        ViewListItems = 1,
        AddListItems = 2,
        EditListItems = 3,
        ManageLists = 12,
        ManageWeb = 31
    }

    public sealed class BasePermissions
    {
        internal readonly HashSet<PermissionKind> Kinds = new HashSet<PermissionKind>();

        /// <summary>
        /// This stub has only Set, with no Has, Clear or ClearAll as in the client object model's
        /// BasePermissions.
        /// </summary>
        public void Set(PermissionKind perm)
        {
            Kinds.Add(perm);
        }
    }

    public sealed class ListCollection : ClientObject, IEnumerable<List>
    {
        private readonly List<List> _lists = new List<List>();

        internal ListCollection(ClientContext context)
            : base(context)
        {
        }

        public List GetByTitle(string title)
        {
            return new List(Context, title);
        }

        internal override XElement Query()
        {
            return new XElement("Query", new XAttribute("Op", "Lists"));
        }

        internal override void Fill(XElement result)
        {
            _lists.Clear();
            _lists.AddRange(result.Elements("List").Select(l => new List(Context, (string)l.Attribute("Title"))));
        }

        /// <summary>
        /// Until ExecuteQuery fills the collection, enumerating it gives nothing in this stub,
        /// whereas the client object model throws CollectionNotInitializedException.
        /// </summary>
        public IEnumerator<List> GetEnumerator()
        {
            return _lists.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class List
    {
        internal List(ClientContext context, string title)
        {
            Context = context;
            Title = title;
            Fields = new FieldCollection(this);
        }

        internal ClientContext Context { get; private set; }

        public string Title { get; private set; }

        public FieldCollection Fields { get; private set; }

        public ListItemCollection GetItems(CamlQuery query)
        {
            return new ListItemCollection(this, query);
        }

        /// <summary>
        /// The creation information is ignored here, while the client object model can use its
        /// FolderUrl and LeafName to place the new item.
        /// </summary>
        public ListItem AddItem(ListItemCreationInformation parameters)
        {
            return new ListItem(this);
        }

        internal XElement Query(string op)
        {
            return new XElement("Query", new XAttribute("Op", op), new XAttribute("List", Title));
        }
    }

    public sealed class Field
    {
        internal Field(XElement field)
        {
            InternalName = (string)field.Attribute("InternalName");
        }

        public string InternalName { get; private set; }
    }

    public sealed class FieldCollection : ClientObject, IEnumerable<Field>
    {
        private readonly List _list;
        private readonly List<Field> _fields = new List<Field>();

        internal FieldCollection(List list)
            : base(list.Context)
        {
            _list = list;
        }

        internal override XElement Query()
        {
            return _list.Query("Fields");
        }

        internal override void Fill(XElement result)
        {
            _fields.Clear();
            _fields.AddRange(result.Elements("Field").Select(f => new Field(f)));
        }

        public IEnumerator<Field> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class CamlQuery
    {
        /// <summary>
        /// &lt;View&gt;&lt;Query&gt;&lt;Where&gt;...&lt;/Where&gt;&lt;/Query&gt;&lt;/View&gt;; empty gives every item.
        /// </summary>
        public string ViewXml { get; set; }
    }

    public sealed class ListItemCreationInformation
    {
    }

    public sealed class ListItemCollection : ClientObject, IEnumerable<ListItem>
    {
        private readonly List _list;
        private readonly CamlQuery _query;
        private readonly List<ListItem> _items = new List<ListItem>();

        internal ListItemCollection(List list, CamlQuery query)
            : base(list.Context)
        {
            _list = list;
            _query = query;
        }

        internal override XElement Query()
        {
            XElement query = _list.Query("Items");
            if (_query != null && !string.IsNullOrEmpty(_query.ViewXml))
                query.Add(XElement.Parse(_query.ViewXml));
            return query;
        }

        internal override void Fill(XElement result)
        {
            _items.Clear();
            foreach (XElement item in result.Elements("Item"))
            {
                var listItem = new ListItem(_list);
                listItem.Fill(item);
                _items.Add(listItem);
            }
        }

        public IEnumerator<ListItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class ListItem : ClientObject
    {
        private readonly List _list;

        internal ListItem(List list)
            : base(list.Context)
        {
            _list = list;
            FieldValues = new Dictionary<string, object>();
        }

        public Dictionary<string, object> FieldValues { get; private set; }

        public object this[string fieldName]
        {
            get { return FieldValues[fieldName]; }
            set { FieldValues[fieldName] = value; }
        }

        /// <summary>
        /// Adds the new item with its field values to the list at the next ExecuteQuery.
        /// </summary>
        public void Update()
        {
            Context.Queue(this);
        }

        /// <summary>
        /// Every queued item is sent as AddItem, so Update on an item read through GetItems adds a
        /// new item in this stub instead of changing the existing one as the client object model
        /// does.
        /// </summary>
        internal override XElement Query()
        {
            XElement query = _list.Query("AddItem");
            foreach (KeyValuePair<string, object> value in FieldValues)
                query.Add(new XElement("Field", new XAttribute("Name", value.Key), value.Value));
            return query;
        }

        internal override void Fill(XElement result)
        {
            FieldValues.Clear();
            foreach (XElement field in result.Elements("Field"))
            {
                var type = (string)field.Attribute("Type");
                // Field types other than Counter, Integer, Number and Boolean stay strings here,
                // so a DateTime field gives text where the client object model gives a DateTime.
                FieldValues[(string)field.Attribute("Name")] =
                    type == "Counter" || type == "Integer" ? (object)(int)field
                    : type == "Number" ? (double)field
                    : type == "Boolean" ? (object)(bool)field
                    : field.Value;
            }
        }
    }

    public sealed class FileInformation
    {
        internal FileInformation(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }

    public sealed class File
    {
        /// <summary>
        /// Reads the file at once, not at ExecuteQuery; serverRelativeUrl as FileRef gives it,
        /// "/Shared Documents/Budget.docx".
        /// </summary>
        public static FileInformation OpenBinaryDirect(ClientContext context, string serverRelativeUrl)
        {
            return new FileInformation(new MemoryStream(context.Send("GET", Uri.EscapeUriString(serverRelativeUrl), null)));
        }
    }
}
