/*
 * Task pane dock positions, numbered 0 (Left) through 4 (Floating) by declaration order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	public enum MsoCTPDockPosition
	{
		msoCTPDockPositionLeft,
		msoCTPDockPositionTop,
		msoCTPDockPositionRight,
		msoCTPDockPositionBottom,
		msoCTPDockPositionFloating
	}
}
