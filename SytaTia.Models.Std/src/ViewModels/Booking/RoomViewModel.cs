/*
 * Room booking request: sender, name, room size, start and end time, and a message.
 */
using System;

namespace SytaTia.Models.Std.ViewModels.Booking {
	public class RoomViewModel {
		public String From { get; set; }
		public String Name { get; set; }
		public Int32 RoomSize { get; set; }
		public DateTime Start { get; set; }
		public DateTime End { get; set; }
		public String Message { get; set; }
	}
}
