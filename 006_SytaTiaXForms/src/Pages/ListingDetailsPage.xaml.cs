using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SytaTia.Models;
using SytaTia.XForms.Services;
using FFImageLoading.Forms;

namespace SytaTia.XForms.Pages
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ListingDetailsPage : ContentPage
  {
    public ListingDetailsPage()
    {
      // Set before InitializeComponent, so a colour given in XAML would override it.
      this.BackgroundColor = Config.BackgroundColor();
      InitializeComponent();
    }

    public async void OnInfoTabbed(object sender, EventArgs args)
    {
      // The modal reuses this page's BindingContext, so it shows the same listing; async void
      // suits an event handler, but exceptions from the push aren't awaited by the caller.
      await Navigation.PushModalAsync(new ListingInfoView { BindingContext = this.BindingContext });
    }

    protected override void OnAppearing()
    {
    }
  }
}
