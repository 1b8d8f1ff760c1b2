using Plugin.Iconize;
using System.Collections.Generic;

namespace SytaTia.XForms
{
	/// <summary>
	/// Icon keys of the icomoon font that the heads' FontEhsModule registers; the app's views name
	/// none of its glyphs yet, so the list starts empty.
	/// </summary>
	public static class FontEhsCollection
	{
		public static IList<IIcon> Icons { get; } = new List<IIcon>();
	}
}
