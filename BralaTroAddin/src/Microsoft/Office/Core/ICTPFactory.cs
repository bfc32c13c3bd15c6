/*
 * CreateCTP builds a CustomTaskPane from an ActiveX control ID and a title, both BSTRs, and an
 * optional parent window passed as a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[Guid("000C033D-0000-0000-C000-000000000046")]
	[ComImport]
	public interface ICTPFactory
	{
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CustomTaskPane CreateCTP([MarshalAs(UnmanagedType.BStr)][In] string CTPAxID, [MarshalAs(UnmanagedType.BStr)][In] string CTPTitle, [MarshalAs(UnmanagedType.Struct)][Optional][In] object CTPParentWindow);
	}
}
