/*
 * Appointment request: sender, phone, name, requested date and a free-text message.
 */
using System;

namespace SytaTia.Models.Std.ViewModels.Booking {
	public class AppointmentViewModel {
		public String From { get; set; }
		public String Phone { get; set; }
		public String Name { get; set; }
		public DateTime Date { get; set; }
		public String Message { get; set; }
	}
}
