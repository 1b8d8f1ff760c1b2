/*
 * Iconize icon module that registers the font file ehs3.ttf under the name ehs2 with the icon set
 * FontEhs2Collection.Icons.
 */
using Plugin.Iconize;

namespace SytaTia.XForms.Droid.SyriVan
{
    public sealed class FontEhs2Module : IconModule
    {
        public FontEhs2Module() : base("ehs2", "ehs2", FontFilename, FontEhs2Collection.Icons)
        {
        }

        private static string FontFilename
        {
            get
            {
                return "ehs3.ttf";
            }
        }
    }
}
