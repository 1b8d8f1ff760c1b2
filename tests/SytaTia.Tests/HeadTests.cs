/*
 * Starts the app through each Android head's MainActivity and checks what the heads wire in:
 * screen size, version, store id, deep links, push topics, file storage, the HTML label renderer
 * and the map renderer. Ui.Launch takes the activity type and an optional link. ShowInHead and
 * ShowMap push a view onto the detail navigation stack once the home page shows, then fetch its
 * native renderer. The map test runs the same checks for both heads in one loop; only the factor
 * by which the camera radius is widened differs.
 */
using System;
using System.IO;
using System.Linq;
using Android.Gms.Maps;
using Plugin.Settings;
using SytaTia.XForms;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Helpers;
using SytaTia.XForms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xunit;

namespace SytaTia.Tests
{
    /// <summary>The Android heads, started through their MainActivity on the Android stand-in.</summary>
    [Collection("app")]
    public class HeadTests
    {
        [Theory]
        [InlineData(typeof(SytaTia.XForms.Droid.SyriVan.MainActivity), "com.syrivan.app", 17, "listing/l1", "Café am Markt")]
        [InlineData(typeof(SytaTia.XForms.Droid.Elnolio.MainActivity), "com.elnolio.app", 8, "listing/h1", "Hotel Hafenblick")]
        public void Head_starts_the_app_with_its_screen_version_store_id_link_and_topics(Type activity, string package, int menuEntries, string link, string linked)
        {
            // Settings turn events on and promotions off, and promotion is subscribed beforehand,
            // so the topic assertions show that launch adds switched-on topics and removes
            // switched-off ones.
            CrossSettings.Current.AddOrUpdateValue("event", true);
            CrossSettings.Current.AddOrUpdateValue("promotion", false);
            Firebase.Messaging.FirebaseMessaging.Instance.SubscribeToTopic("promotion");

            (App.ScreenWidth, App.ScreenHeight, App.Version) = (0, 0, null);
            // The static App values are reset just above, so the following assertions prove that
            // this launch sets them.
            Ui.Launch(activity, link);

            Assert.Equal((360.0, 640.0), (App.ScreenWidth, App.ScreenHeight));
            Assert.Equal("1.0.0.0", App.Version);
            Assert.Equal(package, App.AppStoreId);
            var topics = Firebase.Messaging.FirebaseMessaging.Instance.Topics;
            Assert.Contains("event", topics);
            Assert.DoesNotContain("promotion", topics);
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            // Each head builds its own number of menu entries, 17 and 8 in the two cases.
            Ui.Eventually(() => menu.MenuItems.Count == menuEntries);
            Ui.Eventually(() => Ui.Current is SytaTia.XForms.Pages.ListingPage page && ((ListingViewModel)page.BindingContext).Listing?.Name == linked);
            // The pending deep link is cleared once the linked listing has been opened.
            Assert.Null(App.GoToDeepLink);
        }

