/*
 * Form data for an appointment request: sender, phone, name, chosen date and a message.
 */
using System;

namespace SytaTia.Models.Pcl.ViewModels.Booking
{
    public class AppointmentViewModel
    {
        public string From { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }

        public DateTime Date { get; set; }
        
        public string Message { get; set; }
    }
}
