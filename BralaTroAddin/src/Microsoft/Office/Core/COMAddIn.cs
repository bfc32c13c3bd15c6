/*
 * Maps the COM add-in interface by GUID on top of _IMsoDispObj, adding only an Object property
 * that is read and written as an IDispatch pointer.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[Guid("000C033A-0000-0000-C000-000000000046")]
	[DefaultMember("Description")]
	[ComImport]
	public interface COMAddIn : _IMsoDispObj
	{
		[DispId(7)]
		object Object
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}
	}
}
