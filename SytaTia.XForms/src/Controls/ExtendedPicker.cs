using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// A picker whose items show through their ToString.
    /// </summary>
    public class ExtendedPicker : Picker
    {
    }
}
