/*
 * Code-behind for a Forms page that defines no behavior beyond loading its compiled XAML.
 */
using Plugin.Iconize;
using SytaTia.Models;
using SytaTia.Maps.Util;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SytaTia.XForms.ViewModels;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReviewListPage : ContentPage
    {
        public ReviewListPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
