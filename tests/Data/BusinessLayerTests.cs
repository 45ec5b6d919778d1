/*
 * Checks the shared BusinessLayer store and two helpers against the data each test puts in first.
 * Each test fills tables with Replace, UpdateOrReplace or Add calls, then checks matching rules,
 * counts, sort order, paging and cascading deletes. xUnit builds a new instance for each test, so
 * each test gets its own TestApp and Dispose tears it down afterwards. The exact counts asserted
 * (4 products, 1 GTIN, a single firm left) rely on each TestApp starting with empty tables.
 */
using System;
using System.Linq;
using BrinoRix.Tests.Common;
using TorsaLin.Data;
using TorsaLin.Data.Helpers;
using TorsaLin.Data.Objects;
using TorsaLin.Helpers;
using Xunit;

namespace BrinoRix.Tests.Data
{
    /// <summary>
    /// Classes in one xUnit collection never run in parallel, which these tests need because
    /// BusinessLayer and Settings.AppConfiguration are static and shared with the device and
    /// first-run tests.
    /// </summary>
    [Collection(TestApp.Name)]
    public class BusinessLayerTests : IDisposable
    {
        private readonly TestApp _app = new TestApp();

        public void Dispose() => _app.Dispose();

        /// <summary>
        /// Sorting the IDs makes the assertions independent of the order GetProducts returns rows
        /// in; the paging check below reads IDs unsorted on purpose.
        /// </summary>
        static string[] Ids(System.Collections.Generic.IEnumerable<Product> products) => products.Select(x => x.ID).OrderBy(x => x).ToArray();

        [Fact]
        public void Products_are_found_by_each_condition_and_paged()
        {
            // The rows are chosen so that each condition below separates them: 00123 and 123
            // differ only in leading zeros, the two apple names differ only in case, 456 alone has
            // an EPD number and 457 alone is a favourite.
            BusinessLayer.Replace(new[]
            {
                new Product { ID = "00123", Name = "Apple Juice" },
                new Product { ID = "123", Name = "apple pie" },
                new Product { ID = "456", Name = "Banana", EpdNumber = "E9" },
                new Product { ID = "457", Name = "Cherry", IsFavorite = true },
            });
            // The GTIN is stored zero-filled to 14 digits and belongs to product 456, so a short
            // GTIN search can reach that product.
            BusinessLayer.Replace(new[] { new Gtin { ID = 1, ProductID = "456", GtinNo = "00000000012345" } });

            // With no IDCondition the match is exact: 456 comes back, but not 457, which shares
            // the prefix 45.
            Assert.Equal(new[] { "456" }, Ids(BusinessLayer.GetProducts(new ProductQuery { ID = "456" })));
            // Contains ignores case here: "APPLE" finds both "Apple Juice" and "apple pie".
            Assert.Equal(new[] { "00123", "123" }, Ids(BusinessLayer.GetProducts(new ProductQuery { Name = "APPLE", NameCondition = QueryStringCondition.Contains })));
            Assert.Equal(new[] { "456", "457" }, Ids(BusinessLayer.GetProducts(new ProductQuery { ID = "45", IDCondition = QueryStringCondition.StartsWith })));
            Assert.Equal(new[] { "00123", "123" }, Ids(BusinessLayer.GetProducts(new ProductQuery { ID = "23", IDCondition = QueryStringCondition.EndsWith })));
            // IgnoreLast drops the query's last character before matching, so "450" behaves like
            // the prefix "45" and finds 456 and 457.
            Assert.Equal(new[] { "456", "457" }, Ids(BusinessLayer.GetProducts(new ProductQuery { ID = "450", IDCondition = QueryStringCondition.IgnoreLast })));
            // Leading zeros are ignored on both sides: "0123", "00123" and "123" all compare as
            // 123.
            Assert.Equal(new[] { "00123", "123" }, Ids(BusinessLayer.GetProducts(new ProductQuery { ID = "0123", IDCondition = QueryStringCondition.ExactMatchIgnoringZeros })));
            // The single-string overload is a free search: "E9" is found through the EPD number,
            // not the ID or name.
            Assert.Equal(new[] { "456" }, Ids(BusinessLayer.GetProducts("E9")));
            // "12345" matches no ID or name; it finds 456 only through its GTIN "00000000012345",
            // which shows that the free search zero-fills before comparing GTINs.
            Assert.Equal(new[] { "456" }, Ids(BusinessLayer.GetProducts("12345")));
            Assert.Equal(new[] { "457" }, Ids(BusinessLayer.GetProducts(new ProductQuery { OnlyFavorite = true })));

            // Several queries are joined with OR.
            var queries = new[] { new ProductQuery { ID = "456" }, new ProductQuery { Name = "cherry" } };
            // ID 456 OR name "cherry" (case-insensitive) gives two rows; an AND join would give
            // none.
            Assert.Equal(new[] { "456", "457" }, Ids(BusinessLayer.GetProducts(queries)));
            // CountProducts must apply the same OR filter, so it counts 2 rather than the 4 stored
            // rows.
            Assert.Equal(2, BusinessLayer.CountProducts(queries));

            // Favourites come first, then by ID; take 2 after skipping 1.
            var page = BusinessLayer.GetProducts((ProductQuery)null, null, 2, 1);
            // Ordered with favourites first and then by ID, the rows run 457, 00123, 123, 456;
            // skipping 1 and taking 2 leaves 00123 and 123.
            Assert.Equal(new[] { "00123", "123" }, page.Select(x => x.ID).ToArray());
            Assert.Equal(4, BusinessLayer.CountProducts());
        }

