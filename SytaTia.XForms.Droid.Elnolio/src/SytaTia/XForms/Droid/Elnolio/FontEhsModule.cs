/*
 * Iconize module that binds the icomoon font file to the FontEhsCollection icons.
 */
using Plugin.Iconize;

namespace SytaTia.XForms.Droid.Elnolio
{
    public sealed class FontEhsModule : IconModule
    {
        public FontEhsModule()
            : base("icomoon", "icomoon", "icomoon.ttf", FontEhsCollection.Icons)
        {

        }
    }
}
