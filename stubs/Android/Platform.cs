// Stand-in for Xamarin.Forms.Platform.Android: the activity base that loads the app, and renderers.
// A renderer registered with [assembly: ExportRenderer] is created for its element when the element
// joins the shown app, then laid out once.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        /// <summary>As in Forms, the first type is the element and the second its renderer.</summary>
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
            Element = handler;
            Renderer = target;
        }

        public Type Element { get; }
        public Type Renderer { get; }
    }
}

namespace Xamarin.Forms.Platform.Android.AppLinks
{
    public static class AndroidAppLinks
    {
        /// <summary>
        /// Does nothing, whereas the real Init sets up app-link indexing for the activity.
        /// </summary>
        public static void Init(global::Android.App.Activity activity)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        void SetElement(VisualElement element);
        void Layout(int l, int t, int r, int b);
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
            {
                old.PropertyChanged -= OnElementPropertyChanged;
            }
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
            if (Element != null)
            {
                Element.PropertyChanged += OnElementPropertyChanged;
            }
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The native control is never laid out or sized here, unlike Forms' ViewRenderer, which
        /// lays out its Control to the given bounds.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }

        [Obsolete("Use ViewRenderer(Context)")]
        protected ViewRenderer() : base(global::Android.App.Application.Context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    /// <summary>A label shown as a TextView with its text.</summary>
    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context) { }

        [Obsolete("Use LabelRenderer(Context)")]
        public LabelRenderer() { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new global::Android.Widget.TextView(Context));
                }
                Control.Text = e.NewElement.Text;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only Text is followed; FormattedText, colours and fonts are not copied to the
            // TextView, unlike Forms' LabelRenderer.
            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                Control.Text = Element.Text;
            }
        }
    }

    /// <summary>The renderers of the shown app, by element.</summary>
    public static class Platform
    {
        static readonly Dictionary<Type, Type> registered = new Dictionary<Type, Type>();
        static readonly Dictionary<VisualElement, IVisualElementRenderer> renderers = new Dictionary<VisualElement, IVisualElementRenderer>();

        /// <summary>The renderers the head exports; a phone runs one head.</summary>
        internal static void RegisterAll(Assembly head)
        {
            registered.Clear();
            foreach (var export in head.GetCustomAttributes<ExportRendererAttribute>())
            {
                registered[export.Element] = export.Renderer;
            }
        }

        /// <summary>An alert a page raised, until it is answered.</summary>
        public static Xamarin.Forms.Internals.AlertArguments Alert { get; set; }

        public static IVisualElementRenderer GetRenderer(VisualElement element)
            => element != null && renderers.TryGetValue(element, out var renderer) ? renderer : null;

        static Type HandlerFor(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                if (registered.TryGetValue(type, out var handler))
                {
                    return handler;
                }
            }
            return null;
        }

        internal static void Attach(Context context, Element element)
        {
            // Shown: what the element held back for the platform (an alert, say) now runs.
            if (element is VisualElement shown)
            {
                ((IVisualElementController)shown).IsPlatformEnabled = true;
            }
            if (!(element is VisualElement visual) || renderers.ContainsKey(visual))
            {
                return;
            }
            var handler = HandlerFor(element.GetType());
            if (handler == null)
            {
                return;
            }
            var renderer = (IVisualElementRenderer)(handler.GetConstructor(new[] { typeof(Context) }) != null
                ? Activator.CreateInstance(handler, context)
                : Activator.CreateInstance(handler, true));
            renderers[visual] = renderer;
            renderer.SetElement(visual);
            var size = context.Resources.DisplayMetrics;
            // Each renderer is laid out once, at the full display size, where Forms lays out each
            // renderer to its element's bounds on every layout pass.
            renderer.Layout(0, 0, size.WidthPixels, size.HeightPixels);
        }

        internal static void Show(Context context, Application application)
        {
            MessagingCenter.Subscribe<Page, Xamarin.Forms.Internals.AlertArguments>(application, Page.AlertSignalName, (page, alert) => Alert = alert);
            application.DescendantAdded += (sender, e) => Attach(context, e.Element);
            foreach (var element in application.Descendants())
            {
                Attach(context, element);
            }
        }
    }

    /// <summary>The activity base of the heads: it shows a Forms application.</summary>
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int ToolbarResource { get; set; }
        public static int TabLayoutResource { get; set; }

        public Application Application { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var inflater = new global::Android.Views.LayoutInflater(this);
            inflater.Inflate(ToolbarResource);
            inflater.Inflate(TabLayoutResource);
        }

        protected void LoadApplication(Application application)
        {
            Application = application;
            Platform.RegisterAll(GetType().Assembly);
            Platform.Show(this, application);
        }
    }
}
