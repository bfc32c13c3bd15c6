/*
 * Late-bound HTML table row, called through IDispatch, exposing only cell insertion.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	[Guid("3050F535-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface DispHTMLTableRow
	{
		/// <summary>
		/// An omitted index passes -1, which in the DOM appends the cell last.
		/// </summary>
		[DispId(1003)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		object insertCell([Optional][In][DefaultParameterValue(-1)] int index);
	}
}
