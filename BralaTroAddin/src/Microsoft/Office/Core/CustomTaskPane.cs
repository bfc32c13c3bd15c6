using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	/// <summary>
	/// A task pane created by ICTPFactory; ContentControl is the ActiveX control it was created
	/// with. Hiding it raises VisibleStateChange.
	/// </summary>
	[Guid("000C033B-0000-0000-C000-000000000046")]
	[ComImport]
	public interface CustomTaskPane
	{
		object ContentControl
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		MsoCTPDockPosition DockPosition { get; set; }

		bool Visible { get; set; }

		void Delete();

		event _CustomTaskPaneEvents_VisibleStateChangeEventHandler VisibleStateChange;
	}
}