        [Fact]
        public void Gtin_numbers_are_zero_filled_for_exact_matches()
        {
            // The stored value is already 14 digits long, so only the query needs padding to match
            // it.
            BusinessLayer.Replace(new[] { new Gtin { ID = 1, ProductID = "P", GtinNo = "00000000012345" } });

            var query = new GtinQuery { GtinNo = "12345" };
            Assert.Single(BusinessLayer.GetGtins(query));
            // For an exact match, GetGtins pads the query object's own GtinNo in place, which this
            // line sees after the call.
            Assert.Equal("00000000012345", query.GtinNo);
            // StartsWith does not pad, and "12345" is not a prefix of "00000000012345", so nothing
            // is found.
            Assert.Empty(BusinessLayer.GetGtins(new GtinQuery { GtinNo = "12345", GtinNoCondition = QueryStringCondition.StartsWith }));
            Assert.Equal(1, BusinessLayer.CountGTINs());
        }

        [Fact]
        public void Customers_are_merged_sorted_and_paged()
        {
            // isReplace: true loads the table as given, with three customers.
            BusinessLayer.UpdateOrReplace(new[] { new Customer { ID = "1", Name = "Zeta" }, new Customer { ID = "2", Name = "alpha" }, new Customer { ID = "3", Name = "Beta" } }, isReplace: true);
            // isReplace: false merges: the row with Deleted set removes customer 1, customer 4 is
            // added, and 2 and 3 stay.
            BusinessLayer.UpdateOrReplace(new[] { new Customer { ID = "1", Deleted = true }, new Customer { ID = "4", Name = "Gamma" } }, isReplace: false);

            Assert.Null(BusinessLayer.GetCustomer("1"));
            Assert.Equal("alpha", BusinessLayer.GetCustomer("2").Name);
            // Name order ignores case, so "alpha" comes before "Beta"; the 0, 0 arguments are
            // expected to return every row unpaged.
            Assert.Equal(new[] { "alpha", "Beta", "Gamma" }, BusinessLayer.GetCustomers(null, 0, 0, CustomerOrderBy.Name).Select(x => x.Name).ToArray());
            // In the default order by ID the rows are 2, 3, 4; with one row after skipping one,
            // only 3 comes back.
            Assert.Equal(new[] { "3" }, BusinessLayer.GetCustomers(null, 1, 1).Select(x => x.ID).ToArray());
            Assert.Equal(3, BusinessLayer.CountCustomers());

            // With a SolviTo configuration the query filters, here by name and by the user's own or linked customers.
            Settings.AppConfiguration = _app.Configuration();
            // Links customer 3 to user 7 without touching the customer row, so user 7's customers
            // can only come from the link.
            BusinessLayer.Replace(new[] { new UserCustomerLink { CustomerNo = "3", UserID = "7" } });
            BusinessLayer.UpdateOrReplace(new[] { new Customer { ID = "5", Name = "Delta", UserID = "7" } }, isReplace: false);
            Assert.Equal(new[] { "2" }, BusinessLayer.GetCustomers(new CustomerQuery { Name = "ALP", NameCondition = QueryStringCondition.StartsWith }).Select(x => x.ID).ToArray());
            // UserID 7 takes in customer 5, which user 7 owns, and customer 3, which is only
            // linked, sorted by ID.
            Assert.Equal(new[] { "3", "5" }, BusinessLayer.GetCustomers(new CustomerQuery { UserID = "7" }).Select(x => x.ID).ToArray());
            Assert.Equal(2, BusinessLayer.CountCustomers(new CustomerQuery { UserID = "7" }));
        }

