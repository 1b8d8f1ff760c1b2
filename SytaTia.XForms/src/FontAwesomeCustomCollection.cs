/*
 * Exposes three icon lists through static properties, one each for solid, regular and brand sets.
 */
using Plugin.Iconize;
using System.Collections.Generic;

namespace SytaTia.XForms
{
    public static partial class FontAwesomeCustomCollection
    {
        /// <summary>
        /// Get-only, so each list reference is set during type initialization and never reassigned.
        /// </summary>
        public static IList<IIcon> SolidIcons { get; }
        public static IList<IIcon> RegularIcons { get; }
        public static IList<IIcon> BrandIcons { get; }
    }
}
