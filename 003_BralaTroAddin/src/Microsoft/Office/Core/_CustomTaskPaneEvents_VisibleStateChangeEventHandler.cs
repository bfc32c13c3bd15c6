using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	/// <summary>
	/// The argument is the pane whose visibility changed.
	/// </summary>
	[TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CustomTaskPaneEvents_VisibleStateChangeEventHandler")]
	public delegate void _CustomTaskPaneEvents_VisibleStateChangeEventHandler([MarshalAs(UnmanagedType.Interface)][In] CustomTaskPane CustomTaskPaneInst);
}
