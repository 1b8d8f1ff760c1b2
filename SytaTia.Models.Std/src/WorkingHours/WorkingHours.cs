using System;

namespace SytaTia.Models.Std.WorkingHours
{
    /// <summary>
    /// One opening span of a listing on one weekday.
    /// </summary>
    public class WorkingHours
    {
        public DayOfWeek Day { get; set; }
        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
    }
}
