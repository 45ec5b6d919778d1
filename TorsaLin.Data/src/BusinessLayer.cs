/*
 * Keeps the app's local SQLite database behind one static class of synchronous calls. These calls
 * create the schema, bulk-load synced rows, and read, insert, update and delete business records.
 * Every method that opens a connection first takes the shared lock lck, gets a fresh connection
 * from the ISQLite dependency service and disposes it before releasing the lock, so calls from
 * different threads run one at a time. Initialize must run before the other methods, so that the
 * tables exist. Filtered reads are built by private Build*Query helpers that each Get and Count
 * pair shares. Many readers then fill navigation properties such as Customer, Supplier, Stock and
 * Product with extra lookups on the same connection.
 */
using SQLite;
using TorsaLin.Data.Objects;
using TorsaLin.Data.QueryBuilder;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TorsaLin.DependencyServices;
using Xamarin.Forms;
using TorsaLin.Helpers;
using System.Threading.Tasks;

namespace TorsaLin.Data
{
    public static class BusinessLayer
    {
        /// <summary>
        /// Single process-wide lock that every database-touching method here takes before opening
        /// its connection, so no two connections from this class work at once. C# locks are
        /// re-entrant on the same thread. That is what lets GetDepartmentByID and
        /// GetOrderLines(OrderType, string) call other locked methods while they already hold it.
        /// </summary>
        private static readonly object lck = new object();

        /// <summary>
        /// Creates the table for each mapped type, plus the ticket tables below, through
        /// sqlite-net's CreateTable, which leaves existing tables and their rows in place. It has
        /// to run before any other method here reads or writes, since those assume the tables
        /// exist. A new entity type needs a line here as well.
        /// </summary>
        public static void Initialize()
        {
            lock (lck)
            {
                using (var conn = DependencyService.Get<ISQLite>().GetConnection())
                {
                    conn.CreateTable<Address>();
                    conn.CreateTable<AdvertisementImage>();
                    conn.CreateTable<Alert>();
                    conn.CreateTable<Asset>();
                    conn.CreateTable<Contact>();
                    conn.CreateTable<Country>();
                    conn.CreateTable<Customer>();
                    conn.CreateTable<CustomerProjectLink>();
                    conn.CreateTable<Department>();
                    conn.CreateTable<District>();
                    conn.CreateTable<ExternalUser>();
                    conn.CreateTable<ExternalUserCustomerLink>();
                    conn.CreateTable<ExternalUserGroupLink>();
                    conn.CreateTable<ExternalUserStockLink>();
                    conn.CreateTable<Firm>();
                    conn.CreateTable<Gtin>();
                    conn.CreateTable<Language>();
                    conn.CreateTable<LocalConfigurationValue>();
                    conn.CreateTable<Log>();
                    conn.CreateTable<Order>();
                    conn.CreateTable<OrderDeliveryType>();
                    conn.CreateTable<OrderGroup>();
                    conn.CreateTable<OrderLine>();
                    conn.CreateTable<OrderLineOption>();
                    conn.CreateTable<PriceGroup>();
                    conn.CreateTable<PriceMatrix>();
                    conn.CreateTable<Product>();
                    conn.CreateTable<ProductAssortment>();
                    conn.CreateTable<ProductAssortmentCustomerLink>();
                    conn.CreateTable<ProductAssortmentProductLink>();
                    conn.CreateTable<ProductImageInfo>();
                    conn.CreateTable<Project>();
                    conn.CreateTable<ProjectGroup>();
                    conn.CreateTable<ProjectGroupLink>();
                    conn.CreateTable<CustomerProjectGroupLink>();
                    conn.CreateTable<Stock>();
                    conn.CreateTable<StockLocation>();
                    conn.CreateTable<Supplier>();
                    conn.CreateTable<Transaction>();
                    conn.CreateTable<TransactionOption>();
                    conn.CreateTable<User>();
                    conn.CreateTable<UserCustomerLink>();
                    conn.CreateTable<UserGroupLink>();
                    conn.CreateTable<UserStockLink>();
                    conn.CreateTable<VatGroup>();
                    conn.CreateTable<PackageType>();


                    // The ticket types are written in full because Product and Project also exist
                    // in TorsaLin.Data.Objects, which is imported above, and the short names would
                    // resolve to those instead.
                    conn.CreateTable<TorsaLin.Data.Objects.Ticket.Category>();
                    conn.CreateTable<TorsaLin.Data.Objects.Ticket.Component>();
                    conn.CreateTable<TorsaLin.Data.Objects.Ticket.Product>();
                    conn.CreateTable<TorsaLin.Data.Objects.Ticket.Project>();
                    conn.CreateTable<TorsaLin.Data.Objects.Ticket.Status>();
                    conn.CreateTable<TorsaLin.Data.Objects.Ticket.TicketSummary>();
                }
            }
        }

