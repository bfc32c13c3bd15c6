/*
 * Wraps an Access web browser control so .NET code can react to events on the HTML page it shows.
 * The constructor reaches through the control's underlying browser object to its document and
 * subscribes private handlers to six document events. Each handler re-raises a public event with
 * this wrapper as sender; only keydown passes data, the source element's id and the key code. The
 * document is read once, at construction, and Dispose drops the references held here.
 */
using mshtml;

namespace BralaTroAddin
{
    public class WebBrowserControl : System.IDisposable
    {
        // Private Variables
        private mshtml.HTMLDocument _htmlDocument;
        private mshtml.HTMLDocumentEvents2_Event _htmlDocumentEvents;
        private SHDocVw.WebBrowser _interopWBC;
        private Microsoft.Office.Interop.Access.WebBrowserControl _wbc;

        // HTML Event Delegates, Event Handlers, and Event Methods
        public class ElementEventArgs : System.EventArgs
        {
            public string Qualifier { get; private set; }
            public string Name { get; private set; }
            public string Text { get; private set; }
            public string Tag { get; private set; }
            public int Value { get; private set; }

            /// <summary>
            /// Used for keydown, so Qualifier, Text and Tag stay null and Name holds the element
            /// id.
            /// </summary>
            public ElementEventArgs(string name, int value)
            {
                this.Name = name; this.Value = value;
            }

            /// <summary>
            /// Fills every property; Value is the only non-string field.
            /// </summary>
            public ElementEventArgs(string qualifier, string name, string text, int value, string tag)
            {
                this.Qualifier = qualifier; this.Name = name; this.Text = text; this.Value = value; this.Tag = tag;
            }
        }

        public event System.EventHandler<System.EventArgs> onclick;
        public event System.EventHandler<System.EventArgs> onmouseover;
        public event System.EventHandler<System.EventArgs> onmouseout;
        public event System.EventHandler<System.EventArgs> onmousedown;
        public event System.EventHandler<System.EventArgs> onmouseup;
        public event System.EventHandler<ElementEventArgs> onkeydown;

        // HTML Event Handlers
        private void _htmlDocumentEvents_onkeydown(IHTMLEventObj pEvtObj)
        {
            // If the key is pressed with no element holding an id, Name is the element's empty id.
            if (onkeydown != null) onkeydown(this, new ElementEventArgs(pEvtObj.srcElement.id, pEvtObj.keyCode));
        }

        private void _htmlDocumentEvents_onmouseup(IHTMLEventObj pEvtObj)
        {
            if (onmouseup != null) onmouseup(this, new System.EventArgs());
        }

        private void _htmlDocumentEvents_onmousedown(IHTMLEventObj pEvtObj)
        {
            if (onmousedown != null) onmousedown(this, new System.EventArgs());
        }

        private void _htmlDocumentEvents_onmouseout(IHTMLEventObj pEvtObj)
        {
            if (onmouseout != null) onmouseout(this, new System.EventArgs());
        }

        private void _htmlDocumentEvents_onmouseover(IHTMLEventObj pEvtObj)
        {
            if (onmouseover != null) onmouseover(this, new System.EventArgs());
        }

        private bool _htmlDocumentEvents_onclick(IHTMLEventObj pEvtObj)
        {
            if (onclick != null) onclick(this, new System.EventArgs());
            // Returning true lets the browser carry on with the click's default action, since a
            // false return value cancels it.
            return true;
        }

        /// <summary>
        /// Reaches the page of the Access web browser control and joins its events to the
        /// handlers above.
        /// </summary>
        public WebBrowserControl(Microsoft.Office.Interop.Access.WebBrowserControl wbc)
        {
            _wbc = wbc;
            // The Access control's Object is cast to the SHDocVw browser interface; a different
            // object type throws InvalidCastException here and nothing is subscribed.
            _interopWBC = (SHDocVw.WebBrowser)_wbc.Object;
            _htmlDocument = (mshtml.HTMLDocument)_interopWBC.Document;
            // The same COM document is cast to its event interface, which is what exposes the on*
            // events joined below.
            _htmlDocumentEvents = (mshtml.HTMLDocumentEvents2_Event)_htmlDocument;
            _htmlDocumentEvents.onclick += _htmlDocumentEvents_onclick;
            _htmlDocumentEvents.onkeydown += _htmlDocumentEvents_onkeydown;
            _htmlDocumentEvents.onmousedown += _htmlDocumentEvents_onmousedown;
            _htmlDocumentEvents.onmouseup += _htmlDocumentEvents_onmouseup;
            _htmlDocumentEvents.onmouseover += _htmlDocumentEvents_onmouseover;
            _htmlDocumentEvents.onmouseout += _htmlDocumentEvents_onmouseout;
        }

        // Public Methods and Properties
        public void SetFocus() { _wbc.SetFocus(); }

        public mshtml.HTMLDocument HtmlDocument { get { return _htmlDocument; } }

        /// <summary>
        /// Clearing the fields stops this wrapper from holding the control, the browser and the
        /// document.
        /// </summary>
        public void Dispose()
        {
            _wbc = null;
            _htmlDocument = null;
            _htmlDocumentEvents = null;
            _interopWBC = null;
            System.GC.SuppressFinalize(this);
        }
    }
}
