using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SHDocVw
{
	/// <summary>
	/// The browser of a web browser control; Document is the page it shows, an
	/// mshtml.HTMLDocument.
	/// </summary>
	[Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
	[ComImport]
	public interface WebBrowser
	{
		[DispId(203)]
		object Document
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}
}
