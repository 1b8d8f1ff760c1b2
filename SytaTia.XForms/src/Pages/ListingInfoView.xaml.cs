/*
 * Code-behind for a XAML page shown as a modal: the constructor builds the controls declared in
 * markup, and the dismiss handler closes the page.
 */
using System;

using Plugin.Iconize;
using SytaTia.Models;
using Unity;
using SytaTia.XForms.Controls;

using Button = Xamarin.Forms.Button;
using Image = FFImageLoading.Forms.CachedImage;
using Label = Xamarin.Forms.Label;
using SytaTia.XForms.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SytaTia.XForms.Models;


namespace SytaTia.XForms.Pages
{
    public partial class ListingInfoView : ContentPage
    {
        public ListingInfoView()
        {
            InitializeComponent();
        }

        async void OnDismissButtonClicked( object sender, EventArgs e )
        {
            // Removes the topmost modal page, so this closes the view only if it was pushed
            // modally.
            await Navigation.PopModalAsync();
        }
    }
}
