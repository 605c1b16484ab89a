using System;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Delegate defined for handling data in the display to the right format
	/// </summary>
	/// <param name="objItem">Object input, typically from the database.</param>
	/// <returns>Output, usually reformatted and always in string format</returns>
	public delegate string showItemDelegate(FlexListItem objItem);
}
