/*
 * Groups the opening spans passed in by weekday into WorkingDay collections, each keyed by the
 * German day name and with its spans sorted by start. Days run Monday to Sunday, and a day with no
 * spans gets no group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Hours = SytaTia.Models.Std.WorkingHours.WorkingHours;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>One weekday's opening spans.</summary>
    public class WorkingDay : ObservableCollection<Hours>
    {
        public WorkingDay(string key, IEnumerable<Hours> spans) : base(spans) => Key = key;

        public string Key { get; }
    }

    /// <summary>
    /// A listing's opening hours by weekday, Monday first, each day's spans in time order.
    /// </summary>
    public class OpeningHoursViewModel : ViewModelBase
    {
        static readonly CultureInfo German = new CultureInfo("de-DE");
        ObservableCollection<WorkingDay> groupedWorkingTimes = new ObservableCollection<WorkingDay>();

        public ObservableCollection<WorkingDay> GroupedWorkingTimes { get => groupedWorkingTimes; set { groupedWorkingTimes = value; RaisePropertyChanged(() => GroupedWorkingTimes); } }

        public ICommand ItemSelectedCommand => new Command(() => { });

        public override Task InitializeAsync(object navigationData)
        {
            // DayOfWeek counts Sunday 0 to Saturday 6; adding 6 mod 7 maps Monday (1) to 0 and
            // Sunday (0) to 6, so Monday sorts first and Sunday last.
            GroupedWorkingTimes = new ObservableCollection<WorkingDay>(((IEnumerable<Hours>)navigationData)
                .GroupBy(h => h.Day)
                .OrderBy(g => ((int)g.Key + 6) % 7)
                .Select(g => new WorkingDay(German.DateTimeFormat.GetDayName(g.Key), g.OrderBy(h => h.Start))));
            return Task.CompletedTask;
        }
    }
}
