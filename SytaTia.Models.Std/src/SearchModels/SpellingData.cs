/*
 * Holds a corrected search query string as one settable property.
 */
namespace SytaTia.Models.Std.SearchModels
{
    public class SpellingData
    {
        public string CorrectedQuery { get; set; }
    }
}
