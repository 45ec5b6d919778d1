/*
 * Wraps a versioned HTTP API in typed async methods. Each method builds a relative path under v1,
 * sends one request through the inherited PostAsJsonAsync or GetAsync helper, and passes the reply
 * to an inherited HandleResponseWithException overload that is told which result type to read.
 * List queries send a filter object as the JSON body of a POST. Lookups by a single id or name
 * usually go as a GET with the key in the path. Order, transaction, package, signature and
 * print-job-status calls first pack their arguments into one request object from the
 * BusinessRequests namespace, so the server gets a single body. BusinessClient declares no fields,
 * so nothing in this class makes one method depend on another having run first, and each method
 * hands its CancellationToken to both the send and the reply handling.
 */
namespace SolviTo.DataService
{
    using SolviTo.Business;
    using SolviTo.Business.Models;
    using SolviTo.DataService.BusinessRequests;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Class to allow a consumer to interact with the DataService using Business data models.
    /// </summary>
    public class BusinessClient : BaseClient
    {
        #region User

        /// <summary>
        /// Get a list of Users.
        /// </summary>
        public async Task<IEnumerable<User>> GetUserList(SolviTo.Business.Filter.UserListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Queries go out as POST with the filter serialized as the JSON body, not as
            // query-string parameters, so filter fields of any shape reach the server without
            // being packed into the path.
            string url = "v1/getuserlist";
            // The response is not checked here; it goes straight to the shared handler on the next
            // line, which also gets the token so cancellation still applies while the reply is
            // read.
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            // The generic argument sets the shape the reply is read as, here a sequence of User,
            // and it has to match what the server returns for this path.
            return await HandleResponseWithException<IEnumerable<User>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a list of UserConfigs.
        /// </summary>
        public async Task<IEnumerable<UserConfig>> GetUserConfigList(SolviTo.Business.Filter.UserConfigListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same flow as GetUserList with a different path and filter type; the filter is passed
            // on as given, and nothing here checks it for null or empty fields.
            string url = "v1/getuserconfiglist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            // The reply is read as UserConfig items, so a change to the server's result type for
            // this path must be matched in this generic argument.
            return await HandleResponseWithException<IEnumerable<UserConfig>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a list of external Users.
        /// </summary>
        public async Task<IEnumerable<User>> GetExternalUserList(SolviTo.Business.Filter.UserListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This takes the same UserListFilter type as GetUserList and only the path differs, so
            // which users come back is decided entirely by the server handler behind this path.
            string url = "v1/getexternaluserlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<User>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a list of external UserConfigs.
        /// </summary>
        public async Task<IEnumerable<UserConfig>> GetExternalUserConfigList(SolviTo.Business.Filter.UserConfigListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Pairs with GetExternalUserList the way GetUserConfigList pairs with GetUserList:
            // same filter type as the internal variant, separate path.
            string url = "v1/getexternaluserconfiglist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<UserConfig>>(response, cancellationToken);
        }

        #endregion User

        #region Stock

        /// <summary>
        /// Get a list of stocks.
        /// </summary>
        public async Task<IEnumerable<Stock>> GetStockList(SolviTo.Business.Filter.StockListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Stock lookup uses the same filter-as-POST-body flow as the user queries.
            string url = "v1/getstocklist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<Stock>>(response, cancellationToken);
        }

        #endregion

        #region District

        /// <summary>
        /// Get a list of District.
        /// </summary>
        public async Task<IEnumerable<District>> GetDistrictList(SolviTo.Business.Filter.DistrictListFilter filter, CancellationToken cancellationToken = default)
        {
            // Unlike the other paths in this class, this one is written in mixed case, and it is
            // sent exactly as written.
            string url = "v1/GetDistrictList";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<District>>(response, cancellationToken);
        }

        #endregion

        #region ReceiveOrder

        /// <summary>
        /// Get a list of receive orders.
        /// </summary>
        public async Task<IEnumerable<ReceiveOrder>> GetReceiveOrderList(SolviTo.Business.Filter.ReceiveOrderFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The receive-order list uses the filter-as-body POST; the single-order variant below
            // adds an id to the path.
            string url = "v1/getreceiveorderlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<ReceiveOrder>>(response, cancellationToken);
        }

        /// <summary>
        /// Get receive order based on ID.
        /// </summary>
        public async Task<ReceiveOrder> GetReceiveOrderByID(int id, SolviTo.Business.Filter.OrderLineFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The id is interpolated into the path, so 42 gives v1/getreceiveorderbyid/42, while
            // the OrderLineFilter travels on its own as the POST body; one call carries both.
            string url = $"v1/getreceiveorderbyid/{id}";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            // A single ReceiveOrder is read from the reply here, not a sequence as in the list
            // call above.
            return await HandleResponseWithException<ReceiveOrder>(response, cancellationToken);
        }

        #endregion

        #region SalesTemplateOrder

        /// <summary>
        /// Get a list of sales template orders.
        /// </summary>
        public async Task<IEnumerable<SalesTemplateOrder>> GetSalesTemplateOrderList(SolviTo.Business.Filter.SalesTemplateOrderFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Sales template orders follow the same list-then-by-id layout as receive orders.
            string url = "v1/getsalestemplateorderlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<SalesTemplateOrder>>(response, cancellationToken);
        }

        /// <summary>
        /// Get sales template order based on ID.
        /// </summary>
        public async Task<SalesTemplateOrder> GetSalesTemplateOrderByID(int id, SolviTo.Business.Filter.OrderLineFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same id-in-path plus filter-in-body shape as GetReceiveOrderByID, only the path and
            // result type change.
            string url = $"v1/getsalestemplateorderbyid/{id}";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<SalesTemplateOrder>(response, cancellationToken);
        }

        #endregion

        #region PickingOrder

        /// <summary>
        /// Get a list of picking orders.
        /// </summary>
        public async Task<IEnumerable<PickingOrder>> GetPickingOrderList(SolviTo.Business.Filter.PickingOrderFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The picking order list is a plain filter POST.
            string url = "v1/getpickingorderlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<PickingOrder>>(response, cancellationToken);
        }

        /// <summary>
        /// Get picking order based on ID.
        /// </summary>
        public async Task<PickingOrder> GetPickingOrderByID(int id, SolviTo.Business.Filter.OrderLineFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The id goes into the path and the OrderLineFilter into the body, as in the other
            // by-id order lookups.
            string url = $"v1/getpickingorderbyid/{id}";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<PickingOrder>(response, cancellationToken);
        }

        /// <summary>
        /// Update picking order.
        /// </summary>
        public async Task<PickingOrder> UpdatePickingOrder(int id, SolviTo.Business.Forms.PickingOrderForm form, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The update also goes through POST: the id in the path picks the picking order, and
            // the PickingOrderForm carries the new values as the body.
            string url = $"v1/updatepickingorder/{id}";
            var response = await PostAsJsonAsync(url, form, cancellationToken);
            // A PickingOrder is read back from the reply, so the caller gets the server's version
            // of the order rather than only the form it sent.
            return await HandleResponseWithException<PickingOrder>(response, cancellationToken);
        }

        #endregion

        #region InventoryOrder

        /// <summary>
        /// Get a list of inventory orders.
        /// </summary>
        public async Task<IEnumerable<InventoryOrder>> GetInventoryOrderList(SolviTo.Business.Filter.InventoryOrderFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Inventory orders use the same list-by-filter POST as the other order kinds.
            string url = "v1/getinventoryorderlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<InventoryOrder>>(response, cancellationToken);
        }

        /// <summary>
        /// Get inventory order based on ID.
        /// </summary>
        public async Task<InventoryOrder> GetInventoryOrderByID(int id, SolviTo.Business.Filter.OrderLineFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same id-in-path and OrderLineFilter-in-body shape as the other by-id order lookups.
            string url = $"v1/getinventoryorderbyid/{id}";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<InventoryOrder>(response, cancellationToken);
        }

        #endregion

        #region RelocationOrder

        /// <summary>
        /// Get a list of relocation orders.
        /// </summary>
        public async Task<IEnumerable<RelocationOrder>> GetRelocationOrderList(SolviTo.Business.Filter.RelocationOrderFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Relocation orders follow the list pattern of the other order kinds.
            string url = "v1/getrelocationorderlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<RelocationOrder>>(response, cancellationToken);
        }

        /// <summary>
        /// Get relocation order based on ID.
        /// </summary>
        public async Task<RelocationOrder> GetRelocationOrderByID(int id, SolviTo.Business.Filter.OrderLineFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The id becomes the last path segment and the filter is the body, matching the other
            // order-by-id calls.
            string url = $"v1/getrelocationorderbyid/{id}";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<RelocationOrder>(response, cancellationToken);
        }

        #endregion

        #region Order

        /// <summary>
        /// Open an order.
        /// </summary>
        public async Task<Response> OpenOrder(OrderIdentification order, bool updateOrderStatus, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The order calls below share one shape: a fixed path, a request object that bundles
            // the order key with its options, and a single POST.
            var url = "v1/openorder";
            // Wrapping the order key and the flag in OpenOrderRequest lets both travel in one JSON
            // body; the flag is forwarded unchanged, and nothing here acts on it.
            var request = new OpenOrderRequest()
            {
                Order = order,
                UpdateOrderStatus = updateOrderStatus
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            // This non-generic handler overload returns a Response rather than a typed payload, so
            // the caller gets a result object instead of model data.
            return await HandleResponseWithException(response, cancellationToken);
        }

        /// <summary>
        /// Update head part of an order.
        /// </summary>
        public async Task<Response> UpdateOrderHead(OrderIdentification order, SolviTo.Business.Forms.UpdateOrderHeadForm form, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Head updates pair the OrderIdentification with an UpdateOrderHeadForm rather than a
            // full order model.
            var url = "v1/updateorderhead";
            // Key and form go together in UpdateOrderHeadRequest, so the server gets which order
            // to change and the new head values in one body.
            var request = new UpdateOrderHeadRequest()
            {
                Order = order,
                Form = form
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException(response, cancellationToken);
        }

        /// <summary>
        /// Close an order.
        /// </summary>
        public async Task<Response> CloseOrder(OrderIdentification order, bool updateOrderStatus, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Closing mirrors OpenOrder: same arguments, a request type of the same layout, a
            // different path.
            var url = "v1/closeorder";
            // CloseOrderRequest carries the same two fields as OpenOrderRequest, so open and close
            // differ only in path and request type.
            var request = new CloseOrderRequest()
            {
                Order = order,
                UpdateOrderStatus = updateOrderStatus
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException(response, cancellationToken);
        }

        /// <summary>
        /// Add a transaction to an order line.
        /// </summary>
        public async Task<int> CreateOrderLineTransaction(OrderIdentification order, int lineNo, Transaction transaction, bool updateOrderLine = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // updateOrderLine defaults to false, so unless a caller opts in, the request carries
            // false; lineNo is sent as given, with no range check in this method.
            var url = "v1/createorderlinetransaction";
            // The order key, line number, transaction and flag all go into one
            // CreateOrderLineTransactionRequest body.
            var request = new CreateOrderLineTransactionRequest()
            {
                Order = order,
                LineNo = lineNo,
                Transaction = transaction,
                UpdateOrderLine = updateOrderLine
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            // The reply is read as an int; what that number stands for is defined by the server,
            // and this method returns it unchecked.
            return await HandleResponseWithException<int>(response, cancellationToken);
        }

        /// <summary>
        /// Add a transaction to an order.
        /// </summary>
        public async Task<int> CreateOrderTransaction(OrderIdentification order, Transaction transaction, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This is the order-level variant: there is no line number and no update flag, only
            // the order key and the transaction.
            var url = "v1/createordertransaction";
            // CreateOrderTransactionRequest holds just the order key and the transaction, unlike
            // the line-level request above.
            var request = new CreateOrderTransactionRequest()
            {
                Order = order,
                Transaction = transaction
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException<int>(response, cancellationToken);
        }

        /// <summary>
        /// Create a package on a picking order.
        /// </summary>
        public async Task<int> CreatePickingOrderPackage(PickingOrder order, Package package, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This takes a full PickingOrder model rather than an OrderIdentification, so the
            // whole order object is serialized into the body together with the package.
            var url = "v1/createpickingorderpackage";
            // Order and package are bundled so the server receives both in one body.
            var request = new CreatePickingOrderPackageRequest()
            {
                Order = order,
                Package = package
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            // An int is read from the reply, as with the other create calls in this class.
            return await HandleResponseWithException<int>(response, cancellationToken);
        }

        /// <summary>
        /// Create a transaction.
        /// </summary>
        public async Task<int> CreateTransaction(Transaction transaction, CancellationToken cancellationToken = default(CancellationToken))
        {
            // CreateTransaction and CreateStockTransaction each wrap the same Transaction type,
            // but in different request types posted to different paths, so the method chosen
            // decides which server handler runs.
            var url = "v1/createtransaction";
            // The request object holds only the transaction; no order key is sent with it.
            var request = new CreateTransactionRequest()
            {
                Transaction = transaction
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException<int>(response, cancellationToken);
        }

        /// <summary>
        /// Create a stock transaction.
        /// </summary>
        public async Task<int> CreateStockTransaction(Transaction transaction, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The stock variant sends the same single-field layout to its own path.
            var url = "v1/createstocktransaction";
            var request = new CreateStockTransactionRequest()
            {
                Transaction = transaction
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException<int>(response, cancellationToken);
        }

        /// <summary>
        /// Create a sales order.
        /// </summary>
        public async Task<OrderIdentification> CreateSalesOrder(SolviTo.Business.Models.SalesOrder order, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The whole SalesOrder is sent, and an OrderIdentification comes back, which is the
            // key type that OpenOrder, CloseOrder, UpdateOrderLine and the other order calls take.
            var url = "v1/createsalesorder";
            // CreateSalesOrderRequest holds the SalesOrder as its only field.
            var request = new CreateSalesOrderRequest()
            {
                Order = order
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            // The OrderIdentification read here is what callers pass to the order calls that take
            // an OrderIdentification.
            return await HandleResponseWithException<OrderIdentification>(response, cancellationToken);
        }

        /// <summary>
        /// Create a sales order header.
        /// </summary>
        public async Task<OrderIdentification> CreateSalesOrderHead(SolviTo.Business.Models.SalesOrder order, CancellationToken cancellationToken = default)
        {
            // This takes the same SalesOrder type as CreateSalesOrder but posts to a separate path
            // with its own request type, and it also returns an OrderIdentification.
            var url = "v1/createsalesorderhead";
            var request = new CreateSalesOrderHeadRequest()
            {
                Order = order
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException<OrderIdentification>(response, cancellationToken);
        }

        /// <summary>
        /// Create order line.
        /// </summary>
        public async Task<int> CreateOrderLine(SolviTo.Business.Models.SalesOrder order, OrderLine line, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Here the order is a SalesOrder model, while UpdateOrderLine and GetOrderLines take
            // an OrderIdentification.
            var url = "v1/createorderline";
            // Order and line are bundled in CreateOrderLineRequest so the server gets both in one
            // body.
            var request = new CreateOrderLineRequest()
            {
                Order = order,
                Line = line
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException<int>(response, cancellationToken);
        }

        /// <summary>
        /// Update order line.
        /// </summary>
        public async Task<Response> UpdateOrderLine(OrderIdentification order, SolviTo.Business.Forms.OrderLineForm line, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Line edits send an OrderLineForm rather than the OrderLine model used when creating
            // a line, and the result is a plain Response.
            var url = "v1/updateorderline";
            // The order key and the line form go together in UpdateOrderLineRequest.
            var request = new UpdateOrderLineRequest()
            {
                Order = order,
                Line = line
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException(response, cancellationToken);
        }

        /// <summary>
        /// Get a list of order lines on an order.
        /// </summary>
        public async Task<IEnumerable<OrderLine>> GetOrderLines(OrderIdentification order, SolviTo.Business.Filter.OrderLineFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Unlike the other list queries, the filter here is not the body itself; it is wrapped
            // together with the order key in GetOrderLinesRequest.
            var url = "v1/getorderlines";
            var request = new GetOrderLinesRequest()
            {
                Order = order,
                Filter = filter
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            // The lines come back as OrderLine items, the same model type CreateOrderLine sends.
            return await HandleResponseWithException<IEnumerable<OrderLine>>(response, cancellationToken);
        }

        /// <summary>
        /// Store an signature on an order.
        /// </summary>
        public async Task<Response> SetSignatureOnOrder(OrderIdentification order, byte[] signature, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The signature is posted as part of a JSON body rather than as raw binary content.
            var url = "v1/setsignatureonorder";
            // The byte array sits inside the request object, so how it is encoded in the JSON
            // depends on the serializer that PostAsJsonAsync uses.
            var request = new SetSignatureOnOrderRequest()
            {
                Order = order,
                Signature = signature
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            // Only a Response comes back, with no data about the stored signature.
            return await HandleResponseWithException(response, cancellationToken);
        }

        #endregion

        #region Transaction

        /// <summary>
        /// Get a list of transactions.
        /// </summary>
        public async Task<IEnumerable<Transaction>> GetTransactionList(SolviTo.Business.Filter.TransactionListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Transactions are listed with the same filter-as-body POST as the other list queries.
            string url = "v1/gettransactionlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<Transaction>>(response, cancellationToken);
        }

        #endregion

        #region Image

        /// <summary>
        /// Get a list of images.
        /// </summary>
        public async Task<IEnumerable<ImageInfo>> GetImageList(SolviTo.Business.Filter.ImageListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Image metadata is listed by filter; the image contents themselves come from GetImage
            // and GetImageThumbnail.
            string url = "v1/getimagelist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<ImageInfo>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a list of product images.
        /// </summary>
        public async Task<IEnumerable<ProductImageInfo>> GetProductImageList(SolviTo.Business.Filter.ProductImageListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Product images use their own filter type and an info model separate from ImageInfo.
            string url = "v1/getproductimagelist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<ProductImageInfo>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a list of stock balance detail.
        /// </summary>
        public async Task<IEnumerable<StockBalanceDetail>> GetStockBalanceDetailList(SolviTo.Business.Filter.StockBalanceDetailListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Stock balance details follow the same filter POST pattern.
            string url = "v1/getstockbalancedetaillist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<StockBalanceDetail>>(response, cancellationToken);
        }

        /// <summary>
        /// Get contents of an image.
        /// </summary>
        public async Task<byte[]> GetImage(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The id is concatenated onto the path, so 7 gives v1/getimage/7, and the request is a
            // GET with no body.
            string url = "v1/getimage/" + id;
            var response = await GetAsync(url, cancellationToken);
            // The contents are read as a byte array through the same handler used for typed
            // models.
            return await HandleResponseWithException<byte[]>(response, cancellationToken);
        }

        /// <summary>
        /// Get contents of an image thumbnail.
        /// </summary>
        public async Task<byte[]> GetImageThumbnail(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Thumbnails use their own path but the same id-in-path GET shape as GetImage.
            string url = "v1/getimagethumbnail/" + id;
            var response = await GetAsync(url, cancellationToken);
            // The thumbnail is read as a byte array, just like the full image.
            return await HandleResponseWithException<byte[]>(response, cancellationToken);
        }

        #endregion

        #region Counter

        /// <summary>
        /// Get counter by name.
        /// </summary>
        public async Task<int> GetCounter(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The counter name is concatenated onto the path as given and fetched with a GET.
            string url = "v1/getcounter/" + name;
            var response = await GetAsync(url, cancellationToken);
            // The counter's value is read from the reply as an int.
            return await HandleResponseWithException<int>(response, cancellationToken);
        }

        #endregion

        #region Product

        /// <summary>
        /// Get a list of products.
        /// </summary>
        public async Task<IEnumerable<Product>> GetProductList(SolviTo.Business.Filter.ProductListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            string url = "v1/getproductlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<Product>>(response, cancellationToken);
        }
        
        /// <summary>
        /// Get a product by its ID.
        /// </summary>
        public async Task<Product> GetProductByID(string id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The product ID is a string and is escaped so that it always stays a single path segment.
            string url = "v1/getproductbyid/" + System.Uri.EscapeDataString(id);
            // GET with no body; the escaped id from the line above is the whole key the server
            // sees.
            var response = await GetAsync(url, cancellationToken);
            return await HandleResponseWithException<Product>(response, cancellationToken);
        }

        /// <summary>
        /// Create a new product.
        /// </summary>
        public async Task<Product> CreateProduct(SolviTo.Business.Forms.ProductForm product, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The ProductForm is the POST body, with no id in the path.
            string url = "v1/createproduct";
            var response = await PostAsJsonAsync(url, product, cancellationToken);
            // The created Product is read back, so the caller gets the server's model rather than
            // only the form it sent.
            return await HandleResponseWithException<Product>(response, cancellationToken);
        }

        #endregion

        #region PrintJob

        /// <summary>
        /// Queue a print job for a printer.
        /// </summary>
        public async Task<int> QueuePrintJob(SolviTo.Business.Forms.PrintJobForm job, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Queuing posts the PrintJobForm as the body, and an int is read from the reply.
            string url = "v1/queueprintjob";
            var response = await PostAsJsonAsync(url, job, cancellationToken);
            return await HandleResponseWithException<int>(response, cancellationToken);
        }

        /// <summary>
        /// Get the next pending print job for a printer.
        /// </summary>
        public async Task<PrintJob> GetNextPrintJobForPrinter(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The id is appended as a path segment; each call is a separate GET, so getting more
            // than one job means calling again.
            string url = "v1/getnextprintjobforprinter/" + id;
            var response = await GetAsync(url, cancellationToken);
            // One PrintJob is read from the reply, not a list.
            return await HandleResponseWithException<PrintJob>(response, cancellationToken);
        }

        /// <summary>
        /// Set the status of a print job.
        /// </summary>
        public async Task<Response> SetPrintJobStatus(int id, PrintJobStatus status, string statusMessage, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The status update uses POST even though it only changes state on the server.
            string url = "v1/setprintjobstatus";
            // Job id, status and message are bundled into SetPrintJobStatusRequest; the message is
            // forwarded as passed, with no check here for null or empty.
            var request = new SetPrintJobStatusRequest()
            {
                JobID = id,
                Status = status,
                StatusMessage = statusMessage
            };
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException(response, cancellationToken);
        }

        /// <summary>
        /// Print a label report.
        /// </summary>
        public async Task<string> PrintLabelReport(PrintLabelReportParameters parameters, CancellationToken cancellationToken = default)
        {
            // The label parameters are the POST body, and the result is read as a string rather
            // than a model.
            var url = "v1/printlabelreport";
            var response = await PostAsJsonAsync(url, parameters, cancellationToken);
            return await HandleResponseWithException<string>(response, cancellationToken);
        }

        #endregion

        #region Printer

        /// <summary>
        /// Get a list of Printers.
        /// </summary>
        public async Task<IEnumerable<Printer>> GetPrinterList(SolviTo.Business.Filter.PrinterListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Printers are listed with the filter-as-body POST.
            string url = "v1/getprinterlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<Printer>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a Printer by ID.
        /// </summary>
        public async Task<Printer> GetPrinterByID(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A single printer is fetched by GET with the id as the last path segment.
            string url = "v1/getprinterbyid/" + id;
            var response = await GetAsync(url, cancellationToken);
            return await HandleResponseWithException<Printer>(response, cancellationToken);
        }

        #endregion

        #region Terminal

        /// <summary>
        /// Get a list of terminals.
        /// </summary>
        public async Task<IEnumerable<Terminal>> GetTerminalList(SolviTo.Business.Filter.TerminalListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Terminals are listed with the same filter POST as the other lookups.
            string url = "v1/getterminallist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<Terminal>>(response, cancellationToken);
        }

        /// <summary>
        /// Set Token for Terminal Push Message.
        /// </summary>
        public async Task<Response> SetTerminalPushMessageToken(SetTerminalPushMessageTokenRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The caller builds SetTerminalPushMessageTokenRequest itself and it is posted
            // unchanged, unlike the order calls, which build their request object inside the
            // method.
            string url = "v1/setterminalpushmessagetoken";
            var response = await PostAsJsonAsync(url, request, cancellationToken);
            return await HandleResponseWithException(response, cancellationToken);
        }

        /// <summary>
        /// Get a Terminal by ID.
        /// </summary>
        public async Task<Terminal> GetTerminalByID(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A single terminal is fetched by GET with the id in the path.
            string url = "v1/getterminalbyid/" + id;
            var response = await GetAsync(url, cancellationToken);
            return await HandleResponseWithException<Terminal>(response, cancellationToken);
        }

        #endregion

        #region Parameter

        /// <summary>
        /// Get a list of environment variables.
        /// </summary>
        public async Task<Dictionary<string, string>> GetEnvironmentVariableList(CancellationToken cancellationToken = default(CancellationToken))
        {
            // This list takes no filter but still goes out as POST.
            string url = "v1/getenvironmentvariablelist";
            // A new Core.Internal.EmptyResponse instance is used as the body so PostAsJsonAsync
            // has an object to serialize even though there is nothing to send.
            var response = await PostAsJsonAsync(url, new Core.Internal.EmptyResponse(), cancellationToken);
            // The reply is read as a Dictionary with string keys and string values.
            return await HandleResponseWithException<Dictionary<string, string>>(response, cancellationToken);
        }

        /// <summary>
        /// Get an environment variable.
        /// </summary>
        public async Task<string> GetEnvironmentVariable(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            // EscapeDataString keeps the name a single path segment, so a b/c becomes a%20b%2Fc; a
            // null name makes EscapeDataString throw ArgumentNullException before any request is
            // sent.
            string url = "v1/getenvironmentvariable/" + System.Uri.EscapeDataString(name);
            var response = await GetAsync(url, cancellationToken);
            return await HandleResponseWithException<string>(response, cancellationToken);
        }

        /// <summary>
        /// Get a list of client parameters.
        /// </summary>
        public async Task<Dictionary<string, string>> GetClientParameterList(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Client parameters use the same no-filter POST with an EmptyResponse body as the
            // environment-variable list.
            string url = "v1/getclientparameterlist";
            var response = await PostAsJsonAsync(url, new Core.Internal.EmptyResponse(), cancellationToken);
            return await HandleResponseWithException<Dictionary<string, string>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a client parameter.
        /// </summary>
        public async Task<string> GetClientParameter(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The name is escaped just as in GetEnvironmentVariable, and a single value is read
            // back as a string.
            string url = "v1/getclientparameter/" + System.Uri.EscapeDataString(name);
            var response = await GetAsync(url, cancellationToken);
            return await HandleResponseWithException<string>(response, cancellationToken);
        }

        #endregion

        #region Report

        /// <summary>
        /// Get a list of reports.
        /// </summary>
        public async Task<IEnumerable<Report>> GetReportList(SolviTo.Business.Filter.ReportListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Reports are listed with the filter-as-body POST.
            string url = "v1/getreportlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<Report>>(response, cancellationToken);
        }

        #endregion

        #region Project

        /// <summary>
        /// Get a list of Projects.
        /// </summary>
        public async Task<IEnumerable<Project>> GetProjectList(SolviTo.Business.Filter.ProjectListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Projects are listed by filter; a single project comes from GetProjectByID.
            string url = "v1/getprojectlist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<Project>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a Project by ID.
        /// </summary>
        public async Task<Project> GetProjectByID(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A single project is fetched by GET with the id appended to the path.
            string url = "v1/getprojectbyid/" + id;
            var response = await GetAsync(url, cancellationToken);
            return await HandleResponseWithException<Project>(response, cancellationToken);
        }

        #endregion

        #region ProjectGroup

        /// <summary>
        /// Get a list of Project groups.
        /// </summary>
        public async Task<IEnumerable<ProjectGroup>> GetProjectGroupList(SolviTo.Business.Filter.ProjectGroupListFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Project groups mirror the project calls: a filter list here and a by-id GET below.
            string url = "v1/getprojectgrouplist";
            var response = await PostAsJsonAsync(url, filter, cancellationToken);
            return await HandleResponseWithException<IEnumerable<ProjectGroup>>(response, cancellationToken);
        }

        /// <summary>
        /// Get a Project group by ID.
        /// </summary>
        public async Task<ProjectGroup> GetProjectGroupByID(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A single project group is fetched by GET with the id as the last path segment.
            string url = "v1/getprojectgroupbyid/" + id;
            var response = await GetAsync(url, cancellationToken);
            return await HandleResponseWithException<ProjectGroup>(response, cancellationToken);
        }

        #endregion
    }
}
