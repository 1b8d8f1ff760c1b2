/*
 * Tags what a payload carries: a listing, message, error, review or claim.
 */
namespace SytaTia.Models.Pcl.Types
{
    public enum PayloadType
    {
        Listing,
        Message,
        MessageError,
        Review,
        Claim
    }
}
