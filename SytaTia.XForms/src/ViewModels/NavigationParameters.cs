using SytaTia.Models.Std.Types;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>The listing a listing screen opens.</summary>
    public class ListingViewModelNavigationParameter
    {
        public string ListingId { get; set; }
    }

    /// <summary>The route ("route") or contact ("contact") chosen to be shown around me.</summary>
    public class NIRouteSelectionNavigationData
    {
        public string Id { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// What a listing list shows: a category's listings, or the latest cards of a kind (ItemType)
    /// within a category.
    /// </summary>
    public class ListingListViewModelNavigationParameter
    {
        public string CategoryId { get; set; }
        public string CategoryTitle { get; set; }
        public ListType ListType { get; set; }
        public string ItemType { get; set; }
    }

    /// <summary>The page a web view shows.</summary>
    public class WebViewViewModelNavigationParameter
    {
        public string Url { get; set; }
        public string Title { get; set; }
    }
}
