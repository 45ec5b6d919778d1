/*
 * Connects the sync framework to a terminal that exchanges CSV files, either on an FTP server or
 * through the device file picker. The constructor reads the terminal configuration once to pick
 * the client and the user ID, and sales and inventory orders are handed to that client. Product
 * and GTIN imports each fetch the product file from the client into a cache file, parse it with
 * LineParser and write the result through the business layer. Most other overrides finish at once
 * without work. LineParser splits a semicolon-separated line and reads fields by one-based
 * position, with fallbacks for missing or bad values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Syvidex;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using Xamarin.Forms;

namespace TorsaLin.Sync
{
    sealed class RalveNixSyncAdapter : SyncAdapter
    {
        public enum SyncType
        {
            Ftp,
            FileBased
        }

        /// <summary>
        /// Chosen once in the constructor and never replaced; every order export and product
        /// download goes through it.
        /// </summary>
        readonly BaseSyncClient _client;

        public RalveNixSyncAdapter(RalveNixConfiguration configuration)
        {
            // File-based is the default. Only a true "Ftp.isEnable" switches to FTP, and a missing
            // key reads as false.
            SyncType syncType = SyncType.FileBased;
            if (TerminalConfiguration.System.GetBoolean("Ftp.isEnable", false))
            {
                syncType = SyncType.Ftp;
            }
            // The integer is turned into text, so a missing "UserId" key yields "0".
            this.UserID = TerminalConfiguration.System.GetInteger("UserId", 0).ToString();
            switch (syncType)
            {
                case SyncType.Ftp:
                {
                    // Missing FTP settings come through as empty strings and are not checked here,
                    // so a bad server only shows up when the client is used.
                    string url = TerminalConfiguration.System.GetString("Ftp.Server", "");
                    string user = TerminalConfiguration.System.GetString("Ftp.User", "");
                    string password = TerminalConfiguration.System.GetString("Ftp.Password", "");

                    _client = new FtpSyncClient(url, user, password);
                    break;
                }
                case SyncType.FileBased:
                {
                    _client = new FileSyncClient();
                    break;
                }
                default:
                {
                    // Reachable only if another SyncType value is added without a case here.
                    throw new NotImplementedException($"SyncType {syncType} is not supported");
                }
            }
        }

        /// <summary>
        /// This and the other overrides that only await a completed task do no work, so calling
        /// them leaves local data unchanged.
        /// </summary>
        public override async Task Thumbnail(ProductImageInfo imageInfo)
        {
            await Task.FromResult((object)null);
        }

        public override async Task LargeImage(ProductImageInfo imageInfo)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task Login(CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        /// <summary>
        /// Initialize and Uninitialize have nothing to open or close, since each client gets its
        /// settings in the constructor.
        /// </summary>
        protected override async Task Initialize(CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task Uninitialize(CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateTerminalConfiguration(CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        /// <summary>
        /// Set only in the constructor, from the "UserId" setting.
        /// </summary>
        public override string UserID { get; protected set; }

        protected override async Task UpdateCountries(CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateDepartments(CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateContacts(CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateDistricts(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }
        protected override async Task UpdateTranslation(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateProjectGroups(
            CancellationToken cancellationToken)
        {
            await Task.CompletedTask;
        }

        protected override async Task UpdateProjectGroupLinks(
            CancellationToken cancellationToken)
        {
            await Task.CompletedTask;
        }
        protected override async Task UpdateCustomerProjectGroupLinks(
            CancellationToken cancellationToken)
        {
            await Task.CompletedTask;
        }

        protected override async Task UpdateTicketData(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateUsers(CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateUserCustomerLinks(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }
        protected override async Task UpdateUserStockLinks(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateExternalUsers(CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateExternalUserCustomerLinks(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateExternalUserStockLinks(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateUserGroupLinks(CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateExternalUserGroupLinks(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdatePriceMatrices(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdatePriceGroups(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateOrderGroups(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateProducts(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Product import is off unless "UpdateProducts" is true. When it is off, no download
            // happens and stored products stay as they are.
            if (!TerminalConfiguration.System.GetBoolean("UpdateProducts", false))
            {
                return;
            }

            UpdateStatus(L10N.GetText("Text.Downloading products"));
            // The cache file is created or truncated. The first using closes it before it is
            // reopened for reading, so the parser sees the complete download.
            string fname = System.IO.Path.Combine(FileSystem.CacheDirectory, "products.cvs");
            using (var s = File.Create(fname))
            {
                // The token is forwarded to the client; the file client passes it on to
                // CopyToAsync.
                await _client.SyncProductStreamAsync(s, cancellationToken: cancellationToken);
            }

            UpdateStatus(L10N.GetText("Text.Updating products"));
            using (var s = File.OpenRead(fname))
            {
                // The parser returns a filled list, so the two passes below, the duplicate check
                // and the write, read memory rather than the stream again.
                IEnumerable<Product> products = GetProductsFromStream(s);
                HashSet<string> seenIds = new HashSet<string>();
                List<string> duplicates = new List<string>();
                foreach (Product product in products)
                {
                    // Each repeat is recorded, so IDs A, B, A, A give the list "A, A". An ID
                    // missing from the line is the empty string and counts too.
                    if (seenIds.Contains(product.ID))
                    {
                        duplicates.Add(product.ID);
                    }

                    seenIds.Add(product.ID);
                }

                if (duplicates.Count > 0)
                {
                    // The throw happens before any product is written, so a bad file changes
                    // nothing in the store. File.Delete below is skipped, and the cache file stays
                    // until the next download truncates it.
                    throw new Exception("Products must have unique ID! Not unique: " + String.Join(", ", duplicates.ToArray()));
                }

                // Favorite IDs are read before the write so they reflect the device state prior to
                // this import, then handed to SetProductsFavorite after the write.
                var favorites = Data.BusinessLayer.GetProducts(new ProductQuery(QueryOperator.And)
                {
                    OnlyFavorite = true
                }, null);

                var favoriteIds = new HashSet<string>(favorites.Select(x => x.ID));

                Data.BusinessLayer.UpdateOrReplace(products, true);

                Data.BusinessLayer.SetProductsFavorite(favoriteIds);
            }

            // The cache file is removed only after the import succeeds; an exception from the
            // download, the parse or the write skips this line.
            File.Delete(fname);
        }

        protected override async Task UpdateVatGroups(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateGtins(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!TerminalConfiguration.System.GetBoolean("UpdateProducts", false))
            {
                return;
            }

            // GTINs come from the same product file, downloaded again into the same cache name,
            // and are also gated by "UpdateProducts".
            UpdateStatus(L10N.GetText("Text.Downloading GTINs"));
            string fname = System.IO.Path.Combine(FileSystem.CacheDirectory, "products.cvs");
            using (var s = File.Create(fname))
            {
                await _client.SyncProductStreamAsync(s, cancellationToken: cancellationToken);
            }

            UpdateStatus(L10N.GetText("Text.Updating GTINs"));
            // Zero filling is on unless the setting says otherwise.
            bool zeroFillGtin = TerminalConfiguration.System.GetBoolean("ZeroFillGtin", true);
            using (var s = File.OpenRead(fname))
            {
                // Empty GTINs are filtered before Select, so the index counts only kept rows and
                // IDs run 1, 2, 3 without gaps. With zero fill, "12345678" becomes
                // "00000012345678"; values of 14 or more characters stay unchanged.
                Data.BusinessLayer.UpdateOrReplace(
                    GetGtinsFromStream(s)
                        .Where(x => !string.IsNullOrEmpty(x.GtinNo))
                        .Select((x, i) => new Gtin()
                        {
                            ID = i + 1,
                            ProductID = x.ProductID,
                            GtinNo = zeroFillGtin ? x.GtinNo.PadLeft(14, '0') : x.GtinNo,
                            Deleted = x.Deleted
                        }),
                    true
                );
            }

            File.Delete(fname);
        }

        protected override async Task UpdateCustomers(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateAdresses(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }
        protected override async Task UpdateProjects(CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }
        protected override async Task UpdateCustomerProjectLinks(
            CancellationToken cancellationToken)
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateStocks(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateStockLocations(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateSuppliers(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateTransactionOptions(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateOrderLineOptions(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateOrderLineDeliveryTypes(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateProductImages(bool updateProductImages, ProductImageType productImageType,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        protected override async Task UpdateProductAssortments(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.FromResult((object)null);
        }

        /// <summary>
        /// Every line becomes a product, including a blank one whose fields are all empty. Field 1
        /// is never read, field 2 is the ID, fields 7 and 8 are prices, and fields 9 to 17 fill
        /// Info1 to Info9.
        /// </summary>
        static IEnumerable<Product> GetProductsFromStream(System.IO.Stream input)
        {
            var products = new List<Product>();

            // Disposing the reader also closes the given stream, so callers cannot read it
            // afterwards.
            using (StreamReader reader = new StreamReader(input))
            {
                // Peek returns -1 at the end of the stream, which stops the loop after the last
                // line, with or without a final line break.
                while (reader.Peek() >= 0)
                {
                    string line = reader.ReadLine();
                    LineParser lineParser = new LineParser(line);

                    Product p = new Product
                    {
                        ID = lineParser.GetString(2),
                        ID1 = lineParser.GetString(3),
                        ID2 = lineParser.GetString(4),
                        Name = lineParser.GetString(5),
                        Unit = lineParser.GetString(6),
                        Price1 = lineParser.GetDouble(7),
                        InPrice1 = lineParser.GetDouble(8),
                        Info1 = lineParser.GetString(9),
                        Info2 = lineParser.GetString(10),
                        Info3 = lineParser.GetString(11),
                        Info4 = lineParser.GetString(12),
                        Info5 = lineParser.GetString(13),
                        Info6 = lineParser.GetString(14),
                        Info7 = lineParser.GetString(15),
                        Info8 = lineParser.GetString(16),
                        Info9 = lineParser.GetString(17)
                    };
                    products.Add(p);
                }
            }

            return products;
        }

        /// <summary>
        /// Reads the same layout as GetProductsFromStream but keeps only the product ID from field
        /// 2 and the GTIN from field 18. Lines shorter than 18 fields give an empty GTIN, which
        /// UpdateGtins later drops.
        /// </summary>
        static IEnumerable<Gtin> GetGtinsFromStream(System.IO.Stream input)
        {
            var products = new List<Gtin>();

            using (StreamReader reader = new StreamReader(input))
            {
                while (reader.Peek() >= 0)
                {
                    string line = reader.ReadLine();
                    LineParser lineParser = new LineParser(line);

                    Gtin p = new Gtin
                    {
                        ProductID = lineParser.GetString(2),
                        GtinNo = lineParser.GetString(18)
                    };
                    products.Add(p);
                }
            }

            return products;
        }

        protected override async Task<int> SyncPurchaseOrder(Order order,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Purchase orders are not exported, so they are refused rather than marked as sent.
            throw new Exception(L10N.GetText("Text.Synchronizing of order type not implemented"));
        }

        protected override async Task<int> SyncSalesOrder(Order order,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The client returns the order's own ID once the export has finished.
            return await _client.CreateSaleOrderAsync(order, cancellationToken: cancellationToken);
        }

        protected override async Task<int> SyncInventoryOrder(Order order,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Inventory orders take the same path through the chosen client as sales orders.
            return await _client.CreateInventoryOrderAsync(order, cancellationToken: cancellationToken);
        }

        public override async Task SyncStockTransaction(TorsaLin.Data.Objects.Transaction transaction,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Single stock transactions are not sent; the call completes with no effect.
            await Task.FromResult((object)null);
        }

        internal override async Task UploadFile(Stream stream, string destination, bool overwrite,
            CancellationToken cancellationToken = default)
        {
            await Task.FromResult((object)null);
        }

        public override async Task<IEnumerable<string>> GetAvailableProgramUpdates(CancellationToken cancellationToken = default)
        {
            // No program updates are ever offered, so the sequence is always empty.
            return await Task.FromResult(Enumerable.Empty<string>());
        }

        public override async Task DownloadProgramUpdate(string name, Stream stream, CancellationToken cancellationToken = default)
        {
            // Nothing is written to the stream.
            await Task.FromResult<object>(null);
        }

        /// <summary>
        /// Returns a completed task directly instead of awaiting one; the effect is the same.
        /// </summary>
        protected override Task UpdateAssets(CancellationToken cancellationToken)
        {
            return Task.FromResult<object>(null);
        }

        protected override Task UpdatePackageTypes(CancellationToken cancellationToken)
        {
            return Task.FromResult<object>(null);
        }

        protected override Task OnTerminalConfugrationUpdated(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.FromResult((object)null);
        }
    }

    /// <summary>
    /// Helper class for parsing fields from a csv line
    /// </summary>
    public class LineParser
    {
        /// <summary>
        /// The fields of the line, in order; index 0 holds field 1.
        /// </summary>
        List<String> _list;

        /// <summary>
        /// A fixed "." decimal separator makes number parsing independent of the device culture;
        /// GetDouble maps commas to dots before using it.
        /// </summary>
        System.Globalization.NumberFormatInfo _format = new NumberFormatInfo
        {
            NumberDecimalSeparator = "."
        };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="line">The complete lineof semicolon separated text</param>
        public LineParser(string line)
        {
            // Tokens from StringTokenizer, given ";" as the separator and the double quote as the
            // quote character, are collected until it reports the end.
            _list = new List<String>();
            StringTokenizer token = new StringTokenizer(line, ";", '"');
            while (!token.EndReached)
            {
                _list.Add(token.GetNext());
            }
        }

        /// <summary>
        /// Gets the string in position fieldno
        /// </summary>
        public string GetString(Int32 fieldno)
        {
            try
            {
                // Field numbers are one-based. A field number of 0, a negative number or one past
                // the last field throws inside and yields the empty string.
                return _list[fieldno - 1];
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the string in position fieldno, but it is cut off if longer than max length
        /// </summary>
        public string GetString(Int32 fieldno, Int32 length)
        {
            // Uses the one-based lookup, so a missing field gives the empty string and is never
            // cut.
            String returnvalue = GetString(fieldno);

            // For example, "ABCDEF" with length 4 returns "ABCD"; shorter values come back whole.
            if (returnvalue.Length > length)
            {
                returnvalue = returnvalue.Substring(0, length);
            }
            return returnvalue;
        }

        /// <summary>
        /// Gets the number in position fieldno
        /// </summary>
        public Int32 GetInt32(Int32 fieldno)
        {
            // Convert.ToInt32 rounds to the nearest integer with halves to even, so 2.5 gives 2
            // and 3.5 gives 4. An empty field gives 0.
            return Convert.ToInt32(GetDouble(fieldno));
        }

        /// <summary>
        /// Gets the number in position fieldno
        /// </summary>
        public double GetDouble(Int32 fieldno)
        {
            // Commas become dots and spaces vanish: "1 234,50" becomes "1234.50" and parses to
            // 1234.5. "1.234,50" becomes "1.234.50", and Convert throws a FormatException, which
            // is not caught.
            string text = GetString(fieldno).Trim().Replace(",", ".").Replace(" ", String.Empty);
            if (!string.IsNullOrEmpty(text))
            {
                return Convert.ToDouble(text, _format);
            }

            // An empty, blank or missing field returns 0 rather than throwing.
            return 0;
        }

        /// <summary>
        /// Gets the string in position fieldno. "true" and "yes" (case insensitive) give true, "false" and "no" give false, otherwise an integer greater than zero gives true.
        /// </summary>
        public bool GetBoolean(Int32 fieldno)
        {
            var boolValue = GetString(fieldno);
            // Matching is case-insensitive through ToUpper, so "Yes" and "no" are recognized; any
            // other text falls through to Function.ParseInteger.
            switch (boolValue.ToUpper())
            {
                case "TRUE":
                case "YES": return true;
                case "FALSE":
                case "NO":
                    return false;
                default:
                    return (Function.ParseInteger(boolValue) > 0);
            }
        }

        /// <summary>
        /// Geta the string in position fieldno. If a valid date is found, the date is returned, else defaultValue is returned.
        /// </summary>
        public DateTime GetDate(System.Int32 fieldno, DateTime defaultValue)
        {
            string dateValue = GetString(fieldno).Trim();
            DateTime value;
            try
            {
                // The first eight characters are read as a four-digit year, a two-digit month and
                // a two-digit day, and anything after them is ignored. A short, non-numeric or
                // impossible value lands in the catch.
                value = new DateTime(Convert.ToInt32(dateValue.Substring(0, 4)), Convert.ToInt32(dateValue.Substring(4, 2)), Convert.ToInt32(dateValue.Substring(6, 2)));
            }
            catch
            {
                value = defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Returns DateTime.MinValue upon error.
        /// </summary>
        public DateTime GetDate(System.Int32 fieldno)
        {
            // Missing or bad dates come back as DateTime.MinValue, which callers can test for.
            return GetDate(fieldno, DateTime.MinValue);
        }

        /// <summary>
        /// Geta the string in position fieldno. If a valid date is found, the date is returned, else defaultValue is returned.
        /// </summary>
        public DateTime GetTimestamp(Int32 fieldno, DateTime defaultValue)
        {
            string dateValue = GetString(fieldno).Trim();
            DateTime value;
            try
            {
                // Works as GetDate does, with hours, minutes and seconds in characters 9 to 14, so
                // the value needs at least 14 characters.
                value = new DateTime(Convert.ToInt32(dateValue.Substring(0, 4)), Convert.ToInt32(dateValue.Substring(4, 2)), Convert.ToInt32(dateValue.Substring(6, 2)),
                                  Convert.ToInt32(dateValue.Substring(8, 2)), Convert.ToInt32(dateValue.Substring(10, 2)), Convert.ToInt32(dateValue.Substring(12, 2)));
            }
            catch
            {
                value = defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Returns DateTime.MinValue upon error.
        /// </summary>
        public DateTime GetTimestamp(Int32 fieldno)
        {
            // Has the same fallback as GetDate(fieldno), DateTime.MinValue.
            return GetTimestamp(fieldno, DateTime.MinValue);
        }

        /// <summary>
        /// How many elements are there in line
        /// </summary>
        public Int32 Count
        {
            // The number of tokens in the line; GetString returns empty for any field beyond it.
            get { return _list.Count; }
        }
    }
}
