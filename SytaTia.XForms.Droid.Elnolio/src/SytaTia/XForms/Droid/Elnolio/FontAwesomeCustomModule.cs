/*
 * Iconize module that pairs the solid-style icon font file with its glyph collection. MainActivity
 * registers it at startup.
 */
using Plugin.Iconize;

namespace SytaTia.XForms.Droid.Elnolio
{
    public sealed class FontAwesomeCustomModule : IconModule
    {
        public FontAwesomeCustomModule()
            : base("Font Awesome 5 Free Solid", "FontAwesome5Free-Solid", "iconize-fontawesome-solid.ttf",
                FontAwesomeCustomCollection.SolidIcons)
        {

        }
    }
}
