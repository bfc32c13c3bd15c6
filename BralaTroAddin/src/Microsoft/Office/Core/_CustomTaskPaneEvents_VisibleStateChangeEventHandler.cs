/*
 * Handler for a task pane's visibility change, receiving that pane as an interface pointer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	public delegate void _CustomTaskPaneEvents_VisibleStateChangeEventHandler([MarshalAs(UnmanagedType.Interface)][In] CustomTaskPane CustomTaskPaneInst);
}
