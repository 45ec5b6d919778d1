/*
 * Keeps flight records in a local SQLite file, with one shared lock around every call. Each method
 * opens a new connection, does a single action and disposes the connection before the lock is
 * released. Initialize creates the Flight table, so it must run before the other methods are used.
 * GetFlights is the only read that also fills each flight's delay reason from the business layer.
 */
using TorsaLin.DependencyServices;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Module.VelvoTro
{
    static class Database
    {
        /// <summary>
        /// Every public method locks on this object, so calls from different threads never work on
        /// the file at the same time, even though each one opens its own connection.
        /// </summary>
        private static object lck = new object();

        public static void Initialize()
        {
            lock (lck)
            {
                using (var db = OpenDatabase())
                {
                    // Creates the Flight table when it does not yet exist, so calling this again
                    // on an existing file is harmless.
                    db.CreateTable<Flight>();
                }
            }
        }

        /// <summary>
        /// Insert, Delete and Update work on whatever table type T maps to; Delete and Update find
        /// the row by its primary key, so a Flight must have its ID set.
        /// </summary>
        public static void Insert<T>(T obj)
        {
            lock (lck)
            {
                using (SQLiteConnection db = OpenDatabase())
                {
                    db.Insert(obj);
                }
            }
        }

        public static void Delete<T>(T obj)
        {
            lock (lck)
            {
                using (SQLiteConnection db = OpenDatabase())
                {
                    db.Delete(obj);
                }
            }
        }

        public static void Update<T>(T obj)
        {
            lock (lck)
            {
                using (SQLiteConnection db = OpenDatabase())
                {
                    db.Update(obj);
                }
            }
        }

        public static List<Flight> GetFlights()
        {
            lock (lck)
            {
                using (SQLiteConnection db = OpenDatabase())
                {
                    // ID is a string, so the order is by text rather than by number: "10" comes
                    // before "9".
                    var query = (from x in db.Table<Flight>()
                                 orderby x.ID ascending
                                 select x).ToList();

                    foreach (var item in query)
                    {
                        // DelayReason is not stored in the table, so it is looked up again on
                        // every read; a blank DelayReasonID leaves it null.
                        if (!string.IsNullOrWhiteSpace(item.DelayReasonID))
                            item.DelayReason = TorsaLin.Data.BusinessLayer.GetTransactionOptionByID(item.DelayReasonID);
                    }

                    return query;
                }
            }
        }

        public static Flight GetFlightByID(string id)
        {
            lock (lck)
            {
                using (SQLiteConnection db = OpenDatabase())
                {
                    // Returns null when no row has this ID, and unlike GetFlights it leaves
                    // DelayReason unset.
                    return db.Find<Flight>(id);
                }
            }
        }

        private static SQLiteConnection OpenDatabase()
        {
            // The file name follows the namespace, giving "Module.VelvoTro.db".
            return DependencyService.Get<ISQLite>().GetConnection(typeof(Database).Namespace + ".db");
        }
    }
}
