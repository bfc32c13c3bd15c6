using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// A table element; its rows are HTMLTableRow elements.
	/// </summary>
	[Guid("3050F532-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	public interface HTMLTable : DispHTMLTable
	{
	}

	/// <summary>
	/// A row element; its cells are HTMLTableCell elements.
	/// </summary>
	[Guid("3050F535-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	public interface HTMLTableRow : DispHTMLTableRow
	{
	}

	[Guid("3050F536-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	public interface HTMLTableCell
	{
		IHTMLStyle style
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		string innerText { get; set; }
	}
}
