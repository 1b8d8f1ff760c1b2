/*
 * An app order with title, capacity, order ids, timestamps, target platform flags and a list of
 * icons, each icon an IconType paired with a path.
 */
using System;
using System.Collections.Generic;
using SytaTia.Models.Std.Types;

namespace SytaTia.Models.Std.OrderModels
{
    public class Icon
    {
        public IconType Type { get; set; }
        public string Path { get; set; }
    }

    public class AppOrder
    {
        /// <summary>
        /// Private, so code outside the class cannot call it directly; it starts Icons as an empty
        /// list rather than null.
        /// </summary>
        private AppOrder()
        {
            this.Icons = new List<Icon>();
        }

        //NativeApp settings
        public String Title { get; set; }
        public Int32 Capacity { get; set; }

        // Order
        public String OrderId { get; set; }
        public String UserId { get; set; }
        public DateTime Created { get; set; }
        public DateTime Accepted { get; set; }
        public Boolean Completed { get; set; }
        public Boolean Android { get; set; }
        public Boolean IOS { get; set; }
        public Boolean Web { get; set; }
        public List<Icon> Icons { get; set; }
    }
}
