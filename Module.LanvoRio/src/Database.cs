/*
 * Keeps a local SQLite table of airports, seeds it once from a comma-separated embedded resource,
 * and answers lookups by key or by search text. Initialize must run before the lookups. It creates
 * the table. While the stored "Db.Version" setting is below 1, it replaces all rows with those
 * parsed from the resource, then records version 1. Every method opens its own connection and
 * holds one shared lock while using it, so calls from background tasks and from the UI thread
 * never overlap.
 */
using TorsaLin.DataService;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Module.LanvoRio
{
    internal static class Database
    {
        /// <summary>
        /// Shared by every method, so only one connection is in use at a time.
        /// </summary>
        readonly static object lck = new object();

        public static void Initialize()
        {
            lock (lck)
            {
                using (var connection = OpenDatabase())
                {
                    connection.CreateTable<Airport>();

                    // The setting defaults to 0 when unset, so the seed runs then and is skipped
                    // on later starts once version 1 is saved.
                    if (Module.Current.LocalConfiguration.GetInteger("Db.Version", 0) < 1)
                    {
                        connection.DeleteAll<Airport>();

                        const string garretraAirportSource = "Module.LanvoRio.airports.csv";
                        // A row is kept only if it has at least 14 fields and its 14th field is
                        // exactly three characters once quotes are stripped. That field,
                        // upper-cased, becomes the key, and the 4th field becomes the name. Rows
                        // with the same key are grouped and only the first name is kept, so every
                        // key is unique for the primary key.
                        var airports = Module.Current.ReadAllLines(garretraAirportSource, System.Text.Encoding.UTF8)
                            .Select(x => x.Split(','))
                            .Where(x => x.Length > 13)
                            .Where(x => x[13].Trim('"').Length == 3)
                            .Select(x =>
                            {
                                var airport = new Airport();
                                airport.ID = x[13].Trim('"').ToUpper();
                                airport.Name = x[3].Trim('"').ToUpper();
                                return airport;
                            })
                            .GroupBy(x => x.ID)
                            .Select(x => new Airport()
                            {
                                ID = x.Key,
                                Name = x.First().Name
                            })
                            .ToList();

                        // Passing true runs the whole insert in one transaction.
                        connection.InsertAll(airports, true);
                    }
                    Module.Current.LocalConfiguration.SetInteger("Db.Version", 1);
                }
            }
        }

        public static Airport GetAirportByID(string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;

            lock (lck)
            {
                using (var connection = OpenDatabase())
                {
                    // Find returns null when no row has this key.
                    return connection.Find<Airport>(id);
                }
            }
        }

        internal static IEnumerable<Airport> GetAirports(string text)
        {
            lock (lck)
            {
                using (var connection = OpenDatabase())
                {
                    var query = connection.Table<Airport>();

                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        // Keys and names are stored upper-cased, so the upper-cased text matches
                        // either an exact key or any part of a name.
                        text = text.ToUpper();
                        query = query.Where(x => x.ID == text || x.Name.Contains(text));
                    }
                    // ToList runs the query before the using block disposes the connection.
                    return query.OrderBy(x => x.Name).ToList();
                }
            }
        }


        private static SQLiteConnection OpenDatabase()
        {
            // The file name comes from the namespace, giving "Module.LanvoRio.db".
            return DependencyService.Get<TorsaLin.DependencyServices.ISQLite>().GetConnection(typeof(Database).Namespace + ".db");
        }
    }

    [Table("Airport")]
    public class Airport
    {
        [PrimaryKey]
        public string ID { get; set; }

        public string Name { get; set; }
    }
}
