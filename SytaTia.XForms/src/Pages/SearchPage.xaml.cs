/*
 * Code-behind for a search page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPage : ContentPage
    {       
        public SearchPage()
        {
            // Builds the controls declared in XAML, which cannot be used before this call.
            InitializeComponent();
        }
    }
}
