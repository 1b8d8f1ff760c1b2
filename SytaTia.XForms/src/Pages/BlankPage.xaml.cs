/*
 * Shows a Xamarin.Forms page whose constructor only loads its XAML-defined content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    public partial class BlankPage : ContentPage
    {
        public BlankPage()
        {
            InitializeComponent();
        }
    }
}
