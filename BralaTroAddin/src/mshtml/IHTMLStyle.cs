using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// The inline style of an element; an unset property reads as empty.
	/// </summary>
	[Guid("3050F25E-98B5-11CF-BB82-00AA00BDCE0B")]
	[ComImport]
	public interface IHTMLStyle
	{
		string background { get; set; }

		string display { get; set; }
	}
}