        [Fact]
        public void Suppliers_are_found_by_name_in_any_case()
        {
            BusinessLayer.Replace(new[] { new Supplier { ID = "S1", Name = "Acme Ltd" }, new Supplier { ID = "S2", Name = "Other" } });

            var query = new SupplierQuery { Name = "ACME", NameCondition = QueryStringCondition.Contains };
            // "ACME" finds "Acme Ltd", so the Contains test ignores case for suppliers as well.
            Assert.Equal("S1", BusinessLayer.GetSuppliers(query).Single().ID);
            Assert.Equal(1, BusinessLayer.CountSuppliers(query));
            Assert.Equal("Other", BusinessLayer.GetSupplier("S2").Name);
        }

        [Fact]
        public void Orders_keep_lines_and_transactions_and_delete_them_with_the_order()
        {
            // Product names are chosen so that name order (Apple = B, Zucchini = A) is the reverse
            // of ID order.
            BusinessLayer.Replace(new[] { new Product { ID = "A", Name = "Zucchini" }, new Product { ID = "B", Name = "Apple" } });
            BusinessLayer.AddFirm(new Firm { Name = "Firm AS", CustomerNo = "F1" });
            var order = new Order(OrderType.Sale) { CustomerNo = "F1" };
            // AddOrder fills order.ID, which the lines, transactions and lookups below depend on;
            // AddOrderLine does the same for each line's ID.
            BusinessLayer.AddOrder(order);
            var lineA = new OrderLine { OrderID = order.ID, ProductID = "A", Quantity = 1 };
            var lineB = new OrderLine { OrderID = order.ID, ProductID = "B", Quantity = 2 };
            BusinessLayer.AddOrderLine(lineA);
            BusinessLayer.AddOrderLine(lineB);
            // This line belongs to no stored order; the single result at 184 shows that lookups by
            // type and product skip it.
            BusinessLayer.AddOrderLine(new OrderLine { OrderID = 999, ProductID = "A" });
            BusinessLayer.AddTransaction(new Transaction { OrderID = order.ID, OrderLineID = lineA.ID, ProductID = "A" });
            BusinessLayer.AddTransaction(new Transaction { OrderID = order.ID, OrderLineID = lineB.ID, ProductID = "B" });

            var stored = BusinessLayer.GetOrderByID(order.ID);
            // The order's Customer is resolved through CustomerNo F1 to the firm added above.
            Assert.Equal("Firm AS", stored.Customer.Name);
            // A new order is expected to start out NotSent.
            Assert.Single(BusinessLayer.GetOrders(new OrderQuery(OrderType.Sale) { SynchronizeStatus = SynchronizeStatus.NotSent }));
            Assert.Equal(new[] { "B", "A" }, BusinessLayer.GetOrderLines(order.ID, OrderLineOrderBy.ProductName, OrderByDirection.Ascending).Select(x => x.ProductID).ToArray());
            Assert.Equal(new[] { "A", "B" }, BusinessLayer.GetOrderLines(order.ID, OrderLineOrderBy.ProductID, OrderByDirection.Ascending).Select(x => x.ProductID).ToArray());
            Assert.Equal(lineA.ID, BusinessLayer.GetOrderLines(OrderType.Sale, "A").Single().ID);
            Assert.Equal(2, BusinessLayer.GetTransactions(order.ID).Count);

            BusinessLayer.DeleteOrderLine(lineA);
            // Deleting a line also deletes the transactions that point to its ID, so only B's
            // transaction remains.
            Assert.Equal("B", BusinessLayer.GetTransactions(order.ID).Single().ProductID);

            // Deleting the order removes its remaining lines and transactions along with it.
            BusinessLayer.DeleteOrder(order);
            Assert.Null(BusinessLayer.GetOrderByID(order.ID));
            Assert.Empty(BusinessLayer.GetOrderLines(order.ID));
            Assert.Empty(BusinessLayer.GetTransactions(order.ID));
        }

