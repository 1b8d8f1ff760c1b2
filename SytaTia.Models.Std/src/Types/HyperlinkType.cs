/*
 * Kinds of link a Hyperlink can carry: social sites, website, email.
 */
namespace SytaTia.Models.Std.Types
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
