// Stand-in for the web browser that an Access web browser control holds (SHDocVw, mshtml), which
// can't be had here: a page of well-formed HTML read into elements with their inline styles and
// text, the table operations that the add-in calls, and the document's events, raised by the host
// as a person's mouse and keys would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AccessHost
{
    /// <summary>
    /// The host reaches a page through WebBrowser.Document and fires events through Raise, which
    /// sets parentWindow.event only while the handlers run. One Element class stands for every kind
    /// of element, so a table's rows, a row's cells and their counts all come from its Items list.
    /// </summary>
    public sealed class WebBrowser : SHDocVw.WebBrowser
    {
        public WebBrowser(string path)
        {
            Document = new HtmlDocument(XElement.Load(path));
        }

        public object Document { get; private set; }
    }

    public sealed class HtmlDocument : mshtml.HTMLDocument, mshtml.HTMLDocumentEvents2_Event, mshtml.IHTMLWindow2
    {
        private readonly Element _root;

        public HtmlDocument(XElement html)
        {
            _root = new Element(html);
        }

        public event mshtml.HTMLDocumentEvents2_onclickEventHandler onclick;
        public event mshtml.HTMLDocumentEvents2_onkeydownEventHandler onkeydown;
        public event mshtml.HTMLDocumentEvents2_onmousedownEventHandler onmousedown;
        public event mshtml.HTMLDocumentEvents2_onmouseupEventHandler onmouseup;
        public event mshtml.HTMLDocumentEvents2_onmouseoverEventHandler onmouseover;
        public event mshtml.HTMLDocumentEvents2_onmouseoutEventHandler onmouseout;

        public mshtml.IHTMLWindow2 parentWindow { get { return this; } }

        public mshtml.IHTMLEventObj @event { get; private set; }

        public mshtml.IHTMLElement getElementById(string v)
        {
            return _root.Descendants().FirstOrDefault(e => e.id == v);
        }

        /// <summary>
        /// The page's first table.
        /// </summary>
        public Element Table
        {
            get { return _root.Descendants().First(e => e.tagName == "TABLE"); }
        }

        /// <summary>
        /// A person points at, presses, releases, leaves or clicks an element, or presses a key on
        /// it; the page's handlers see the event as parentWindow.event.
        /// </summary>
        public void Raise(string name, Element element, int keyCode)
        {
            @event = new EventObject(element, keyCode);
            try
            {
                switch (name)
                {
                    case "click": if (onclick != null) onclick(@event); break;
                    case "keydown": if (onkeydown != null) onkeydown(@event); break;
                    case "mousedown": if (onmousedown != null) onmousedown(@event); break;
                    case "mouseup": if (onmouseup != null) onmouseup(@event); break;
                    case "mouseover": if (onmouseover != null) onmouseover(@event); break;
                    case "mouseout": if (onmouseout != null) onmouseout(@event); break;
                    default: throw new ArgumentException("No page event " + name);
                }
            }
            finally
            {
                @event = null;
            }
        }

        private sealed class EventObject : mshtml.IHTMLEventObj
        {
            public EventObject(Element srcElement, int keyCode)
            {
                this.srcElement = srcElement;
                this.keyCode = keyCode;
            }

            public mshtml.IHTMLElement srcElement { get; private set; }
            public int keyCode { get; private set; }
        }
    }

    public sealed class Style : mshtml.IHTMLStyle
    {
        public string background { get; set; }
        public string display { get; set; }
    }

    /// <summary>
    /// An element; as a table its rows are its TR elements, as a row its cells its TD elements.
    /// </summary>
    public sealed class Element : mshtml.IHTMLElement, mshtml.HTMLTable, mshtml.HTMLTableRow, mshtml.HTMLTableCell, mshtml.IHTMLElementCollection
    {
        private readonly List<Element> _children = new List<Element>();
        private string _text;

        public Element(string tagName)
        {
            this.tagName = tagName;
            style = new Style();
        }

        public Element(XElement element)
            : this(element.Name.LocalName.ToUpperInvariant())
        {
            id = (string)element.Attribute("id");
            foreach (string declaration in ((string)element.Attribute("style") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = declaration.Split(':');
                // Only the background and display declarations are kept from an inline style;
                // every other declaration is dropped, whereas a real IHTMLStyle holds them all.
                if (parts[0].Trim() == "background")
                    style.background = parts[1].Trim();
                else if (parts[0].Trim() == "display")
                    style.display = parts[1].Trim();
            }
            _children.AddRange(element.Elements().Select(e => new Element(e)));
            _text = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
        }

        public string id { get; private set; }
        public string tagName { get; private set; }
        public mshtml.IHTMLStyle style { get; private set; }
        public object border { get; set; }
        public object cellPadding { get; set; }

        public string innerText
        {
            get { return _text + string.Concat(_children.Select(c => c.innerText)); }
            set { _children.Clear(); _text = value; }
        }

        public IEnumerable<Element> Descendants()
        {
            return _children.SelectMany(c => new[] { c }.Concat(c.Descendants()));
        }

        /// <summary>
        /// The rows of a table, or the cells of a row.
        /// </summary>
        public List<Element> Items
        {
            // Items counts every TR below a table, rows of nested tables included, unlike the real
            // rows collection, which holds only the table's own rows.
            get { return Descendants().Where(e => e.tagName == (tagName == "TABLE" ? "TR" : "TD")).ToList(); }
        }

        public mshtml.IHTMLElementCollection rows { get { return this; } }
        public int length { get { return Items.Count; } }

        public object insertRow(int index)
        {
            return Insert(index, "TR");
        }

        public void deleteRow(int index)
        {
            Element row = Items[index < 0 ? Items.Count - 1 : index];
            foreach (Element element in new[] { this }.Concat(Descendants()))
                element._children.Remove(row);
        }

        public object insertCell(int index)
        {
            return Insert(index, "TD");
        }

        private Element Insert(int index, string tagName)
        {
            var element = new Element(tagName);
            List<Element> items = Items;
            if (index < 0 || index >= items.Count)
                _children.Add(element);
            else
                _children.Insert(_children.IndexOf(items[index]), element);
            return element;
        }
    }
}
