using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	/// <summary>
	/// Base of the Office objects that COM add-ins are handed; none of its members is called here.
	/// </summary>
	[Guid("000C0300-0000-0000-C000-000000000046")]
	[ComImport]
	public interface _IMsoDispObj
	{
	}
}
