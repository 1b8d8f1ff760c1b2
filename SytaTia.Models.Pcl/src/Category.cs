using System.Collections.Generic;

namespace SytaTia.Models.Pcl
{
    /// <summary>
    /// A listing category with its icon and sub-categories.
    /// </summary>
    public class Category : Atom
    {
        public string Icon { get; set; }
        public List<Category> Children { get; set; }
    }
}
