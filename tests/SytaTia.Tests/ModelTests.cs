/*
 * Unit tests of model code with no app boot: polyline decoding and the list, list-item and details
 * view models of both model libraries, Pcl and Std. Each test builds its inputs in memory and
 * asserts the derived strings, counts and URLs. The class has no collection attribute, so xUnit
 * may run it in parallel with the UI test classes.
 */
using System.Collections.Generic;
using System.Linq;
using SytaTia.Maps.Util;
using SytaTia.Models.Std;
using SytaTia.Models.Std.Base;
using SytaTia.Models.Std.Types;
using SytaTia.Models.Std.ViewModels;
using Xunit;
using Pcl = SytaTia.Models.Pcl;

namespace SytaTia.Tests
{
    /// <summary>
    /// Rules of the map helper (SytaTia.Maps.Util) and the models (SytaTia.Models.Pcl, SytaTia.Models.Std).
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void Polyline_decodes_points_and_drops_truncated_ones()
        {
            // README example.
            var points = Util.DecodePolyline("_p~iF~ps|U_ulLnnqC_mqNvxq`@");
            // A complete string yields three latitude/longitude pairs. An empty string yields null
            // rather than an empty list. A string that stops after a latitude yields one point,
            // and one cut inside a longitude chunk yields none, so incomplete points are dropped.
            Assert.Equal(new[] { (38.5, -120.2), (40.7, -120.95), (43.252, -126.453) }, points.Select(p => (p.Item1, p.Item2)));

            Assert.Null(Util.DecodePolyline(""));
            Assert.Single(Util.DecodePolyline("_p~iF~ps|U_ulL"));   // latitude with no longitude
            Assert.Empty(Util.DecodePolyline("_p~iF~ps|"));         // longitude cut inside a chunk
        }

        private static Pcl.ViewModels.ListingSimpleViewModel PclRow(int i) => new Pcl.ViewModels.ListingSimpleViewModel { Id = "l" + i, Name = "Listing " + i };

        [Fact]
        public void ListingListView_pages_and_keeps_filters_with_values()
        {
            // README example.
            var rows = Enumerable.Range(0, 25).Select(PclRow);
            var filters = new[]
            {
                new Pcl.ViewModels.Filter { Name = "Leer", Value = new List<string>() },
                new Pcl.ViewModels.Filter { Name = "Null", Value = new List<string> { null } },
                new Pcl.ViewModels.Filter { Name = "Ort", Value = new List<string> { "Mitte" } },
            };
            // With take 20 and skip 20 over 25 rows, Count stays the total of 25 while Items holds
            // rows 20 to 24. Filters whose values are empty or only null are dropped, which leaves
            // Ort.
            var page = new Pcl.ViewModels.ListingListView(rows, filters, "app", take: 20, skip: 20);

            Assert.Equal(25, page.Count);
            Assert.Equal(new[] { "l20", "l21", "l22", "l23", "l24" }, page.Items.Select(i => i.Id));
            Assert.Equal("Ort", Assert.Single(page.Filter).Name);
        }

