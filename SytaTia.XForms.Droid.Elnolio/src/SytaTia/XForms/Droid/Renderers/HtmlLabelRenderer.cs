/*
 * Android renderer for HtmlLabel. It parses the label's text as HTML and shows the styled spans in
 * the native TextView, both when the element is attached and whenever Text changes.
 */
using Android.Text;
using Android.Widget;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRendererAttribute(typeof (HtmlLabel), typeof (HtmlLabelRenderer))]
namespace SytaTia.XForms.Droid.Renderers
{
    internal class HtmlLabelRenderer : LabelRenderer
    {
        /// <summary>
        /// Control can be null, so both SetText calls use null-conditional access and do nothing in
        /// that case.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // When Text is null, the HTML step is skipped and the base renderer's result is left
            // as it is.
            if (Element.Text == null)
                return;
            // API 24 and later take a flags argument, here legacy mode. The single-argument
            // overload is kept for older devices.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                Control?.SetText(Android.Text.Html.FromHtml(Element.Text, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
            else
                Control?.SetText(Android.Text.Html.FromHtml(Element.Text), TextView.BufferType.Spannable);
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Element.Text == null)
                return;

            // Only changes to Text are parsed again. Any other property change is left entirely to
            // the base renderer.
            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                    Control?.SetText(Android.Text.Html.FromHtml(Element.Text,
                        FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                else
                    Control?.SetText(Android.Text.Html.FromHtml(Element.Text),
                        TextView.BufferType.Spannable);
            }
        }
    }
}
