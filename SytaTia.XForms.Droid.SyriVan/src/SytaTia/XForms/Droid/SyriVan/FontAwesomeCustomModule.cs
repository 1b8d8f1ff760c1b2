/*
 * Iconize icon module that registers the solid Font Awesome 5 font, bundled as
 * iconize-fontawesome-solid.ttf, with the icon set FontAwesomeCustomCollection.SolidIcons.
 */
using Plugin.Iconize;

namespace SytaTia.XForms.Droid.SyriVan
{
    public sealed class FontAwesomeCustomModule : IconModule
    {
        public FontAwesomeCustomModule() : base("Font Awesome 5 Free Solid", "FontAwesome5Free-Solid", FontFilename, FontAwesomeCustomCollection.SolidIcons)
        {
        }

        private static string FontFilename
        {
            get
            {
                return "iconize-fontawesome-solid.ttf";
            }
        }
    }
}
