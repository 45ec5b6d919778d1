/*
 * Routes every access to the module's SQLite file through one static lock, opening a fresh
 * connection per call and disposing it before the lock is released. Initialize must run first so
 * the Buss table exists. Reads then return Buss rows with DelayReason resolved from the stored ID.
 */
namespace Module.SylaTor
{
	using SQLite;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal static class Database
	{
		static object lck = new object();

		public static void Initialize()
		{
			lock (Database.lck)
			{
				using (SQLiteConnection db = Database.OpenDatabase())
				{
					// A missing Db.Version reads as 0, so the first run drops any old Buss table
					// before recreating it; once version 1 is stored, later runs keep existing
					// rows.
					if (Module.Current.LocalConfiguration.GetInteger("Db.Version", 0) < 1)
						db.DropTable<Buss>();

					db.CreateTable<Buss>();

					Module.Current.LocalConfiguration.SetInteger("Db.Version", 1);
				}
			}
		}

		public static void Insert<T>(T obj)
		{
			lock (Database.lck)
			{
				using (SQLiteConnection db = Database.OpenDatabase())
					db.Insert(obj);
			}
		}

		public static void DeleteBuss(Buss buss)
		{
			lock (Database.lck)
				using (SQLiteConnection db = Database.OpenDatabase())
					db.RunInTransaction(() =>
					{
						db.Execute($"DELETE FROM [{nameof(Buss)}] WHERE {nameof(Buss.ID)} = ?",
							buss.ID);
					});
		}

		public static void Update<T>(T obj)
		{
			lock (Database.lck)
			{
				using (SQLiteConnection db = Database.OpenDatabase())
					db.Update(obj);
			}
		}

		public static IEnumerable<Buss> GetBusses()
		{
			lock (Database.lck)
			{
				using (SQLiteConnection db = Database.OpenDatabase())
				{
					// ToList reads the rows while the connection is still open; sorting by ID
					// after Departure gives equal departures a fixed order.
					var list = db.Table<Buss>().OrderBy(x => x.Departure).ThenBy(x => x.ID).ToList();
                    foreach(var buss in list)
                    {
                        if( !string.IsNullOrWhiteSpace( buss.DelayReasonID ) )
                            buss.DelayReason = TorsaLin.Data.BusinessLayer.GetTransactionOptionByID( buss.DelayReasonID );
                    }
                    return list;
				}
			}
		}

		public static Buss GetBussByID(int id)
		{
			lock(Database.lck)
			{
				using (SQLiteConnection db = Database.OpenDatabase())
				{
					// Find yields null for an unknown ID, and the null-conditional check passes
					// that null through as the result.
					var buss = db.Find<Buss>(id);
                    if (!string.IsNullOrWhiteSpace(buss?.DelayReasonID))
                        buss.DelayReason = TorsaLin.Data.BusinessLayer.GetTransactionOptionByID(buss.DelayReasonID);
                    return buss;
                }
			}
		}

		static SQLiteConnection OpenDatabase()
		{
			// The file name comes from the namespace, giving Module.SylaTor.db.
			return Xamarin.Forms.DependencyService.Get<TorsaLin.DependencyServices.ISQLite>().GetConnection($"{typeof(Database).Namespace}.db");
		}
	}
}
