/*
 * Android renderer exported for HtmlLabel that shows the label's Text as parsed HTML rather than
 * as literal markup. The markup is parsed when the element is first attached and again whenever
 * Text changes; when Text is null, whatever the base renderer set stays in place.
 */
using System.ComponentModel;
using Android.OS;
using Android.Text;
using Android.Widget;
using SytaTia.XForms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(HtmlLabel), typeof(SytaTia.XForms.Droid.Renderers.HtmlLabelRenderer))]
namespace SytaTia.XForms.Droid.Renderers
{
	internal class HtmlLabelRenderer : LabelRenderer
	{
		protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
		{
			base.OnElementChanged(e);

			if (Element.Text == null)
				return;

			// From Android N (API 24), FromHtml takes a mode flag, and legacy mode is passed
			// there; older versions only have the single-argument overload.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
				Control?.SetText(Html.FromHtml(Element.Text, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
			else
				Control?.SetText(Html.FromHtml(Element.Text), TextView.BufferType.Spannable);
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (Element.Text == null)
				return;

			// Only Text changes trigger a re-parse; every other property change goes only through
			// the base call above.
			if (e.PropertyName == Label.TextProperty.PropertyName)
			{
				if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
					Control?.SetText(Html.FromHtml(Element.Text, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
				else
					Control?.SetText(Html.FromHtml(Element.Text), TextView.BufferType.Spannable);
			}
		}
	}
}
