/*
 * Tabbed page that loads its XAML, takes its background from Config, then appends a details tab
 * after any XAML-declared tabs.
 */
using Xamarin.Forms;

using SytaTia.XForms.Helpers;
using SytaTia.XForms.Services;
using SytaTia.XForms.ViewModels;

namespace SytaTia.XForms.Pages
{
    public partial class ListingPage : TabbedPage
    {
        public ListingPage()
        {
            InitializeComponent();
            BackgroundColor = Config.BackgroundColor();
            Children.Add(new ListingDetailsPage());
        }
    }
}
