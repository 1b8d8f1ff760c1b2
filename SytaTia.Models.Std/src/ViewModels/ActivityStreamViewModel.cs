using System.Collections.Generic;

namespace SytaTia.Models.Std.ViewModels
{
    /// <summary>
    /// One page of an app's card feed.
    /// </summary>
    public class ActivityStreamViewModel : IActivityStream
    {
        public List<CardViewModel> Cards { get; set; } = new List<CardViewModel>();
        public string AppId { get; set; }
    }
}
