/*
 * A list cell whose views come from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityCellLarge : ViewCell
    {
        public ActivityCellLarge()
        {
            // Builds the views declared in the XAML; without this call the cell stays empty.
            InitializeComponent();
        }
    }
}