        [Fact]
        public void Head_storage_keeps_cache_files_in_the_private_folder()
        {
            Ui.Launch(typeof(SytaTia.XForms.Droid.SyriVan.MainActivity));
            var cache = new Cache();
            cache.Set("local/contacts", "[]");

            // The cache key local/contacts is stored as the file local_contacts under
            // HOME/Documents, with the slash turned into an underscore. Deleting that file through
            // IStorage makes Exists false, so Exists reads the file system.
            Assert.True(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Documents", "local_contacts")));
            Assert.True(cache.Exists("local/contacts"));
            Assert.Equal("[]", cache.Get("local/contacts"));
            DependencyService.Get<IStorage>().Delete("local_contacts");
            Assert.False(cache.Exists("local/contacts"));
        }

        [Theory]
        [InlineData(typeof(SytaTia.XForms.Droid.SyriVan.MainActivity))]
        [InlineData(typeof(SytaTia.XForms.Droid.Elnolio.MainActivity))]
        public void Html_labels_show_their_html_as_text_through_the_head_renderer(Type activity)
        {
            // The renderer turns tags and entities into plain text: <br> becomes a newline and
            // &amp; becomes &. Changing Text later renders again, so <p>Neu</p> becomes just Neu.
            var label = new HtmlLabel { Text = "<b>Frisch</b> &amp; warm<br>Kuchen" };
            ShowInHead(activity, label);
            var renderer = (Xamarin.Forms.Platform.Android.LabelRenderer)Xamarin.Forms.Platform.Android.Platform.GetRenderer(label);

            Assert.Equal("Frisch & warm\nKuchen", renderer.Control.Text);
            label.Text = "<p>Neu</p>";
            Assert.Equal("Neu", renderer.Control.Text);
        }

        /// <summary>
        /// Launches the head, waits for the home page, then pushes a content page holding the view
        /// so the platform creates a renderer for it; the push is not awaited.
        /// </summary>
        static void ShowInHead(Type activity, View view)
        {
            Ui.Launch(activity);
            Ui.Eventually(() => Ui.Current is SytaTia.XForms.Pages.HomePage);
            ((NavigationPage)Ui.Main.Detail).PushAsync(new ContentPage { Content = view });
        }

        /// <summary>
        /// Returns both the forms map and the native map behind its renderer, so the test can
        /// compare what was set with what was drawn.
        /// </summary>
        static (FittedMap Map, GoogleMap Native) ShowMap(Type activity)
        {
            var map = new FittedMap();
            ShowInHead(activity, map);
            var renderer = (Xamarin.Forms.Maps.Android.MapRenderer)Xamarin.Forms.Platform.Android.Platform.GetRenderer(map);
            return (map, renderer.Control.Map);
        }

        /// <summary>
        /// Two pins that are one degree apart in both latitude and longitude; Index is the number
        /// drawn on each marker.
        /// </summary>
        static readonly FittedPin[] pins =
        {
            new FittedPin { Label = "Café", Address = "Marktplatz 1", Position = new Position(51.0, 6.0), Index = "0", Id = "l1" },
            new FittedPin { Label = "Oma", Address = "Gartenweg 7", Position = new Position(52.0, 7.0), Index = "1", Id = "c1" },
        };

        [Fact]
        public void Map_renderers_draw_pins_as_numbered_markers_fit_the_camera_and_select_tapped_pins()
        {
            // Half the distance between the two pins in miles is the radius before widening.
            // SyriVan widens it by 1.3 and Elnolio by 1.0, so the expected radius is halfSpanMiles
            // times that factor, converted to meters.
            var halfSpanMiles = MapHelper.CalculateDistance(51.0, 6.0, 52.0, 7.0, 'M') / 2;
            foreach (var (activity, widening) in new[] { (typeof(SytaTia.XForms.Droid.SyriVan.MainActivity), 1.3), (typeof(SytaTia.XForms.Droid.Elnolio.MainActivity), 1.0) })
            {
                var (map, native) = ShowMap(activity);
                var selected = new System.Collections.Generic.List<FittedPin>();
                map.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(FittedMap.SelectedPin)) selected.Add(map.SelectedPin); };
                map.FittedPins = pins;

                Assert.Equal(new[] { "Café", "Oma" }, native.Markers.Select(m => m.Title));
                Assert.Equal("Gartenweg 7", native.Markers[1].Snippet);
                // The marker icon's bitmap records its drawing operations, and the second pin's
                // Index 1 must appear among them as text.
                Assert.Contains(native.Markers[1].Icon.Bitmap.Drawn, d => d.StartsWith("text 1 "));
                // The camera centers on the midpoint of the pins: (51 + 52) / 2 = 51.5 and (6 + 7)
                // / 2 = 6.5.
                Assert.Equal(51.5, native.CameraCenter.Latitude, 6);
                Assert.Equal(6.5, native.CameraCenter.Longitude, 6);
                Assert.Equal(Distance.FromMiles(halfSpanMiles * widening).Meters, native.CameraRadius, 3);

                // Clicking an info window sets SelectedPin on the forms map, which the
                // PropertyChanged handler above captures.
                native.ClickInfoWindow(native.Markers[1]);
                Assert.Same(pins[1], selected.First());
                var info = native.InfoWindowAdapter.GetInfoContents(native.Markers[0]);
                Assert.Equal("Café", info.Children.OfType<Android.Widget.TextView>().First().Text);

                // New pins take the place of the old ones.
                map.FittedPins = pins.ToList();
                // Setting FittedPins again removes the old markers, so two markers remain rather
                // than four.
                Assert.Equal(2, native.Markers.Count);

                // Pins that come before the map is ready (the first layout) are drawn when it is.
                var early = new FittedMap();
                // A second renderer of the same type is built directly, so its element gets pins
                // before the first Layout call that makes the map ready.
                var renderer = (Xamarin.Forms.Maps.Android.MapRenderer)Activator.CreateInstance(Xamarin.Forms.Platform.Android.Platform.GetRenderer(map).GetType(), Android.App.Application.Context);
                ((Xamarin.Forms.Platform.Android.IVisualElementRenderer)renderer).SetElement(early);
                early.FittedPins = pins;
                renderer.Layout(0, 0, 360, 640);
                Assert.Equal(new[] { "Café", "Oma" }, renderer.Control.Map.Markers.Select(m => m.Title));
            }
        }
    }
}
