/*
 * Holds a search's result items and spelling data; construction starts the item list empty.
 */
using System.Collections.Generic;


namespace SytaTia.Models.Pcl.SearchModels
{
    public class SearchResults
    {
        public SearchResults()
        {
            Items = new List<Result>();
        }
        public List<Result> Items { get; set; }
        public SpellingData Spelling { get; set; }


    }

}
