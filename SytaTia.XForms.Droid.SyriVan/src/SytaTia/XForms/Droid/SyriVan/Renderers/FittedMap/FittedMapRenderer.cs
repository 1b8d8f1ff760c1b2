/*
 * Renders a FittedMap control on Android with Google Maps: each pin becomes a marker whose icon is
 * a bitmap showing the pin's Index, taps on a marker's info window set the control's SelectedPin,
 * and the camera is fitted around all pins. When FittedPins changes, the pins are copied into the
 * base Pins collection, which makes the base renderer call CreateMarker for each, and PositionMap
 * then moves the camera. The customPins field is shared state: GetCustomPin searches it by exact
 * position to map a native marker back to its pin, for both the click handler and GetInfoContents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Helpers;

[assembly: Xamarin.Forms.ExportRenderer(typeof(FittedMap), typeof(SytaTia.XForms.Droid.SyriVan.Renderers.FittedMap.FittedMapRenderer))]
namespace SytaTia.XForms.Droid.SyriVan.Renderers.FittedMap
{
	public class FittedMapRenderer : MapRenderer, GoogleMap.IInfoWindowAdapter
	{
		/// <summary>
		/// Current pin set read from the control; it must be refreshed before markers are built,
		/// because GetCustomPin and PositionMap both read it.
		/// </summary>
		IEnumerable<FittedPin> customPins;
		SytaTia.XForms.Controls.FittedMap formsMap;

        public FittedMapRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Maps.Map> e)
		{
			base.OnElementChanged(e);

			// Detaches the click handler from the native map when the element is replaced, so taps
			// no longer update the previous control.
			if (e.OldElement != null && NativeMap != null)
			{
				NativeMap.InfoWindowClick -= OnInfoWindowClick;
			}

			if (e.NewElement != null)
			{
				formsMap = (SytaTia.XForms.Controls.FittedMap)e.NewElement;
				customPins = formsMap.FittedPins;
			}
		}
        
		protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			// Only a FittedPins change rebuilds the markers and moves the camera.
			if(e.PropertyName.Equals("FittedPins"))
			{
				formsMap = (SytaTia.XForms.Controls.FittedMap)sender;
                customPins = formsMap.FittedPins;

                // Adding to Pins makes the base renderer build markers through CreateMarker; the
                // pins of an earlier set go first.
                formsMap.Pins.Clear();
                foreach (var pin in customPins)
				{
					formsMap.Pins.Add(pin);
				}
				
				PositionMap(formsMap);
			}
		}
      
		protected override void OnMapReady(GoogleMap map)
		{
			base.OnMapReady(map);

			NativeMap.InfoWindowClick += OnInfoWindowClick;
			// With this adapter, GetInfoWindow returns null, so Google Maps keeps its default
			// window frame and fills it with the view from GetInfoContents.
			NativeMap.SetInfoWindowAdapter(this);
		}
    
		protected override MarkerOptions CreateMarker(Xamarin.Forms.Maps.Pin pin)
		{
			var marker = new MarkerOptions();
			marker.SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude));
			marker.SetTitle(pin.Label);
			marker.SetSnippet(pin.Address);
			// The icon is generated per pin rather than loaded once, because each one carries that
			// pin's own Index text.
			marker.SetIcon(BitmapDescriptorFactory.FromBitmap(GetMarkerIcon(pin as FittedPin)));
			return marker;
		}
        
		void OnInfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e)
		{
			// Lookup is by coordinates, so when two pins share a position the first one in
			// customPins is chosen.
			var customPin = GetCustomPin(e.Marker);
			if (customPin == null)
			{
				throw new Exception("Custom pin not found");
			}

            formsMap.SelectedPin = customPin;
        }
        
		public Android.Views.View GetInfoContents(Marker marker)
		{
			var inflater = Android.App.Application.Context.GetSystemService(Context.LayoutInflaterService) as Android.Views.LayoutInflater;
            
			if (inflater != null)
			{
				var customPin = GetCustomPin(marker);

				if (customPin == null)
				{
					throw new Exception("Custom pin not found");
				}

				var view = inflater.Inflate(Resource.Layout.MapInfoWindow, null);

                var infoTitle = view.FindViewById<TextView>(Resource.Id.InfoWindowTitle);
                var infoSubtitle = view.FindViewById<TextView>(Resource.Id.InfoWindowSubtitle);
				
				if (infoTitle != null)
				{
					infoTitle.Text = marker.Title;
				}
				if (infoSubtitle != null)
				{
					infoSubtitle.Text = marker.Snippet;
				}

				return view;
			}
			return null;
		}

		public Android.Views.View GetInfoWindow(Marker marker)
		{
			return null;
		}
        
		FittedPin GetCustomPin(Marker marker)
		{
			var position = new Xamarin.Forms.Maps.Position(marker.Position.Latitude, marker.Position.Longitude);
			foreach (var pin in customPins)
			{
				// Equality is exact, so the marker's position must give back the same latitude and
				// longitude values the pin was created with.
				if (pin.Position == position)
				{
					return pin;
				}
			}
            return null;
		}

        private Bitmap GetMarkerIcon(FittedPin pin)
        {
            var draw = Resources.GetDrawable(Resource.Drawable.map_marker);

            var bitmap = Bitmap.CreateBitmap(64, 64, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);

            Paint paint = new Paint();
            Rect bounds = new Rect();
            String content = pin.Index;
            
            // Draw image
            draw.SetBounds(0, 0, bitmap.Width, bitmap.Height);
            draw.Draw(canvas);
            
            // Draw text
            paint.AntiAlias = true;
            paint.Color = Android.Graphics.Color.White;
            paint.SetStyle(Paint.Style.Fill);
            paint.TextSize = 32;
            paint.SetTypeface(Typeface.DefaultBold);

            paint.GetTextBounds(content, 0, content.Length, bounds);
            // x and y center the text's bounds in the bitmap; y is the text baseline. With bounds
            // 36 wide and 23 high: x = (64 - 36) / 2 = 14, y = (64 + 23) / 2 = 43 (integer
            // division).
            var x = (bitmap.Width - bounds.Width()) / 2;
            var y = (bitmap.Height + bounds.Height()) / 2;

            canvas.DrawText(content, x, y, paint); // Text Overlapping Pin Image

            return bitmap;
        }
        
        void PositionMap(SytaTia.XForms.Controls.FittedMap myMap)
        {
            var clientPins = customPins;

            // A null or empty pin set leaves the camera where it is; it also keeps Average, Min
            // and Max from running on an empty sequence, which would throw.
            if (clientPins == null || clientPins.Count() == 0)
                return;

            // The center is the mean of all pin coordinates, not the midpoint of their bounding
            // box, so clusters of pins pull it toward them.
            var position = new Xamarin.Forms.Maps.Position(clientPins.Average(x => x.Position.Latitude),
                                                clientPins.Average(x => x.Position.Longitude));

            //Check distance between a & b and divide by half to center map
            var left = clientPins.Min(x => x.Position.Longitude);
            var right = clientPins.Max(x => x.Position.Longitude);

            var top = clientPins.Max(x => x.Position.Latitude);
            var bottom = clientPins.Min(x => x.Position.Latitude);

            // Half of the MapHelper distance between the bounding box's bottom-left and top-right
            // corners is used as the radius.
            var distance = MapHelper.CalculateDistance(bottom, left, top, right, 'M') / 2;

            // The 1.3 factor adds margin so edge pins stay on screen: a corner distance of 10
            // gives 5, then a 6.5-mile radius.
            myMap.MoveToRegion(Xamarin.Forms.Maps.MapSpan.FromCenterAndRadius(position,
                    Xamarin.Forms.Maps.Distance.FromMiles(distance * 1.3)));
        }
	}
}
