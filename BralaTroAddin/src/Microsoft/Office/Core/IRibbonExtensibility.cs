/*
 * GetCustomUI receives a ribbon ID and returns the custom UI markup for it, both marshaled as BSTR
 * strings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[Guid("000C0396-0000-0000-C000-000000000046")]
	[ComImport]
	public interface IRibbonExtensibility
	{
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCustomUI([MarshalAs(UnmanagedType.BStr)][In] string RibbonID);
	}
}
