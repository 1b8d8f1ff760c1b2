/*
 * Keeps contact listings in memory as a list and stores them as one JSON entry in a cache under
 * the contacts key. The list is filled lazily: the first read of ListAll runs Load, which sorts
 * the contacts by Name. Add geocodes the address first and only then replaces any listing with the
 * same id, while Remove and Add each write the whole list back through Save. GetByRouteId takes a
 * route from RouteRepository and turns its waypoint ids into listings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SytaTia.Models.Std;
using SytaTia.Models.Std.Base;
using Xamarin.Essentials;

namespace SytaTia.XForms.Helpers.NI
{
    static class Contacts
    {
        readonly static string contactFileName = "local/contacts";
        readonly static Cache cache = new Cache();
        /// <summary>
        /// Null until Load or the setter assigns it; while null, the getter calls Load, so the
        /// first read fills it from the cache.
        /// </summary>
        static List<Listing> listAll;
        public static List<Listing> ListAll { 
            get { return listAll ?? Load(); } 
            set { listAll = value; } 
        }

        /// <summary>
        /// Reads the JSON under the contacts key, falls back to an empty list when the entry is
        /// missing or deserializes to null, then replaces the list with a copy sorted by Name.
        /// </summary>
        public static List<Listing> Load()
        {
            List<Listing> tmp = null;
            if (cache.Exists(Contacts.contactFileName))
            {
                tmp = JsonConvert.DeserializeObject<List<Listing>>(cache.Get(Contacts.contactFileName));
            }
            ListAll = tmp ?? new List<Listing>();
            ListAll = ListAll.OrderBy(i => i.Name).ToList();
            return ListAll;
        }

        public static bool Remove(string id)
        {
            ListAll.RemoveAll(item => item.Id == id);
            Save();

            return true;
        }

        /// <summary>
        /// Geocodes before touching the list, so a lookup with no result returns false and leaves
        /// stored contacts unchanged. A null id gets a new GUID.
        /// </summary>
        public static async Task<bool> Add(string id, string name, string street, string city, string zip, string phone, bool emergencyContact)
        {
            var i = new Listing
            {
                Id = id ?? Guid.NewGuid().ToString(),
                Name = name,
                Properties = new Dictionary<string, string> {
                    {"Phone", phone}
                },
                Address = new Address
                {
                    City = city,
                    Zip = zip,
                    Street = street                    
                },
                IsPartner = emergencyContact
            };

            var location = await GetLocationsAsync(i.Address.ToString());

            if (location == null)
            {
                return false;
            }

            i.Address.Latitude  = location.Latitude;
            i.Address.Longitude = location.Longitude;

            // Drops any listing with this id so that an edit replaces it rather than adding a
            // copy. The new entry goes at the end, so Name order holds only until the next Load.
            Remove(id);

            ListAll.Add(i);
            Save();
            return true;
        }

        /// <summary>
        /// Returns the first geocoding match, or null when there is none or the lookup throws,
        /// after writing the exception message to the console.
        /// </summary>
        static async Task<Location> GetLocationsAsync(string address)
        {
            try
            {                                
                var locations = await Geocoding.GetLocationsAsync(address);
                return locations?.FirstOrDefault();                
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                Console.WriteLine(fnsEx.Message);
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public static List<Listing> GetByRouteId(string id)
        {            
            // Needs RouteRepository.Routes to be loaded already; the route's waypoints are listing
            // ids.
            return GetByIds(RouteRepository.GetById(id).Waypoints);
        }

        public static List<Listing> GetByIds(List<string> ids)
        {
            // Results follow ListAll order, not ids order: ids [b, a] against a list [a, b] give
            // [a, b], and an id repeated in ids yields its listing once.
            var res = ListAll.Where(i => ids.Contains(i.Id));

            if (res == null)
            {
                return null;
            }

            return res.ToList();
        }

        public static Listing GetById(string id)
        {
            return ListAll.FirstOrDefault(i => i.Id == id);            
        }

        public static void Save()
        {
            // Writes the whole list as one entry, replacing what was stored before.
            var data = JsonConvert.SerializeObject(ListAll);
            cache.Set(Contacts.contactFileName, data);
        }
    }
}
