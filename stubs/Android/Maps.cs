// Stand-in for Google Play Services maps and Xamarin.Forms.Maps.Android: the map records its markers
// and camera, so what a phone would draw can be read.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Content;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class BitmapDescriptor : Java.Lang.Object
    {
        public Android.Graphics.Bitmap Bitmap { get; set; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Android.Graphics.Bitmap image) => new BitmapDescriptor { Bitmap = image };
    }

    public class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }
        public BitmapDescriptor Icon { get; private set; }

        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    public class Marker : Java.Lang.Object
    {
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        public BitmapDescriptor Icon { get; set; }
    }
}

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class GoogleMap : Java.Lang.Object
    {
        public interface IInfoWindowAdapter
        {
            Android.Views.View GetInfoContents(Marker marker);
            Android.Views.View GetInfoWindow(Marker marker);
        }

        public class InfoWindowClickEventArgs : EventArgs
        {
            public InfoWindowClickEventArgs(Marker marker) => Marker = marker;

            public Marker Marker { get; }
        }

        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

        public List<Marker> Markers { get; } = new List<Marker>();
        public IInfoWindowAdapter InfoWindowAdapter { get; private set; }
        /// <summary>Where the camera looks and how far (metres) it shows around that point.</summary>
        public LatLng CameraCenter { get; private set; }
        public double CameraRadius { get; private set; }

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker { Position = options.Position, Title = options.Title, Snippet = options.Snippet, Icon = options.Icon };
            Markers.Add(marker);
            return marker;
        }

        public void Clear() => Markers.Clear();

        public void SetInfoWindowAdapter(IInfoWindowAdapter adapter) => InfoWindowAdapter = adapter;

        /// <summary>
        /// Takes a centre and a radius in metres, whereas the real GoogleMap.MoveCamera takes a
        /// CameraUpdate; the values are only recorded and nothing is animated or drawn.
        /// </summary>
        public void MoveCamera(LatLng center, double radiusMeters)
        {
            CameraCenter = center;
            CameraRadius = radiusMeters;
        }

        /// <summary>The user taps the info window of marker.</summary>
        public void ClickInfoWindow(Marker marker) => InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(marker));
    }

    /// <summary>The map view: its map is ready after the first layout, and each waiting callback hears it once.</summary>
    public class MapView : Android.Views.View
    {
        readonly List<IOnMapReadyCallback> waiting = new List<IOnMapReadyCallback>();

        public MapView(Context context) : base(context) { }

        public GoogleMap Map { get; private set; }

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            if (Map != null)
            {
                callback.OnMapReady(Map);
            }
            else if (!waiting.Contains(callback))
            {
                waiting.Add(callback);
            }
        }

        internal void Ready()
        {
            if (Map != null)
            {
                return;
            }
            Map = new GoogleMap();
            foreach (var callback in waiting)
            {
                callback.OnMapReady(Map);
            }
            waiting.Clear();
        }
    }
}

namespace Xamarin.Forms.Maps.Android
{
    using global::Android.Gms.Maps;
    using Xamarin.Forms.Platform.Android;

    /// <summary>
    /// Draws the map's pins as markers (through CreateMarker) and moves the camera to the region the
    /// map is moved to.
    /// </summary>
    public class MapRenderer : ViewRenderer<Map, MapView>, IOnMapReadyCallback
    {
        public MapRenderer(Context context) : base(context) { }

        protected GoogleMap NativeMap;

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                e.OldElement.Pins.CollectionChanged -= OnPinsChanged;
            }
            if (e.NewElement != null)
            {
                SetNativeControl(new MapView(Context));
                e.NewElement.Pins.CollectionChanged += OnPinsChanged;
                Control.GetMapAsync(this);
            }
        }

        void IOnMapReadyCallback.OnMapReady(GoogleMap googleMap)
        {
            NativeMap = googleMap;
            OnMapReady(googleMap);
        }

        protected virtual void OnMapReady(GoogleMap map)
        {
            foreach (var pin in Element.Pins)
            {
                NativeMap.AddMarker(CreateMarker(pin));
            }
            MoveCamera();
        }

        protected virtual global::Android.Gms.Maps.Model.MarkerOptions CreateMarker(Pin pin)
            => new global::Android.Gms.Maps.Model.MarkerOptions()
                .SetPosition(new global::Android.Gms.Maps.Model.LatLng(pin.Position.Latitude, pin.Position.Longitude))
                .SetTitle(pin.Label)
                .SetSnippet(pin.Address);

        void OnPinsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (NativeMap == null)
            {
                return;
            }
            // Cleared pins take their markers with them.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                NativeMap.Clear();
            }
            // Only Reset clears markers and only new pins add them, so a removed or replaced pin
            // keeps its marker here, whereas the Forms map renderer removes the marker of each
            // removed pin.
            foreach (Pin pin in e.NewItems ?? new Pin[0])
            {
                NativeMap.AddMarker(CreateMarker(pin));
            }
        }

        void MoveCamera()
        {
            var region = Element?.VisibleRegion;
            if (NativeMap != null && region != null)
            {
                NativeMap.MoveCamera(new global::Android.Gms.Maps.Model.LatLng(region.Center.Latitude, region.Center.Longitude), region.Radius.Meters);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == nameof(Map.VisibleRegion))
            {
                MoveCamera();
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            // The map becomes ready in the first layout call itself, where Google's map view
            // readies it asynchronously after it has loaded.
            Control?.Ready();
        }
    }
}
