/*
 * Holds the corrected form of a search query.
 */
namespace SytaTia.Models.Pcl.SearchModels
{
    public class SpellingData
    {
        public string CorrectedQuery { get; set; }
    }
}
