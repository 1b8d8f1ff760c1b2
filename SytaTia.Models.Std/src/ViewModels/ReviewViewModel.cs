/*
 * Review built on Atom: author, mail, text, an approval flag, and a rating that as a uint cannot
 * be negative.
 */
using System.Runtime.CompilerServices;

namespace SytaTia.Models.Std.ViewModels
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
