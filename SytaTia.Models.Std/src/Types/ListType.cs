/*
 * Two list kinds: listings, or the latest items.
 */
namespace SytaTia.Models.Std.Types
{
    public enum ListType
    {
        Listing,
        Latest
    }
}
