/*
 * Code-behind for an XAML-compiled content page; its constructor only builds the page from its
 * markup.
 */
using SytaTia.Models;
using SytaTia.XForms.ViewModels;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AroundMePage : ContentPage
    {
        public AroundMePage()
        {
            // Generated from the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
