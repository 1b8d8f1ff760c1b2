/*
 * Table booking request: sender, phone, name, table size, date and a message.
 */
using System;

namespace SytaTia.Models.Std.ViewModels.Booking {
	public class TableViewModel {
		public String From { get; set; }
		public String Phone { get; set; }
		public String Name { get; set; }
		public Int32 TableSize { get; set; }
		public DateTime Date { get; set; }
		public String Message { get; set; }
	}
}
