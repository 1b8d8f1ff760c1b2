/*
 * Holds the Result items and spelling data returned for one search.
 */
namespace SytaTia.Models.Std.SearchModels
{
    public class SearchResults
    {
        public SearchResults()
        {
            // Items starts empty rather than null, though its public setter can still replace it,
            // even with null.
            Items = new System.Collections.Generic.List<Result>();
        }
        public System.Collections.Generic.List<Result> Items
        {
            get;
            set;
        }

        public SpellingData Spelling
        {
            get;
            set;
        }
     }
}
