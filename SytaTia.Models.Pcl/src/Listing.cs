using System;
using System.Collections.Generic;
using SytaTia.Models.Pcl.Base;

namespace SytaTia.Models.Pcl
{
    /// <summary>
    /// A listing (business, place) as the portal stores it; also used for the user's private
    /// contacts, which keep their phone under Properties["Phone"].
    /// </summary>
    public class Listing : Atom
    {
        public Address Address { get; set; }
        public List<Picture> Pictures { get; set; }
        public List<Hyperlink> Hyperlinks { get; set; }
        public Category Category { get; set; }
        public Boolean Pano { get; set; }
        public Dictionary<string, string> Properties { get; set; }
        public Boolean IsPartner { get; set; }

        /// <summary>
        /// The phone stored under Properties["Phone"], or an empty string when there is none (the
        /// dialer refuses it).
        /// </summary>
        public string GetPhoneNumber()
        {
            if (this.Properties != null && this.Properties.TryGetValue("Phone", out var phone) && phone != null)
            {
                return phone;
            }
            return String.Empty;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
