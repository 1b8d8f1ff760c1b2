/*
 * Tells whether a list shows listings or the latest items.
 */
namespace SytaTia.Models.Pcl.Types
{
    public enum ListType
    {
        Listing,
        Latest,
    }
}
