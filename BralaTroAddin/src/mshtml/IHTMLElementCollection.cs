/*
 * Imports a COM interface by its GUID; its only member reads an int length.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	[Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	public interface IHTMLElementCollection
	{
		int length { get; }
	}
}
