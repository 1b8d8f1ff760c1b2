/*
 * Iconize icon module that registers the font file icomoon.ttf under the name icomoon with the
 * icon set FontEhsCollection.Icons.
 */
using Plugin.Iconize;

namespace SytaTia.XForms.Droid.SyriVan
{
    public sealed class FontEhsModule : IconModule
    {
        public FontEhsModule() : base("icomoon", "icomoon", FontFilename, FontEhsCollection.Icons)
        {
        }

        private static string FontFilename
        {
            get
            {
                return "icomoon.ttf";
            }
        }
    }
}