        /// <summary>
        /// Swaps the whole contents of T's table for rows. The delete and the insert run in one
        /// transaction, so if InsertAll throws, the delete is rolled back and the old rows stay.
        /// rows is enumerated inside the transaction, while the lock is held, so a lazy sequence
        /// runs its code under lck.
        /// </summary>
        public static void Replace<T>(IEnumerable<T> rows)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.RunInTransaction(() => {
                        db.DeleteAll<T>();
                        db.InsertAll(rows);
                    });
                }
            }
        }

        /// <summary>
        /// With isReplace set, the whole table is swapped for the given rows. Otherwise each row is
        /// applied alone, with its own lock and connection. Other callers can run between rows, and
        /// if one row throws, the rows before it stay applied.
        /// </summary>
        public static void UpdateOrReplace<TRow>(IEnumerable<TRow> rows, bool isReplace) where TRow : IUpdatable, new()
        {
            // In the replace path the Deleted flag of each row is never read: every row given is
            // inserted, whether it is flagged or not.
            if (isReplace)
            {
                Replace(rows);
                return;
            }

            // Rows are applied one by one, each under its own lock and connection. With 500 rows
            // that means 500 connections opened and closed, and no transaction spans them.
            foreach (var row in rows)
            {
                lock(lck)
                {
                    using (var db = DependencyService.Get<ISQLite>().GetConnection())
                    {
                        // A row marked Deleted is removed by its primary key. Any other row is
                        // inserted, or overwrites the stored row with the same key if one exists.
                        if (row.Deleted)
                        {
                            db.Delete(row);
                        }
                        else
                        {
                            db.InsertOrReplace(row);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plain insert of one product. A product whose key is already stored makes the insert fail
        /// instead of overwriting; UpdateProduct and UpdateOrReplace cover existing rows.
        /// </summary>
        public static void AddProduct(Product product)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.Insert(product);
                }
            }
        }

        /// <summary>
        /// Writes every mapped column of product to the stored row with the same primary key. If no
        /// row has that key, nothing is written.
        /// </summary>
        public static void UpdateProduct(Product product)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.Update(product);
                }
            }
        }

        /// <summary>
        /// Deletes by primary key value; an id that matches no row changes nothing.
        /// </summary>
        public static void DeleteProduct(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.Delete<Product>(id);
                }
            }
        }

        /// <summary>
        /// Lookup by product ID on a connection opened just for this call. Product's VatGroup and
        /// ImageInfo are not filled here, unlike in GetProducts.
        /// </summary>
        public static Product GetProductByID(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.GetProductByID(id);
                }
            }
        }

        /// <summary>
        /// Query the local Product table in the local database.
        /// </summary>
        /// <param name="query">The query.</param>
        public static IList<Product> GetProducts(ProductQuery query = null, ProductLimit limit = null, int take = 0, int skip = 0, ProductOrderBy orderby = ProductOrderBy.ID)
        {
            // Wraps the single query in a one-element array. A null query therefore becomes { null
            // }, which BuildProductQuery skips, so the call lists every product, narrowed only by
            // limit.
            return GetProducts(new ProductQuery[] { query }, limit, take, skip, orderby);
        }

        /// <summary>
        /// Query the local Product table in the local database. Every query are joined with OR.
        /// </summary>
        /// <param name="queries">The queries.</param>
        public static IList<Product> GetProducts(ProductQuery[] queries, ProductLimit limit = null, int take = 0, int skip = 0, ProductOrderBy orderby = ProductOrderBy.ID)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    // The filter and joins come from the same builder that CountProducts uses, so
                    // a count and a page drawn with the same arguments see the same matching set.
                    var query = BuildProductQuery(queries, limit);

                    query.TakeSkip(take, skip);

                    // Make sure favorites appear top of the list
                    query.OrderBy<bool>(x => x.IsFavorite, SortOrder.Desc);

                    // Favorites stay first in either case; this key only orders products within
                    // the favorite group and within the rest. ID sorts as text, so "10" comes
                    // before "9". Name sorts on the lowercase copy NameLC, so "apple" and "Apple"
                    // sort together. Any other enum value throws before the query runs.
                    switch (orderby)
                    {
                        case ProductOrderBy.ID:
                            query.OrderBy<string>(x => x.ID, SortOrder.Asc);
                            break;
                        case ProductOrderBy.Name:
                            query.OrderBy<string>(x => x.NameLC, SortOrder.Asc);
                            break;
                        default:
                            throw new NotImplementedException("Order by " + orderby.ToString() + " not implemented");
                    }

                    var products = query.Query(db);

                    // Each product gets its VAT group and image info through extra lookups on the
                    // same connection, which is two queries per product on the page. ImageInfo is
                    // never left null: a product with no ProductImageInfo row gets
                    // ProductImageInfo.Empty.
                    foreach (var product in products)
                    {
                        if (product.VatGroupID != null)
                        {
                            product.VatGroup = db.Find<VatGroup>(product.VatGroupID);
                        }
                        product.ImageInfo = db.Find<ProductImageInfo>(product.ID) ?? ProductImageInfo.Empty;
                    }
                    return products;

                }
            }
        }

        /// <summary>
        /// Query the local Product table in the local database.
        /// </summary>
        /// <param name="search">Search in these columns: ID, ID1, ID2, EPDNumber and Gtin.</param>
        public static IList<Product> GetProducts(string search, ProductLimit limit = null, ProductOrderBy orderby = ProductOrderBy.ID)
        {
            // All five columns get the same text and the group is joined with OR, so a match on
            // any one column returns the product. Name is not searched. Because Gtin is set,
            // BuildProductQuery joins the Gtin table, and if the Gtin condition is Equals with
            // ZeroFillGtin on, it pads the text to 14 digits for that column only. No paging is
            // applied.
            return GetProducts(new ProductQuery(QueryOperator.Or)
            {
                ID = search,
                ID1 = search,
                ID2 = search,
                EpdNumber = search,
                Gtin = search
            }, limit, 0, 0, orderby);
        }

        /// <summary>
        /// Counts the whole Product table, with no filter and no limit.
        /// </summary>
        public static int CountProducts()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Product>().Count();
                }
            }
        }

        /// <summary>
        /// Counts with exactly the filter and joins that GetProducts would use for the same
        /// arguments, without paging or ordering.
        /// </summary>
        public static int CountProducts(ProductQuery[] queries, ProductLimit limit = null)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var query = BuildProductQuery(queries, limit);

                    return query.Count(db);
                }
            }
        }

        /// <summary>
        /// Turns the query objects and the limit into one QueryBuilder. The WHERE is an OR over one
        /// group per query, and each group combines its column filters with that query's own
        /// QueryOperator. The limit then adds joins and conditions on top of all the groups.
        /// </summary>
        private static QueryBuilder<Product> BuildProductQuery(ProductQuery[] queries, ProductLimit limit)
        {
            var builder = new QueryBuilder<Product>();

            // Null entries are skipped, and a null array gives no product filter. Each query
            // becomes its own WHERE group, and the groups are joined with OR, as the summary of
            // GetProducts says.
            var groups = new WhereBuilder<Product>(QueryOperator.Or);
            foreach (var query in queries?.Where(x => x != null) ?? Enumerable.Empty<ProductQuery>())
            {
                // Each column is passed with its own condition from the query. Name is lowercased
                // with invariant rules and matched against NameLC, so a name search ignores case.
                var whbuilder = new WhereBuilder<Product>(query.QueryOperator);
                whbuilder.Where(x => x.ID, query.ID, query.IDCondition);
                whbuilder.Where(x => x.ID1, query.ID1, query.ID1Condition);
                whbuilder.Where(x => x.ID2, query.ID2, query.ID2Condition);
                whbuilder.Where(x => x.NameLC, query.Name?.ToLowerInvariant(), query.NameCondition);
                whbuilder.Where(x => x.EpdNumber, query.EpdNumber, query.EpdNumberCondition);
                whbuilder.Where(x => x.ProductGroupID, query.ProductGroupID, query.ProductGroupIDCondition);
                whbuilder.Where(x => x.Info1, query.Info1, query.Info1Condition);
                whbuilder.Where(x => x.Info2, query.Info2, query.Info2Condition);
                whbuilder.Where(x => x.Info3, query.Info3, query.Info3Condition);
                whbuilder.Where(x => x.Info4, query.Info4, query.Info4Condition);
                whbuilder.Where(x => x.Info5, query.Info5, query.Info5Condition);
                // OnlyFavorite adds a plain equality on IsFavorite inside this query's group only;
                // other groups in the OR are not narrowed by it.
                if (query.OnlyFavorite)
                {
                    whbuilder.Where<Product>(x => x.IsFavorite, true);
                }
                // GTIN filters read the joined Gtin table, not Product. Under an Equals condition
                // with ZeroFillGtin on (its default is true), the value is left-padded with zeros
                // to 14 characters: "12345" becomes "00000000012345", and a value of 14 or more
                // characters is unchanged. Contains and the other conditions use the text as
                // given.
                if (query.Gtin != null)
                {
                    string gtinNo = query.Gtin;
                    if (query.GtinCondition == QueryStringCondition.Equals &&
                        TerminalConfiguration.System.GetBoolean("ZeroFillGtin", true))
                    {
                        gtinNo = gtinNo.PadLeft(14, '0');
                    }
                    whbuilder.Where<Gtin>(x => x.GtinNo, gtinNo, query.GtinCondition);
                }
                groups.Where(whbuilder);
            }
            builder.Where(groups);

            // The Gtin join is added once if any query sets Gtin, because the WHERE groups above
            // may refer to its columns. Only non-null entries are checked, matching the skip in
            // the loop.
            if (queries != null)
            {
                bool withGtin = queries.Any(x => x != null && x.Gtin != null);
                if (withGtin)
                {
                    builder.LeftJoin<Gtin>(x => x.ID, x => x.ProductID);
                }
            }

            // Either assortment limit joins ProductAssortmentProductLink. A customer limit then
            // also joins ProductAssortmentCustomerLink on the assortment ID and keeps products in
            // any assortment linked to that customer number. With both limits set, the product's
            // assortment must be the given one and must also be linked to the customer.
            if (limit?.CustomerNo != null || limit?.ProductAssortmentID != null)
            {
                builder.LeftJoin<ProductAssortmentProductLink>(x => x.ID, x => x.ProductID);
                if (limit?.ProductAssortmentID != null)
                {
                    builder.Where<ProductAssortmentProductLink>(x => x.ProductAssortmentID, limit.ProductAssortmentID, QueryStringCondition.Equals);
                }
                if (limit?.CustomerNo != null)
                {
                    builder.LeftJoin<ProductAssortmentProductLink, ProductAssortmentCustomerLink>(x => x.ProductAssortmentID, x => x.ProductAssortmentID);
                    builder.Where<ProductAssortmentCustomerLink>(x => x.CustomerNo, limit.CustomerNo, QueryStringCondition.Equals);
                }
            }

            // A price group limit joins PriceMatrix on the product ID and keeps only products that
            // have a PriceMatrix row for that group.
            if(limit?.PriceGroupID != null)
            {
                builder.LeftJoin<PriceMatrix>(x => x.ID, x => x.ProductID);
                builder.Where<PriceMatrix>(x => x.PriceGroupID, limit.PriceGroupID, QueryStringCondition.Equals);
            }

            return builder;
        }

        /// <summary>
        /// Only ever sets IsFavorite to true. Products already marked but missing from the set keep
        /// their flag. A null or empty set returns before any lock or connection is taken.
        /// favoriteProductIDs.Contains is sent to SQLite as an IN list over the set's IDs.
        /// </summary>
        public static void SetProductsFavorite(ISet<string> favoriteProductIDs)
        {
            if (favoriteProductIDs == null || favoriteProductIDs.Count == 0)
            {
                return;
            }

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var products = db.Table<Product>().Where(x => favoriteProductIDs.Contains(x.ID)).ToList();
                    products.ForEach(x => x.IsFavorite = true);
                    db.UpdateAll(products);
                }
            }
        }

        /// <summary>
        /// Returns every image info row, with no ordering.
        /// </summary>
        public static IList<ProductImageInfo> GetProductImageInfo()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<ProductImageInfo>().ToList();
                }
            }
        }

        /// <summary>
        /// Returns every row that has this ImageID. The result is a list, so several products can
        /// share one image.
        /// </summary>
        public static IList<ProductImageInfo> GetProductImageInfoByImageID(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<ProductImageInfo>().Where(x => x.ImageID == id).ToList();
                }
            }
        }
        public static void UpdateProductImageInfo(ProductImageInfo productImageInfo)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    // Writes the row with the same primary key as productImageInfo; if none
                    // exists, nothing is written.
                    db.Update(productImageInfo);
                }
            }
        }


        public static void AddLog(Log log)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.Insert(log);
                }
            }
        }

        /// <summary>
        /// All log rows in ascending LogID order, with no paging.
        /// </summary>
        public static IList<Log> GetLog()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Log>().OrderBy(x => x.LogID).ToList();
                }
            }
        }

        /// <summary>
        /// Empties the Log table regardless of date, unlike PurgeLog below, which keeps the last 30
        /// days.
        /// </summary>
        public static void ClearLog()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.DeleteAll<Log>();
                }
            }
        }
        /// <summary>
        /// Removes log rows whose Date is earlier than 30 days before the current local time. Run
        /// at 12:00 on a given day, it keeps rows from 12:00 thirty days earlier onward. The SQL
        /// names the table Log and the column Date directly, so renaming either on the Log type
        /// means this text must change too.
        /// </summary>
        public static void PurgeLog()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.Execute("DELETE FROM Log WHERE Date < ?", DateTime.Now.Subtract(TimeSpan.FromDays(30)));
                }
            }
        }

        public static int CountGTINs()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Gtin>().Count();
                }
            }
        }

        /// <summary>
        /// Filters Gtin rows by product and GTIN number using the caller's conditions, then pages
        /// and orders them. A null query returns every row in the chosen order.
        /// </summary>
        public static IList<Gtin> GetGtins(GtinQuery query = null, int take = 0, int skip = 0, GtinOrderBy orderby = GtinOrderBy.GtinNo)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var tq = db.Table<Gtin>();

                    // Add query
                    if (query != null)
                    {
                        tq = tq.Where(x => x.ProductID, query.ProductID, query.ProductIDCondition);
                        // The padded value is written back into the caller's query object, so
                        // query.GtinNo stays padded after the call. The 14-character zero fill and
                        // the ZeroFillGtin setting are the same as in BuildProductQuery.
                        if (query.GtinNo != null && query.GtinNoCondition == QueryStringCondition.Equals &&
                            TerminalConfiguration.System.GetBoolean("ZeroFillGtin", true))
                        {
                            query.GtinNo = query.GtinNo.PadLeft(14, '0');
                        }
                        tq = tq.Where(x => x.GtinNo, query.GtinNo, query.GtinNoCondition);
                    }

                    // Get page
                    tq = tq.TakeSkip(take, skip);

                    // Ordering
                    switch (orderby)
                    {
                        // ProdID sorts by the ProductID text and GtinNo by the GTIN text. Any
                        // other enum value throws NotImplementedException.
                        case GtinOrderBy.ProdID:
                            tq = tq.OrderBy(x => x.ProductID);
                            break;
                        case GtinOrderBy.GtinNo:
                            tq = tq.OrderBy(x => x.GtinNo);
                            break;
                        default:
                            throw new NotImplementedException("Order by " + orderby.ToString() + " not implemented");
                    }

                    return tq.ToList();
                }
            }
        }

        /// <summary>
        /// Pages and orders the customers chosen by BuildCustomerQuery. The Address1 and Address2
        /// orders sort the raw column text, while Name sorts on the lowercase NameLC.
        /// </summary>
        public static IList<Customer> GetCustomers(CustomerQuery query = null, int take = 0, int skip = 0, CustomerOrderBy orderby = CustomerOrderBy.ID)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var qb = BuildCustomerQuery(query);

                    qb.TakeSkip(take, skip);

                    switch (orderby)
                    {
                        case CustomerOrderBy.ID:
                            qb.OrderBy(x => x.ID, SortOrder.Asc);
                            break;
                        case CustomerOrderBy.Name:
                            qb.OrderBy(x => x.NameLC, SortOrder.Asc);
                            break;
                        case CustomerOrderBy.Address1:
                            qb.OrderBy(x => x.Address1, SortOrder.Asc);
                            break;
                        case CustomerOrderBy.Address2:
                            qb.OrderBy(x => x.Address2, SortOrder.Asc);
                            break;
                        default:
                            throw new NotImplementedException("Order by " + orderby.ToString() + " not implemented");
                    }

                    return qb.Query(db);
                }
            }
        }

        public static int CountCustomers()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Customer>().Count();
                }
            }
        }

        /// <summary>
        /// Counts with the same filter and joins as GetCustomers, without paging or ordering.
        /// </summary>
        public static int CountCustomers(CustomerQuery query)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var qb = BuildCustomerQuery(query);

                    return qb.Count(db);
                }
            }
        }

        /// <summary>
        /// Builds the customer filter. Joins to the link tables are added before the OR groups that
        /// read their columns. The UserID filter, the ExternalUserID filter and the current-user
        /// limit each add their own OR group to the builder in turn, after the column filters.
        /// </summary>
        private static QueryBuilder<TorsaLin.Data.Objects.Customer> BuildCustomerQuery(CustomerQuery query)
        {
            var qb = new QueryBuilder<TorsaLin.Data.Objects.Customer>();

            if (query != null)
            {
                // Filters are applied only when the app configuration is a
                // SolviToConfiguration. With any other configuration, the query is ignored and
                // all customers are returned.
                var cfg = Settings.AppConfiguration as SolviToConfiguration;
                if (cfg != null)
                {
                    qb.Where(x => x.ID, query.ID, query.IDCondition);
                    qb.Where(x => x.NameLC, query.Name?.ToLowerInvariant(), query.NameCondition);
                    qb.Where(x => x.Address1, query.Address1, query.Address1Condition);
                    qb.Where(x => x.Address2, query.Address2, query.Address2Condition);

                    var userMode = cfg.UserMode;
                    // The user-link join is needed whenever a UserID filter is set, or when the
                    // current-user limit applies outside ExternalUser mode. The external-link join
                    // is needed likewise for an ExternalUserID filter, or for the limit in
                    // ExternalUser mode.
                    if (query.UserID != null || (query.LimitToCurrentUser && userMode != UserMode.ExternalUser))
                    {
                        qb.LeftJoin<UserCustomerLink>(o => o.ID, i => i.CustomerNo);
                    }
                    if (query.ExternalUserID != null || (query.LimitToCurrentUser && userMode == UserMode.ExternalUser))
                    {
                        qb.LeftJoin<ExternalUserCustomerLink>(o => o.ID, i => i.CustomerNo);
                    }

                    // A customer matches a user either through its own UserID column or through a
                    // UserCustomerLink row; the two tests form an OR group.
                    if (query.UserID != null)
                    {
                        var obuilder = new WhereBuilder<Customer>(QueryOperator.Or);
                        obuilder.Where(x => x.UserID, query.UserID, QueryStringCondition.Equals);
                        obuilder.Where<UserCustomerLink>(x => x.UserID, query.UserID, QueryStringCondition.Equals);
                        qb.Where(obuilder);
                    }

                    // External users are matched only through ExternalUserCustomerLink; no
                    // Customer column is tested for them.
                    if (query.ExternalUserID != null)
                    {
                        var obuilder = new WhereBuilder<Customer>(QueryOperator.Or);
                        obuilder.Where<ExternalUserCustomerLink>(x => x.UserID, query.ExternalUserID, QueryStringCondition.Equals);
                        qb.Where(obuilder);
                    }

                    // In ExternalUser mode the logged-in ID is cfg.ExternalUserID, matched only
                    // through the external link. In any other mode cfg.UserID is matched directly
                    // or through UserCustomerLink. When no ID is set, the limit adds no condition,
                    // although the join above has still been added.
                    if (query.LimitToCurrentUser)
                    {
                        var userId = userMode == UserMode.ExternalUser ? cfg.ExternalUserID : cfg.UserID;
                        if (userId != null)
                        {
                            var obuilder = new WhereBuilder<Customer>(QueryOperator.Or);
                            if (userMode == UserMode.ExternalUser)
                            {
                                obuilder.Where<ExternalUserCustomerLink>(x => x.UserID, userId.ToString(), QueryStringCondition.Equals);
                            }
                            else
                            {
                                obuilder.Where(x => x.UserID, userId.ToString(), QueryStringCondition.Equals);
                                obuilder.Where<UserCustomerLink>(x => x.UserID, userId.ToString(), QueryStringCondition.Equals);
                            }
                            qb.Where(obuilder);
                        }
                    }
                }
            }
            return qb;
        }

        /// <summary>
        /// Finds by primary key, and returns null when no customer has that number.
        /// </summary>
        public static Customer GetCustomer(string customerno)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<Customer>(customerno);
                }

            }

        }

        public static ProjectGroup GetProjectGroupByID(string id)
        {

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<ProjectGroup>(id);
                }

            }
        }

        /// <summary>
        /// RequireProjectGroupNumber keeps only groups whose ProjectGroupNumber is not null. A
        /// customer limit joins CustomerProjectGroupLink and keeps groups linked to that customer.
        /// The result is always sorted by Name, and a null limit lists every group.
        /// </summary>
        public static IList<ProjectGroup> GetProjectGroups(ProjectGroupLimit limit = null)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var builder = new QueryBuilder<ProjectGroup>();
                    if (limit?.RequireProjectGroupNumber == true)
                    {
                        builder.WhereNotNull(x => x.ProjectGroupNumber);
                    }
                    if (limit?.CustomerNo != null)
                    {
                        builder.LeftJoin<CustomerProjectGroupLink>(x => x.ID, x => x.ProjectGroupID);
                        builder.Where<CustomerProjectGroupLink>(x => x.CustomerNo, limit.CustomerNo, QueryStringCondition.Equals);
                    }
                    builder.OrderBy(x => x.Name, SortOrder.Asc);
                    return builder.Query(db);
                }
            }
        }

        /// <summary>
        /// query must not be null, since its three fields are read without a check. Each field is
        /// compared with Equals, and the results sort by GroupName.
        /// </summary>
        public static IList<CustomerProjectLink> GetCustomerProjectLinks(CustomerProjectLinkQuery query)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var qs = db.Table<CustomerProjectLink>();
                    qs = qs.Where(x => x.GroupName, query.GroupName, QueryStringCondition.Equals);
                    qs = qs.Where(x => x.CustomerNo, query.CustomerNo, QueryStringCondition.Equals);
                    qs = qs.Where(x => x.ProjectID, query.ProjectID, QueryStringCondition.Equals);

                    return qs.OrderBy(x => x.GroupName).ToList();
                }

            }

        }

        public static Project GetProjectByID(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<Project>(id);
                }
            }
        }

        /// <summary>
        /// Contains on id becomes an IN list, so only IDs present in the table come back, sorted by
        /// Name. Unknown IDs are dropped without notice.
        /// </summary>
        public static IList<Project> GetProjectsByID(IEnumerable<string> id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Project>().Where(x => id.Contains(x.ID)).OrderBy(x => x.Name).ToList();
                }
            }
        }

        /// <summary>
        /// A project group limit keeps projects linked to that group through ProjectGroupLink. A
        /// customer limit goes one step further, from ProjectGroupLink to CustomerProjectGroupLink,
        /// so a project is included when any of its groups is linked to the customer. A null limit
        /// lists every project.
        /// </summary>
        public static IList<Project> GetProjects(ProjectLimit limit = null)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var builder = new QueryBuilder<Project>();
                    if (limit?.RequireProjectNumber == true)
                    {
                        builder.WhereNotNull(x => x.ProjectNumber);
                    }
                    if (limit?.CustomerNo != null || limit?.ProjectGroupID != null)
                    {
                        builder.LeftJoin<ProjectGroupLink>(x => x.ID, x => x.ProjectID);
                        // limit cannot be null here, because the test above is only true when
                        // limit is set, so plain member access is used.
                        if (limit.ProjectGroupID != null)
                        {
                            builder.Where<ProjectGroupLink>(x => x.ProjectGroupID, limit.ProjectGroupID, QueryStringCondition.Equals);
                        }
                        if (limit.CustomerNo != null)
                        {
                            builder.LeftJoin<ProjectGroupLink, CustomerProjectGroupLink>(x => x.ProjectGroupID, x => x.ProjectGroupID);
                            builder.Where<CustomerProjectGroupLink>(x => x.CustomerNo, limit.CustomerNo, QueryStringCondition.Equals);
                        }
                    }
                    builder.OrderBy(x => x.Name, SortOrder.Asc);
                    return builder.Query(db);
                }
            }
        }

        /// <summary>
        /// Addresses of one customer, sorted by Name. A customer number that matches nothing gives
        /// an empty list.
        /// </summary>
        public static IList<Address> GetAddresses(string customerno)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Address>().Where(x => x.CustomerNumber == customerno).OrderBy(x => x.Name).ToList();
                }

            }

        }

        public static Address GetAddress(string id)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<Address>(id);
                }

            }

        }

        /// <summary>
        /// Each contact gets its Customer filled by primary key. All rows share customerno, so the
        /// same customer is looked up once for each contact.
        /// </summary>
        public static IList<Contact> GetContacts(string customerno)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var list = db.Table<Contact>().Where(x => x.CustomerNumber == customerno).OrderBy(x => x.NameLC).ToList();

                    foreach (var item in list)
                    {
                        if (item.CustomerNumber != null)
                        {
                            item.Customer = db.Find<Customer>(item.CustomerNumber);
                        }
                    }
                    return list;
                }
            }

        }

        /// <summary>
        /// Find returns null for an unknown id. The ?. keeps that case from throwing, and null is
        /// returned.
        /// </summary>
        public static Contact GetContact(string id)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var res = db.Find<Contact>(id);
                    if (res?.CustomerNumber != null)
                    {
                        res.Customer = db.Find<Customer>(res.CustomerNumber);
                    }
                    return res;
                }

            }

        }

        public static int CountContacts()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    // Counts every contact, with no filter.
                    return db.Table<Contact>().Count();

                }

            }

        }

        /// <summary>
        /// The orderby parameter reuses CustomerOrderBy, but only ID and Name are handled here.
        /// Address1 or Address2 reach the default branch and throw NotImplementedException.
        /// </summary>
        public static IList<Contact> GetContacts(ContactQuery query, int take = 0, int skip = 0, CustomerOrderBy orderby = CustomerOrderBy.ID)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var qb = BuildContactQuery(query);

                    qb.TakeSkip(take, skip);

                    switch (orderby)
                    {
                        case CustomerOrderBy.ID:
                            qb.OrderBy(x => x.ID, SortOrder.Asc);
                            break;
                        case CustomerOrderBy.Name:
                            qb.OrderBy(x => x.NameLC, SortOrder.Asc);
                            break;
                        default:
                            throw new NotImplementedException("Order by " + orderby.ToString() + " not implemented");
                    }

                    var result = qb.Query(db);

                    // Customer is filled for each contact after paging, so only the returned page
                    // costs lookups.
                    foreach (var item in result)
                    {
                        if (item.CustomerNumber != null)
                        {
                            item.Customer = db.Find<Customer>(item.CustomerNumber);
                        }
                    }

                    return result;

                }

            }

        }

        public static int CountContacts(ContactQuery query)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var qb = BuildContactQuery(query);

                    return qb.Count(db);
                }

            }

        }

        /// <summary>
        /// Name, Email and Phone are always Contains matches, combined with the query's own
        /// operator, and Name is lowercased to match NameLC. A customer filter joins Customer on
        /// CustomerNumber = ID and adds a Contains test on the customer's lowercase name to the
        /// same group. A null query returns all contacts.
        /// </summary>
        private static QueryBuilder<TorsaLin.Data.Objects.Contact> BuildContactQuery(ContactQuery query)
        {
            var qb = new QueryBuilder<TorsaLin.Data.Objects.Contact>();

            if (query != null)
            {
                var builder = new WhereBuilder<Contact>(query.QueryOperator);
                builder.Where(x => x.NameLC, query.Name?.ToLowerInvariant(), QueryStringCondition.Contains);
                builder.Where(x => x.Email, query.Email, QueryStringCondition.Contains);
                builder.Where(x => x.Phone, query.Phone, QueryStringCondition.Contains);
                if (query.Customer != null)
                {
                    qb.LeftJoin<Customer>(x => x.CustomerNumber, x => x.ID);
                    builder.Where<Customer>(x => x.NameLC, query.Customer?.ToLowerInvariant(), QueryStringCondition.Contains);
                }

                qb.Where(builder);
            }

            return qb;
        }

        /// <summary>
        /// Filters by ID and by lowercase name using the caller's conditions, then pages and
        /// orders. A null query lists all suppliers. The filter matches CountSuppliers below.
        /// </summary>
        public static IList<Supplier> GetSuppliers(SupplierQuery query = null, int take = 0, int skip = 0, SupplierOrderBy orderby = SupplierOrderBy.ID)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    // prepare Supplier table query for Name search.

                    var qs = db.Table<Supplier>();

                    if (query != null)
                    {
                        qs = qs.Where(x => x.ID, query.ID, query.IDCondition);
                        qs = qs.Where(x => x.NameLC, query.Name?.ToLowerInvariant(), query.NameCondition);
                    }

                    // Get page
                    qs = qs.TakeSkip(take, skip);

                    // Ordering
                    switch (orderby)
                    {
                        case SupplierOrderBy.ID:
                            qs = qs.OrderBy(x => x.ID);
                            break;
                        case SupplierOrderBy.Name:
                            qs = qs.OrderBy(x => x.NameLC);
                            break;
                        default:
                            throw new NotImplementedException("Order by " + orderby.ToString() + " not implemented");
                    }

                    return qs.ToList();
                }

            }

        }

        public static Supplier GetSupplier(string supplierno)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<Supplier>(supplierno);
                }

            }

        }

        /// <summary>
        /// Repeats GetSuppliers' filter without paging, so its result is the total that those pages
        /// are drawn from.
        /// </summary>
        public static int CountSuppliers(SupplierQuery query = null)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    // prepare Supplier table query for Name search.

                    var qs = db.Table<Supplier>();

                    if (query != null)
                    {
                        qs = qs.Where(x => x.ID, query.ID, query.IDCondition);
                        qs = qs.Where(x => x.NameLC, query.Name?.ToLowerInvariant(), query.NameCondition);
                    }

                    return qs.Count();
                }

            }

        }

        /// <summary>
        /// Every district, sorted by Name.
        /// </summary>
        public static IList<District> GetDistricts()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<District>().OrderBy(x => x.Name).ToList();

                }

            }

        }

        /// <summary>
        /// Every department, sorted by Name.
        /// </summary>
        public static IList<Department> GetDepartments()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<Department>().OrderBy(x => x.Name).ToList();

                }

            }

        }

        /// <summary>
        /// Country is filled by calling GetCountryByID, which takes lck again (allowed, since this
        /// thread already holds it) and opens a second connection while this one is still open.
        /// </summary>
        public static Department GetDepartmentByID(string id)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var department = db.Find<Department>(id);
                    if (department?.CountryID != null)
                    {
                        department.Country = GetCountryByID(department.CountryID);
                    }
                    return department;
                }
            }
        }

        /// <summary>
        /// Every country, sorted by Name.
        /// </summary>
        public static IList<Country> GetCountries()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<Country>().OrderBy(x => x.Name).ToList();

                }

            }

        }

        public static Country GetCountryByID(string id)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<Country>(id);
                }

            }

        }

        /// <summary>
        /// Plain insert of the order. DeepOrderCopy reads newOrder.ID right after this call to link
        /// the copied lines to the new order.
        /// </summary>
        public static void AddOrder(Order order)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    db.Insert(order);

                }

            }

        }

        /// <summary>
        /// Update the supplied local order in the local database.
        /// </summary>
        /// <param name="order">The order, must have a valid ID property.</param>
        public static void UpdateOrder(Order order)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    db.Update(order);

                }

            }

        }

        /// <summary>
        /// Loads one order and fills Customer, Supplier and Stock. The localized placeholder text
        /// is fetched before the lock is taken. An unknown id returns null.
        /// </summary>
        public static Order GetOrderByID(int id)
        {
            var supplierNotSelected = L10N.GetText("SupplierNotSelected");

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var order = db.Find<Order>(id);

                    if (order != null)
                    {
                        if (order.CustomerNo != null)
                        {
                            order.Customer = db.Find<Customer>(order.CustomerNo);
                            // When no Customer row has the order's number, the first Firm with
                            // that CustomerNo supplies a new Customer object that holds only ID
                            // and Name. With no such firm, Customer stays null.
                            if (order.Customer == null)
                            {
                                var firmList = db.Table<Firm>().Where(x => x.CustomerNo == order.CustomerNo).ToList();
                                if (firmList.Count > 0)
                                {
                                    order.Customer = new Customer();
                                    order.Customer.ID = firmList[0].CustomerNo;
                                    order.Customer.Name = firmList[0].Name;
                                }
                            }

                        }

                        // Purchase orders always get a Supplier: the stored one, or a new Supplier
                        // whose Name is the localized SupplierNotSelected text when SupplierNo is
                        // null or not found. Other order types leave Supplier unset.
                        if (order.Type == OrderType.Purchase)
                        {
                            if (order.SupplierNo != null)
                            {
                                order.Supplier = db.Find<Supplier>(order.SupplierNo);
                            }
                            if (order.Supplier == null)
                            {
                                order.Supplier = new Supplier() { Name = supplierNotSelected };
                            }
                        }

                        if (order.StockID != null)
                        {
                            order.Stock = db.Find<Stock>(order.StockID);
                        }

                    }

                    return order;

                }

            }

        }

        /// <summary>
        /// query must not be null. OrderType is always filtered; the two status filters apply only
        /// when set. No ORDER BY is given, so rows come back in the database's own order, and
        /// paging follows that order.
        /// </summary>
        public static IList<Order> GetOrders(OrderQuery query, int take = 0, int skip = 0)
        {
            var supplierNotSelected = L10N.GetText("SupplierNotSelected");

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var ot = db.Table<Order>();
                    ot = ot.Where(x => x.Type == query.OrderType);
                    if (query.SynchronizeStatus != null)
                    {
                        ot = ot.Where(x => x.SynchronizeStatus == query.SynchronizeStatus.Value);
                    }
                    if (query.OrderStatus != null)
                    {
                        ot = ot.Where(x => x.OrderStatus == query.OrderStatus.Value);
                    }
                    ot = ot.TakeSkip(take, skip);
                    var result = ot.ToList();

                    foreach (var order in result)
                    {
                        if (order.CustomerNo != null)
                        {
                            order.Customer = db.Find<Customer>(order.CustomerNo);
                            if (order.Customer == null)
                            {
                                var firmList = db.Table<Firm>().Where(x => x.CustomerNo == order.CustomerNo).ToList();
                                if (firmList.Count > 0)
                                {
                                    order.Customer = new Customer();
                                    order.Customer.ID = firmList[0].CustomerNo;
                                    order.Customer.Name = firmList[0].Name;
                                }
                            }

                        }

                        // Unlike GetOrderByID, this runs for every order type. The
                        // SupplierNotSelected placeholder appears only when a SupplierNo is set
                        // but no Supplier row has it; a null SupplierNo leaves Supplier null.
                        if (order.SupplierNo != null)
                        {
                            order.Supplier = db.Find<Supplier>(order.SupplierNo);
                            if (order.Supplier == null)
                            {
                                order.Supplier = new Supplier() { Name = supplierNotSelected };
                            }
                        }

                        if (order.StockID != null)
                        {
                            order.Stock = db.Find<Stock>(order.StockID);
                        }
                    }

                    return result;

                }

            }

        }

        /// <summary>
        /// Copies GetOrders' result into a new ObservableCollection for binding; each call builds a
        /// fresh collection.
        /// </summary>
        public static ObservableCollection<Order> GetOrdersOC(OrderQuery query, int take = 0, int skip = 0)
        {

            var collection = new ObservableCollection<Order>();

            foreach (var order in GetOrders(query, take, skip))
            {
                collection.Add(order);
            }

            return collection;

        }

        /// <summary>
        /// Removes the order's transactions, then its lines, then the order itself, in one
        /// transaction: if any statement fails, all three are rolled back. Order and Transaction
        /// are SQL keywords, which is why the table names are bracketed. Only order.ID is read.
        /// </summary>
        public static void DeleteOrder(Order order)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    db.RunInTransaction(() => {

                        db.Execute("DELETE FROM [Transaction] WHERE OrderID = ?", order.ID);

                        db.Execute("DELETE FROM [OrderLine] WHERE OrderID = ?", order.ID);

                        db.Execute("DELETE FROM [Order] WHERE ID = ?", order.ID);

                    });

                }

            }

        }

        /// <summary>
        /// Builds a new order of the same type with a fresh RowID and the listed header fields
        /// copied. It shares the same Customer, Supplier and Stock objects. Status, synchronize
        /// state and any field not listed keep whatever the Order(type) constructor gives.
        /// </summary>
        public static async Task<Order> DeepOrderCopy(Order order)
        {
            var newOrder = new Order(order.Type)
            {
                RowID = Guid.NewGuid(),
                Customer = order.Customer,
                CustomerNo = order.CustomerNo,
                Supplier = order.Supplier,
                SupplierNo = order.SupplierNo,
                Stock = order.Stock,
                StockID = order.StockID,
                OrderGroupID = order.OrderGroupID,
                OrderDeliveryTypeID = order.OrderDeliveryTypeID,
                DeliveryName = order.DeliveryName,
                DeliveryAddress1 = order.DeliveryAddress1,
                DeliveryAddress2 = order.DeliveryAddress2,
                DeliveryPostcode = order.DeliveryPostcode,
                DeliveryCity = order.DeliveryCity,
                Reference = order.Reference,
                DeliveryReference = order.DeliveryReference,
                UserID = order.UserID,
                DistrictID = order.DistrictID,
                DepartmentID = order.DepartmentID,
                Info1 = order.Info1,
                Info2 = order.Info2,
                Info3 = order.Info3,
                Info4 = order.Info4,
                Info5 = order.Info5,
                ContactEMail = order.ContactEMail,
                ContactName = order.ContactName,
                ContactPhone = order.ContactPhone,
                OrderName = order.OrderName,
                ProjectNumber = order.ProjectNumber,
                ProjectGroupNumber = order.ProjectGroupNumber,
            };
            // The inserts run on a thread-pool thread through Task.Run. AddOrder must come first:
            // each line takes OrderID from newOrder.ID, and AddOrderLine throws if that is not
            // above zero. Lines are read highest ID first and inserted in that order. Each insert
            // takes the lock on its own, so a failure part way leaves the new order with only the
            // lines copied so far.
            await Task.Run(() =>
            {
                AddOrder(newOrder);
                foreach (var currentOrderLine in GetOrderLines(order.ID, OrderLineOrderBy.ID, OrderByDirection.Descending))
                {
                    AddOrderLine(new OrderLine()
                    {
                        DiscountPercentage = currentOrderLine.DiscountPercentage,
                        Info1 = currentOrderLine.Info1,
                        Info2 = currentOrderLine.Info2,
                        Info3 = currentOrderLine.Info3,
                        OrderID = newOrder.ID,
                        OrderLineOption = currentOrderLine.OrderLineOption,
                        OrderLineOptionID = currentOrderLine.OrderLineOptionID,
                        Price = currentOrderLine.Price,
                        Product = currentOrderLine.Product,
                        ProductID = currentOrderLine.ProductID,
                        Quantity = currentOrderLine.Quantity,
                        UnitID = currentOrderLine.UnitID,
                    });
                }
            });
            return newOrder;
        }

        /// <summary>
        /// Refuses lines whose OrderID is zero or negative by throwing a plain Exception, checked
        /// before the lock. The order row itself is not looked up.
        /// </summary>
        public static void AddOrderLine(OrderLine orderline)
        {
            if (orderline.OrderID > 0)
            {
                lock (lck)
                {

                    using (var db = DependencyService.Get<ISQLite>().GetConnection())
                    {

                        db.Insert(orderline);

                    }

                }

            }
            else
            {
                throw new Exception("OrderID Missing!");
            }
        }

        /// <summary>
        /// Applies the same OrderID check as AddOrderLine, then writes the row with the line's
        /// primary key.
        /// </summary>
        public static void UpdateOrderLine(OrderLine orderline)
        {
            if (orderline.OrderID > 0)
            {
                lock (lck)
                {

                    using (var db = DependencyService.Get<ISQLite>().GetConnection())
                    {

                        db.Update(orderline);

                    }

                }

            }
            else
            {
                throw new Exception("OrderID Missing!");
            }
        }

        /// <summary>
        /// Deletes the line's transactions before the line itself, in one transaction, so neither
        /// is removed without the other. Only orderline.ID is read.
        /// </summary>
        public static void DeleteOrderLine(OrderLine orderline)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.RunInTransaction(() => {

                        db.Execute("DELETE FROM [Transaction] WHERE OrderLineID = ?", orderline.ID);

                        db.Execute("DELETE FROM [OrderLine] WHERE ID = ?", orderline.ID);
                    });
                }

            }

        }
        /// <summary>
        /// A null or empty list returns before any lock or connection is taken.
        /// </summary>
        public static void DeleteOrderLine(IList<OrderLine> orderLineList)
        {
            if (orderLineList == null || orderLineList.Count == 0)
            {
                return;
            }
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    // Create an array string in txt format. Ex: "1, 3, 99"
                    var arrayIds = string.Join(", ", orderLineList.Select(x => x.ID));
                    // The IDs are ints, so the joined text holds only digits, commas and spaces.
                    // Both deletes share one transaction.
                    db.RunInTransaction(() => {

                        // Delete Transactions attached to Orderlines
                        db.Execute($"DELETE FROM [Transaction] WHERE OrderLineID IN ({arrayIds})");
                        // Delete Orderlines
                        db.Execute($"DELETE FROM [OrderLine] WHERE ID IN ({arrayIds})");
                    });
                }

            }

        }

        /// <summary>
        /// Loads one order's lines, with Product and OrderLineOption filled for each line that has
        /// those IDs.
        /// </summary>
        public static IList<OrderLine> GetOrderLines(int orderid, OrderLineOrderBy orderby = OrderLineOrderBy.ID, OrderByDirection orderdir = OrderByDirection.Descending)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var tq = db.Table<OrderLine>();

                    tq = tq.Where(x => x.OrderID == orderid);
                    // ID and product ID are sorted in SQL; product name is sorted below, once the
                    // products are loaded.
                    if (orderby == OrderLineOrderBy.ID)
                    {
                        if (orderdir == OrderByDirection.Ascending)
                        {
                            tq = tq.OrderBy(x => x.ID);
                        }
                        else
                        {
                            tq = tq.OrderByDescending(x => x.ID);
                        }
                    }
                    else if (orderby == OrderLineOrderBy.ProductID)
                    {
                        tq = orderdir == OrderByDirection.Ascending ? tq.OrderBy(x => x.ProductID) : tq.OrderByDescending(x => x.ProductID);
                    }

                    var orderlines = tq.ToList();

                    foreach (var item in orderlines)
                    {
                        if (item.ProductID != null)
                        {
                            item.Product = db.GetProductByID(item.ProductID);
                        }
                        if (item.OrderLineOptionID != null)
                        {
                            item.OrderLineOption = db.Find<OrderLineOption>(item.OrderLineOptionID);
                        }
                    }

                    // Product-name order is applied in memory, after the products are loaded.
                    // Lines without a product have null names, which sort first ascending and last
                    // descending. LINQ's OrderBy is stable, so ties keep the database order.
                    if (orderby == OrderLineOrderBy.ProductName)
                    {
                        orderlines = (orderdir == OrderByDirection.Ascending ? orderlines.OrderBy(x => x.Product?.Name) : orderlines.OrderByDescending(x => x.Product?.Name)).ToList();
                    }

                    return orderlines;

                }

            }

        }

        /// <summary>
        /// Method for getting a specific orderline
        /// </summary>
        /// <param name="orderid">Orders id field of the orderline</param>
        /// <param name="prodid">Product id field of the orderline</param>
        public static IList<OrderLine> GetOrderLines(int orderid, string prodid)
        {
            // Matches both IDs exactly, and every line of that product on the order is returned,
            // with Product and OrderLineOption filled.
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var orderlines = db.Table<OrderLine>().Where(x => x.OrderID == orderid).Where(x => x.ProductID == prodid).ToList();

                    foreach (var item in orderlines)
                    {
                        if (item.ProductID != null)
                        {
                            item.Product = db.GetProductByID(item.ProductID);
                        }
                        if (item.OrderLineOptionID != null)
                        {
                            item.OrderLineOption = db.Find<OrderLineOption>(item.OrderLineOptionID);
                        }
                    }

                    return orderlines;

                }

            }

        }

        /// <summary>
        /// Get orderlines based on Product id and Order type.
        /// </summary>
        public static IList<OrderLine> GetOrderLines(OrderType ordertype, string prodid)
        {
            // Reads all lines of the product, then keeps those whose order has the given type.
            // GetOrderByID is called for each line. It re-enters lck on this thread, opens its own
            // connection and also fills the order's customer, supplier and stock, none of which
            // are used here. Lines whose order is missing are dropped, because order?.Type is then
            // null.
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var orderlines = db.Table<OrderLine>().Where(x => x.ProductID == prodid).ToList();
                    var filteredorderlines = new List<OrderLine>();

                    foreach (var item in orderlines)
                    {
                        var order = GetOrderByID(item.OrderID);
                        if (order?.Type == ordertype)
                        {
                            filteredorderlines.Add(item);
                        }
                    }

                    foreach (var item in filteredorderlines)
                    {
                        if (item.ProductID != null)
                        {
                            item.Product = db.GetProductByID(item.ProductID);
                        }
                        if (item.OrderLineOptionID != null)
                        {
                            item.OrderLineOption = db.Find<OrderLineOption>(item.OrderLineOptionID);
                        }
                    }

                    return filteredorderlines;

                }
            }
        }

        /// <summary>
        /// Returns the first order of the given type and synchronize status that holds the product. If none exists, null.
        /// </summary>
        public static Order GetOrder(string prodid, OrderType ordertype, SynchronizeStatus synchst = SynchronizeStatus.NotSent)
        {
            // Walks the product's lines in table order and, for each one, looks up its order with
            // the given type and synchronize status. The lookup is by the order's ID, so the list
            // holds zero or one order, and the first line whose order matches decides the result.
            // The order is returned without Customer, Supplier or Stock filled.
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    foreach (var orderline in db.Table<OrderLine>().Where(x => x.ProductID == prodid).ToList())
                    {
                        var maybe = db.Table<Order>()
                            .Where(y => y.ID == orderline.OrderID)
                            .Where(y => y.Type == ordertype)
                            .Where(y => y.SynchronizeStatus == synchst)
                            .ToList();
                        if (maybe.Count() == 1)
                        {
                            return maybe[0];
                        }
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Always newest ID first. Wraps GetOrderLines in a new ObservableCollection for binding.
        /// </summary>
        public static ObservableCollection<OrderLine> GetOrderLinesOC(int orderid)
        {
            var collection = new ObservableCollection<OrderLine>();

            foreach (var orderLine in GetOrderLines(orderid, OrderLineOrderBy.ID, OrderByDirection.Descending))
            {
                collection.Add(orderLine);
            }

            return collection;

        }

        public static void AddTransaction(Transaction transaction)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    db.Insert(transaction);

                }

            }

        }

        /// <summary>
        /// Requires an ID above zero, so the transaction must already be stored; otherwise a plain
        /// Exception is thrown before the lock is taken.
        /// </summary>
        public static void UpdateTransaction(Transaction transaction)
        {
            if (transaction.ID > 0)
            {
                lock (lck)
                {

                    using (var db = DependencyService.Get<ISQLite>().GetConnection())
                    {

                        db.Update(transaction);

                    }

                }

            }
            else
            {
                throw new Exception("TransactionID Missing!");
            }
        }

        /// <summary>
        /// Deletes by the transaction's primary key; an unknown key changes nothing.
        /// </summary>
        public static void DeleteTransaction(Transaction transaction)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    db.Delete(transaction);

                }

            }

        }

        /// <summary>
        /// Deletes the transactions that match both the order and the line; rows where either ID
        /// differs are kept. With orderLineId 0, only rows whose OrderLineID is 0 are removed.
        /// </summary>
        public static void DeleteTransactions(int orderId, int orderLineId)
        {
            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var rows = db.Table<Transaction>();
                    rows = rows.Where(x => x.OrderID == orderId && x.OrderLineID == orderLineId);
                    db.RunInTransaction(() => {
                        rows.Delete();
                    });
                }
            }
        }

        /// <summary>
        /// Newest ID first. includeRelatedData false skips the Product and Stock lookups, which
        /// otherwise cost up to two queries per row.
        /// </summary>
        public static IList<Transaction> GetTransactions(int orderid, bool includeRelatedData = true)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var transactions = db.Table<Transaction>().Where(x => x.OrderID == orderid).OrderByDescending(x => x.ID).ToList();

                    if (includeRelatedData)
                    {
                        foreach (var item in transactions)
                        {
                            if (item.ProductID != null)
                            {
                                item.Product = db.GetProductByID(item.ProductID);
                            }
                            if (item.StockID != null)
                            {
                                item.Stock = db.Find<Stock>(item.StockID);
                            }
                        }
                    }

                    return transactions;

                }

            }

        }

        /// <summary>
        /// Same as above for a single line, always with Product and Stock filled.
        /// </summary>
        public static IList<Transaction> GetTransactions(int orderid, int orderlineid)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var transactions = db.Table<Transaction>()
                        .Where(x => x.OrderID == orderid)
                        .Where(x => x.OrderLineID == orderlineid)
                        .OrderByDescending(x => x.ID).ToList();

                    foreach (var item in transactions)
                    {
                        if (item.ProductID != null)
                        {
                            item.Product = db.GetProductByID(item.ProductID);
                        }
                        if (item.StockID != null)
                        {
                            item.Stock = db.Find<Stock>(item.StockID);
                        }
                    }

                    return transactions;

                }
            }
        }




        /// <summary>
        /// A ProductID with no matching product gets a new Product holding that ID and the
        /// localized ProductNotFound name, so Product is never null while ProductID is set. The
        /// text is fetched before the lock.
        /// </summary>
        public static IList<Transaction> GetTransactions(TransactionType trtp)
        {
            var productNotFound = L10N.GetText("ProductNotFound");

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var transactions = db.Table<Transaction>().Where(x => x.TransactionType == trtp).OrderByDescending(x => x.ID).ToList();

                    foreach (var item in transactions)
                    {
                        if (item.ProductID != null)
                        {
                            item.Product = db.GetProductByID(item.ProductID);
                            if (item.Product == null)
                            {
                                item.Product = new Product();
                                item.Product.ID = item.ProductID;
                                item.Product.Name = productNotFound;
                            }
                        }
                        if (item.StockID != null)
                        {
                            item.Stock = db.Find<Stock>(item.StockID);
                        }
                    }

                    return transactions;

                }

            }

        }

        /// <summary>
        /// query must not be null. TransactionType is always filtered; ProductID, SynchronizeStatus
        /// and Level apply only when set. Missing products get the same ProductNotFound object as
        /// in the method above.
        /// </summary>
        public static IList<Transaction> GetTransactions(TransactionQuery query)
        {
            var productNotFound = L10N.GetText("ProductNotFound");

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var tq = db.Table<Transaction>();

                    tq = tq.Where(x => x.TransactionType == query.TransactionType);
                    if (query.ProductID != null)
                    {
                        tq = tq.Where(x => x.ProductID == query.ProductID);
                    }
                    if (query.SynchronizeStatus != null)
                    {
                        tq = tq.Where(x => x.SynchronizeStatus == query.SynchronizeStatus.Value);
                    }
                    if (query.Level != null)
                    {
                        tq = tq.Where(x => x.Level == query.Level);
                    }
                    tq = tq.OrderByDescending(x => x.ID);

                    var transactions = tq.ToList();

                    foreach (var item in transactions)
                    {
                        if (item.ProductID != null)
                        {
                            item.Product = db.GetProductByID(item.ProductID);
                            if (item.Product == null)
                            {
                                item.Product = new Product { ID = item.ProductID, Name = productNotFound };
                            }
                        }
                        if (item.StockID != null)
                        {
                            item.Stock = db.Find<Stock>(item.StockID);
                        }
                    }

                    return transactions;
                }
            }
        }

        public static IList<Stock> GetStocks()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    // Every stock, sorted by Name.
                    return db.Table<Stock>().OrderBy(x => x.Name).ToList();

                }
            }

        }

        public static Stock GetStock(string id)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Find<Stock>(id);

                }

            }

        }

        public static int CountStocks()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<Stock>().Count();

                }

            }

        }

        /// <summary>
        /// A null query gives no filter. ID and Name use the caller's conditions, and Name is
        /// matched against the stored column as is, with no lowercasing.
        /// </summary>
        private static QueryBuilder<Stock> BuildStockQuery(StockQuery query)
        {
            var qb = new QueryBuilder<Stock>();

            if (query != null)
            {
                qb.Where(x => x.ID, query.ID, query.IDCondition);
                qb.Where(x => x.Name, query.Name, query.NameCondition);
            }

            return qb;
        }

        /// <summary>
        /// Pages and orders the stocks from BuildStockQuery; any order value other than ID or Name
        /// throws.
        /// </summary>
        public static IList<Stock> GetStocks(StockQuery query = null, int take = 0, int skip = 0, StockOrderBy orderby = StockOrderBy.ID)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var qb = BuildStockQuery(query);

                    qb.TakeSkip(take, skip);

                    switch (orderby)
                    {
                        case StockOrderBy.ID:
                            qb.OrderBy(x => x.ID, SortOrder.Asc);
                            break;
                        case StockOrderBy.Name:
                            qb.OrderBy(x => x.Name, SortOrder.Asc);
                            break;
                        default:
                            throw new NotImplementedException("Order by " + orderby.ToString() + " not implemented");
                    }

                    return qb.Query(db);

                }
            }

        }

        /// <summary>
        /// A null stockid lists the locations of every stock, sorted by Name.
        /// </summary>
        public static IList<StockLocation> GetStockLocations(string stockid = null)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var tq = db.Table<StockLocation>();

                    if (stockid != null)
                    {

                        tq = tq.Where(x => x.StockID == stockid);

                    }

                    tq = tq.OrderBy(x => x.Name);
                    return tq.ToList();

                }

            }

        }

        /// <summary>
        /// Either argument may be null to skip that filter. The location is matched by exact Name,
        /// so the same name can come back once per stock when stockid is null.
        /// </summary>
        public static IList<StockLocation> GetStockLocations(string stockid, string stocklocation)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var tq = db.Table<StockLocation>();

                    if (stockid != null)
                    {

                        tq = tq.Where(x => x.StockID == stockid);

                    }

                    if (stocklocation != null)
                    {

                        tq = tq.Where(x => x.Name == stocklocation);

                    }

                    tq = tq.OrderBy(x => x.Name);
                    return tq.ToList();

                }

            }

        }

        public static int CountStockLocations()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<StockLocation>().Count();

                }

            }

        }

        /// <summary>
        /// A null query gives no filter; ID and Name use the caller's conditions, and Name is not
        /// lowercased.
        /// </summary>
        private static QueryBuilder<StockLocation> BuildStockLocationQuery(StockLocationQuery query)
        {
            var qb = new QueryBuilder<StockLocation>();

            if (query != null)
            {
                qb.Where(x => x.ID, query.ID, query.IDCondition);
                qb.Where(x => x.Name, query.Name, query.NameCondition);
            }

            return qb;
        }

        public static IList<StockLocation> GetStockLocations(StockLocationQuery query = null, int take = 0, int skip = 0, StockLocationOrderBy orderby = StockLocationOrderBy.ID)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var qb = BuildStockLocationQuery(query);

                    qb.TakeSkip(take, skip);

                    switch (orderby)
                    {
                        case StockLocationOrderBy.ID:
                            qb.OrderBy(x => x.ID, SortOrder.Asc);
                            break;
                        case StockLocationOrderBy.Name:
                            qb.OrderBy(x => x.Name, SortOrder.Asc);
                            break;
                        default:
                            throw new NotImplementedException("Order by " + orderby.ToString() + " not implemented");
                    }

                    return qb.Query(db);

                }
            }
        }

        public static int CountOrderLineOptions()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<OrderLineOption>().Count();

                }

            }

        }

        /// <summary>
        /// A null, empty or whitespace category returns options from every category. Any order
        /// value other than OptionNumber or Name throws.
        /// </summary>
        public static IList<OrderLineOption> GetOrderLineOptions(string category, OrderLineOptionOrderBy orderby = OrderLineOptionOrderBy.Name)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var tq = db.Table<OrderLineOption>();

                    if (!string.IsNullOrWhiteSpace(category))
                    {
                        tq = tq.Where(x => x.Category == category);
                    }

                    switch (orderby)
                    {
                        case OrderLineOptionOrderBy.OptionNumber:
                            tq = tq.OrderBy(x => x.OptionNumber);
                            break;
                        case OrderLineOptionOrderBy.Name:
                            tq = tq.OrderBy(x => x.Name);
                            break;
                        default:
                            throw new NotImplementedException("Order by " + orderby.ToString() + " not implemented");
                    }

                    return tq.ToList();
                }
            }
        }

        public static IList<OrderDeliveryType> GetOrderDeliveryType()
        {

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    // Every delivery type, sorted by Name.
                    return db.Table<OrderDeliveryType>().OrderBy(x => x.Name).ToList();
                }

            }

        }

        public static OrderDeliveryType GetOrderDeliveryTypeByID(string id)
        {

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<OrderDeliveryType>(id);
                }

            }
        }

        public static int CountTransactionOptions()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<TransactionOption>().Count();

                }

            }

        }

        /// <summary>
        /// Category is compared exactly, and the results are sorted by Name.
        /// </summary>
        public static IList<TransactionOption> GetTransactionOptions(string category)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<TransactionOption>().Where(x => x.Category == category).OrderBy(x => x.Name).ToList();

                }

            }

        }

        public static TransactionOption GetTransactionOptionByID(string id)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<TransactionOption>(id);
                }

            }

        }

        public static int CountOrderGroups()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<OrderGroup>().Count();

                }

            }

        }

        public static IList<OrderGroup> GetOrderGroups()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<OrderGroup>().OrderBy(x => x.Name).ToList();

                }

            }

        }


        public static int CountPriceGroups()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<PriceGroup>().Count();

                }

            }
        }

        public static IList<PriceGroup> GetPriceGroups()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<PriceGroup>().OrderBy(x => x.Name).ToList();

                }

            }

        }

        public static PriceGroup GetPriceGroupByID(string id)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<PriceGroup>(id);
                }

            }

        }


        public static int CountPriceMatrices()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<PriceMatrix>().Count();

                }

            }
        }

        /// <summary>
        /// Both ID filters use Equals. A quantity keeps rows where MinQty is at or below it and
        /// MaxQty is above it, with 0 or null on either side meaning no bound: for MinQty 10 and
        /// MaxQty 50, quantity 10 matches and 50 does not. A date must fall between StartDate and
        /// StopDate, both inclusive. Results are sorted by Price1 ascending, lowest first.
        /// </summary>
        public static IList<PriceMatrix> GetPriceMatrices(PriceMatrixQuery query = null)
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    var tq = db.Table<PriceMatrix>();

                    if (query != null)
                    {
                        tq = tq.Where(x => x.ProductID, query.ProductID, QueryStringCondition.Equals);
                        tq = tq.Where(x => x.PriceGroupID, query.PriceGroupID, QueryStringCondition.Equals);
                        if (query.Quantity != null)
                        {
                            tq = tq.Where(x => x.MinQty <= query.Quantity || x.MinQty == 0 || x.MinQty == null);
                            tq = tq.Where(x => x.MaxQty > query.Quantity || x.MaxQty == 0 || x.MaxQty == null);
                        }
                        if (query.Date.HasValue)
                        {
                            tq = tq.Where(x => x.StartDate <= query.Date);
                            tq = tq.Where(x => x.StopDate >= query.Date);
                        }
                    }

                    tq = tq.OrderBy(x => x.Price1);

                    return tq.ToList();

                }

            }

        }

        /// <summary>
        /// Inserts the firm and, if it is flagged Default, clears Default on every other firm in
        /// the same transaction, so at most one firm stays the default after the call. The ID != ?
        /// filter relies on firm.ID holding the key of the row just written.
        /// </summary>
        public static void AddFirm(Firm firm)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.RunInTransaction(() => {
                        db.Insert(firm);
                        if (firm.Default)
                        {
                            db.Execute("UPDATE Firm SET [Default] = 0 WHERE ID != ?", firm.ID);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Follows the same default rule as AddFirm. Updating a firm with Default false clears only
        /// its own flag, which can leave no default firm at all.
        /// </summary>
        public static void UpdateFirm(Firm firm)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.RunInTransaction(() => {
                        db.Update(firm);
                        if (firm.Default)
                        {
                            db.Execute("UPDATE Firm SET [Default] = 0 WHERE ID != ?", firm.ID);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Deletes by ID. If this was the default firm, GetFirmDefault returns null afterwards
        /// unless another firm is flagged.
        /// </summary>
        public static void DeleteFirm(int id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.Delete<Firm>(id);
                }
            }
        }

        public static IList<Firm> GetFirms()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Firm>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static Firm GetFirm(int id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Find<Firm>(id);

                }

            }

        }

        /// <summary>
        /// Several firms can share a customer number, and all of them come back, unordered.
        /// GetOrderByID and GetOrders use the first such firm.
        /// </summary>
        public static IList<Firm> GetFirm(string customerno)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<Firm>().Where(x => x.CustomerNo == customerno).ToList();

                }

            }

        }

        /// <summary>
        /// Returns the first firm with Default set, or null when none is flagged.
        /// </summary>
        public static Firm GetFirmDefault()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<Firm>().Where(x => x.Default == true).FirstOrDefault();

                }

            }

        }

        public static IList<ProductAssortment> GetProductAssortments()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<ProductAssortment>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static ProductAssortment GetProductAssortmentByID(string id)
        {

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<ProductAssortment>(id);
                }

            }

        }

        /// <summary>
        /// True when the product and the customer share at least one assortment ID. It lists the
        /// assortments holding the product and the assortments linked to the customer, then
        /// intersects them in memory. A product in assortments A and B, with a customer linked to
        /// B, gives true.
        /// </summary>
        public static bool IsProductInCustomerAssortment(string productid, string customerno)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var prodAssortments = db.Table<ProductAssortmentProductLink>().Where(x => x.ProductID == productid).ToList().Select(x => x.ProductAssortmentID);
                    var customerAssortments = db.Table<ProductAssortmentCustomerLink>().Where(x => x.CustomerNo == customerno).ToList().Select(x => x.ProductAssortmentID);
                    return prodAssortments.Intersect(customerAssortments).Count() > 0;
                }
            }
        }

        public static IList<User> GetUsers()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<User>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static User GetUserByID(string userid)
        {

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<User>(userid);
                }

            }

        }

        /// <summary>
        /// A null chip ID returns null without opening a connection; otherwise the first user with
        /// that ChipID is returned.
        /// </summary>
        public static User GetUserByChipID(string chipid)
        {
            if (chipid == null)
            {
                return null;
            }

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<User>().Where(x => x.ChipID == chipid).FirstOrDefault();
                }

            }

        }

        /// <summary>
        /// A null argument returns false before the lock is taken; otherwise the result is true
        /// when a UserStockLink row pairs the two IDs.
        /// </summary>
        public static bool IsUserInStock(string userid, string stockid)
        {
            if (userid == null || stockid == null)
            {
                return false;
            }

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<UserStockLink>().Where(x => x.UserID == userid && x.StockID == stockid).Any();
                }
            }
        }

        /// <summary>
        /// A null argument returns false before the lock is taken; otherwise the result is true
        /// when a UserGroupLink row pairs the two IDs.
        /// </summary>
        public static bool IsUserInGroup(string userid, string groupid)
        {
            if (userid == null || groupid == null)
            {
                return false;
            }

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<UserGroupLink>().Where(x => x.UserID == userid && x.GroupID == groupid).Any();
                }
            }
        }

        public static int CountUser()
        {

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {

                    return db.Table<User>().Count();

                }

            }

        }

        public static IList<ExternalUser> GetExternalUsers()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<ExternalUser>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static ExternalUser GetExternalUserByID(string userid)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<ExternalUser>(userid);
                }
            }
        }

        /// <summary>
        /// A null chip ID returns null without opening a connection; otherwise the first external
        /// user with that ChipID is returned.
        /// </summary>
        public static ExternalUser GetExternalUserByChipID(string chipid)
        {
            if (chipid == null)
            {
                return null;
            }

            lock (lck)
            {

                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<ExternalUser>().Where(x => x.ChipID == chipid).FirstOrDefault();
                }

            }

        }

        /// <summary>
        /// A null argument returns false before the lock is taken; otherwise the result is true
        /// when an ExternalUserStockLink row pairs the two IDs.
        /// </summary>
        public static bool IsExternalUserInStock(string userid, string stockid)
        {
            if (userid == null || stockid == null)
            {
                return false;
            }

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<ExternalUserStockLink>().Where(x => x.UserID == userid && x.StockID == stockid).Any();
                }
            }
        }

        /// <summary>
        /// A null argument returns false before the lock is taken; otherwise the result is true
        /// when an ExternalUserGroupLink row pairs the two IDs.
        /// </summary>
        public static bool IsExternalUserInGroup(string userid, string groupid)
        {
            if (userid == null || groupid == null)
            {
                return false;
            }

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<ExternalUserGroupLink>().Where(x => x.UserID == userid && x.GroupID == groupid).Any();
                }
            }
        }

        /// <summary>
        /// Upserts one value by its (Context, Key) pair. A missing entry is created with ID 0,
        /// which is how the ID &gt; 0 test tells an insert from an update. An existing row is
        /// overwritten with value, null included.
        /// </summary>
        internal static void SetLocalConfigurationValue(string context, string key, string value)
        {

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var entry = db.Table<LocalConfigurationValue>()
                        .Where(x => x.Context == context)
                        .Where(x => x.Key == key)
                        .FirstOrDefault();
                    if (entry == null)
                    {
                        entry = new LocalConfigurationValue() { Context = context, Key = key };
                    }
                    entry.Value = value;
                    if (entry.ID > 0)
                    {
                        db.Update(entry);
                    }
                    else
                    {
                        db.Insert(entry);
                    }
                }
            }

        }

        /// <summary>
        /// Returns defaultValue both when no entry exists and when the stored Value is null.
        /// </summary>
        internal static string GetLocalConfigurationValue(string context, string key, string defaultValue)
        {

            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var entry = db.Table<LocalConfigurationValue>()
                        .Where(x => x.Context == context)
                        .Where(x => x.Key == key)
                        .FirstOrDefault();
                    return entry?.Value ?? defaultValue;
                }
            }
        }

        public static TorsaLin.Data.Objects.Ticket.Category GetTicketCategoryByID(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<TorsaLin.Data.Objects.Ticket.Category>(id);
                }
            }
        }

        public static IList<TorsaLin.Data.Objects.Ticket.Category> GetTicketCategories()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<TorsaLin.Data.Objects.Ticket.Category>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static TorsaLin.Data.Objects.Ticket.Component GetTicketComponentByID(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<TorsaLin.Data.Objects.Ticket.Component>(id);
                }
            }
        }

        public static IList<TorsaLin.Data.Objects.Ticket.Component> GetTicketComponents()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<TorsaLin.Data.Objects.Ticket.Component>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static TorsaLin.Data.Objects.Ticket.Product GetTicketProductByID(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<TorsaLin.Data.Objects.Ticket.Product>(id);
                }
            }
        }

        public static IList<TorsaLin.Data.Objects.Ticket.Product> GetTicketProducts()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<TorsaLin.Data.Objects.Ticket.Product>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static TorsaLin.Data.Objects.Ticket.Project GetTicketProjectByID(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<TorsaLin.Data.Objects.Ticket.Project>(id);
                }
            }
        }

        public static IList<TorsaLin.Data.Objects.Ticket.Project> GetTicketProjects()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<TorsaLin.Data.Objects.Ticket.Project>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static TorsaLin.Data.Objects.Ticket.Status GetTicketStatusByID(string id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<TorsaLin.Data.Objects.Ticket.Status>(id);
                }
            }
        }

        public static IList<TorsaLin.Data.Objects.Ticket.Status> GetTicketStatuses()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<TorsaLin.Data.Objects.Ticket.Status>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        /// <summary>
        /// Most recently modified first.
        /// </summary>
        public static IList<TorsaLin.Data.Objects.Ticket.TicketSummary> GetTicketSummaries()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<TorsaLin.Data.Objects.Ticket.TicketSummary>().OrderByDescending(x => x.Modified).ToList();
                }
            }
        }

        /// <summary>
        /// Maps each Language ID to its text. Two rows with the same ID make ToDictionary throw
        /// ArgumentException.
        /// </summary>
        public static Dictionary<string, string> GetLanguage()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Language>().ToDictionary(x => x.ID, x => x.Value);
                }
            }
        }

        /// <summary>
        /// Each filter that is set becomes an IN test on its column, and all of them must hold; a
        /// null query or a null list skips that filter. Results list higher AlertPriority first,
        /// then earlier Time first within a priority.
        /// </summary>
        public static IList<Alert> GetAlerts(AlertQuery query = null)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    var tq = db.Table<Alert>();

                    if (query?.Priorities != null)
                    {
                        tq = tq.Where(x => query.Priorities.Contains(x.AlertPriority));
                    }
                    if (query?.Types != null)
                    {
                        tq = tq.Where(x => query.Types.Contains(x.AlertType));
                    }
                    if (query?.Icons != null)
                    {
                        tq = tq.Where(x => query.Icons.Contains(x.AlertIcon));
                    }
                    if (query?.Stocks != null)
                    {
                        tq = tq.Where(x => query.Stocks.Contains(x.StockID));
                    }

                    tq = tq.OrderByDescending(x => x.AlertPriority);
                    tq = tq.ThenBy(x => x.Time);

                    return tq.ToList();
                }
            }
        }

        /// <summary>
        /// Deletes by primary key; an unknown id changes nothing.
        /// </summary>
        public static void DeleteAlert(int id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    db.Delete<Alert>(id);
                }
            }
        }

        public static IList<Asset> GetAssets()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<Asset>().OrderBy(x => x.Name).ToList();
                }
            }
        }

        public static Asset GetAssetByID(int id)
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Find<Asset>(id);
                }
            }
        }


        /// <summary>
        /// Every package type, sorted by Name.
        /// </summary>
        public static IList<PackageType> GetPackageTypes()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<PackageType>().OrderBy(x => x.Name).ToList();
                }
            }
        }
        /// <summary>
        /// Every advertisement image, sorted by Name.
        /// </summary>
        public static IList<AdvertisementImage> GetAdvertisementImages()
        {
            lock (lck)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnection())
                {
                    return db.Table<AdvertisementImage>().OrderBy(x => x.Name).ToList();
                }
            }
        }

    }
}
