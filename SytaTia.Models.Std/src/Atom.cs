using System;

namespace SytaTia.Models.Std
{
    /// <summary>
    /// Common entity base: id, display name and creation time.
    /// </summary>
    public class Atom
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public DateTime Created { get; set; }
    }
}
