using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	/// <summary>
	/// The ribbon control that raised a callback; the callbacks here do not read it.
	/// </summary>
	[Guid("000C0395-0000-0000-C000-000000000046")]
	[ComImport]
	public interface IRibbonControl
	{
	}
}
