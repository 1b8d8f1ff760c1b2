using System.Collections.Generic;

namespace SytaTia.Models.Std.ViewModels
{
    /// <summary>
    /// A list filter: its name, the values to pick from and the picked one.
    /// </summary>
    public class Filter
    {
        public string Name { get; set; }
        public List<string> Value { get; set; }
        public string Selected { get; set; }
    }
}
