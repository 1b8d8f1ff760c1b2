using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xunit;

namespace SytaTia.Tests
{
    /// <summary>
    /// Starts the portal stand-in once and points the app at it; app tests share the App statics,
    /// so they run one after another in this collection.
    /// </summary>
    public class PortalFixture : IDisposable
    {
        readonly Microsoft.AspNetCore.Builder.WebApplication portal;

        public PortalFixture()
        {
            // Port 0: the system gives a free port, so other runs and programs don't collide.
            portal = SytaTia.Portal.PortalServer.Start("http://127.0.0.1:0", Path.Combine(AppContext.BaseDirectory, "portal.json"));
            Environment.SetEnvironmentVariable("SYTATIA_API", portal.Urls.First());
            // The phone's private folder (the heads' Storage) and settings file.
            var home = Path.Combine(Path.GetTempPath(), "sytatia-tests-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("SYTATIA_SETTINGS", Path.Combine(home, "settings.json"));
        }

        public void Dispose() => portal.StopAsync().GetAwaiter().GetResult();
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<PortalFixture>
    {
    }

    public static class Ui
    {
        /// <summary>Waits up to five seconds for the app's loads to bring the condition about.</summary>
        public static void Eventually(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Boots the app as a head does: Forms.Init, then the App with the head's arguments; waits
        /// for the home page unless the start is expected to end elsewhere.
        /// </summary>
        public static SytaTia.XForms.App Boot(bool toHome = true)
        {
            Forms.Init(new Android.Content.Context(), null);
            var app = new SytaTia.XForms.App("portal.example", "APP_KEY_PLACEHOLDER", "#ffb644");
            if (toHome)
            {
                Started();
            }
            return app;
        }

        /// <summary>Starts a head as the launcher does, with an optional deep link.</summary>
        public static Android.App.Activity Launch(Type activity, string link = null)
        {
            var intent = new Android.Content.Intent();
            if (link != null)
            {
                intent.PutExtra("link", link);
            }
            var launched = Android.App.Activity.Launch(activity, intent);
            Started();
            return launched;
        }

        /// <summary>Waits until the start has put the home page at the root of the detail.</summary>
        static void Started() => Eventually(() => (Main.Detail as NavigationPage)?.RootPage is SytaTia.XForms.Pages.HomePage);

        /// <summary>The view model of the page on screen.</summary>
        public static T Vm<T>() => (T)Current.BindingContext;

        /// <summary>Waits for the dialog, answers it and returns its message.</summary>
        public static string Answer(bool ok = true)
        {
            Eventually(() => Acr.UserDialogs.UserDialogs.Pending != null);
            var dialog = Acr.UserDialogs.UserDialogs.Pending;
            dialog.Answer(ok);
            return dialog.Message;
        }

        public static SytaTia.XForms.Pages.MainPage Main => (SytaTia.XForms.Pages.MainPage)Application.Current.MainPage;

        public static Page Current => (Main.Detail as NavigationPage)?.CurrentPage;

        /// <summary>Taps row index of the list as the user would.</summary>
        public static void Tap(ListView list, int index)
        {
            var cell = list.TemplatedItems[index];
            list.NotifyRowTapped(index, cell);
        }

        /// <summary>Scrolls row index of the list into view.</summary>
        public static void Show(ListView list, int index) => list.SendCellAppearing(list.TemplatedItems[index]);

        public static System.Collections.Generic.List<string> Labels(Element root)
            => root is Label label ? new System.Collections.Generic.List<string> { label.Text } : root.LogicalChildren.SelectMany(Labels).ToList();

        public static System.Collections.Generic.IEnumerable<T> FindAll<T>(Element root) where T : Element
            => root.LogicalChildren.OfType<T>().Concat(root.LogicalChildren.SelectMany(FindAll<T>));

        public static T Find<T>(Element root) where T : Element
            => root.LogicalChildren.OfType<T>().FirstOrDefault() ?? root.LogicalChildren.Select(Find<T>).FirstOrDefault(found => found != null);
    }
}
