using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// The window of a page; event is the event being raised, null between events.
	/// </summary>
	[Guid("332C4427-26CB-11D0-B483-00C04FD90119")]
	[ComImport]
	public interface IHTMLWindow2
	{
		IHTMLEventObj @event
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
