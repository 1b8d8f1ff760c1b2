/*
 * A review with author, mail, text and approval flag; Rating is unsigned, so never negative.
 */
namespace SytaTia.Models.Pcl.ViewModels
{
    public class ReviewViewModel : Atom
    {
        public string Autor { get; set; }
        public string Mail { get; set; }
        public string Text { get; set; }
        public bool IsApproved { get; set; }
        
        public uint Rating { get; set; }
    }
}
