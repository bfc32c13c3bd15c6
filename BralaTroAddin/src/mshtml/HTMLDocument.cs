using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// The page of a web browser control.
	/// </summary>
	[Guid("3050F55F-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	public interface HTMLDocument
	{
		IHTMLWindow2 parentWindow
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Null when no element has the id.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IHTMLElement getElementById([MarshalAs(UnmanagedType.BStr)][In] string v);
	}
}
