// Stand-in for Mono.Android: the Android types the heads use, doing what a phone would do in plain
// .NET (extras, display metrics, lifecycle calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Java.Lang
{
    public class Object
    {
    }

    public interface ICharSequence
    {
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    /// <summary>The device log: lines are kept and printed.</summary>
    public static class Log
    {
        public static List<string> Lines { get; } = new List<string>();

        public static int Debug(string tag, string msg)
        {
            Lines.Add($"D/{tag}: {msg}");
            Console.WriteLine($"[log] D/{tag}: {msg}");
            // Returns 0 here instead of the number of bytes written, as android.util.Log does, and
            // writes to the console and Lines rather than logcat.
            return 0;
        }
    }
}

namespace Android.OS
{
    /// <summary>String extras by key.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public bool ContainsKey(string key) => values.ContainsKey(key);
        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;
        public void PutString(string key, string value) => values[key] = value;
    }

    public enum BuildVersionCodes { N = 24, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at Q (API 29) here; on a phone, SdkInt reports the device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
    }

    public class DisplayMetrics
    {
        /// <summary>
        /// Fixed values for a 1080 by 1920 screen at density 3; on a phone they come from the
        /// display.
        /// </summary>
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3;
    }

    /// <summary>
    /// The head's resources: the ids its Resource class declares (made by aapt from its res
    /// folder), and the layouts it ships inside its assembly.
    /// </summary>
    public class Resources
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        readonly Assembly head;

        public Resources(Assembly head) => this.head = head;

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>The name of resource id in the head's Resource class, per type (Layout, Id, Drawable, Style).</summary>
        public string GetResourceEntryName(string type, int id)
        {
            var names = head.GetTypes().Where(t => t.Name == "Resource").SelectMany(t => t.GetNestedTypes()).Where(t => t.Name == type)
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Where(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)
                .Select(f => f.Name).ToList();
            return names.FirstOrDefault() ?? throw new NotFoundException($"Resource ID #0x{id:x} ({type})");
        }

        public int GetIdentifier(string name, string type)
        {
            var field = head.GetTypes().Where(t => t.Name == "Resource").SelectMany(t => t.GetNestedTypes()).Where(t => t.Name == type)
                .Select(t => t.GetField(name, BindingFlags.Public | BindingFlags.Static)).FirstOrDefault(f => f != null);
            return field == null ? 0 : (int)field.GetValue(null);
        }

        [Obsolete]
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable(GetResourceEntryName("Drawable", id));

        /// <summary>The layout file of id, as the head ships it.</summary>
        public XElement GetLayout(int id)
        {
            var name = GetResourceEntryName("Layout", id);
            var resource = head.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, "layout/" + name + ".xml", StringComparison.OrdinalIgnoreCase))
                ?? throw new NotFoundException("layout " + name);
            using (var stream = head.GetManifestResourceStream(resource))
            {
                return XElement.Load(stream);
            }
        }

        /// <summary>The package name in the head's manifest.</summary>
        public string PackageName
        {
            get
            {
                using (var stream = head.GetManifestResourceStream("AndroidManifest.xml"))
                {
                    return stream == null ? head.GetName().Name : (string)XElement.Load(stream).Attribute("package");
                }
            }
        }
    }
}

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public Android.OS.Bundle Extras { get; set; }

        public Intent PutExtra(string name, string value)
        {
            Extras = Extras ?? new Android.OS.Bundle();
            Extras.PutString(name, value);
            return this;
        }
    }

    public enum TrimMemory { Background = 40, Complete = 80, Moderate = 60, RunningCritical = 15, RunningLow = 10, RunningModerate = 5, UiHidden = 20 }

    public class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";

        public virtual Android.Content.Res.Resources Resources { get; protected set; }
        public virtual string PackageName => Resources?.PackageName;

        public virtual Java.Lang.Object GetSystemService(string name)
            => name == LayoutInflaterService ? new Android.Views.LayoutInflater(this) : null;
    }

    public class ContextWrapper : Context
    {
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.OS;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) => Actions = actions;

        public string[] Actions { get; }
    }

    /// <summary>The application: its context is the running activity.</summary>
    public class Application : ContextWrapper
    {
        public static Context Context { get; internal set; }
    }

    public class Service : ContextWrapper
    {
        public Service()
        {
            Resources = Application.Context?.Resources;
        }
    }

    /// <summary>
    /// An activity of a head. The host launches it (Launch), and it runs the lifecycle the phone
    /// would (OnCreate, then OnStart).
    /// </summary>
    public class Activity : ContextWrapper
    {
        public Intent Intent { get; set; } = new Intent();
        public Android.Views.View CurrentFocus { get; set; }
        /// <summary>
        /// Applies no theme; it only looks up the style's name, so an id missing from the head's
        /// Resource.Style class throws NotFoundException.
        /// </summary>
        public void SetTheme(int resId) => Resources.GetResourceEntryName("Style", resId);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
        }

        public virtual void OnTrimMemory(TrimMemory level)
        {
        }

        /// <summary>Starts the activity as the launcher does: create, then start.</summary>
        public static Activity Launch(Type activityType, Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.Resources = new Android.Content.Res.Resources(activityType.Assembly);
            activity.Intent = intent ?? new Intent();
            activity.CurrentFocus = new Android.Views.View(activity);
            Application.Context = activity;
            // Only OnCreate and OnStart run; Android would go on to OnResume, which this stub
            // never calls.
            activity.OnCreate(null);
            activity.OnStart();
            return activity;
        }

        /// <summary>The head's launcher activity.</summary>
        public static Type MainLauncher(Assembly head)
            => head.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
    }
}