        [Fact]
        public void ListingListViewItem_derives_labels_urls_and_contacts()
        {
            var item = new ListingListViewItem(new ListingSimpleViewModel
            {
                Id = "l1", Name = "Cafe", Street = "Markt 1", Zip = "12345", City = "Musterstadt",
                Distance = 0.45, RatingAverage = 4.26,
                Logo = new Picture { FileName = "logo.png" },
                Hyperlinks = new List<Hyperlink> { new Hyperlink { Type = HyperlinkType.Email, Href = new System.Uri("mailto:a@b.de") } },
                Properties = new Dictionary<string, string> { { "Phone", "" } },
            }, "app");

            Assert.Equal("Markt 1, 12345 Musterstadt", item.StreetZipCity);
            // Distances are in kilometers: 0.45 shows as 450m and 2.5 as 2.5km. The rating 4.26 is
            // shown to one decimal, as 4.3.
            Assert.Equal("450m", item.DistanceLabel);
            Assert.Equal("∅4.3", item.RatingAverageLabel);
            Assert.Equal("https://media.example/Public_Data/app/Listing/l1/img/logo.png", item.LogoUrl);
            // Without a background picture the sized URL is an empty string, not null. An email
            // link gives its address without mailto:, and an empty Phone property counts as no
            // phone.
            Assert.False(item.BackgroundExists);
            Assert.Equal("", item.BackgroundUrlWidthHeight);
            Assert.Equal("a@b.de", item.Email);
            Assert.False(item.WebsiteExists);
            Assert.False(item.PhoneExists);

            var far = new ListingListViewItem(new ListingSimpleViewModel { Id = "l2", Street = "", Zip = "1", City = "X", Distance = 2.5 }, "");
            // Empty parts are left out, so an empty street gives "1 X" with no leading comma.
            Assert.Equal("1 X", far.StreetZipCity);
            Assert.Equal("2.5km", far.DistanceLabel);
            Assert.False(far.LogoExists);
            // A default item shows no distance label and has an empty rating label.
            Assert.False(new ListingListViewItem().ShowDistanceLabel);
            Assert.Equal("", new ListingListViewItem().RatingAverageLabel);
        }

        [Fact]
        public void ListingViewDetails_builds_picture_urls_phone_and_descriptions()
        {
            var listing = new Listing
            {
                Id = "l1", Name = "Cafe",
                Address = new Address { Zip = "12345", City = "Musterstadt", Latitude = 52.5 },
                Pictures = new List<Picture> { new Picture { Type = ImageType.Gallery, FileName = "g.jpg" } },
                // Links without an address give no email or website.
                Hyperlinks = new List<Hyperlink> { new Hyperlink { Type = HyperlinkType.Email }, new Hyperlink { Type = HyperlinkType.Website } },
                Properties = new Dictionary<string, string> { { "Phone", "+49 (0) 123-45" }, { "ShortDescription", "Kurz." }, { "LongDescription", "Kurz. Lang." } },
            };
            var details = new ListingViewDetails(listing, "app", 4, 2);

            // The only picture is a gallery one, and it becomes the background URL; the sized
            // variant appends a fixed crop query.
            Assert.Equal("https://media.example/Public_Data/app/Listing/l1/img/g.jpg", details.BackgroundUrl);
            Assert.EndsWith("?heightratio=0.56&width=1080&mode=crop&quality=50&anchor=center", details.BackgroundUrlWidthHeight);
            Assert.False(details.LogoExists);
            // Phone keeps only digits and the plus sign: "+49 (0) 123-45" becomes "+49012345".
            Assert.Equal("+49012345", details.Phone);
            // The long description drops the part it shares with the short one: "Kurz. Lang."
            // minus "Kurz." leaves " Lang." with its leading space.
            Assert.Equal(" Lang.", details.LongDescription);
            Assert.Equal("12345 Musterstadt", details.StreetZipCity);
            // Latitude is exposed as a string.
            Assert.Equal("52.5", details.Latitude);
            Assert.Equal(("", ""), (details.Email, details.Website));
            // The Pcl details follow the same rule: links without an address give an empty email
            // and website.
            var pcl = new Pcl.ViewModels.ListingViewDetails(new Pcl.Listing { Hyperlinks = new List<Pcl.Base.Hyperlink> { new Pcl.Base.Hyperlink { Type = Pcl.Types.HyperlinkType.Email }, new Pcl.Base.Hyperlink { Type = Pcl.Types.HyperlinkType.Website } } }, "app", 4, 2);
            Assert.Equal(("", ""), (pcl.Email, pcl.Website));

            var vm = new ListingViewDetailsVM { LongDescription = "Nur lang" };
            // With only a long description set, the short description falls back to it.
            Assert.Equal("Nur lang", vm.ShortDescription);
            Assert.True(vm.ShortDescriptionExists);
            Assert.False(vm.PhoneExists);
        }
    }
}
