/*
 * Title and URL of one web search result, both plain strings over private fields.
 */
namespace SytaTia.Models.Std.SearchModels
{
    public class Result   //Web-Result
    {
        private string title;
        private string url;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }
}
