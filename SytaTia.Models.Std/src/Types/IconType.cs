namespace SytaTia.Models.Std.Types
{
    /// <summary>
    /// App icon slots per platform; NOTSET comes first, so it is the default value of an unset
    /// field.
    /// </summary>
    public enum IconType
    {
        NOTSET,
        /// <summary>
        /// iPhone - 60 x 60
        /// </summary>
        IOS120,
        /// <summary>
        /// iPad - 76 x 76
        /// </summary>
        IOS152,
        /// <summary>
        /// iPad Pro - 83.5 x 83.5
        /// </summary>
        IOS167,
        /// <summary>
        /// iPhone - 60 x 60
        /// </summary>
        IOS180,
        /// <summary>
        /// App Store - 1024 x 1024
        /// </summary>
        ITunes1024,
        /// <summary>
        /// Apple Watch Series 4 - 44 x 44
        /// </summary>
        ITunes87,
        /// <summary>
        /// Apple Watch - 40 x 40
        /// </summary>
        ITunes80,
        /// <summary>
        /// Apple Watch - 29 x 29
        /// </summary>
        ITunes58,
        /// <summary>
        /// Small – 36x36
        /// </summary>
        Android36,
        /// <summary>
        /// Medium - 48x48
        /// </summary>
        Android48,
        /// <summary>
        /// High Resolution - 72x72
        /// </summary>
        Android72,
        /// <summary>
        /// Extra high resolution - 96x96
        /// </summary>
        Android96,
        /// <summary>
        /// Google Play high resolution - 512 x 512px
        /// </summary>
        GooglePlay512
    }
}
