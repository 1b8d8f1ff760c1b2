/*
 * Builds a listing detail screen entirely in code: a header with background image, picture
 * carousel, logo and buttons, then rating, contact rows, opening hours, a booking button and
 * links, stacked inside a vertical scroll view. Almost every value and command is bound by path to
 * the binding context, so nothing fills in until one with a Listing is set. Taps either go to
 * view-model commands through TapCommand or to two local handlers. Helpers pull styles, colours
 * and converters from application resources.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using SytaTia.Maps.Util;
using SytaTia.Models;
using SytaTia.XForms.ViewModels;
using Plugin.Iconize;
using System;
using System.Linq;
using Xamarin.Essentials;
using SytaTia.XForms.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListingDetailsPage : ContentPage
    {
        /// <summary>
        /// Shows Listing.Pictures only while ShowGallery is true; the logo and buttons are
        /// positioned relative to it.
        /// </summary>
        CarouselView backgroundImage;

        /// <summary>
        /// The cast throws if the binding context is any other type.
        /// </summary>
        public ListingDetailsViewModel VM { get { return (ListingDetailsViewModel) BindingContext; } }

        public ListingDetailsPage()
        {
            this.BackgroundColor = Config.BackgroundColor();
            this.SetBinding(Page.TitleProperty, new Binding("Listing.Name"));
            InitializeComponent();
        }

        /// <summary>
        /// The background and carousel heights are 0.56 times the header width, so a width of 400
        /// gives 224.
        /// </summary>
        void InitializeComponent() {
            var header = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HeightRequest   = App.HeightWidthAspectRatio,
                WidthRequest    = App.ScreenWidth
            };

            var background = new CachedImage {
                DownsampleToViewSize = true,
                Aspect               = Aspect.AspectFill,
                ErrorPlaceholder     = "bg1080.png",
                LoadingPlaceholder   = "bg1080.png"
            };
            background.SetBinding(CachedImage.SourceProperty, "Listing.BackgroundUrlWidthHeight");
            header.Children.Add(background,
                widthConstraint:  Constraint.RelativeToParent(p => p.Width),
                heightConstraint: Constraint.RelativeToParent(p => p.Width * 0.56));

            backgroundImage = new CarouselView {
                BackgroundColor = Color.Black,
                ItemTemplate    = new DataTemplate(LoadGalleryItemTemplate)
            };
            backgroundImage.SetBinding(ItemsView.ItemsSourceProperty, "Listing.Pictures");
            backgroundImage.SetBinding(VisualElement.IsVisibleProperty, "ShowGallery");
            header.Children.Add(backgroundImage,
                widthConstraint:  Constraint.RelativeToParent(p => p.Width),
                heightConstraint: Constraint.RelativeToParent(p => p.Width * 0.56));

            var logo = new CachedImage {
                HeightRequest        = 48,
                WidthRequest         = 48,
                DownsampleToViewSize = true
            };
            logo.SetBinding(VisualElement.IsVisibleProperty, "Listing.LogoExists");
            logo.SetBinding(CachedImage.SourceProperty, "Listing.LogoUrlWidthHeight");
            logo.Transformations.Add(new RoundedTransformation {
                Radius         = 60,
                BorderSize     = 5,
                BorderHexColor = "#aaaaaa"
            });
            header.Children.Add(logo,
                xConstraint: Constraint.RelativeToParent(p => p.Width - 58),
                yConstraint: Constraint.RelativeToView(backgroundImage, (p, v) => 10));

            var galleryButton = new Button {
                Text  = "Galerie",
                Image = "ic_panorama_horizontal_white_24dp.png",
                Style = AppResource<Style>("buttonPrimaryColor")
            };
            galleryButton.SetBinding(VisualElement.IsVisibleProperty, "ShowGallery");
            galleryButton.SetBinding(Button.CommandProperty, "OpenGalleryCommand");
            header.Children.Add(galleryButton,
                xConstraint: Constraint.RelativeToParent(p => 10),
                yConstraint: Constraint.RelativeToView(backgroundImage, (p, v) => 10));

            var panoramaButton = new Button {
                Text  = "360° Panorama",
                Image = "ic_panorama_horizontal_white_24dp.png",
                Style = AppResource<Style>("buttonPrimaryColor")
            };
            panoramaButton.SetBinding(VisualElement.IsVisibleProperty, "ShowPano");
            panoramaButton.SetBinding(Button.CommandProperty, "OpenPanoramaCommand");
            header.Children.Add(panoramaButton,
                xConstraint: Constraint.RelativeToParent(p => 10),
                yConstraint: Constraint.RelativeToView(backgroundImage, (p, v) => 60));

            var divider = new BoxView {
                HeightRequest = 3,
                Style         = AppResource<Style>("boxviewPrimaryColor")
            };

            var review = new Grid {
                Margin            = new Thickness(22, 22, 22, 0),
                RowDefinitions    = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            review.GestureRecognizers.Add(TapCommand("ListReviewCommand"));
            review.Children.Add(new Label {
                Text      = "Gesamtbewertung",
                FontSize  = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.FromHex("#757575")
            }, 0, 0);

            var rating = new Label {
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontSize        = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            rating.SetBinding(Label.TextProperty, new Binding("Listing.RatingAverage",
                converter: AppResource<IValueConverter>("RatingValueConverter")));
            review.Children.Add(rating, 0, 1);

            var stars = new StackLayout { Orientation = StackOrientation.Horizontal };
            for (var star = 1; star <= 5; star++) {
                var starIcon = new IconImage {
                    HeightRequest = 24,
                    WidthRequest  = 24,
                    IconColor     = AppResource<Color>("primaryColor")
                };
                starIcon.SetBinding(IconImage.IconProperty, new Binding("Listing.RatingAverage",
                    converter: AppResource<IValueConverter>("RatingValueStarConverter"),
                    converterParameter: star.ToString()));
                stars.Children.Add(starIcon);
            }
            review.Children.Add(stars, 1, 2, 0, 2);

            var details = new Grid {
                BackgroundColor   = Color.White,
                Padding           = new Thickness(10),
                RowDefinitions    = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 24 },
                    new RowDefinition { Height = 24 },
                    new RowDefinition { Height = 24 }
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = 48 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 48 }
                }
            };

            var info = IconCell("md-info");
            info.SetBinding(VisualElement.IsVisibleProperty, "Listing.ShortDescriptionExists");
            var infoTap = new TapGestureRecognizer();
            infoTap.Tapped += OnInfoTapped;
            info.GestureRecognizers.Add(infoTap);
            details.Children.Add(info, 0, 0);

            var shortDescription = new Controls.HtmlLabel {
                VerticalTextAlignment = TextAlignment.Start,
                Style                 = AppResource<Style>("RunningText"),
                LineBreakMode         = LineBreakMode.WordWrap
            };
            shortDescription.SetBinding(Label.TextProperty, new Binding("Listing.ShortDescription", stringFormat: "{0} ..."));
            shortDescription.SetBinding(VisualElement.IsVisibleProperty, "Listing.ShortDescriptionExists");
            var descriptionTap = new TapGestureRecognizer();
            descriptionTap.Tapped += OnInfoTapped;
            shortDescription.GestureRecognizers.Add(descriptionTap);
            details.Children.Add(shortDescription, 1, 0);

            var place = IconCell("md-place");
            place.GestureRecognizers.Add(TapCommand("ShowOnMapCommand"));
            details.Children.Add(place, 0, 1, 1, 3);

            var address = new Label {
                VerticalTextAlignment = TextAlignment.Start,
                Style                 = AppResource<Style>("RunningText"),
                LineBreakMode         = LineBreakMode.WordWrap
            };
            address.SetBinding(Label.TextProperty, "Listing.StreetZipCity");
            address.GestureRecognizers.Add(TapCommand("ShowOnMapCommand"));
            details.Children.Add(address, 1, 1);

            var addressCaption = new Label {
                Text                  = "Adresse",
                VerticalTextAlignment = TextAlignment.Start,
                FontSize              = 11,
                TextColor             = Color.Gray
            };
            // The caption opens the address in the phone's maps app.
            var locationTap = new TapGestureRecognizer();
            locationTap.Tapped += OnLocationTapped;
            addressCaption.GestureRecognizers.Add(locationTap);
            details.Children.Add(addressCaption, 1, 2);

            var directions = IconCell("md-directions");
            directions.GestureRecognizers.Add(TapCommand("OpenMapWithTargetCommand"));
            details.Children.Add(directions, 2, 3, 1, 3);

            var call = IconCell("md-call");
            call.SetBinding(VisualElement.IsVisibleProperty, "Listing.PhoneExists");
            call.GestureRecognizers.Add(TapCommand("PhoneCallCommand"));
            details.Children.Add(call, 0, 1, 3, 5);

            var phone = new Label {
                VerticalTextAlignment = TextAlignment.End,
                Style                 = AppResource<Style>("RunningText"),
                LineBreakMode         = LineBreakMode.TailTruncation
            };
            phone.SetBinding(Label.TextProperty, "Listing.Phone");
            phone.SetBinding(VisualElement.IsVisibleProperty, "Listing.PhoneExists");
            phone.GestureRecognizers.Add(TapCommand("PhoneCallCommand"));
            details.Children.Add(phone, 1, 3);

            var phoneCaption = new Label {
                Text                  = "Telefon",
                VerticalTextAlignment = TextAlignment.Start,
                FontSize              = 11,
                LineBreakMode         = LineBreakMode.TailTruncation,
                TextColor             = Color.Gray
            };
            phoneCaption.SetBinding(VisualElement.IsVisibleProperty, "Listing.PhoneExists");
            details.Children.Add(phoneCaption, 1, 4);

            var openingHours = new Grid {
                Margin            = new Thickness(22, 0, 22, 0),
                RowDefinitions    = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            openingHours.SetBinding(VisualElement.IsVisibleProperty, "Listing.OpeningHoursExists");
            openingHours.GestureRecognizers.Add(TapCommand("OpenOpeningHoursCommand"));
            openingHours.Children.Add(new Label {
                Text      = "Öffnungszeiten",
                FontSize  = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.FromHex("#757575")
            }, 0, 0);

            var openClosed = new Label {
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontSize        = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            openClosed.SetBinding(Label.TextProperty, "OpenClosed");
            openingHours.Children.Add(openClosed, 0, 1);

            var times = new Label {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize              = Device.GetNamedSize(NamedSize.Default, typeof(Label))
            };
            times.SetBinding(Label.TextProperty, "Times");
            openingHours.Children.Add(times, 1, 2, 0, 2);

            var book = new Button {
                Text  = "Reservieren",
                Style = AppResource<Style>("buttonPrimaryColor")
            };
            book.SetBinding(VisualElement.IsVisibleProperty, "ShowBooking");
            book.SetBinding(Button.CommandProperty, "BookCommand");

            var links = new Controls.ActionListView();
            links.SetBinding(Controls.ActionListView.LinksProperty, "Listing.Hyperlinks");
            links.Footer = new Label();

            var stack = new StackLayout {
                BackgroundColor = Color.White,
                Spacing         = 0,
                Children        = { header, divider, review, details, openingHours, book, links }
            };

            Content = new ScrollView {
                Orientation     = ScrollOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding         = new Thickness(0),
                Content         = stack
            };
        }

        /// <summary>
        /// A missing key or a resource of another type throws here.
        /// </summary>
        static T AppResource<T>(string key) {
            return (T) Application.Current.Resources[key];
        }

        /// <summary>
        /// The path resolves against the binding context the tapped view inherits.
        /// </summary>
        static TapGestureRecognizer TapCommand(string path) {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, path);
            return tap;
        }

        /// <summary>
        /// 12 padding on each side of a 24 icon gives a 48 square that fits the 48-wide grid
        /// columns.
        /// </summary>
        static ContentView IconCell(string icon) {
            return new ContentView {
                Padding         = new Thickness(12),
                VerticalOptions = LayoutOptions.Start,
                Content         = new IconImage {
                    Icon          = icon,
                    HeightRequest = 24,
                    WidthRequest  = 24,
                    IconColor     = AppResource<Color>("primaryColor")
                }
            };
        }

        void BookmarkTapped(object sender, EventArgs e) {}

        void ShareTapped(object sender, EventArgs e) {}

        async void OnInfoTapped(object sender, EventArgs e) {
            // Only the description label pulses, 50 ms up to 1.4 and 50 ms back; the icon cell is
            // a ContentView.
            if (sender is Label lbl) {
                await lbl.ScaleTo(1.4, 50);
                await lbl.ScaleTo(1, 50);
            }

            await Navigation.PushModalAsync(new ListingInfoView { BindingContext = this.BindingContext });
        }

        protected override void OnAppearing()
        {
        }

        async void OnLocationTapped(object sender, EventArgs e) {
            // Reads Listing directly, so a null Listing throws before the maps app opens.
            var vm = this.VM;
            var placemark = new Placemark {
                Thoroughfare= vm.Listing.StreetZipCity,
                Location    = new Location(
                    vm.Listing.Latitude,
                    vm.Listing.Longitude
                )
            };

            var options = new MapLaunchOptions { Name = vm.Listing.Name };
            await Map.OpenAsync(placemark, options);
        }

        private View LoadGalleryItemTemplate()
        {
            var image = new CachedImage
            {
                HeightRequest = App.HeightWidthAspectRatio,
                Aspect = Aspect.Fill,
                LoadingPlaceholder = "bg1080.png",
                ErrorPlaceholder = "bg1080.png",
                DownsampleToViewSize = true,
                BitmapOptimizations = true
            };
            // Each carousel item binds its own Url.
            image.SetBinding(CachedImage.SourceProperty, new Binding("Url"));
            return image;
        }
    }
}
