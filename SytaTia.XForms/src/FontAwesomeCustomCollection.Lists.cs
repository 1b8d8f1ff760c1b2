using Plugin.Iconize;
using System.Collections.Generic;

namespace SytaTia.XForms
{
    public static partial class FontAwesomeCustomCollection
    {
        /// <summary>
        /// Starts the three lists empty, so a module built from them has no glyphs rather than
        /// failing.
        /// </summary>
        static FontAwesomeCustomCollection()
        {
            SolidIcons = new List<IIcon>();
            RegularIcons = new List<IIcon>();
            BrandIcons = new List<IIcon>();
        }
    }
}
