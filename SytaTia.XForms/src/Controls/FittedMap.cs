using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// A map pin of a listing (Index "0") or of one of the user's contacts (Index "1").
    /// </summary>
    public class FittedPin : Pin
    {
        public string Index { get; set; }
        public new string Id { get; set; }
        public Pin Pin => this;
    }

    /// <summary>
    /// A map that the head's renderer fits around its pins; a tapped pin becomes SelectedPin, and
    /// RouteId (id, type) names the route or contact whose pins are shown.
    /// </summary>
    public class FittedMap : Map
    {
        public static readonly BindableProperty FittedPinsProperty =
            BindableProperty.Create(nameof(FittedPins), typeof(IEnumerable<FittedPin>), typeof(FittedMap), coerceValue: OnlyRoute);
        public static readonly BindableProperty SelectedPinProperty =
            BindableProperty.Create(nameof(SelectedPin), typeof(FittedPin), typeof(FittedMap), null, BindingMode.TwoWay);
        public static readonly BindableProperty RouteIdProperty =
            BindableProperty.Create(nameof(RouteId), typeof(Tuple<string, string>), typeof(FittedMap),
                propertyChanged: (map, oldValue, newValue) => map.CoerceValue(FittedPinsProperty));

        IEnumerable<FittedPin> allPins;
        object shown;

        /// <summary>
        /// With a RouteId (id, "route" or "contact") only the pins of that route's waypoints or of
        /// that contact are shown.
        /// </summary>
        static object OnlyRoute(BindableObject bindable, object value)
        {
            var map = (FittedMap)bindable;
            if (!ReferenceEquals(value, map.shown))
            {
                map.allPins = (IEnumerable<FittedPin>)value;
            }
            var route = map.RouteId;
            if (route == null || map.allPins == null)
            {
                return map.shown = map.allPins;
            }
            var ids = route.Item2 == "route"
                ? (Helpers.NI.RouteRepository.Routes ?? Helpers.NI.RouteRepository.Load()).FirstOrDefault(r => r.Id == route.Item1)?.Waypoints ?? new List<string>()
                : new List<string> { route.Item1 };
            // In visiting order, each place once.
            return map.shown = ids.Select(id => map.allPins.FirstOrDefault(pin => pin.Id == id)).Where(pin => pin != null).Distinct().ToList();
        }

        public IEnumerable<FittedPin> FittedPins
        {
            get => (IEnumerable<FittedPin>)GetValue(FittedPinsProperty);
            set => SetValue(FittedPinsProperty, value);
        }

        public FittedPin SelectedPin
        {
            get => (FittedPin)GetValue(SelectedPinProperty);
            set => SetValue(SelectedPinProperty, value);
        }

        public Tuple<string, string> RouteId
        {
            get => (Tuple<string, string>)GetValue(RouteIdProperty);
            set => SetValue(RouteIdProperty, value);
        }
    }
}
