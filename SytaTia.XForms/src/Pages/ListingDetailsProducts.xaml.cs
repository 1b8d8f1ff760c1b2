/*
 * Code-behind for a XAML page whose constructor only builds its markup-defined controls.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    public partial class ListingDetailsProducts : ContentPage
    {
        public ListingDetailsProducts()
        {
            InitializeComponent();
        }
    }
}
