namespace SytaTia.Models.Std.Types
{
    /// <summary>
    /// Kinds of message payload.
    /// </summary>
    public enum PayloadType
    {
        Listing, // Mobil Push Notification
        Message, 
        MessageError, // Email Service Error,
        Review, // Buy and Book only
        Claim // Buy and Book only
    }
}
