/*
 * Models an app order with its target platforms and its icons, each icon pairing an IconType size
 * with a file path.
 */
using SytaTia.Models.Pcl.Types;
using System;
using System.Collections.Generic;

namespace SytaTia.Models.Pcl.OrderModels
{
    public class Icon
    {
        public IconType Type { get; set; }
        public string Path { get; set; }
    }


    public class AppOrder
    {
        /// <summary>
        /// Private, so only code inside AppOrder can call it; it starts Icons as an empty list so
        /// adding icons needs no null check.
        /// </summary>
        private AppOrder()
        {
            Icons = new List<Icon>();
        }

        public string Title { get; set; }
        public int Capacity { get; set; }
        public string OrderId { get; set; }
        public string UserId { get; set; }
        public DateTime Created { get; set; }
        public DateTime Accepted { get; set; }
        public bool Completed { get; set; }

        public bool Android { get; set; }
        public bool IOS { get; set; }
        public bool Web { get; set; }

        public List<Icon> Icons { get; set; }
    }
}
