using System;
using System.Collections.ObjectModel;
using SytaTia.Models.Std.Base;

namespace SytaTia.Models.Std.ViewModels
{
    /// <summary>
    /// A news item, event or offer of a listing, as its details page shows it.
    /// </summary>
    public class NewsViewModel : Atom
    {
        public string BackgroundUrl { get; set; }
        public string HeadLine { get; set; }
        public string BelongsToId { get; set; }
        public string BelongsToName { get; set; }
        public string Message { get; set; }
        public ObservableCollection<Hyperlink> Hyperlinks { get; set; } = new ObservableCollection<Hyperlink>();

        /// <summary>The creation day as the app shows dates, e.g. "05.11.2026".</summary>
        public string DisplayDateString => Created.ToString("dd.MM.yyyy");
    }
}
