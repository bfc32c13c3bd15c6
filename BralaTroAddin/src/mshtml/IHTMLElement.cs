using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// An element of a page; tagName is upper case, "TD" for a table cell.
	/// </summary>
	[Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	public interface IHTMLElement
	{
		string id { get; }

		string tagName { get; }

		IHTMLStyle style
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		string innerText { get; set; }
	}
}