namespace Android.Views
{
    using Android.Content;

    public enum SoundEffects { Click = 0 }

    public class View : Java.Lang.Object
    {
        public View(Context context) => Context = context;

        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context?.Resources;
        public int Id { get; set; }
        public List<View> Children { get; } = new List<View>();

        /// <summary>The sounds this view played.</summary>
        public void PlaySoundEffect(SoundEffects soundConstant) => Console.WriteLine("[device] sound " + soundConstant);

        public T FindViewById<T>(int id) where T : View
            => Id == id ? this as T : Children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null);
    }

    public abstract class ViewGroup : View
    {
        protected ViewGroup(Context context) : base(context) { }

        protected abstract void OnLayout(bool changed, int l, int t, int r, int b);

        /// <summary>
        /// Always passes changed as true; Android passes true only when the view's size or position
        /// changed.
        /// </summary>
        public void Layout(int l, int t, int r, int b) => OnLayout(true, l, t, r, b);
    }

    /// <summary>Builds views from the head's layout files; a TextView tag gives a TextView.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Context context;

        public LayoutInflater(Context context) => this.context = context;

        /// <summary>
        /// root is ignored: unlike Android, the inflated view is never attached to a given root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root = null) => Build(context.Resources.GetLayout(resource));

        View Build(XElement element)
        {
            var view = element.Name.LocalName == "TextView" ? new Android.Widget.TextView(context) : new View(context);
            var id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                view.Id = context.Resources.GetIdentifier(id.Substring(id.IndexOf('/') + 1), "Id");
            }
            view.Children.AddRange(element.Elements().Select(Build));
            return view;
        }
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
    }
}

namespace Android.Media
{
    public class AudioManager : Java.Lang.Object
    {
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    /// <summary>HTML turned into the text a TextView shows: tags go, breaks and paragraphs become new lines.</summary>
    public static class Html
    {
        class Spanned : Java.Lang.Object, ISpanned
        {
            readonly string text;

            public Spanned(string text) => this.text = text;

            public override string ToString() => text;
        }

        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        /// <summary>
        /// flags are ignored, and the result is plain text with no spans, unlike Android, which
        /// keeps styling such as bold as spans.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source ?? "", @"<\s*br\s*/?>|</\s*p\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return new Spanned(System.Net.WebUtility.HtmlDecode(text).Trim());
        }
    }
}

namespace Android.Widget
{
    using Android.Content;

    public class TextView : Android.Views.View
    {
        public enum BufferType { Normal, Spannable, Editable }

        public TextView(Context context) : base(context) { }

        public string Text { get; set; }

        public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString();
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        /// <summary>
        /// A Color with no value at all here, not opaque white as on Android.
        /// </summary>
        public static Color White => new Color();
    }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface DefaultBold { get; } = new Typeface();
    }

    /// <summary>A bitmap records what was drawn on it.</summary>
    public class Bitmap : Java.Lang.Object
    {
        public sealed class Config
        {
            public static Config Argb8888 { get; } = new Config();
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public List<string> Drawn { get; } = new List<string>();

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap { Width = width, Height = height };
    }

    public class Paint : Java.Lang.Object
    {
        public sealed class Style
        {
            public static Style Fill { get; } = new Style();
        }

        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public float TextSize { get; set; } = 12;

        /// <summary>
        /// SetStyle stores nothing, and SetTypeface below returns its argument without keeping it
        /// on the paint.
        /// </summary>
        public void SetStyle(Style style) { }
        public Typeface SetTypeface(Typeface typeface) => typeface;

        /// <summary>Glyphs are taken as 0.6 of the text size wide and 0.7 high.</summary>
        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Left = 0;
            bounds.Right = (int)(TextSize * 0.6 * (end - start));
            bounds.Top = -(int)(TextSize * 0.7);
            bounds.Bottom = 0;
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap) => Bitmap = bitmap;

        public Bitmap Bitmap { get; }

        /// <summary>
        /// Records a line on the bitmap instead of drawing pixels.
        /// </summary>
        public void DrawText(string text, float x, float y, Paint paint) => Bitmap.Drawn.Add($"text {text} at {x},{y}");
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable(string name) => Name = name;

        public string Name { get; }

        public void SetBounds(int left, int top, int right, int bottom) { }

        public void Draw(Canvas canvas) => canvas.Bitmap.Drawn.Add("drawable " + Name);
    }
}
