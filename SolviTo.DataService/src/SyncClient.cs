/*
 * Wraps the data service's HTTP endpoints in one typed async method per resource, built on the
 * GetAsync, PostAsJsonAsync, HandleResponse, HandleStreamResponse and Warning members inherited
 * from BaseClient. Each sync method builds a relative request URI, adds optional modified and
 * limitToUser filters to its query string, sends a GET and passes the response to HandleResponse,
 * which yields a Response wrapping the deserialized collection. The product methods can also ask
 * for a subset of fields derived from a projection type. The stream and image methods copy the
 * body into a caller-supplied stream instead of deserializing it, and the create methods POST a
 * JSON body through the same handler.
 */
using SolviTo.DataService.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace SolviTo.DataService
{
    /// <summary>
    /// Web client used to communicate with the data service API. Specific service
    /// for retrieving master data.
    /// </summary>
    public class SyncClient: BaseClient
    {
        /// <summary>
        /// Synchronize the assets.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Asset>>> SyncAssets(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // An empty dictionary form-encodes to an empty string, so a call without modified
            // requests "sync/assets?" with a bare trailing question mark and no filter at all.
            var query = new Dictionary<string, string> { };

            if (modified != null)
            {
                // The "s" format is the sortable pattern yyyy-MM-ddTHH:mm:ss with no offset, so
                // the DateTime's Kind and any time zone are dropped from the query. The service
                // receives only the wall-clock digits.
                query.Add("modified", modified.Value.ToString("s"));
            }

            // FormUrlEncodedContent serves only as an encoder here. Reading it back as a string
            // gives key=value pairs joined by &, with reserved characters percent-encoded, and
            // that text is appended after the question mark. For example, with modified set the
            // URI becomes sync/assets?modified=yyyy-MM-ddTHH%3Amm%3Ass, each colon encoded as %3A.
            var requestUri = $"sync/assets?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            // No completion option is passed here, unlike the stream and image methods further
            // down, which pass ResponseHeadersRead so they can read the body while copying it.
            var response = await GetAsync(requestUri, cancellationToken);

            // HandleResponse receives the raw response and the token and turns them into the typed
            // Response wrapper. Every non-stream method in this class funnels its result and its
            // error handling through this call.
            return await HandleResponse<IEnumerable<Asset>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the products.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<Product>>> SyncProducts(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Delegates to the generic overload with Product itself as T. That skips the field
            // selection branch, so the whole product is requested, and the same check on combining
            // modified with limitToUser applies.
            return await SyncProducts<Product>(modified, limitToUser, cancellationToken);
        }

        /// <summary>
        /// Synchronize the products to a stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task SyncProductsStream(Stream stream, DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Delegates to the generic stream overload with Product as T, so no select parameter
            // is sent and the full product records are written to the stream.
            await SyncProductsStream<Product>(stream, modified, limitToUser, cancellationToken);
        }

        /// <summary>
        /// Synchronize the products with selection of used fields.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<T>>> SyncProducts<T>(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // The two filters are mutually exclusive: a modified time together with limitToUser =
            // true throws before any query is built. Because the method is async, the
            // ArgumentException surfaces when the returned task is awaited, not at the call
            // itself. A modified time with limitToUser = false is allowed.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            // limitToUser is always sent, even when false. bool.ToString gives "True" or "False"
            // with a capital letter, so a default call starts its query with limitToUser=False.
            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            // A projection type other than Product adds a select parameter listing only the fields
            // T maps. The service can then return a narrower payload that still deserializes into
            // T.
            if (typeof(T) != typeof(Product))
            {
                // Check selection
                var available = typeof(Product).GetRuntimeProperties().Select(x => x.Name);
                // Field names for T come from the JsonProperty name when one is set and otherwise
                // from the CLR property name. Properties marked JsonIgnore are left out. The names
                // are compared with Product's CLR property names, not with any JsonProperty names
                // on Product. This query is deferred and is evaluated again by each of Except,
                // Count and Intersect below.
                var select = typeof(T).GetRuntimeProperties()
                    .Where(x => x.GetCustomAttribute<JsonIgnoreAttribute>() == null)
                    .Select(x => (x.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? x.Name));

                // Check for missing properties
                var missing = select.Except(available);

                // Warn if unknown properties are requested
                if (missing.Count() > 0)
                {
                    // Example: T has Id, Name and a property mapped by JsonProperty to "Foo",
                    // while Product has Id and Name but nothing called Foo. Warning then receives
                    // the format string with "Foo", and the request still goes ahead without that
                    // field rather than failing.
                    Warning("Properties {0} not available on product", string.Join(",", missing));
                }

                // Intersection of fields being requested and what is available
                var selected = string.Join(",", select.Intersect(available));

                // Intersect keeps T's order and drops duplicates. In the example above, selected
                // is "Id,Name", which form encoding sends as select=Id%2CName. If T shares no
                // names with Product, selected is empty and select= goes out with no fields
                // listed.
                query.Add("select", selected);
            }

            // The argument check above has already rejected limitToUser = true with a time, so
            // whenever modified is added here the query also carries limitToUser=False.
            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            // Example: SyncProducts<Product>(limitToUser: true) yields
            // sync/products?limitToUser=True, with neither select nor modified present.
            var requestUri = $"sync/products?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            // The element type handed to HandleResponse is the projection T, not Product. That is
            // why the selected names above are taken from T's JSON mapping.
            return await HandleResponse<IEnumerable<T>>(response, cancellationToken);
        }

        /// <summary>
        /// Streaming counterpart of the generic SyncProducts. It builds the same query, with the
        /// same argument check and field selection, against the products/stream endpoint, then
        /// copies the raw response body into the caller's stream instead of deserializing it. The
        /// caller owns the target stream: this method neither rewinds, flushes nor disposes it, so
        /// a seekable stream must be repositioned by the caller before it is read back.
        /// </summary>
        public async Task SyncProductsStream<T>(Stream stream, DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Same rule as in SyncProducts: a modified time with limitToUser = true is rejected
            // before any network call is made.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            // limitToUser is always part of the query, as True or False.
            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            // This field selection repeats the one in SyncProducts<T>. A change to how names are
            // matched or filtered must be made in both methods, or the two endpoints will ask for
            // different fields for the same T.
            if (typeof(T) != typeof(Product))
            {
                // Check selection
                var available = typeof(Product).GetRuntimeProperties().Select(x => x.Name);
                // Names for T follow the JsonProperty name, or else the CLR name, skipping
                // JsonIgnore properties. They are checked against Product's CLR property names.
                var select = typeof(T).GetRuntimeProperties()
                    .Where(x => x.GetCustomAttribute<JsonIgnoreAttribute>() == null)
                    .Select(x => (x.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? x.Name));

                // Check for missing properties
                var missing = select.Except(available);

                // Warn if unknown properties are requested
                if (missing.Count() > 0)
                {
                    // Unknown names only raise a warning. The request still goes out with the
                    // names that do exist on Product.
                    Warning("Properties {0} not available on product", string.Join(",", missing));
                }

                // Intersection of fields being requested and what is available
                var selected = string.Join(",", select.Intersect(available));

                // If nothing overlaps, this adds an empty select value, just as in
                // SyncProducts<T>.
                query.Add("select", selected);
            }

            if (modified != null)
            {
                // Sortable "s" format without offset; form encoding turns its colons into %3A.
                query.Add("modified", modified.Value.ToString("s"));
            }

            // Example: SyncProductsStream<Product>(stream) requests
            // sync/products/stream?limitToUser=False.
            var requestUri = $"sync/products/stream?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            // ResponseHeadersRead lets GetAsync return as soon as the headers arrive. The body is
            // then read from the connection while it is copied, rather than being loaded whole
            // into memory first.
            var response = await GetAsync(requestUri, cancellationToken, HttpCompletionOption.ResponseHeadersRead);

            try
            {
                // HandleStreamResponse yields the body stream, which is copied in 81920-byte
                // chunks, the same buffer size Stream.CopyToAsync uses when none is given. The
                // token is honoured during the copy. A failure partway leaves whatever bytes were
                // already written in the target stream.
                await (await HandleStreamResponse(response, cancellationToken)).CopyToAsync(stream, 81920, cancellationToken);
            }
            catch (HttpRequestException ex)
            {
                // Only HttpRequestException is translated, into AccessDenied carrying just the
                // original message. There is no NotFound case here, unlike GetImage, so any
                // DataServiceException raised while handling the response reaches the caller
                // unchanged.
                throw new DataServiceException(DataServiceExceptionCode.AccessDenied, ex.Message);
            }
        }


        /// <summary>
        /// Synchronize the product groups.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<ProductGroup>>> SyncProductGroups(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Same optional modified filter as SyncAssets; without it the URI is
            // sync/productgroups? with an empty query.
            var query = new Dictionary<string, string> { };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/productgroups?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProductGroup>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the product sub groups.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<ProductSubGroup>>> SyncProductSubGroups(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Same pattern again: only modified can be sent, and an unfiltered call ends in a bare
            // question mark.
            var query = new Dictionary<string, string> { };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/productsubgroups?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProductSubGroup>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the product assortments.
        /// </summary>
        public async Task<Response<IEnumerable<ProductAssortment>>> SyncProductAssortments(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Assortments take no modified filter, only limitToUser, which is always present. The
            // dictionary is built and encoded inline, so a default call requests
            // sync/productassortments?limitToUser=False.
            string requestUri = $"sync/productassortments?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProductAssortment>>(response, cancellationToken);
        }

        /// <summary>
        /// Reads the links between assortments and products, filtered only by limitToUser, which is
        /// always sent as True or False.
        /// </summary>
        public async Task<Response<IEnumerable<ProductAssortmentProductLink>>> SyncProductAssortmentProductLinks(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            string requestUri = $"sync/productassortmentproductlinks?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProductAssortmentProductLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Reads the links between assortments and customers, with the same inline limitToUser
        /// query as the two methods above.
        /// </summary>
        public async Task<Response<IEnumerable<ProductAssortmentCustomerLink>>> SyncProductAssortmentCustomerLinks(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            string requestUri = $"sync/productassortmentcustomerlinks?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProductAssortmentCustomerLink>>(response, cancellationToken);
        }

        /// <summary>
        /// The ImageType is sent as its underlying integer, not its name. Renumbering or reordering
        /// the enum's members therefore changes which type the service is asked for. Both type and
        /// limitToUser are always present in the query.
        /// </summary>
        public async Task<Response<IEnumerable<ProductImage>>> SyncProductImages(ImageType type, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            string requestUri = $"sync/productimages?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "type", ((int)type).ToString() }, { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProductImage>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the VAT groups.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<VatGroup>>> SyncVatGroups(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // VAT groups build the URI by string concatenation rather than FormUrlEncodedContent.
            // Without a filter the URI has no question mark at all.
            string requestUri = "sync/vatgroups";

            if (modified != null)
            {
                // Uri.EscapeUriString leaves the colons of the "s" format as they are, so this
                // sends modified=yyyy-MM-ddTHH:mm:ss. The FormUrlEncodedContent methods send %3A
                // for each colon instead; both decode to the same value.
                requestUri += $"?modified={Uri.EscapeUriString(modified.Value.ToString("s"))}";
            }

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<VatGroup>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the GTINs.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Gtin>>> SyncGTINs(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Same concatenation pattern as SyncVatGroups: a plain sync/gtins without a time, or a
            // single modified parameter with unescaped colons.
            string requestUri = "sync/gtins";

            if (modified != null)
            {
                requestUri += $"?modified={Uri.EscapeUriString(modified.Value.ToString("s"))}";
            }

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Gtin>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the customers.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<Customer>>> SyncCustomers(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // As with products, the modified and limitToUser filters cannot be combined. The check
            // runs before the query is built, so no request is sent when it fails.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            // limitToUser=False is sent even on a plain call, so sync/customers always carries a
            // query string.
            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            // Example: SyncCustomers(modified: t) sends limitToUser=False followed by modified as
            // t in sortable form with encoded colons.
            var requestUri = $"sync/customers?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Customer>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the addresses.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<Address>>> SyncAddresses(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Addresses follow the customer rules: a modified time and limitToUser = true together
            // throw before any request.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            // The limitToUser flag is always part of the address query.
            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/addresses?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Address>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the contacts.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Contact>>> SyncContacts(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Contacts apply the same exclusive-filter rule as customers and addresses.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            // As above, limitToUser is always sent and modified only when a time is given.
            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/contacts?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Contact>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the suppliers.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Supplier>>> SyncSuppliers(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Suppliers use the concatenation style, so only modified can be sent and an
            // unfiltered call has no query string.
            string requestUri = "sync/suppliers";

            if (modified != null)
            {
                requestUri += $"?modified={Uri.EscapeUriString(modified.Value.ToString("s"))}";
            }

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Supplier>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the departments.
        /// </summary>
        public async Task<Response<IEnumerable<Department>>> SyncDepartments(CancellationToken cancellationToken = default)
        {
            // Departments take no filter, so the complete list is requested on every call.
            string requestUri = "sync/departments";

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Department>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the countries.
        /// </summary>
        public async Task<Response<IEnumerable<Country>>> SyncCountries(CancellationToken cancellationToken = default)
        {
            // Countries likewise have no filter; each call fetches the full list.
            string requestUri = "sync/countries";

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Country>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the districts.
        /// </summary>
        public async Task<Response<IEnumerable<District>>> SyncDistricts(CancellationToken cancellationToken = default)
        {
            // Districts are fetched whole, with no query string.
            string requestUri = "sync/districts";

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<District>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the stocks.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<Stock>>> SyncStocks(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Stocks reject a modified time combined with limitToUser = true, like the other
            // filtered sync methods.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            // limitToUser is always present, so a plain call requests
            // sync/stocks?limitToUser=False.
            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/stocks?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Stock>>(response, cancellationToken);
        }

        /// <summary>
        /// Stock locations accept only limitToUser, always sent; this method offers no incremental
        /// sync by modified time.
        /// </summary>
        public async Task<Response<IEnumerable<StockLocation>>> SyncStockLocations(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            string requestUri = $"sync/stocklocations?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<StockLocation>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the order line options.
        /// </summary>
        public async Task<Response<IEnumerable<OrderLineOption>>> SyncOrderLineOptions(CancellationToken cancellationToken = default)
        {
            // Order line options take no filter and are fetched whole on each call.
            string requestUri = "sync/orderlineoptions";

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<OrderLineOption>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the order delivery types.
        /// </summary>
        public async Task<Response<IEnumerable<OrderDeliveryType>>> SyncOrderDeliveryTypes(CancellationToken cancellationToken = default)
        {
            // Delivery types are fetched whole, with no query string.
            string requestUri = "sync/orderdeliverytypes";

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<OrderDeliveryType>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the transaction options.
        /// </summary>
        public async Task<Response<IEnumerable<TransactionOption>>> SyncTransactionOptions(CancellationToken cancellationToken = default)
        {
            // Transaction options are fetched whole, with no query string.
            string requestUri = "sync/transactionoptions";

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<TransactionOption>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the order groups.
        /// </summary>
        public async Task<Response<IEnumerable<OrderGroup>>> SyncOrderGroups(CancellationToken cancellationToken = default)
        {
            // Order groups are fetched whole, with no query string.
            string requestUri = "sync/ordergroups";

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<OrderGroup>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the price groups.
        /// </summary>
        public async Task<Response<IEnumerable<PriceGroup>>> SyncPriceGroups(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Price groups accept only limitToUser, encoded inline and always present.
            string requestUri = $"sync/pricegroups?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<PriceGroup>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the price matrices.
        /// </summary>
        public async Task<Response<IEnumerable<PriceMatrix>>> SyncPriceMatrices(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Price matrices use the same inline limitToUser query as price groups.
            string requestUri = $"sync/pricematrices?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<PriceMatrix>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the users.
        /// </summary>
        public async Task<Response<IEnumerable<User>>> SyncUsers(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Users accept only limitToUser; the result type is shared with SyncExternalUsers.
            string requestUri = $"sync/users?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<User>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the user customer links.
        /// </summary>
        public async Task<Response<IEnumerable<UserCustomerLink>>> SyncUserCustomerLinks(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // User customer links accept only limitToUser, always sent as True or False.
            string requestUri = $"sync/usercustomerlinks?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<UserCustomerLink>>(response, cancellationToken);
        }
        /// <summary>
        /// Synchronize the user stock links.
        /// </summary>
        public async Task<Response<IEnumerable<UserStockLink>>> SyncUserStockLinks(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // User stock links accept only limitToUser, always sent as True or False.
            string requestUri = $"sync/userstocklinks?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<UserStockLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the external users.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<User>>> SyncExternalUsers(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // External users, unlike SyncUsers, accept a modified time, but not together with
            // limitToUser = true.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/externalusers?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            // The response is deserialized into the same User model as SyncUsers, so the two lists
            // can only be told apart by which method produced them.
            return await HandleResponse<IEnumerable<User>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the external user customer links.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<UserCustomerLink>>> SyncExternalUserCustomerLinks(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // The exclusive-filter rule applies here too, before the query is built.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/externalusercustomerlinks?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            // Shares the UserCustomerLink model with SyncUserCustomerLinks; only the endpoint
            // differs.
            return await HandleResponse<IEnumerable<UserCustomerLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the external user stock links.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<UserStockLink>>> SyncExternalUserStockLinks(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // A modified time with limitToUser = true throws before any request.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/externaluserstocklinks?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            // Shares the UserStockLink model with SyncUserStockLinks; only the endpoint differs.
            return await HandleResponse<IEnumerable<UserStockLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the projects.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<Project>>> SyncProjects(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Projects reject a modified time combined with limitToUser = true.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            // limitToUser is always sent; modified is added only when given.
            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/projects?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Project>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the project groups.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<ProjectGroup>>> SyncProjectGroups(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Project groups apply the same exclusive-filter rule.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/projectgroups?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProjectGroup>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the project group links.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<ProjectGroupLink>>> SyncProjectGroupLinks(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Project group links apply the same exclusive-filter rule.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/projectgrouplinks?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProjectGroupLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the customer project group links.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<CustomerProjectGroupLink>>> SyncCustomerProjectGroupLinks(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Customer project group links apply the same exclusive-filter rule.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/customerprojectgrouplinks?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<CustomerProjectGroupLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the customer project links.
        /// </summary>
        /// <param name="modified"></param>
        /// <param name="limitToUser"></param>
        public async Task<Response<IEnumerable<CustomerProjectLink>>> SyncCustomerProjectLinks(DateTime? modified = null, bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // Customer project links apply the same exclusive-filter rule.
            if (modified != null && limitToUser)
            {
                throw new ArgumentException("Both modified and limitToUser can't be set at the same time");
            }

            var query = new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/customerprojectlinks?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<CustomerProjectLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the user group links.
        /// </summary>
        public async Task<Response<IEnumerable<UserGroupLink>>> SyncUserGroupLinks(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // User group links accept only limitToUser, always present in the query.
            string requestUri = $"sync/usergrouplinks?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<UserGroupLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the External user group links.
        /// </summary>
        public async Task<Response<IEnumerable<UserGroupLink>>> SyncExternalUserGroupLinks(bool limitToUser = false, CancellationToken cancellationToken = default)
        {
            // External user group links share the UserGroupLink model with SyncUserGroupLinks and
            // take only limitToUser.
            string requestUri = $"sync/externalusergrouplinks?{await new FormUrlEncodedContent(new Dictionary<string, string> { { "limitToUser", limitToUser.ToString() } }).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<UserGroupLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the allergens.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Allergen>>> SyncAllergens(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Allergens take only an optional modified filter; an unfiltered call ends in a bare
            // question mark.
            var query = new Dictionary<string, string> { };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/allergens?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Allergen>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the allergen aliases.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<AllergenAlias>>> SyncAllergenAliases(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Allergen aliases follow the same optional-modified pattern as allergens.
            var query = new Dictionary<string, string> { };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/allergenaliases?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<AllergenAlias>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the product allergen links.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<ProductAllergenLink>>> SyncProductAllergenLinks(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Product allergen links follow the same optional-modified pattern.
            var query = new Dictionary<string, string> { };

            if (modified != null)
            {
                query.Add("modified", modified.Value.ToString("s"));
            }

            var requestUri = $"sync/productallergenlinks?{await new FormUrlEncodedContent(query).ReadAsStringAsync()}";
            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<ProductAllergenLink>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the package types.
        /// </summary>
        public async Task<Response<IEnumerable<PackageType>>> SyncPackageTypes(CancellationToken cancellationToken = default)
        {
            // Package types take no filter and are fetched whole on each call.
            string requestUri = "sync/packagetypes";

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<PackageType>>(response, cancellationToken);
        }

        /// <summary>
        /// Get the product image thumbnail as a stream.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="stream"></param>
        public async Task<bool> GetImageThumbnail(int id, Stream stream, CancellationToken cancellationToken = default)
        {
            // The integer id is placed straight into the path, giving image/{id}/thumbnail; its
            // value is not checked before sending.
            var requestUri = $"image/{id}/thumbnail";
            // ResponseHeadersRead lets the image body be read while it is copied, instead of being
            // held in memory first.
            var response = await GetAsync(requestUri, cancellationToken, HttpCompletionOption.ResponseHeadersRead);

            try
            {
                // The body is copied straight into the caller's stream without buffering. A
                // NotFound DataServiceException is turned into a false return so callers can
                // treat a missing thumbnail as a normal outcome, while any HttpRequestException
                // becomes an AccessDenied DataServiceException. If the copy fails partway, the
                // caller's stream may already hold part of the image.
                await (await HandleStreamResponse(response, cancellationToken)).CopyToAsync(stream, 81920, cancellationToken);

                // Reaching here means the whole body was copied; a seekable target stream is left
                // positioned after the written bytes.
                return true;
            }
            catch (DataServiceException ex) when (ex.ExceptionCode == DataServiceExceptionCode.NotFound)
            {
                // When HandleStreamResponse raises NotFound, the copy never starts, so the target
                // stream is untouched and false is returned.
                return false;
            }
            catch (HttpRequestException ex)
            {
                // Only the message is carried into the new exception; the original
                // HttpRequestException is not attached to it.
                throw new DataServiceException(DataServiceExceptionCode.AccessDenied, ex.Message);
            }
        }

        /// <summary>
        /// Full-size counterpart of GetImageThumbnail, using the path image/{id}. It returns true
        /// once the image is copied into stream and false when the service reports NotFound.
        /// </summary>
        public async Task<bool> GetImage(int id, Stream stream, CancellationToken cancellationToken = default)
        {
            var requestUri = $"image/{id}";
            // Headers-only completion, as for the thumbnail, so the image is read while it is
            // copied.
            var response = await GetAsync(requestUri, cancellationToken, HttpCompletionOption.ResponseHeadersRead);

            try
            {
                // Same handling as the thumbnail download: NotFound returns false, HTTP-level
                // exceptions become AccessDenied, and any other DataServiceException passes
                // through to the caller unchanged.
                await (await HandleStreamResponse(response, cancellationToken)).CopyToAsync(stream, 81920, cancellationToken);

                return true;
            }
            catch (DataServiceException ex) when (ex.ExceptionCode == DataServiceExceptionCode.NotFound)
            {
                return false;
            }
            catch (HttpRequestException ex)
            {
                throw new DataServiceException(DataServiceExceptionCode.AccessDenied, ex.Message);
            }
        }

        /// <summary>
        /// Insert a new inventory order
        /// </summary>
        /// <param name="order"></param>
        public async Task<Response<int>> CreateInventoryOrder(Objects.InventoryOrder order, CancellationToken cancellationToken = default)
        {
            // PostAsJsonAsync serializes the order as the JSON body. HandleResponse reads the
            // reply as a single int wrapped in the Response.
            string requestUri = "orders/inventory/create";
            var response = await PostAsJsonAsync(requestUri, order, cancellationToken);

            return await HandleResponse<int>(response, cancellationToken);
        }

        /// <summary>
        /// Insert a new sales order
        /// </summary>
        /// <param name="order"></param>
        public async Task<Response<int>> CreateSalesOrder(Objects.SalesOrder order, CancellationToken cancellationToken = default)
        {
            // Same POST-and-int pattern as CreateInventoryOrder, against the sales endpoint.
            string requestUri = "orders/sales/create";
            var response = await PostAsJsonAsync(requestUri, order, cancellationToken);

            return await HandleResponse<int>(response, cancellationToken);
        }

        /// <summary>
        /// Insert a new purchase order
        /// </summary>
        /// <param name="order"></param>
        public async Task<Response<int>> CreatePurchaseOrder(Objects.PurchaseOrder order, CancellationToken cancellationToken = default)
        {
            // Same POST-and-int pattern, against the purchase endpoint.
            string requestUri = "orders/purchase/create";
            var response = await PostAsJsonAsync(requestUri, order, cancellationToken);

            return await HandleResponse<int>(response, cancellationToken);
        }

        /// <summary>
        /// Gets the prompt dictionary
        /// </summary>
        public async Task<Response<Dictionary<String, String>>> GetPrompts(CancellationToken cancellationToken = default)
        {
            // The interpolated string has no placeholders, so the path is always system/prompts.
            // The reply is read as one string-to-string dictionary.
            var response = await GetAsync($"system/prompts", cancellationToken);

            return await HandleResponse<Dictionary<String, String>>(response, cancellationToken);
        }

        /// <summary>
        /// Create a new stock transaction.
        /// </summary>
        /// <param name="transaction"></param>
        public async Task<Response> CreateStockTransaction(Objects.Transaction transaction, CancellationToken cancellationToken = default)
        {
            // Unlike the order methods, this uses the non-generic HandleResponse, so callers get
            // only the Response itself and no payload.
            var requestUri = "stock/transaction";
            var response = await PostAsJsonAsync(requestUri, transaction, cancellationToken);

            return await HandleResponse(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the ticket categories.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Models.Ticket.Category>>> SyncTicketCategories(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Ticket endpoints sit under a nested sync/ticket/ path and use the concatenation
            // style, so only modified can be sent.
            string requestUri = "sync/ticket/categories";

            if (modified != null)
            {
                requestUri += $"?modified={Uri.EscapeUriString(modified.Value.ToString("s"))}";
            }

            var response = await GetAsync(requestUri, cancellationToken);

            // The ticket models are fully qualified because Product and Project are also used
            // unqualified from the Models namespace in the methods above.
            return await HandleResponse<IEnumerable<Models.Ticket.Category>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the ticket components.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Models.Ticket.Component>>> SyncTicketComponents(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Same pattern as ticket categories: unescaped colons in modified, no query string
            // without it.
            string requestUri = "sync/ticket/components";

            if (modified != null)
            {
                requestUri += $"?modified={Uri.EscapeUriString(modified.Value.ToString("s"))}";
            }

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Models.Ticket.Component>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the ticket products.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Models.Ticket.Product>>> SyncTicketProducts(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Ticket products are distinct from the Product used by SyncProducts and take no field
            // selection.
            string requestUri = "sync/ticket/products";

            if (modified != null)
            {
                requestUri += $"?modified={Uri.EscapeUriString(modified.Value.ToString("s"))}";
            }

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Models.Ticket.Product>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the ticket projects.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Models.Ticket.Project>>> SyncTicketProjects(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Ticket projects are distinct from the Project used by SyncProjects and take no
            // limitToUser filter.
            string requestUri = "sync/ticket/projects";

            if (modified != null)
            {
                requestUri += $"?modified={Uri.EscapeUriString(modified.Value.ToString("s"))}";
            }

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Models.Ticket.Project>>(response, cancellationToken);
        }

        /// <summary>
        /// Synchronize the ticket statuses.
        /// </summary>
        /// <param name="modified"></param>
        public async Task<Response<IEnumerable<Models.Ticket.Status>>> SyncTicketStatuses(DateTime? modified = null, CancellationToken cancellationToken = default)
        {
            // Ticket statuses follow the same optional-modified concatenation pattern as the other
            // ticket methods.
            string requestUri = "sync/ticket/statuses";

            if (modified != null)
            {
                requestUri += $"?modified={Uri.EscapeUriString(modified.Value.ToString("s"))}";
            }

            var response = await GetAsync(requestUri, cancellationToken);

            return await HandleResponse<IEnumerable<Models.Ticket.Status>>(response, cancellationToken);
        }
    }
}
