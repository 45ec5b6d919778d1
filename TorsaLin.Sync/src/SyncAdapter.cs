/*
 * Base for back-end synchronization: Create picks a concrete adapter from the app configuration,
 * and the public operations call abstract steps that each concrete adapter implements.
 * UpdateLocalData runs a fixed sequence of download steps from Initialize to Uninitialize and
 * reports "step/total" progress before each one. SyncOrder and UploadFile log in first and then
 * hand the work to type-specific overrides. Status text reaches callers only through the OnStatus
 * callback, which LocalDataUpdater sets before calling UpdateLocalData. Subclasses release their
 * resources by overriding Dispose(bool).
 */
namespace TorsaLin.Sync
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using Data;
    using Data.Objects;
    using Helpers;
    using Utils;
    using Log = Utils.Log;

    public abstract class SyncAdapter : ImageFilePathProvider, IDisposable
    {
        /// <summary>
        /// Receives both plain and progress messages; when it is null those messages are dropped,
        /// because UpdateStatus and UpdateProgressMessage invoke it null-conditionally.
        /// </summary>
        public Action<LocalDataUpdater.StatusMessage> OnStatus;

        /// <summary>
        /// With no argument the stored Settings.AppConfiguration is used. Any configuration that is
        /// neither of the two known types yields null, so callers must check; LocalDataUpdater
        /// turns null into an error.
        /// </summary>
        public static SyncAdapter Create(IAppConfiguration configuration = null)
        {
            if (configuration == null)
            {
                configuration = Settings.AppConfiguration;
            }

            if (configuration is SolviToConfiguration solviToConfiguration)
            {
                return new SolviToSyncAdapter(solviToConfiguration);
            }
            else if (configuration is RalveNixConfiguration ralveNixConfiguration)
            {
                return new RalveNixSyncAdapter(ralveNixConfiguration);
            }

            return null;
        }

        public async Task UpdateLocalData(CancellationToken cancellationToken = default)
        {
            // List order is execution order; for example OnTerminalConfugrationUpdated runs
            // directly after UpdateTerminalConfiguration. The last fixed entry wraps
            // UpdateProductImages in a lambda, so its two settings are read from
            // TerminalConfiguration.System when that step runs, after the terminal configuration
            // step, rather than when the list is built.
            var syncOperations = new List<Func<CancellationToken, Task>>
            {
                Initialize,
                UpdateTerminalConfiguration,
                OnTerminalConfugrationUpdated,
                UpdateProducts,
                UpdateVatGroups,
                UpdateGtins,
                UpdateCustomers,
                UpdateProjectGroups,
                UpdateProjectGroupLinks,
                UpdateProjects,
                UpdateCustomerProjectLinks,
                UpdateCustomerProjectGroupLinks,
                UpdateAdresses,
                UpdateContacts,
                UpdateStocks,
                UpdateStockLocations,
                UpdateDistricts,
                UpdateSuppliers,
                UpdateOrderLineOptions,
                UpdateOrderLineDeliveryTypes,
                UpdateTransactionOptions,
                UpdateOrderGroups,
                UpdatePriceGroups,
                UpdatePriceMatrices,
                UpdateProductAssortments,
                UpdateDepartments,
                UpdateCountries,
                UpdateUsers,
                UpdateUserCustomerLinks,
                UpdateUserStockLinks,
                UpdateExternalUsers,
                UpdateExternalUserCustomerLinks,
                UpdateExternalUserStockLinks,
                UpdateUserGroupLinks,
                UpdateExternalUserGroupLinks,
                UpdateAssets,
                UpdatePackageTypes,
                ct => UpdateProductImages(TerminalConfiguration.System.GetBoolean("UpdateProductImages", false), (ProductImageType) TerminalConfiguration.System.GetInteger("UpdateProductImages.ImageType", default), ct)
            };

            // Evaluated while the list is built, before UpdateTerminalConfiguration has run in
            // this pass, so it sees the module setting as it stood before this run.
            if (TerminalConfiguration.Modules.GetBoolean("Module.Ticket", false))
            {
                syncOperations.Add(UpdateTicketData);
            }

            // Appended after the optional ticket step so that Uninitialize stays last. That gives
            // 40 steps in total, or 41 with the ticket module.
            syncOperations.Add(UpdateTranslation);
            syncOperations.Add(Uninitialize);

            // Cancellation is checked and progress is sent before each step, so the first message
            // is "1/40" and the last is "40/40", or "41/41" with tickets.
            for (var i = 0; i < syncOperations.Count; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                UpdateProgressMessage(i + 1, syncOperations.Count);

                try
                {
                    await syncOperations[i](cancellationToken);
                }
                catch (SyncException e) when (!e.Fatal)
                {
                    // A non-fatal SyncException only logs the step's method name, and the loop
                    // moves on. A fatal one, or any other exception, leaves the loop, so the
                    // remaining steps, including Uninitialize, do not run.
                    Log.Error($"SyncAdapter::{syncOperations[i].Method.Name} not synced");
                }
            }
        }

        /// <summary>
        /// Returns the number produced by the type-specific override. The order must exist locally;
        /// otherwise an exception is thrown before any login.
        /// </summary>
        public async Task<int> SyncOrder(int id, CancellationToken cancellationToken = default)
        {
            var order = BusinessLayer.GetOrderByID(id);

            if (order == null)
                throw new Exception(L10N.GetText("Text.Order not found"));

            await Login(cancellationToken);

            UpdateStatus($"{L10N.GetText("Text.Synchronizing order")} #{id}");

            // Order types fall into three groups: purchase and receive, sales-like and
            // inventory-like. Any type not listed throws instead of being synced.
            switch (order.Type)
            {
                case OrderType.Purchase:
                case OrderType.Receive:
                case OrderType.ReceiveOrder:
                    return await SyncPurchaseOrder(order, cancellationToken);

                case OrderType.Sale:
                case OrderType.Dispatch:
                case OrderType.PickOrder:
                case OrderType.FirmOrder:
                case OrderType.OrderFlight:
                case OrderType.Delivery:
                case OrderType.Shop:
                case OrderType.CustomerPurchase:
                    return await SyncSalesOrder(order, cancellationToken);

                case OrderType.Count:
                case OrderType.CountOrder:
                case OrderType.StockMove:
                case OrderType.DataCapture:
                case OrderType.PriceAdjust:
                case OrderType.PriceAdjustOrder:
                case OrderType.FloorAssistance:
                case OrderType.Label:
                case OrderType.Leftover:
                case OrderType.Return:
                case OrderType.Withdrawal:
                    return await SyncInventoryOrder(order, cancellationToken);

                default:
                    throw new Exception(L10N.GetText("Text.Synchronizing of order type not implemented"));
            }
        }

        /// <summary>
        /// The await sits inside the using block, so the file stream stays open until the stream
        /// overload has finished uploading.
        /// </summary>
        public async Task UploadFile(string source, string destination, bool overwrite, CancellationToken cancellationToken = default)
        {
            await Login(cancellationToken);

            // File.OpenRead throws if the source cannot be opened, and by then Login has already
            // completed.
            using (var stream = File.OpenRead(source))
            {
                UpdateStatus(L10N.GetText("Text.Uploading file") + source);
                await UploadFile(stream, destination, overwrite, cancellationToken);
            }
        }

        /// <summary>
        /// Standard dispose pattern: the base Dispose(bool) does nothing, and SuppressFinalize
        /// skips any finalizer a subclass may declare.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void UpdateStatus(string status)
        {
            OnStatus?.Invoke(new LocalDataUpdater.StatusMessage(LocalDataUpdater.Status.Message, status));
        }

        /// <summary>
        /// Clamps step so it never exceeds total; for example, step 42 with total 41 is sent as
        /// "41/41". Values below 1 are not adjusted.
        /// </summary>
        protected void UpdateProgressMessage(int step, int total)
        {
            if (step > total)
            {
                step = total;
            }

            OnStatus?.Invoke(new LocalDataUpdater.StatusMessage(LocalDataUpdater.Status.ProgressMessage, $"{step}/{total}"));
        }

        /// <summary>
        /// Called by SyncOrder and UploadFile before any work. UpdateLocalData does not call it and
        /// starts with Initialize.
        /// </summary>
        protected abstract Task Login(CancellationToken cancellationToken = default);

        /// <summary>
        /// Initialize is the first step of UpdateLocalData and Uninitialize the last. Uninitialize
        /// is skipped when a step throws anything other than a non-fatal SyncException.
        /// </summary>
        protected abstract Task Initialize(CancellationToken cancellationToken = default);

        protected abstract Task Uninitialize(CancellationToken cancellationToken = default);

        public abstract string UserID { get; protected set; }

        protected abstract Task OnTerminalConfugrationUpdated(CancellationToken cancellationToken = default);

        protected abstract Task UpdateTerminalConfiguration(CancellationToken cancellationToken = default);

        protected abstract Task UpdateCountries(CancellationToken cancellationToken);

        protected abstract Task UpdateDepartments(CancellationToken cancellationToken);

        protected abstract Task UpdateContacts(CancellationToken cancellationToken);

        protected abstract Task UpdateDistricts(CancellationToken cancellationToken);

        protected abstract Task UpdateTranslation(CancellationToken cancellationToken);

        protected abstract Task UpdateTicketData(CancellationToken cancellationToken);

        protected abstract Task UpdateUsers(CancellationToken cancellationToken);

        protected abstract Task UpdateUserCustomerLinks(CancellationToken cancellationToken);

        protected abstract Task UpdateUserStockLinks(CancellationToken cancellationToken);

        protected abstract Task UpdateExternalUsers(CancellationToken cancellationToken);

        protected abstract Task UpdateExternalUserCustomerLinks(CancellationToken cancellationToken);

        protected abstract Task UpdateExternalUserStockLinks(CancellationToken cancellationToken);
        
        protected abstract Task UpdateUserGroupLinks(CancellationToken cancellationToken);
        
        protected abstract Task UpdateExternalUserGroupLinks(CancellationToken cancellationToken);

        protected abstract Task UpdatePriceMatrices(CancellationToken cancellationToken);

        protected abstract Task UpdatePriceGroups(CancellationToken cancellationToken);

        protected abstract Task UpdateOrderGroups(CancellationToken cancellationToken);

        protected abstract Task UpdateProducts(CancellationToken cancellationToken = default);

        protected abstract Task UpdateVatGroups(CancellationToken cancellationToken = default);

        protected abstract Task UpdateGtins(CancellationToken cancellationToken = default);

        protected abstract Task UpdateCustomers(CancellationToken cancellationToken = default);

        protected abstract Task UpdateAdresses(CancellationToken cancellationToken = default);

        protected abstract Task UpdateStocks(CancellationToken cancellationToken = default);

        protected abstract Task UpdateStockLocations(CancellationToken cancellationToken = default);

        protected abstract Task UpdateSuppliers(CancellationToken cancellationToken = default);

        protected abstract Task UpdateTransactionOptions(CancellationToken cancellationToken = default);

        protected abstract Task UpdateOrderLineOptions(CancellationToken cancellationToken = default);

        protected abstract Task UpdateOrderLineDeliveryTypes(CancellationToken cancellationToken = default);

        /// <summary>
        /// The flag and image type come from the "UpdateProductImages" and
        /// "UpdateProductImages.ImageType" system settings, which default to false and the enum's
        /// default value.
        /// </summary>
        protected abstract Task UpdateProductImages(bool updateProductImages, ProductImageType productImageType, CancellationToken cancellationToken = default);

        protected abstract Task UpdateProductAssortments(CancellationToken cancellationToken = default);

        protected abstract Task UpdateProjectGroups(CancellationToken cancellationToken);

        protected abstract Task UpdateProjects(CancellationToken cancellationToken);

        protected abstract Task UpdateProjectGroupLinks(CancellationToken cancellationToken);

        protected abstract Task UpdateCustomerProjectGroupLinks(CancellationToken cancellationToken);

        protected abstract Task UpdateCustomerProjectLinks(CancellationToken cancellationToken);

        protected abstract Task UpdateAssets(CancellationToken cancellationToken);

        protected abstract Task UpdatePackageTypes(CancellationToken cancellationToken);

        /// <summary>
        /// These three receive orders that SyncOrder has already found locally and routed by
        /// OrderType.
        /// </summary>
        protected abstract Task<int> SyncPurchaseOrder(Order order, CancellationToken cancellationToken = default);

        protected abstract Task<int> SyncSalesOrder(Order order, CancellationToken cancellationToken = default);

        protected abstract Task<int> SyncInventoryOrder(Order order, CancellationToken cancellationToken = default);

        public abstract Task SyncStockTransaction(Transaction transaction, CancellationToken cancellationToken = default);

        /// <summary>
        /// Stream overload, called by the path-based UploadFile after it has logged in and opened
        /// the file.
        /// </summary>
        internal abstract Task UploadFile(Stream stream, string destination, bool overwrite, CancellationToken cancellationToken = default);
        
        public abstract Task<IEnumerable<string>> GetAvailableProgramUpdates(CancellationToken cancellationToken = default);

        public abstract Task DownloadProgramUpdate(string name, Stream stream, CancellationToken cancellationToken = default);

        /// <summary>
        /// Empty hook for subclasses to release resources; Dispose() always passes true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
