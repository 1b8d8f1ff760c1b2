/*
 * Builds one static table of icon glyphs in the static constructor, so the list is filled before
 * any code first reads Icons. Each entry pairs an icon name with a character in the Unicode
 * Private Use Area. The 36 codes run in order from U+E900 to U+E923 with no gaps. The property has
 * no setter, but the list it returns can still be changed by callers.
 */
using Plugin.Iconize;
using System.Collections.Generic;

namespace SytaTia.XForms
{
	public static class FontEhs2Collection
	{
		/// <summary>
		/// The icons
		/// </summary>
		public static IList<IIcon> Icons { get; }

		/// <summary>
		/// Initializes static members of the <see cref="FontEhs2Collection"/> class.
		/// </summary>
		static FontEhs2Collection()
		{
			// The getter-only property can be assigned only here or in an initializer, and this
			// must run before the Add calls below.
			Icons = new List<IIcon>();

			// IList<IIcon>.Add takes a single IIcon, so these name and character calls resolve to
			// an Add extension method from an imported namespace.
			Icons.Add("ehs2-Krefeld_Wappen", '\ue900');
			Icons.Add("ehs2-Krefeld_life", '\ue901');
			Icons.Add("ehs2-Krefeld_Pinguine", '\ue902');
			Icons.Add("ehs2-Krefeld_SWK", '\ue903');
			Icons.Add("ehs2-Krefeld_SWK-Card", '\ue904');
			Icons.Add("ehs2-Krefeld_unterwegs", '\ue905');
			Icons.Add("ehs2-Krefeld_Stadtmobil", '\ue906');
			Icons.Add("ehs2-Krefeld_gsak", '\ue907');
			Icons.Add("ehs2-Krefeld_sauberline", '\ue908');
			Icons.Add("ehs2-Krefeld_erleben", '\ue909');
			Icons.Add("ehs2-Krefeld_Bayer", '\ue90a');
			Icons.Add("ehs2-Krefeld_rp_online", '\ue90b');
			Icons.Add("ehs2-Krefeld_krone", '\ue90c');
			Icons.Add("ehs2-Krefeld_top", '\ue90d');
			Icons.Add("ehs2-Krefeld_kr-tv", '\ue90e');
			Icons.Add("ehs2-Krefeld_swk-live", '\ue90f');
			Icons.Add("ehs2-Krefeld_wirtschaft", '\ue910');
			Icons.Add("ehs2-Krefeld_port01", '\ue911');
			Icons.Add("ehs2-Krefeld_open-air_kino", '\ue912');
			Icons.Add("ehs2-Schoenebeck_erleben", '\ue913');
			Icons.Add("ehs2-Potsdam_erleben", '\ue914');
			Icons.Add("ehs2-Eberswalde_Rathauspassage", '\ue915');
			Icons.Add("ehs2-Eberswalde_CG_Barnim", '\ue916');
			Icons.Add("ehs2-Eberswalde_erleben", '\ue917');
			Icons.Add("ehs2-Magdeburg_1FC", '\ue918');
			Icons.Add("ehs2-Magdeburg_IG_Innenstadt", '\ue919');
			Icons.Add("ehs2-Magdeburg_Pro_Magdeburg", '\ue91a');
			Icons.Add("ehs2-Magdeburg_SCM", '\ue91b');
			Icons.Add("ehs2-Magdeburg_erleben", '\ue91c');
			Icons.Add("ehs2-Magdeburg_Sparkasse", '\ue91d');
			Icons.Add("ehs2-Panoramatour", '\ue91e');
			Icons.Add("ehs2-Partner", '\ue91f');
			Icons.Add("ehs2-Berlin_erleben", '\ue920');
			Icons.Add("ehs2-Pfeife_Spitzensport_erleben", '\ue921');
			Icons.Add("ehs2-HeimatSponsor-Herz_schwarz", '\ue922');
			Icons.Add("ehs2-HeimatSponsorQRC_schwarz", '\ue923');
		}
	}
}
