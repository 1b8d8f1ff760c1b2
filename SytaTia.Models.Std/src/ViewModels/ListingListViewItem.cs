/*
 * Flattens a ListingSimpleViewModel into the values one list row shows. The mapping constructor
 * copies fields once and derives the address strings, the logo and background URLs from the app
 * id, and email, website and phone with their Exists flags. Label getters format Distance and
 * RatingAverage on each read; IsOpen, OpeningHoursExists and the image sizes are left for callers
 * to set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SytaTia.Models.Std;
using SytaTia.Models.Std.WorkingHours;
using SytaTia.Models.Std.Base;
using SytaTia.Models.Std.Types;
using SytaTia.Models.Std.ViewModels;
namespace SytaTia.Models.Std.ViewModels
{
	public class ListingListViewItem
	{
		#region properties
		private List<Hyperlink> Hyperlinks { get; set; }

		private Dictionary<string, string> Properties { get; set; }		// listing properties
		public String Id { get; set; }
		public String Name { get; set; }
		public String Street { get; set; }
		public String ZipCity { get; set; }
		public String StreetZipCity { get; set; }
		public String LogoUrl { get; set; }
		public Boolean LogoExists { get; set; }
		public Boolean BackgroundExists { get; set; }
		public String BackgroundUrl { get; set; }
		public String BackgroundUrlWidthHeight {
			get {
				return this.BackgroundExists ? this.BackgroundUrl : "";
			}

		}
		public Int32 Level { get; set; }
		public Double Latitude { get; set; }
		public Double Longitude { get; set; }
		public Double Distance { get; set; }
		public Boolean ShowDistanceLabel {
			get {
				if (this.Distance > 0) return true;
				return false;
			}
		}
		/// <summary>
		/// Distance is treated as kilometres. Zero gives an empty string; 0.9 and above prints one
		/// decimal with km (1.234 gives 1.2km); below that it is scaled to whole metres (0.45 gives
		/// 450m). Formatting uses the current culture's decimal separator.
		/// </summary>
		public String DistanceLabel {
			get {
				var label = String.Empty;
				if (this.Distance == 0) {
					return label;
				}
				if (this.Distance >= 0.9) {
					return $"{this.Distance:0.0}km";    
				}
				return $"{this.Distance*1000:0}m";
			}
		}

		public Boolean ShowRatingAverageLabel {
			get {
				if (this.RatingAverage > 0) return true;
				return false;
			}
		}
		/// <summary>
		/// Prints ∅ and one decimal, for example 4.36 gives ∅4.4; zero or negative averages give an
		/// empty string, matching ShowRatingAverageLabel.
		/// </summary>
		public String RatingAverageLabel {
			get {
				if (this.RatingAverage > 0) {
					return $"∅{this.RatingAverage:0.0}";
				}
				return String.Empty;
			}
		}

		public Boolean PanoExists { get; set; }
		public double RatingAverage { get; set; }
		public double ImageWidth { get; set; }

		public double ImageHeight { get; set; }
		public Boolean EmailExists { get; set; }
		public String Email { get; set; }
		public Boolean PhoneExists { get; set; }
		public String Phone { get; set; }
		public Boolean WebsiteExists { get; set; }
		public String Website { get; set; }
		public Boolean IsOpen { get; set; }
		public Boolean OpeningHoursExists { get; set; }

		#endregion properties

		#region constructor
		public ListingListViewItem()
		{

		}

		public ListingListViewItem(ListingSimpleViewModel listing, String appId)
		{
			this.Id = listing.Id;
			this.RatingAverage = listing.RatingAverage;
			this.Hyperlinks = listing.Hyperlinks;
			this.Level = listing.Level;
			this.Name = listing.Name;
			this.Street = listing.Street;
			// A null zip or city leaves a stray space; if both are null, the result is a single
			// space.
			this.ZipCity = String.Format("{0} {1}", listing.Zip, listing.City);
			// The comma appears only when a street exists: S, Z C with a street, and Z C without
			// one.
			if (!String.IsNullOrEmpty(listing.Street)) {
				this.StreetZipCity = String.Format("{0}, {1} {2}", listing.Street, listing.Zip, listing.City);
			} else {
				this.StreetZipCity = String.Format("{0} {1}", listing.Zip, listing.City);
			}
			this.Latitude = listing.Latitude;
			this.Longitude = listing.Longitude;
			this.PanoExists = listing.Pano;
			this.Properties = listing.Properties;
			this.Distance = listing.Distance;

			// A logo URL is built only when the file name is non-blank, this.Id is non-empty and
			// appId is non-blank. Otherwise LogoUrl stays null and LogoExists is false, and the
			// background block below follows the same rule.
			if (!String.IsNullOrWhiteSpace(listing.Logo?.FileName) && !String.IsNullOrEmpty(this.Id) && !String.IsNullOrWhiteSpace(appId)) {
				this.LogoUrl = $"https://media.example/Public_Data/{appId}/Listing/{this.Id}/img/{listing.Logo?.FileName}";

				this.LogoExists = true;
			} else {
				this.LogoExists = false;
			}
			if (!String.IsNullOrWhiteSpace(listing.Background?.FileName) && !String.IsNullOrEmpty(this.Id) && !String.IsNullOrWhiteSpace(appId)) {
				this.BackgroundUrl = $"https://media.example/Public_Data/{appId}/Listing/{this.Id}/img/{listing.Background?.FileName}";
				this.BackgroundExists = true;
			} else {
				this.BackgroundExists = false;
			}

			if (this.Hyperlinks != null) {
				
				// Any and Find both stop at the first Email-type link, so a null Href on that link
				// makes EmailExists false even if a later one has an address; mailto: is stripped.
				// With no hyperlinks, Email and Website stay null.
				this.EmailExists = this.Hyperlinks.Any(item => item.Type == HyperlinkType.Email) && this.Hyperlinks.Find(item => item.Type == HyperlinkType.Email).Href != null;
				this.Email = this.EmailExists ? this.Hyperlinks.Find(item => item.Type == HyperlinkType.Email)?.Href?.ToString().Replace("mailto:","") : "";
				
				this.WebsiteExists = this.Hyperlinks.Any(item => item.Type == HyperlinkType.Website) && this.Hyperlinks.Find(item => item.Type == HyperlinkType.Website).Href != null;
				this.Website = this.WebsiteExists ? this.Hyperlinks.Find(item => item.Type == HyperlinkType.Website)?.Href?.ToString() : "";
			}
			if (this.Properties != null) {
				// Phone counts only when the key exists with a non-empty value; with null
				// Properties, Phone stays null and PhoneExists false.
				this.PhoneExists = this.Properties.ContainsKey("Phone");
				this.Phone = this.PhoneExists ? this.Properties["Phone"] : "";
				if (String.IsNullOrEmpty(this.Phone))
				{
					this.PhoneExists = false;
				}
			}
		}

		#endregion constructor
	}
}