        [Fact]
        public void Only_one_firm_is_default()
        {
            var a = new Firm { Name = "A", CustomerNo = "1", Default = true };
            var b = new Firm { Name = "B", CustomerNo = "2", Default = true };
            BusinessLayer.AddFirm(a);
            BusinessLayer.AddFirm(b);
            // Adding a second default firm clears the flag on the first one in the store.
            Assert.Equal("B", BusinessLayer.GetFirmDefault().Name);
            // The in-memory object a still has Default set; only the stored row was changed.
            Assert.False(BusinessLayer.GetFirm(a.ID).Default);

            // Updating with the stale object a, whose Default is still true, makes A the default
            // again and clears B.
            BusinessLayer.UpdateFirm(a);
            Assert.Equal("A", BusinessLayer.GetFirmDefault().Name);
            // The string overload looks up by CustomerNo and returns a list.
            Assert.Equal("B", BusinessLayer.GetFirm("2").Single().Name);

            BusinessLayer.DeleteFirm(a.ID);
            // Deleting the default firm leaves no default; the default does not pass to B.
            Assert.Null(BusinessLayer.GetFirmDefault());
            Assert.Single(BusinessLayer.GetFirms());
        }

        [Fact]
        public void Log_purge_removes_entries_older_than_30_days()
        {
            // The first entry is dated 31 days back, beyond the 30-day limit; the second has no
            // date set and is still expected to survive the purge.
            BusinessLayer.AddLog(new Log { Message = "old", Date = DateTime.Now.AddDays(-31) });
            BusinessLayer.AddLog(new Log { Message = "new" });

            BusinessLayer.PurgeLog();
            Assert.Equal("new", BusinessLayer.GetLog().Single().Message);

            BusinessLayer.ClearLog();
            Assert.Empty(BusinessLayer.GetLog());
        }

        [Fact]
        public void Local_configuration_values_are_kept_per_context()
        {
            var cfg = new LocalConfiguration("A");
            cfg.SetString("s", "x");
            // The second write to the same key replaces the first.
            cfg.SetString("s", "y");
            cfg.SetInteger("i", 42);
            cfg.SetBoolean("b", true);
            cfg.SetDouble("d", 1.5);
            cfg.SetDateTime("t", new DateTime(2024, 5, 6, 7, 8, 9));

            Assert.Equal("y", cfg.GetString("s", null));
            Assert.Equal(42, cfg.GetInteger("i", 0));
            Assert.True(cfg.GetBoolean("b", false));
            Assert.Equal(1.5, cfg.GetDouble("d", 0));
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), cfg.GetDateTime("t", DateTime.MinValue));
            // Context B does not see the value stored under A, so the supplied default comes back.
            Assert.Equal("none", new LocalConfiguration("B").GetString("s", "none"));
        }

        [Fact]
        public void Price_helper_takes_the_lowest_matrix_price_and_converts_cartons()
        {
            var product = new Product { ID = "P", Price1 = 120, FPakInDPak = 12 };
            var customer = new Customer { ID = "C", PriceGroupID = "G" };
            // Matrix row 1 applies only to quantities in its 10–50 range; row 2 has no range, so
            // it applies to every quantity.
            BusinessLayer.Replace(new[]
            {
                new PriceMatrix { ID = "1", PriceGroupID = "G", ProductID = "P", MinQty = 10, MaxQty = 50, Price1 = 60 },
                new PriceMatrix { ID = "2", PriceGroupID = "G", ProductID = "P", Price1 = 96 },
            });

            // At quantity 10 both rows apply, and the lower price, 60, wins.
            Assert.Equal(60, ProductPriceHelper.GetPrice(product, customer, 10, true, ProductPrice.Price1));
            // At quantity 50 row 1 no longer applies, so the upper bound is exclusive and 96 is
            // used.
            Assert.Equal(96, ProductPriceHelper.GetPrice(product, customer, 50, true, ProductPrice.Price1));
            // Without a customer there is no price group, so the product's own Price1 of 120 is
            // used.
            Assert.Equal(120, ProductPriceHelper.GetPrice(product, null, 10, true, ProductPrice.Price1));
            // With the fourth argument false, the expected values come from the product's 120 and
            // not from the matrix: 120 / 12 = 10 here, and 120 × 12 = 1440 on the next line.
            Assert.Equal(10, ProductPriceHelper.GetPrice(product, customer, 1, false, ProductPrice.Price1, ProductPriceCalculationMethod.DivideWithUnitsInCarton));
            Assert.Equal(1440, ProductPriceHelper.GetPrice(product, customer, 1, false, ProductPrice.Price1, ProductPriceCalculationMethod.MultiplyWithUnitsInCarton));
            // The product has no Price2, so the result is null rather than 0.
            Assert.Null(ProductPriceHelper.GetPrice(product, customer, 1, true, ProductPrice.Price2));
        }
    }
}
