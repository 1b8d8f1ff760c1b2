using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Plugin.Settings;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// The push-topic switches, each kept in the settings and applied to the head's notifications
    /// at once; About and the store page.
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        /// <summary>The push topics, each also the key of its switch in the settings.</summary>
        public static readonly IList<string> Topics = new[] { "promotion", "event", "local", "sport", "tourism", "traffic" };

        public bool PromotionNotifications { get => Get("promotion"); set => Set("promotion", value); }
        public bool EventNotifications { get => Get("event"); set => Set("event", value); }
        public bool LocalNotifications { get => Get("local"); set => Set("local", value); }
        public bool SportNotifications { get => Get("sport"); set => Set("sport", value); }
        public bool TourismNotifications { get => Get("tourism"); set => Set("tourism", value); }
        public bool TrafficNotifications { get => Get("traffic"); set => Set("traffic", value); }

        public ICommand OpenAboutCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(AboutViewModel)));
        public ICommand OpenStoreReviewPageCommand => new Command(async () => await Launcher.OpenAsync($"market://details?id={App.AppStoreId}"));

        static bool Get(string topic) => CrossSettings.Current.GetValueOrDefault(topic, false);

        void Set(string topic, bool on, [CallerMemberName] string property = null)
        {
            CrossSettings.Current.AddOrUpdateValue(topic, on);
            DependencyService.Get<ICloudNotifications>()?.Topic(topic, on);
            RaisePropertyChanged(property);
        }
    }
}
