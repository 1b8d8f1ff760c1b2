/*
 * A search hit holding its title and URL as field-backed strings, both null until set.
 */
namespace SytaTia.Models.Pcl.SearchModels
{
    public class Result
    {
        string title;
        string url;

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
    }
}
