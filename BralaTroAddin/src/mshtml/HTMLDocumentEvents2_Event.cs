using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// The page's events; each passes the event object, which also stands in
	/// parentWindow.event while it is raised.
	/// </summary>
	[ComImport]
	[Guid("3050F613-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface HTMLDocumentEvents2_Event
	{
		event HTMLDocumentEvents2_onclickEventHandler onclick;
		event HTMLDocumentEvents2_onkeydownEventHandler onkeydown;
		event HTMLDocumentEvents2_onmousedownEventHandler onmousedown;
		event HTMLDocumentEvents2_onmouseupEventHandler onmouseup;
		event HTMLDocumentEvents2_onmouseoverEventHandler onmouseover;
		event HTMLDocumentEvents2_onmouseoutEventHandler onmouseout;
	}

	/// <summary>
	/// Returning false cancels the page's own handling of the click.
	/// </summary>
	public delegate bool HTMLDocumentEvents2_onclickEventHandler([MarshalAs(UnmanagedType.Interface)][In] IHTMLEventObj pEvtObj);

	public delegate void HTMLDocumentEvents2_onkeydownEventHandler([MarshalAs(UnmanagedType.Interface)][In] IHTMLEventObj pEvtObj);

	public delegate void HTMLDocumentEvents2_onmousedownEventHandler([MarshalAs(UnmanagedType.Interface)][In] IHTMLEventObj pEvtObj);

	public delegate void HTMLDocumentEvents2_onmouseupEventHandler([MarshalAs(UnmanagedType.Interface)][In] IHTMLEventObj pEvtObj);

	public delegate void HTMLDocumentEvents2_onmouseoverEventHandler([MarshalAs(UnmanagedType.Interface)][In] IHTMLEventObj pEvtObj);

	public delegate void HTMLDocumentEvents2_onmouseoutEventHandler([MarshalAs(UnmanagedType.Interface)][In] IHTMLEventObj pEvtObj);
}
