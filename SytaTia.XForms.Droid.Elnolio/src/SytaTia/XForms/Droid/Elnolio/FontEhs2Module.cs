/*
 * Iconize module that binds the ehs2 font file to its icon collection.
 */
using Plugin.Iconize;

namespace SytaTia.XForms.Droid.Elnolio
{
    public sealed class FontEhs2Module : IconModule
    {
        public FontEhs2Module()
            : base("ehs2", "ehs2", "ehs2.ttf", FontEhs2Collection.Icons)
        {

        }
    }
}
