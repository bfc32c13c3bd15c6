/*
 * Late-bound view of an HTML table element, reached through IDispatch, so each member resolves by
 * its DispId rather than by position; DispHTMLTableRow supplies cell insertion for the rows that
 * insertRow returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	[Guid("3050F532-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface DispHTMLTable
	{
		[DispId(-2147418038)]
		IHTMLStyle style
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// border and cellPadding are VARIANTs, so either a number or a string can be passed.
		/// </summary>
		[DispId(1002)]
		object border
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(1006)]
		object cellPadding
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(1016)]
		IHTMLElementCollection rows
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Omitting index passes -1, which in the DOM appends the row at the end; the row returns
		/// as an IDispatch object.
		/// </summary>
		[DispId(1032)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		object insertRow([Optional][In][DefaultParameterValue(-1)] int index);

		[DispId(1033)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void deleteRow([Optional][In][DefaultParameterValue(-1)] int index);
	}
}
