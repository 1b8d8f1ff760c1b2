/*
 * Content page whose layout is wholly declared in XAML; the constructor only loads it.
 */
using SytaTia.XForms.Controls;
using SytaTia.XForms.ViewModels;
using FFImageLoading.Transformations;

namespace SytaTia.XForms.Pages
{
    public partial class MapPage : Xamarin.Forms.ContentPage
    {
        public MapPage()
        {
            InitializeComponent();
        }
    }
}
