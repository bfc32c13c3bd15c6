using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// An event of a page: the element it happened on and, for keys, the key code.
	/// </summary>
	[Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	public interface IHTMLEventObj
	{
		IHTMLElement srcElement
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		int keyCode { get; }
	}
}
