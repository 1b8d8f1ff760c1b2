/*
 * Names the kind of a Hyperlink, from social networks to website and email.
 */
namespace SytaTia.Models.Pcl.Types
{
    public enum HyperlinkType
    {
        Facebook,
        GooglePlus,
        Twitter,
        Website,
        Email,
        YouTube
    }
}
