/*
 * Form data for a table reservation: sender, phone, name, table size, date and a free message.
 */
using System;

namespace SytaTia.Models.Pcl.ViewModels.Booking
{
    public class TableViewModel
    {
        public string From { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }

        public int TableSize { get; set; }
        public DateTime Date { get; set; }

        public string Message { get; set; }
    }
}
