/*
 * A Route holds an id, a name, overview text and an ordered list of waypoint ids that refer to
 * contact listings. RouteRepository keeps the routes in memory and stores them as one JSON entry
 * in a cache under the routes key. Load has to run before the other repository members, because
 * only Load or the setter assigns the list. Every change writes the whole list back through Save.
 * Because Save returns true, a false result from a waypoint method means only that no route
 * matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace SytaTia.XForms.Helpers.NI
{
    public class Route
    {
        string id;
        public string Id { get => id; set => id = value; }

        string name;
        public string Name { get => name; set => name = value; }

        string overview;
        public string Overview { get => overview; set => overview = value; }

        /// <summary>
        /// Ordered listing ids; AddWaypoint does not check for duplicates, so the same id can
        /// appear more than once.
        /// </summary>
        List<string> waypoints;
        public List<string> Waypoints { get => waypoints; set => waypoints = value; }

        /// <summary>
        /// Gives a new route a fresh GUID and an empty waypoint list.
        /// </summary>
        public Route(string name) : this()
        {
            Name = name;
            Id = Guid.NewGuid().ToString();
            Waypoints = new List<string>();
        }
        /// <summary>
        /// Leaves every field null; Json.NET can build saved routes through this constructor and
        /// then fill the properties from JSON.
        /// </summary>
        public Route()
        {
        }
    }

    static class RouteRepository
    {
        readonly static string routeFileName = "local/routes";
        readonly static Cache cache = new Cache();

        public static List<Route> Routes { get => routes; set => routes = value; }
        static List<Route> routes;

        public static List<Route> Load()
        {
            List<Route> tmp = null;
            if (cache.Exists(RouteRepository.routeFileName))
            {
                tmp = JsonConvert.DeserializeObject<List<Route>>(cache.Get(RouteRepository.routeFileName));
            }
            Routes = tmp ?? new List<Route>();
            return Routes;
        }

        public static bool RemoveWaypoint(string routeId, string waypointId)
        {
            var route = Routes.FirstOrDefault(r => r.Id == routeId);

            if (route == null)
            {
                return false;
            }

            // Removes every occurrence of the id, not just the first one.
            route.Waypoints.RemoveAll(wp => wp == waypointId);

            return Save();
        }

        public static bool AddWaypoint(string routeId, string waypointId)
        {
            var route = Routes.FirstOrDefault(r => r.Id == routeId);

            if (route == null)
            {
                return false;
            }

            route.Waypoints.Add(waypointId);

            return Save();
        }

        public static string Create(string name)
        {
            var r = new Route(name);
            Routes.Add(r);
            Save();
            return r.Id;
        }

        /// <summary>
        /// Waypoint order follows the order of the listings passed in.
        /// </summary>
        public static string Create(string name, List<SytaTia.Models.Std.Listing> listings)
        {
            var r = new Route(name);

            var ls = listings.Select(a => a.Id).ToList();
            r.Waypoints.AddRange(ls);

            Routes.Add(r);
            Save();
            return r.Id;
        }

        /// <summary>
        /// Keeps the route's id and replaces its waypoints wholesale, so both order and contents
        /// come only from listings.
        /// </summary>
        public static string Update(string id, string name, List<SytaTia.Models.Std.Listing> listings)
        {
            var r = GetById(id);

            var ls = listings.Select(a => a.Id).ToList();
            r.Waypoints.Clear();
            r.Waypoints.AddRange(ls);
            r.Name = name;
            Save();
            return r.Id;
        }

        public static Route GetById(string id)
        {
            return Routes.FirstOrDefault(r => r.Id == id);
        }

        public static void GetPolygon()
        {

        }

        public static bool Remove(string id)
        {
            // Returns true even when no route had that id.
            Routes.RemoveAll(item => item.Id == id);

            return Save();
        }

        public static bool Save()
        {
            var data = JsonConvert.SerializeObject(Routes);
            cache.Set(RouteRepository.routeFileName, data);
            return true;
        }
    }
}
