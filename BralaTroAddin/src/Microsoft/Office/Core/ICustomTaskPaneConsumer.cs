/*
 * An implementer is handed an ICTPFactory through CTPFactoryAvailable and uses it afterwards to
 * create task panes with CreateCTP.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[Guid("000C033E-0000-0000-C000-000000000046")]
	[ComImport]
	public interface ICustomTaskPaneConsumer
	{
		[DispId(1)]
		void CTPFactoryAvailable([MarshalAs(UnmanagedType.Interface)][In] ICTPFactory CTPFactoryInst);
	}
}
