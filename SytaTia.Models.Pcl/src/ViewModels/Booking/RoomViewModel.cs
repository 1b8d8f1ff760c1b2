/*
 * Form data for a room booking: sender, name, room size, start and end times, and a message.
 */
using System;

namespace SytaTia.Models.Pcl.ViewModels.Booking
{
    public class RoomViewModel
    {
        public string From { get; set; }
        public string Name { get; set; }

        public int RoomSize { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        public string Message { get; set; }
    }
}
