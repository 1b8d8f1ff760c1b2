/*
 * Launches an Android app head through its main activity and drives its side menu, settings, about
 * page, QR scanner and push services. Shared state lives in the Firebase messaging topic list, the
 * persisted settings, the device log and the platform's last alert, so each test resets or counts
 * what it reads before acting. The topic test relaunches the app to prove persisted switches are
 * applied again on start, then resets the one it left on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Messaging;
using Plugin.Settings;
using SytaTia.XForms.Pages;
using SytaTia.XForms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Platform = Xamarin.Forms.Platform.Android.Platform;
using Xunit;

namespace SytaTia.Tests
{
    [Collection("app")]
    public class SettingsScannerTests
    {
        /// <summary>
        /// Main activity type of the head that most tests launch.
        /// </summary>
        static readonly Type SyriVan = typeof(SytaTia.XForms.Droid.SyriVan.MainActivity);

        /// <summary>
        /// The menu fills asynchronously, so the entry is awaited before it is selected; Single
        /// fails the test if the title is missing or appears twice.
        /// </summary>
        static void Open(string entry)
        {
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            Ui.Eventually(() => menu.MenuItems.Any(m => m.Title == entry));
            menu.ItemSelectedCommand.Execute(menu.MenuItems.Single(m => m.Title == entry));
        }

        [Fact]
        public void Topic_switches_subscribe_at_once_persist_and_are_reapplied_at_the_next_start()
        {
            Ui.Launch(SyriVan);
            Open("Einstellungen");
            Ui.Eventually(() => Ui.Current is SettingsPage);
            var settings = (SettingsViewModel)Ui.Current.BindingContext;
            var topics = FirebaseMessaging.Instance.Topics;

            // Setting a switch subscribes or unsubscribes at once: the topic list is checked
            // straight after, without waiting.
            settings.EventNotifications = true;
            settings.TrafficNotifications = true;
            Assert.Contains("event", topics);
            settings.EventNotifications = false;
            Assert.DoesNotContain("event", topics);
            // The false default argument would make this pass only if a stored value is read, so
            // the switch is shown to persist.
            Assert.False(CrossSettings.Current.GetValueOrDefault("event", true));

            // Clearing the topics before the relaunch means any topic present afterwards was
            // subscribed again from the stored settings.
            topics.Clear();
            Ui.Launch(SyriVan);
            // Only topics the settings manage are compared, so other subscriptions made at start
            // do not affect the result.
            Assert.Equal(new[] { "traffic" }, topics.Where(t => SettingsViewModel.Topics.Contains(t)));
            Open("Einstellungen");
            Ui.Eventually(() => Ui.Current is SettingsPage);
            Assert.True(((SettingsViewModel)Ui.Current.BindingContext).TrafficNotifications);
            // The traffic switch is stored as false again so that later launches in this
            // collection do not resubscribe it.
            CrossSettings.Current.AddOrUpdateValue("traffic", false);
        }

        [Fact]
        public void Settings_open_about_with_the_version_and_the_store_page_of_the_app()
        {
            Ui.Launch(SyriVan);
            Open("Einstellungen");
            Ui.Eventually(() => Ui.Current is SettingsPage);
            var settings = (SettingsViewModel)Ui.Current.BindingContext;
            settings.OpenStoreReviewPageCommand.Execute(null);
            Assert.Equal("open market://details?id=com.syrivan.app", DeviceLog.Entries.LastOrDefault());
            settings.OpenAboutCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is AboutPage);
            // The version is read from the first cell of the first section of the about page's
            // table.
            var version = ((TableView)((ContentPage)Ui.Current).Content).Root[0][0] as TextCell;
            Assert.Equal(SytaTia.XForms.App.Version, version.Detail);
        }

        [Theory]
        [InlineData("https://shop.media-house.example/angebot", null)]
        [InlineData("http://town-portal.example", null)]
        [InlineData("https://evilmedia-house.example/x", "QR Code nicht erkannt.")]
        [InlineData("tel:0301234", "QR Code nicht erkannt.")]
        [InlineData("Hallo Welt", "Keine gültige URL erkannt.")]
        public void Scanner_opens_partner_links_and_alerts_for_anything_else(string scanned, string alert)
        {
            Ui.Launch(SyriVan);
            // The menu is opened first so the test can show that choosing the scanner closes it
            // again.
            Ui.Main.IsPresented = true;
            Open("QR-Code scannen");
            Ui.Eventually(() => Ui.Current is ZXing.Net.Mobile.Forms.ZXingScannerPage);
            Assert.False(Ui.Main.IsPresented);
            var scanner = (ZXing.Net.Mobile.Forms.ZXingScannerPage)Ui.Current;
            // A leftover alert from an earlier test would satisfy the checks, so it is cleared,
            // and the log size is kept to prove that nothing is opened on failure.
            Platform.Alert = null;
            var logged = DeviceLog.Entries.Count;

            // Links on the partner hosts are opened, while a lookalike host, a non-web scheme and
            // plain text each end with an alert.
            scanner.Scan(scanned);

            Ui.Eventually(() => Ui.Current is HomePage);
            Assert.False(scanner.IsScanning);
            if (alert == null)
            {
                // The expected entry goes through Uri because its text form normalises the
                // address, for example adding a trailing slash to an address with no path.
                Assert.Equal("open " + new Uri(scanned), DeviceLog.Entries.Last());
                Assert.Null(Platform.Alert);
            }
            else
            {
                Assert.Equal(alert, Platform.Alert.Message);
                Assert.Equal(logged, DeviceLog.Entries.Count);
            }
        }

        [Theory]
        [InlineData(typeof(SytaTia.XForms.Droid.SyriVan.MainActivity), "D/MyFirebaseIIDService: Refreshed token: tok-1")]
        [InlineData(typeof(SytaTia.XForms.Droid.Elnolio.MainActivity), "D/MyFirebaseIIDService: Refreshed token received: yes")]
        public void Push_services_log_new_tokens_and_messages(Type head, string tokenLine)
        {
            Ui.Launch(head);
            Firebase.Iid.FirebaseInstanceId.Deliver(head.Assembly, "tok-1");
            Assert.Equal(tokenLine, Android.Util.Log.Lines.Last());
            // The message payload is keyed by link and uses the head's namespace so that each
            // head's log line is distinct.
            Firebase.Messaging.FirebaseMessaging.Deliver(head.Assembly, new Dictionary<string, string> { { "link", "listing/" + head.Namespace } });
            Assert.Equal("D/MyFirebaseMsgService: link : listing/" + head.Namespace, Android.Util.Log.Lines.Last());
        }
    }
}
