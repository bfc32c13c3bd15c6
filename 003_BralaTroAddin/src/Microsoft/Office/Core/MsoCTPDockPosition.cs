using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoCTPDockPosition")]
	public enum MsoCTPDockPosition
	{
		/// <summary>
		/// Members take the implicit values 0 to 4, which must match what the host expects.
		/// </summary>
		msoCTPDockPositionLeft,
		msoCTPDockPositionTop,
		msoCTPDockPositionRight,
		msoCTPDockPositionBottom,
		msoCTPDockPositionFloating
	}
}
