/*
 * Renders the shared FittedMap control on Android through Google Maps, drawing each FittedPin as a
 * numbered marker and moving the map so the pins fit in view. OnElementChanged asks for the
 * GoogleMap asynchronously. OnMapReady stores it, hooks up info-window clicks and the adapter,
 * runs the base renderer's private OnMapReady by reflection, and then replays a FittedPins change
 * so that pins set earlier get drawn. OnElementPropertyChanged redraws and refits at most once per
 * layout, gated by isDrawn, which OnLayout clears. Info windows and clicks find their FittedPin by
 * matching the marker position against customPins.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Droid.Elnolio;
using SytaTia.XForms.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SytaTia.XForms.Controls.FittedMap), typeof(SytaTia.XForms.Droid.Elnolio.Renderers.FittedMap.FittedMapRenderer))]
namespace SytaTia.XForms.Droid.Elnolio.Renderers.FittedMap
{
    /// <summary>
    /// The renderer is its own info-window adapter and its own GetMapAsync callback, which is why
    /// it implements both interfaces.
    /// </summary>
    public class FittedMapRenderer : MapRenderer, GoogleMap.IInfoWindowAdapter, IOnMapReadyCallback
    {
        /// <summary>
        /// Null until OnMapReady runs; FittedPins changes are ignored while it is null.
        /// </summary>
        GoogleMap map;
        /// <summary>
        /// Holds the pins last drawn; GetCustomPin searches this collection, so it has to be set
        /// before any info window opens or click arrives.
        /// </summary>
        IEnumerable<FittedPin> customPins;
        SytaTia.XForms.Controls.FittedMap formsMap;
        /// <summary>
        /// Set after a draw and cleared by OnLayout when the layout changes.
        /// </summary>
        bool isDrawn;
        /// <summary>
        /// True only while the reflective base call runs, so the OnMapReady it re-enters returns at
        /// once.
        /// </summary>
        bool inMapReadyHack;

		public FittedMapRenderer(Context context) : base(context) {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Maps.Map> e)
        {
            base.OnElementChanged(e);

            // Only the click handler is detached; the stored map is kept.
            if (e.OldElement != null && map != null)
            {
                map.InfoWindowClick -= OnInfoWindowClick;
            }

            if (e.NewElement != null)
            {
                formsMap = (SytaTia.XForms.Controls.FittedMap)e.NewElement;
                // OnMapReady is called later with the map, not during this call.
                Control.GetMapAsync(this);
            }
        }

		protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            base.OnElementPropertyChanged(sender, e);

			// isDrawn limits drawing to once per layout. OnLayout resets it when the size changes,
			// so only the next FittedPins change after that redraws and refits. Pins that come
			// before the map is ready are drawn by OnMapReady.
			if(e.PropertyName.Equals("FittedPins") && !isDrawn && map != null) {
				// OnMapReady passes formsMap itself as the sender, so this cast holds on both
				// paths.
				formsMap = (SytaTia.XForms.Controls.FittedMap)sender;
				customPins = formsMap.FittedPins;

				if(customPins != null) {
					// Removes every marker already on the map, so pins dropped from the list
					// disappear.
					map.Clear();
					foreach (var pin in customPins) {
						var marker = new MarkerOptions();
						marker.SetPosition(new LatLng(pin.Pin.Position.Latitude, pin.Pin.Position.Longitude));
						marker.SetTitle(pin.Pin.Label);
						marker.SetSnippet(pin.Pin.Address);
						marker.SetIcon(BitmapDescriptorFactory.FromBitmap(this.GetMarkerIcon(pin)));
						map.AddMarker(marker);
					}
				}

				// Runs even when customPins is null; PositionMap then returns without moving.
				this.PositionMap(formsMap);
				// Set even with no pins, so a later FittedPins change is ignored until the next
				// layout change.
				isDrawn = true;
			}
        }

		/// <summary>
		/// Scales the map_marker drawable to 64x64 and centres pin.Index on it in bold white
		/// 32-pixel text.
		/// </summary>
		private Bitmap GetMarkerIcon(FittedPin pin) {
			Drawable drawable = this.Resources.GetDrawable(Resource.Drawable.map_marker);
			Bitmap bitMap = Bitmap.CreateBitmap(64, 64, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(bitMap);
			Paint textPaint = new Paint();
			Android.Graphics.Rect textRect = new Android.Graphics.Rect();
			string text = pin.Index;

			drawable.SetBounds(0, 0, bitMap.Width, bitMap.Height);
			drawable.Draw(canvas);

			textPaint.AntiAlias = true;
			textPaint.Color = Android.Graphics.Color.White;
			textPaint.SetStyle(Paint.Style.Fill);
			textPaint.TextSize = 32;
			textPaint.SetTypeface(Typeface.DefaultBold);
			textPaint.GetTextBounds(text, 0, text.Length, textRect);

			// The integer widths are divided before the conversion to float, so a text 21 wide
			// gives x = (64 - 21) / 2 = 21.
			float x = (bitMap.Width - textRect.Width()) /2;
			// DrawText takes a baseline; with a text 23 high, y = (64 + 23) / 2 = 43 puts the
			// baseline below the middle so the glyphs sit roughly centred.
			float y = (bitMap.Height + textRect.Height()) / 2;

			canvas.DrawText(text, x, y, textPaint);

			return bitMap;
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b) {
			base.OnLayout(changed, l, t, r, b);
			// When changed is true, the view's size or position differs from the last layout.
			if(changed) {
				this.isDrawn = false;
			}
		}

        void OnInfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e)
        {
            var customPin = GetCustomPin(e.Marker);
            if (customPin == null)
            {
                throw new System.Exception("Custom pin not found");
            }

			// Setting the pin and then clearing it leaves SelectedPin null, so every click is a
			// fresh assignment rather than a repeat of the same value.
			formsMap.SelectedPin = customPin;
			formsMap.SelectedPin = null;
        }

        /// <summary>
        /// GetInfoWindow returns null, so Google Maps keeps its default frame and fills it with
        /// this view; returning null here leaves the default contents.
        /// </summary>
        public Android.Views.View GetInfoContents(Marker marker)
        {
            var inflater = Android.App.Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            if (inflater != null)
            {
                var customPin = GetCustomPin(marker);
                if (customPin == null)
                {
                    throw new System.Exception("Custom pin not found");
                }

                // The view is inflated with no parent, as the map hosts it itself.
                var view = inflater.Inflate(Resource.Layout.MapInfoWindow, null);

                var title = view.FindViewById<TextView>(Resource.Id.InfoWindowTitle);
                var subtitle = view.FindViewById<TextView>(Resource.Id.InfoWindowSubtitle);

                if (title != null)
                {
                    title.Text = marker.Title;
                }
                if (subtitle != null)
                {
                    subtitle.Text = marker.Snippet;

                }

                return view;
            }
            return null;
        }

        /// <summary>
        /// Returns the first pin whose position equals the marker's exactly; pins sharing a
        /// position all resolve to the first one.
        /// </summary>
        FittedPin GetCustomPin(Marker marker)
        {
            var position = new Position(marker.Position.Latitude, marker.Position.Longitude);
            foreach (var pin in customPins)
            {
                if (pin.Pin.Position == position)
                {
                    return pin;
                }
            }
            return null;
        }

        public Android.Views.View GetInfoWindow(Marker marker)
        {
            return null;
        }

        /// <summary>
        /// OnMapReady is entered twice, once from GetMapAsync and once from the reflective call.
        /// </summary>
        protected override void OnMapReady(GoogleMap googleMap)
        {
            // The base's handler that the hack calls comes back here; that call has nothing to do.
            if (inMapReadyHack)
            {
                return;
            }
            base.OnMapReady(googleMap);

            this.map = googleMap;

            this.map.InfoWindowClick += OnInfoWindowClick;
            this.map.SetInfoWindowAdapter(this);

            // The flag brackets the reflective call so that its re-entry into this method does
            // nothing.
            inMapReadyHack = true;
            InvokeOnMapReadyBaseClassHack(googleMap);
            inMapReadyHack = false;

            // Pins that came before the map are drawn now.
            if (formsMap?.FittedPins != null)
            {
                // Sends a synthetic property change through the usual draw path.
                OnElementPropertyChanged(formsMap, new System.ComponentModel.PropertyChangedEventArgs("FittedPins"));
            }
        }
        /// <summary>
        /// InvokeOnMapReadyBaseClassHack looks up the base class to find
        /// its private OnMapReady and calls it. This may change with new releases of Xamarin.Forms!
        /// </summary>
        /// <param name="googleMap">Google map.</param>
        void InvokeOnMapReadyBaseClassHack(GoogleMap googleMap)
        {
            // Get the Type of Xamarin.Forms.Maps.Android.MapRenderer
            var baseTypeMapView = typeof(Xamarin.Forms.Maps.Android.MapRenderer);

            // Discover the hidden OnMapReady method by using reflection
            System.Reflection.MethodInfo methodInfo = null;

            // Look through the non-public instance methods declared by that Type
            foreach (var method in baseTypeMapView.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                // Only consider methods that are final (Sealed in C#) and Private
                if (method.IsFinal && method.IsPrivate)
                {
                    // Find the first one
                    if (string.Equals(method.Name, "OnMapReady", StringComparison.Ordinal))
                        methodInfo = method;
                    else
                        // An explicit interface implementation carries a qualified name
                        if (method.Name.EndsWith(".OnMapReady", StringComparison.Ordinal))
                        methodInfo = method;
                    else
                        continue;
                    // If we get here, we found it, so break out of the loop
                    break;
                }

            // If we found it, call it
            if (methodInfo != null)
                methodInfo.Invoke(this, new[] { googleMap });

        }

        /// <summary>
        /// Centres the map on the average pin position, with a radius of half the distance between
        /// the opposite corners of the pins' bounding box.
        /// </summary>
        private void PositionMap(SytaTia.XForms.Controls.FittedMap myMap) {
            // With no pins, the map keeps its current region.
            if (customPins == null || customPins.Count() == 0) {
                return;
            }

            // Uses the mean, not the midpoint of the box: pins at latitudes 0, 0 and 3 give a
            // centre at 1, not 1.5.
            Position center = new Position(customPins.Average(x => x.Pin.Position.Latitude), customPins.Average(x => x.Pin.Position.Longitude));
            double lon1 = customPins.Min(x => x.Pin.Position.Longitude);
            double lat1 = customPins.Min(x => x.Pin.Position.Latitude);
            double lon2 = customPins.Max(x => x.Pin.Position.Longitude);
            double lat2 = customPins.Max(x => x.Pin.Position.Latitude);
            // If the helper gives 10 for the corner-to-corner distance, the radius is 5 miles.
            double distance = MapHelper.CalculateDistance(lat1, lon1, lat2, lon2, 'M') / 2;

            myMap.MoveToRegion(MapSpan.FromCenterAndRadius(center, Distance.FromMiles(distance)));
        }
    }
}
