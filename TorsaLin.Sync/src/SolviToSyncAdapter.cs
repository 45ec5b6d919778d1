/*
 * Connects the local store to the SolviTo data service. A configured SyncClient logs in, each
 * Update method downloads one table and writes it through BusinessLayer, and each Sync method
 * turns a local order or transaction into data service objects and uploads it. A few shared fields
 * steer every download: OnTerminalConfugrationUpdated sets the user limits or the incremental date
 * window, Initialize clears them after logging in, and Uninitialize stores the server time taken
 * at the start of an incremental run so the next run asks only for newer rows. Downloads that pass
 * _modified write with UpdateOrReplace, replacing the whole table when _modified is null and
 * merging otherwise. UpdateProductImages matches cached image files to image rows by name and
 * deletes the rest, while Thumbnail and LargeImage fetch single images on demand and mark their
 * rows as loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolviTo.DataService;
using SolviTo.DataService.Objects;
using Syvidex;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DataService;
using TorsaLin.DependencyServices;
using TorsaLin.Utils;
using Newtonsoft.Json;
using Xamarin.Forms;
using Contact = SolviTo.DataService.Objects.Contact;
using Country = TorsaLin.Data.Objects.Country;
using Customer = TorsaLin.Data.Objects.Customer;
using Department = TorsaLin.Data.Objects.Department;
using L10N = TorsaLin.L10N;
using Log = TorsaLin.Utils.Log;
using OrderDeliveryType = TorsaLin.Data.Objects.OrderDeliveryType;
using OrderGroup = TorsaLin.Data.Objects.OrderGroup;
using OrderLine = SolviTo.DataService.Objects.OrderLine;
using OrderLineOption = TorsaLin.Data.Objects.OrderLineOption;
using OrderStatus = SolviTo.DataService.Objects.OrderStatus;
using Product = TorsaLin.Data.Objects.Product;
using ProductImageInfo = TorsaLin.Data.Objects.ProductImageInfo;
using PurchaseOrder = SolviTo.DataService.Objects.PurchaseOrder;
using SalesOrder = SolviTo.DataService.Objects.SalesOrder;
using Stock = SolviTo.DataService.Objects.Stock;
using SyncClient = SolviTo.DataService.SyncClient;
using Transaction = SolviTo.DataService.Objects.Transaction;
using User = TorsaLin.Data.Objects.User;
using VatGroup = TorsaLin.Data.Objects.VatGroup;


namespace TorsaLin.Sync
{
	/// <summary>
	/// Sync adapter for the SolviTo data service. Each Update method downloads one table and
	/// writes it to the local store. Each Sync method uploads one local order or transaction. Data
	/// service errors are rethrown as SyncException, and the second argument is false only when the
	/// error code is AccessDenied.
	/// </summary>
	internal sealed class SolviToSyncAdapter : SyncAdapter
	{
		/// <summary>
		/// Created and initialized once in the constructor. It is used for login, for every table
		/// download and for every order and transaction upload; the file transfers open their own
		/// DataProvider instead.
		/// </summary>
		private readonly SyncClient _client;
		/// <summary>
		/// Supplies the server address, the client credentials, the terminal ID, the user ID and
		/// the user mode that picks the login call.
		/// </summary>
		private readonly SolviToConfiguration _configuration;

		/// <summary>
		/// Set only after a successful login and never cleared in this class. Once it is true,
		/// every later Login call returns at once without contacting the server.
		/// </summary>
		private bool _loggedIn;

		/// <summary>
		/// When true, every download that takes a user flag asks the server only for rows tied to
		/// the logged-in user. Only OnTerminalConfugrationUpdated sets it, from
		/// LocalData.LimitToUser, and Initialize resets it.
		/// </summary>
		private bool _limitToUser = false;
		/// <summary>
		/// Same limit, applied to products and product images. When user limiting is on it defaults
		/// to true unless LocalData.LimitProductToUser turns it off. It stays false whenever
		/// _limitToUser is false.
		/// </summary>
		private bool _limitProductToUser = false;
		/// <summary>
		/// Lower date bound for incremental downloads. Null means a full download, and every
		/// UpdateOrReplace call then runs with isReplace true. A value means only rows changed
		/// since that time are requested and merged into the local tables.
		/// </summary>
		private DateTime? _modified = null;
		/// <summary>
		/// Server time read at the start of an incremental run. Uninitialize stores it as the next
		/// run's LastModified. It stays MinValue when incremental update is off, and that value
		/// leads the next incremental run to a full download.
		/// </summary>
		private DateTime _startDate = DateTime.MinValue;

		#region Constructor
		/// <summary>
		/// Reads all connection settings from the configuration and exposes the configured user ID
		/// as a string, or null when none is set. It then initializes the client with these
		/// settings plus the device ID and the app version. No login happens here.
		/// </summary>
		public SolviToSyncAdapter(SolviToConfiguration configuration)
		{
			_configuration = configuration;

			var uri = _configuration.Uri;
			var userName = _configuration.ClientName;
			var userPassword = _configuration.ClientPassword;
			var appCode = ProductInformation.ApplicationCode;
			var terminalId = _configuration.TerminalID;

			UserID = _configuration.UserID?.ToString();

			// Warnings and errors raised by the client go into the app log.
			_client = new SolviTo.DataService.SyncClient
			{
				OnWarning = s => Log.Warn(s),
				OnError = s => Log.Error(s)
			};
			// Version checking is turned off here. The LoggedIn handler still records
			// IsVersionMismatch in SolviToState, so the UI can show that the data service is
			// too old without the login being refused.
			_client.DisableVersionCheck = true;
			// Runs after every login through the client and copies the client's version mismatch
			// result into the shared state.
			_client.LoggedIn += (s, e) =>
			{
				SolviToState.Instance.DataServiceTooOld = (s as BaseClient).IsVersionMismatch;
			};
			// The device ID comes from the platform IDeviceInfo service and is sent together with
			// the app version, the configured credentials and the terminal ID.
			_client.Initialize(uri, userName, userPassword, appCode, DependencyService.Get<IDeviceInfo>().DeviceID, Application.Options.Version, terminalId);
		}
		#endregion

		#region Override methods
		/// <summary>
		/// Logs in first, then clears the download settings, so each run starts as a full download
		/// with no user limit until OnTerminalConfugrationUpdated sets them again. Because the
		/// reset comes after Login, a failed login leaves the previous values in place.
		/// </summary>
		protected async override Task Initialize(CancellationToken cancellationToken = default(CancellationToken))
		{
			await Login(cancellationToken);
			_modified = null;
			_startDate = DateTime.MinValue;
			_limitToUser = false;
			_limitProductToUser = false;
		}

		/// <summary>
		/// Stores _startDate under LocalData.IncrementalUpdate.LastModified, where
		/// OnTerminalConfugrationUpdated reads it on the next run. The value is written even when
		/// it is MinValue, so a run without incremental update makes the next incremental run start
		/// from scratch. There is no asynchronous work, so a completed task is returned.
		/// </summary>
		protected override Task Uninitialize(CancellationToken cancellationToken = default(CancellationToken))
		{
			Application.Instance.LocalConfiguration.SetDateTime("LocalData.IncrementalUpdate.LastModified", _startDate);
			return Task.FromResult<object>(null);
		}

		/// <summary>
		/// Picks the login call from UserMode. Credentials and ExternalUser send the user name and
		/// password to two different client calls, and any other mode logs in with UserID alone. A
		/// false result throws a plain Exception, which the catch below does not wrap.
		/// </summary>
		protected async override Task Login(CancellationToken cancellationToken = default(CancellationToken))
		{
			if (_loggedIn) return;

			UpdateStatus(L10N.GetText("Text.Logging in"));

			try
			{
				bool isLoginOk = false;
				if (_configuration.UserMode == UserMode.Credentials)
					isLoginOk = await _client.LoginUser(_configuration.UserName, _configuration.UserPassword, cancellationToken);
				else if (_configuration.UserMode == UserMode.ExternalUser)
					isLoginOk = await _client.LoginExternalUser(_configuration.UserName, _configuration.UserPassword, cancellationToken);
				else
					isLoginOk = await _client.Login(_configuration.UserID, cancellationToken);

				// Reached for every mode, so a refused login in any of the three calls leaves
				// _loggedIn false and the next call tries again.
				if (!isLoginOk)
					throw new Exception(L10N.GetText("Error.Unable to login to server"));

				_loggedIn = true;
			}
			catch (DataServiceException ex)
			{
				// The message key is built from the name of the code, for example
				// Error.DataServiceExceptionCode.AccessDenied. Every catch in this class builds it
				// the same way.
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Set once in the constructor from the configured user ID.
		/// </summary>
		public override string UserID { get; protected set; }

		/// <summary>
		/// Lists update packages in the Products storage, inside the folder named after the
		/// product, matching the product name followed by a dash and .apk. For a product named Scan
		/// the pattern is Scan-*.apk. A short-lived DataProvider is used rather than the logged-in
		/// client.
		/// </summary>
		public override async Task<IEnumerable<string>> GetAvailableProgramUpdates(CancellationToken cancellationToken = default(CancellationToken))
		{
			using (var cli = new DataProvider())
				return await cli.FileGetList(SolviTo.DataService.StorageType.Products, Application.Options.Product, Application.Options.Product + "-*.apk");
		}

		/// <summary>
		/// Builds the storage path as the product folder plus the file name, which is the same
		/// folder GetAvailableProgramUpdates lists. The file is copied into the caller's stream,
		/// which the caller still owns and must dispose.
		/// </summary>
		public override async Task DownloadProgramUpdate(string name, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
		{
			var path = Path.Combine(Application.Options.Product, name);
			using (var cli = new DataProvider())
				await cli.FileGet(SolviTo.DataService.StorageType.Products, path, stream, cancellationToken);
		}

		/// <summary>
		/// Lazily yields one T for each JSON object the reader meets. Deserialize consumes a whole
		/// object, nested members included, so an object nested inside a yielded one is never
		/// yielded on its own. Reading only happens while the caller enumerates, and disposing the
		/// reader at the end also closes the stream.
		/// </summary>
		private IEnumerable<T> GetObjectFromStream<T>(Stream stream)
		{
			var js = new JsonSerializer();
			using (var r = new JsonTextReader(new StreamReader(stream)))
				while (r.Read())
					if (r.TokenType == JsonToken.StartObject)
						yield return js.Deserialize<T>(r);
		}

		/// <summary>
		/// Full download on every run. The price group list is fetched, limited to the user when
		/// _limitToUser is set, and replaces the local table.
		/// </summary>
		protected async override Task UpdatePriceGroups(CancellationToken cancellationToken)
		{
			try
			{
				// Every Update method reports two status texts, one before the download and one
				// before the local write, so the user can see which phase is running.
				UpdateStatus(L10N.GetText("Text.Downloading price groups"));
				var response = await _client.SyncPriceGroups(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating price groups"));
				// Server IDs are numbers and become strings in the local objects; most tables
				// below do the same.
				BusinessLayer.Replace(response.Content.Select(x =>
					new Data.Objects.PriceGroup
					{
						ID = x.ID.ToString(),
						Name = x.Name
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		protected async override Task UpdatePriceMatrices(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading price matrices"));
				var response = await _client.SyncPriceMatrices(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating price matrices"));
				// The server's Price field maps to Price1, next to Price2 to Price4. A missing
				// price group ID stays null and does not become an empty string.
				BusinessLayer.Replace(response.Content.Select(x =>
					new Data.Objects.PriceMatrix
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						PriceGroupID = x.PriceGroupID?.ToString(),
						ProductID = x.ProductID,
						Batch = x.Batch,
						MinQty = x.MinQty,
						MaxQty = x.MaxQty,
						Price1 = x.Price,
						Price2 = x.Price2,
						Price3 = x.Price3,
						Price4 = x.Price4,
						StartDate = x.StartDate,
						StopDate = x.StopDate
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Order groups are never limited to the user, and the downloaded list always replaces the
		/// local table.
		/// </summary>
		protected async override Task UpdateOrderGroups(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading order groups"));
				var response = await _client.SyncOrderGroups(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating order groups"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new OrderGroup
					{
						ID = x.ID.ToString(),
						Name = x.Name
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Option number and category are optional on the server and stay null when absent, because
		/// ToString only runs on values that exist.
		/// </summary>
		protected async override Task UpdateOrderLineOptions(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading order line options"));
				var response = await _client.SyncOrderLineOptions(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating order line options"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new OrderLineOption
					{
						ID = x.ID.ToString(),
						OptionNumber = x.OptionNumber?.ToString(),
						Name = x.Name,
						Category = x.Category?.ToString()
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Downloads through SyncOrderDeliveryTypes and stores the result as the order line
		/// delivery type table, with its code and two info fields.
		/// </summary>
		protected async override Task UpdateOrderLineDeliveryTypes(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading order line delivery types"));
				var response = await _client.SyncOrderDeliveryTypes(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating order line delivery types"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new OrderDeliveryType
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						Code = x.Code,
						Info1 = x.Info1,
						Info2 = x.Info2
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Has the same shape as the order line options, but is written to the transaction option
		/// table.
		/// </summary>
		protected async override Task UpdateTransactionOptions(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading transaction options"));
				var response = await _client.SyncTransactionOptions(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating transaction options"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new Data.Objects.TransactionOption
					{
						ID = x.ID.ToString(),
						OptionNumber = x.OptionNumber?.ToString(),
						Name = x.Name,
						Category = x.Category?.ToString()
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Streams the product download to products.json in the cache folder, then reads it back
		/// one object at a time through GetObjectFromStream. The server receives _modified and the
		/// product user limit. The local write replaces the table when _modified is null and merges
		/// otherwise.
		/// </summary>
		protected async override Task UpdateProducts(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading products"));
				var file = Path.Combine(FileSystem.CacheDirectory, "products.json");
				// File.Create overwrites any file left by an earlier run, and the using block
				// closes the file before it is read back.
				using (var output = File.Create(file))
					await _client.SyncProductsStream<Product>(output, _modified, _limitProductToUser, cancellationToken: cancellationToken);

				UpdateStatus(L10N.GetText("Text.Updating products"));
				using (var input = File.OpenRead(file))
				{
					// The IDs of favourite products are captured before the product rows are
					// rewritten, and SetProductsFavorite sets them again afterward for the same ID
					// set.
					var favorites = BusinessLayer.GetProducts(new ProductQuery { OnlyFavorite = true });
					var favoritesSet = new HashSet<string>(favorites.Select(x => x.ID));
					// Enumeration, and with it the JSON reading, happens inside UpdateOrReplace
					// while input is still open.
					BusinessLayer.UpdateOrReplace(GetObjectFromStream<Product>(input), !_modified.HasValue);
					BusinessLayer.SetProductsFavorite(favoritesSet);
				}

				// Reached only when every step succeeds. After an error the file stays until the
				// next run's File.Create overwrites it.
				File.Delete(file);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Refreshes the image rows and removes stale cached image files. Each image has two cache
		/// names built from its ID and the ticks of its modification time:
		/// image_{ID}_{ticks}_th.jpg for the thumbnail and image_{ID}_{ticks}.jpg for the large
		/// image. Image 42 modified at ticks 1000 uses image_42_1000_th.jpg and image_42_1000.jpg.
		/// A new modification time gives new names, so the old files drop out of the keep set and
		/// are deleted.
		/// </summary>
		protected async override Task UpdateProductImages(bool updateProductImages, ProductImageType productImageType, CancellationToken cancellationToken = default(CancellationToken))
		{
			// Only LayoutBackground maps to the layout background image type; every other value
			// requests product images.
			var imageType = productImageType == ProductImageType.LayoutBackground ? ImageType.LayoutBackground : ImageType.ProductImage;

			try
			{
				var folder = Path.Combine(FileSystem.AppDataDirectory, "productimages");
				// CreateDirectory does nothing when the folder already exists. The file list is
				// taken before any download, so the loaded flags below describe what is already on
				// disk.
				Directory.CreateDirectory(folder);
				var existingFiles = new HashSet<string>(Directory.GetFiles(folder).Select(x => Path.GetFileName(x)));

				if (updateProductImages)
				{
					UpdateStatus(L10N.GetText("Text.Downloading product image info"));
					var response = await _client.SyncProductImages(imageType, _limitProductToUser, cancellationToken);
					UpdateStatus(L10N.GetText("Text.Updating product image info"));

					// One row per product: ID is the product ID, so products that share an image
					// get separate rows with the same ImageID.
					BusinessLayer.Replace(response.Content.Select(x =>
						new Data.Objects.ProductImageInfo
						{
							ID = x.ProductID,
							ImageID = x.ImageID.ToString(),
							ImageModified = x.ImageModified,
							ImageName = x.ImageName,
							ThumbnailLoaded = existingFiles.Contains($"image_{x.ImageID}_{x.ImageModified.Ticks}_th.jpg"),
							LargeImageLoaded = existingFiles.Contains($"image_{x.ImageID}_{x.ImageModified.Ticks}.jpg")
						}));
				}
				else
					BusinessLayer.Replace(new Data.Objects.ProductImageInfo[0]);

				// The keep set comes from the stored rows, not from the download, so it covers
				// both branches. When images are turned off the table was just emptied, the keep
				// set is empty, and every cached image file is deleted.
				var imageInfo = BusinessLayer.GetProductImageInfo();
				var filesToKeep = new HashSet<string>();
				filesToKeep.UnionWith(imageInfo.Select(x => $"image_{x.ImageID}_{x.ImageModified.Ticks}_th.jpg"));
				filesToKeep.UnionWith(imageInfo.Select(x => $"image_{x.ImageID}_{x.ImageModified.Ticks}.jpg"));

				// Every file whose name is not in the keep set is removed, including any file in
				// the folder that does not follow the naming scheme.
				foreach (var file in existingFiles.Except(filesToKeep))
				{
					File.Delete(Path.Combine(folder, file));
				}
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// VAT group IDs are copied as they are, with no string conversion, and each group keeps
		/// its rate.
		/// </summary>
		protected async override Task UpdateVatGroups(CancellationToken cancellationToken = default(CancellationToken))
		{
			//modified is not used here, we skip incremental update, assuming the vat group table is small
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading vat groups"));
				var response = await _client.SyncVatGroups(cancellationToken: cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating vat groups"));
				BusinessLayer.Replace(response.Content.Select(x => 
					new VatGroup
					{
						ID = x.ID,
						Name = x.Name,
						Rate = x.Rate
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Requests GTINs changed since _modified and merges or replaces them like the other
		/// incremental tables. With ZeroFillGtin on, which is the default, each number is
		/// left-padded with zeros to 14 characters, so 12345678 becomes 00000012345678. A value of
		/// 14 or more characters is left unchanged.
		/// </summary>
		protected async override Task UpdateGtins(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading GTINs"));
				var response = await _client.SyncGTINs(_modified, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating GTINs"));
				// Read once per download and captured by the projection below.
				var zeroFillGtin = TerminalConfiguration.System.GetBoolean("ZeroFillGtin", defaultvalue: true);
				BusinessLayer.UpdateOrReplace(response.Content.Select(x => 
					new Gtin
					{
						ID = x.ID,
						ProductID = x.ProductID,
						GtinNo = zeroFillGtin ? x.GtinNo.PadLeft(14, '0') : x.GtinNo,
						Deleted = x.Deleted
					}),
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// The request carries no date, while the write follows _modified: a full replace when it
		/// is null and a merge of the full list otherwise.
		/// </summary>
		protected async override Task UpdatePackageTypes(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading package types"));
				var response = await _client.SyncPackageTypes(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating package types"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x =>
					new Data.Objects.PackageType
					{
						ID = x.ID.ToString(),
						Name = x.Name
					}),
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Incremental and limited to the user. Each row arrives with a Deleted flag, which is
		/// passed on to the merge.
		/// </summary>
		protected async override Task UpdateStocks(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading stocks"));
				var response = await _client.SyncStocks(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating stocks"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x =>
					new Data.Objects.Stock
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						Deleted = x.Deleted,
						Info1 = x.Info1,
						Info2 = x.Info2,
						Info3 = x.Info3
					}),
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Always a full download that replaces the table.
		/// </summary>
		protected async override Task UpdateDistricts(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading districts"));
				var response = await _client.SyncDistricts(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating districts"));
				BusinessLayer.Replace(response.Content.Select(x => 
					new Data.Objects.District
					{
						ID = x.ID.ToString(),
						Name = x.Name
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Country IDs are optional and stay null for a department without one.
		/// </summary>
		protected async override Task UpdateDepartments(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading departments"));
				var response = await _client.SyncDepartments(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating departments"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new Department
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						CountryID = x.CountryID?.ToString(),
						Info1 = x.Info1,
						Info2 = x.Info2,
						Info3 = x.Info3
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Each country keeps its currency next to its name.
		/// </summary>
		protected async override Task UpdateCountries(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading countries"));
				var response = await _client.SyncCountries(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating countries"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new Country
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						Currency = x.Currency
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Locations follow the user limit, and their stock ID uses the same string form as the
		/// stock IDs written by UpdateStocks.
		/// </summary>
		protected async override Task UpdateStockLocations(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading stock locations"));
				var response = await _client.SyncStockLocations(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating stock locations"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new Data.Objects.StockLocation
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						StockID = x.StockID.ToString()
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Suppliers are never limited to the user and always replace the table.
		/// </summary>
		protected async override Task UpdateSuppliers(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading suppliers"));
				var response = await _client.SyncSuppliers(cancellationToken: cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating suppliers"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new Data.Objects.Supplier
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						Address1 = x.Address1,
						Address2 = x.Address2,
						PostalCode = x.PostalCode,
						City = x.City,
						OrganisationNumber = x.OrganisationNumber
					}));

			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Incremental and limited to the user. Optional price group, district and user IDs stay
		/// null when absent, and the Deleted flag is passed on to the merge.
		/// </summary>
		protected async override Task UpdateCustomers(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading customers"));
				var response = await _client.SyncCustomers(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating customers"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x =>
					new Data.Objects.Customer
					{
						ID = x.ID.ToString(),
						Deleted = x.Deleted,
						Name = x.Name,
						Email = x.Email,
						Phone = x.Phone,
						Address1 = x.Address1,
						Address2 = x.Address2,
						PostalCode = x.PostalCode,
						City = x.City,
						OrganisationNumber = x.OrganisationNumber,
						PriceGroupID = x.PriceGroupID?.ToString(),
						DistrictID = x.DistrictID?.ToString(),
						UserID = x.UserID?.ToString(),
						Info1 = x.Info1,
						Info2 = x.Info2,
						Info3 = x.Info3
					}),
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Addresses are requested with a null date, so every run fetches the full list, limited to
		/// the user when configured, and replaces the table.
		/// </summary>
		protected async override Task UpdateAdresses(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading addresses"));
				var response = await _client.SyncAddresses(null, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating addresses"));
				// The local ID joins the customer number and the address ID, so address 2 of
				// customer 100 becomes 100-2. This keeps apart addresses of different customers
				// that share the same ID.
				BusinessLayer.Replace(response.Content.Select(x =>
					new Data.Objects.Address
					{
						ID = $"{x.CustomerNumber}-{x.ID}",
						Name = x.Name,
						Address1 = x.Address1,
						Address2 = x.Address2,
						PostalCode = x.PostalCode,
						City = x.City,
						Country = x.Country,
						CustomerNumber = x.CustomerNumber.ToString(),
                        Primary = x.Primary
                    }));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Uses the same customer-number-plus-ID key as addresses. Every whitespace character is
		/// removed from phone numbers, so +46 70 123 45 is stored as +467012345, and a null phone
		/// stays null.
		/// </summary>
		protected async override Task UpdateContacts(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading contacts"));
				var response = await _client.SyncContacts(null, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating contacts"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new Data.Objects.Contact
					{
						ID = $"{x.CustomerNumber}-{x.ID}",
						CustomerNumber = x.CustomerNumber.ToString(),
						Name = x.Name,
						Email = x.Email,
                        Phone = x.Phone == null ? null : new string(x.Phone.ToCharArray().Where(c => !Char.IsWhiteSpace(c)).ToArray()),
                        Info1 = x.Info1,
						Info2 = x.Info2,
						Info3 = x.Info3,
                        Primary = x.Primary
                    }));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// All three lists are downloaded before anything is written, so a failed download leaves
		/// all three local tables as they were. Customer links store the customer number as a
		/// string.
		/// </summary>
		protected async override Task UpdateProductAssortments(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading product assortments"));
				var assortments = await _client.SyncProductAssortments(_limitToUser, cancellationToken);
				var customersLinks = await _client.SyncProductAssortmentCustomerLinks(_limitToUser, cancellationToken);
				var linksResponse = await _client.SyncProductAssortmentProductLinks(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating product assortments"));
				BusinessLayer.Replace(assortments.Content.Select(x =>
					new Data.Objects.ProductAssortment
                    {
						ID = x.ID,
						Name = x.Name
					}));

				BusinessLayer.Replace(customersLinks.Content.Select(x =>
					new Data.Objects.ProductAssortmentCustomerLink
					{
						CustomerNo = x.CustomerNumber.ToString(),
						ProductAssortmentID = x.ProductAssortmentID
					}));

				BusinessLayer.Replace(linksResponse.Content.Select(x =>
					new Data.Objects.ProductAssortmentProductLink
					{
						ProductID = x.ProductID,
						ProductAssortmentID = x.ProductAssortmentID
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Full download of user records, limited to the current user when configured. Department
		/// and factory each keep both their optional ID and their name.
		/// </summary>
		protected async override Task UpdateUsers(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading users"));
				var response = await _client.SyncUsers(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating users"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new User
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						Email = x.Email,
						Login = x.Login,
						ChipID = x.ChipID,
						Language = x.Language,
						Culture = x.Culture,
						DepartmentID = x.DepartmentID?.ToString(),
						Department = x.Department,
						FactoryID = x.FactoryID?.ToString(),
						Factory = x.Factory,
						Info1 = x.Info1,
						Info2 = x.Info2,
						Info3 = x.Info3,
						ProjectNumber = x.ProjectNumber,
						ProjectGroupNumber = x.ProjectGroupNumber
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Links users to customer numbers, and stores both values as strings.
		/// </summary>
		protected async override Task UpdateUserCustomerLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading user customer links"));
				var response = await _client.SyncUserCustomerLinks(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating user customer links"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new UserCustomerLink
					{
						UserID = x.UserID.ToString(),
						CustomerNo = x.CustomerNumber.ToString()
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Links users to stocks. The stock ID uses the same string form as in UpdateStocks.
		/// </summary>
		protected async override Task UpdateUserStockLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading user stock links"));
				var response = await _client.SyncUserStockLinks(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating user stock links"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new UserStockLink
					{
						UserID = x.UserID.ToString(),
						StockID = x.StockID.ToString()
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Each link copies the group name together with the group ID.
		/// </summary>
		protected async override Task UpdateUserGroupLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading user group links"));
				var response = await _client.SyncUserGroupLinks(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating user group links"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new UserGroupLink
					{
						UserID = x.UserID.ToString(),
						GroupID = x.GroupID.ToString(),
						GroupName = x.GroupName
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Incremental like customers. Deleted external users arrive with a Deleted flag instead of
		/// being left out, and the flag is passed on to the merge.
		/// </summary>
		protected async override Task UpdateExternalUsers(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading external users"));
				var response = await _client.SyncExternalUsers(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating external users"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x =>
					new ExternalUser
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						Email = x.Email,
						ChipID = x.ChipID,
						Deleted = x.Deleted
					}),
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Incremental. The link ID is kept exactly as the server sends it and is not converted to
		/// a string.
		/// </summary>
		protected async override Task UpdateExternalUserCustomerLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading external user customer links"));
				var response = await _client.SyncExternalUserCustomerLinks(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating external user customer links"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x =>
					new ExternalUserCustomerLink
					{
						ID = x.ID,
						Deleted = x.Deleted,
						UserID = x.UserID.ToString(),
						CustomerNo = x.CustomerNumber.ToString()
					}),
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Incremental and limited to the user, with the same ID and Deleted handling as the
		/// external user customer links.
		/// </summary>
		protected async override Task UpdateExternalUserStockLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading external user stock links"));
				var response = await _client.SyncExternalUserStockLinks(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating external user stock links"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x =>
					new ExternalUserStockLink
					{
						ID = x.ID,
						UserID = x.UserID.ToString(),
						StockID = x.StockID.ToString(),
						Deleted = x.Deleted
					}),
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Unlike the other external user link tables, this one takes no date and always replaces
		/// the table.
		/// </summary>
		protected async override Task UpdateExternalUserGroupLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading external user group links"));
				var response = await _client.SyncExternalUserGroupLinks(_limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating external user group links"));
				BusinessLayer.Replace(response.Content.Select(x =>
					new ExternalUserGroupLink
					{
						UserID = x.UserID.ToString(),
						GroupID = x.GroupID.ToString(),
						GroupName = x.GroupName
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// The project group, project and link downloads below all follow the incremental pattern:
		/// the request uses _modified and the user limit, and the write merges unless _modified is
		/// null.
		/// </summary>
		protected async override Task UpdateProjectGroups(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading project groups"));
				var response = await _client.SyncProjectGroups(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating project groups"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x => 
					new TorsaLin.Data.Objects.ProjectGroup
					{
						ID = x.ID.ToString(),
						Deleted = x.Deleted,
						Name = x.Name,
						ProjectGroupNumber = x.ProjectGroupNumber,
						Description = x.Description
					}), 
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Deleted projects arrive with a Deleted flag and are passed on to the merge along with
		/// the other rows.
		/// </summary>
		protected async override Task UpdateProjects(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading projects"));
				var response = await _client.SyncProjects(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating projects"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x => 
					new TorsaLin.Data.Objects.Project
					{
						ID = x.ID.ToString(),
						Deleted = x.Deleted,
						Name = x.Name,
						ProjectNumber = x.ProjectNumber,
						Description = x.Description
					}), 
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Each link pairs a project group ID with a project ID, both stored as strings.
		/// </summary>
		protected async override Task UpdateProjectGroupLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading project group links"));
				var response = await _client.SyncProjectGroupLinks(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating project group links"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x => 
					new TorsaLin.Data.Objects.ProjectGroupLink
					{
						ID = x.ID.ToString(),
						Deleted = x.Deleted,
						ProjectGroupID = x.ProjectGroupID.ToString(),
						ProjectID = x.ProjectID.ToString()
					}), 
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Links customer numbers to project groups, with the same Deleted handling as the other
		/// incremental links.
		/// </summary>
		protected async override Task UpdateCustomerProjectGroupLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading customer project group links"));
				var response = await _client.SyncCustomerProjectGroupLinks(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating customer project group links"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x => 
					new TorsaLin.Data.Objects.CustomerProjectGroupLink
					{
						ID = x.ID.ToString(),
						Deleted = x.Deleted,
						ProjectGroupID = x.ProjectGroupID.ToString(),
						CustomerNo = x.CustomerNumber.ToString()
					}), 
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// The link ID is kept as sent, and each customer project link carries its group name.
		/// </summary>
		protected async override Task UpdateCustomerProjectLinks(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading customer project links"));
				var response = await _client.SyncCustomerProjectLinks(_modified, _limitToUser, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating customer project links"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x => 
					new TorsaLin.Data.Objects.CustomerProjectLink
					{
						ID = x.ID,
						Deleted = x.Deleted,
						GroupName = x.GroupName,
						CustomerNo = x.CustomerNumber.ToString(),
						ProjectID = x.ProjectID.ToString()
					}), 
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// All five ticket lists are downloaded before any of them is written, so a failure partway
		/// through leaves every ticket table unchanged. None of these lists is limited to the user
		/// or to a date.
		/// </summary>
		protected async override Task UpdateTicketData(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading ticket data"));
				var categories = await _client.SyncTicketCategories(cancellationToken: cancellationToken);
				var components = await _client.SyncTicketComponents(cancellationToken: cancellationToken);
				var products = await _client.SyncTicketProducts(cancellationToken: cancellationToken);
				var projects = await _client.SyncTicketProjects(cancellationToken: cancellationToken);
				var statuses = await _client.SyncTicketStatuses(cancellationToken: cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating ticket data"));
				// Categories and products keep an optional parent ID, which stays null when there
				// is none.
				BusinessLayer.Replace(categories.Content.Select(x =>
					new Data.Objects.Ticket.Category
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						ParentID = x.ParentID?.ToString()
					}));
				BusinessLayer.Replace(components.Content.Select(x =>
					new Data.Objects.Ticket.Component
					{
						ID = x.ID.ToString(),
						Name = x.Name
					}));
				BusinessLayer.Replace(products.Content.Select(x =>
					new Data.Objects.Ticket.Product
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						ParentID = x.ParentID?.ToString()
					}));
				BusinessLayer.Replace(projects.Content.Select(x =>
					new Data.Objects.Ticket.Project
					{
						ID = x.ID.ToString(),
						Name = x.Name,
						DepartmentID = x.DepartmentID?.ToString(),
						ResponsibleID = x.ResponsibleID?.ToString()
					}));
				BusinessLayer.Replace(statuses.Content.Select(x =>
					new Data.Objects.Ticket.Status
					{
						ID = x.ID.ToString(),
						Name = x.Name
					}));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Builds a small language table from the server prompts. Keys Product.Info1 to
		/// Product.Info9 become PInf1 to PInf9, and Product.ID1 and Product.ID2 become ProdID1 and
		/// ProdID2. A missing key adds no row. The table is replaced with only these rows, and L10N
		/// reloads from it right away, so texts shown after the sync use the new prompts.
		/// </summary>
		protected async override Task UpdateTranslation(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading prompts"));
				var response = await _client.GetPrompts(cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating prompts"));
				var workinglanguage = new List<Language>();
				// i runs from 1 to 9, so a Product.Info10 key is never read.
				for (int i = 1; i < 10; i++)
				{
					if (response.Content.ContainsKey($"Product.Info{i}")) workinglanguage.Add(new Language { ID = $"PInf{i}", Value = response.Content[$"Product.Info{i}"] });
				}
				if (response.Content.ContainsKey($"Product.ID1")) workinglanguage.Add(new Language { ID = "ProdID1", Value = response.Content[$"Product.ID1"] });
				if (response.Content.ContainsKey($"Product.ID2")) workinglanguage.Add(new Language { ID = "ProdID2", Value = response.Content[$"Product.ID2"] });

				BusinessLayer.Replace(workinglanguage);
				L10N.Load(BusinessLayer.GetLanguage());
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Incremental but not limited to the user. The asset ID is kept as sent, and the Deleted
		/// flag is passed on to the merge.
		/// </summary>
		protected async override Task UpdateAssets(CancellationToken cancellationToken)
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading assets"));
				var response = await _client.SyncAssets(_modified, cancellationToken);
				UpdateStatus(L10N.GetText("Text.Updating assets"));
				BusinessLayer.UpdateOrReplace(response.Content.Select(x =>
					new Data.Objects.Asset
					{
						ID = x.ID,
						Name = x.Name,
						Deleted = x.Deleted,
						ExternalAssetID = x.ExternalAssetID,
						ProductID = x.ProductID,
						PurchaseDate = x.PurchaseDate,
						Serial = x.Serial,
						StandardStockID = x.StandardStockID,
						StandardStockLococation = x.StandardStockLococation,
						SupplierNumber = x.SupplierNumber
					}),
					isReplace: !_modified.HasValue);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Builds a purchase order from the local order and its lines and returns the int the data
		/// service sends back. Status and level are always Visible and Full. Operator, stock and
		/// order group are attached only when their IDs parse to a positive number, so an empty or
		/// zero ID leaves them unset.
		/// </summary>
		protected async override Task<int> SyncPurchaseOrder(Data.Objects.Order order, CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				int supplierNo;
				// A SupplierNo of ABC, or a null one, fails TryParse, and the order is sent with
				// supplier -1.
				if (!int.TryParse(order.SupplierNo, out supplierNo)) supplierNo = -1;
				// An empty RowID GUID is sent as null.
				var myOrder = new PurchaseOrder
				{
					RowID = order.RowID == Guid.Empty ? (Guid?)null : order.RowID,
					Status = OrderStatus.Visible,
					Level = OrderLevel.Full,
					DeliveryDate = order.DeliveryDate,
					OrderDate = order.OrderDate,
					Reference = order.Reference,
					Supplier = new SolviTo.DataService.Objects.Supplier { ID = supplierNo },
					Info1 = order.Info1,
					Info2 = order.Info2,
					Info3 = order.Info3,
					Info4 = order.Info4,
					Info5 = order.Info5,
					Signature = order.Signature,
					ProjectNumber = order.ProjectNumber,
					ProjectGroupNumber = order.ProjectGroupNumber
				};
				int operatorID;
				if (int.TryParse(order.UserID, out operatorID) && operatorID > 0) myOrder.Operator = new Operator { ID = operatorID };
				int stockID;
				if (int.TryParse(order.StockID, out stockID) && stockID > 0) myOrder.Stock = new Stock { ID = stockID };
				int orderGroupID;
				if (int.TryParse(order.OrderGroupID, out orderGroupID) && orderGroupID > 0) myOrder.OrderGroup = new SolviTo.DataService.Objects.OrderGroup { ID = orderGroupID };
				// Lines are read in descending LineIndex order and added in that order, each with
				// the transactions stored for it.
				var offlineLines = BusinessLayer.GetOrderLines(order.ID, OrderLineOrderBy.LineIndex, OrderByDirection.Desc);
				foreach (var line in offlineLines)
				{
					// The line price goes in as Price1, and the option is attached only for a
					// positive parsed ID.
					myOrder.Lines.Add(new OrderLine
					{
						Product = new SolviTo.DataService.Objects.Product
						{
							ID = line.ProductID,
							Name = line.Product?.Name
						},
						Quantity = line.Quantity,
						Price1 = line.Price,
						DiscountPercentage = line.DiscountPercentage,
						Info1 = line.Info1,
						Info2 = line.Info2,
						Info3 = line.Info3,
						OrderLineOption = int.TryParse(line.OrderLineOptionID, out int orderLineOptionId) && orderLineOptionId > 0 ? new SolviTo.DataService.Objects.OrderLineOption { ID = orderLineOptionId } : null,
						Transactions = BusinessLayer.GetTransactions(order.ID, line.ID).ToDataServiceTransactions()
					});
				}
				// The Content of the client's response is the value returned to the caller.
				var response = await _client.CreatePurchaseOrder(myOrder, cancellationToken);
				return response.Content;
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Uses the same mapping as the purchase order, with a customer in place of the supplier.
		/// It adds delivery data, a contact, a unit per line and the references for delivery type,
		/// district and department. A customer number that does not parse is sent as -1 together
		/// with the local customer's name.
		/// </summary>
		protected async override Task<int> SyncSalesOrder(Data.Objects.Order order, CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				int customerNo;
				if (!int.TryParse(order.CustomerNo, out customerNo)) customerNo = -1;
				var myOrder = new SalesOrder
				{
					RowID = order.RowID == Guid.Empty ? (Guid?)null : order.RowID,
					Status = OrderStatus.Visible,
					Level = OrderLevel.Full,
					DeliveryDate = order.DeliveryDate,
					OrderDate = order.OrderDate,
					Reference = order.Reference,
					DeliveryReference = order.DeliveryReference,
					Customer = new SolviTo.DataService.Objects.Customer
					{
						ID = customerNo,
						Name = order.Customer?.Name
					},
					Info1 = order.Info1,
					Info2 = order.Info2,
					Info3 = order.Info3,
					Info4 = order.Info4,
					Info5 = order.Info5,
					Signature = order.Signature,
					Contact = new Contact
					{
						Name = order.ContactName,
						EMail = order.ContactEMail,
						Phone = order.ContactPhone
					},
					ProjectNumber = order.ProjectNumber,
					ProjectGroupNumber = order.ProjectGroupNumber
				};
				// A delivery address is sent only when at least one of its five fields holds text
				// other than whitespace, so an order with only blank delivery fields sends none.
				// The contact above, by contrast, is always sent, even when its fields are empty.
				if (!string.IsNullOrWhiteSpace(order.DeliveryName) || !string.IsNullOrWhiteSpace(order.DeliveryAddress1) || !string.IsNullOrWhiteSpace(order.DeliveryAddress2) || !string.IsNullOrWhiteSpace(order.DeliveryPostcode) || !string.IsNullOrWhiteSpace(order.DeliveryCity))
				{
					myOrder.DeliveryAddress = new SolviTo.DataService.Objects.Address
					{
						Name = order.DeliveryName,
						Address1 = order.DeliveryAddress1,
						Address2 = order.DeliveryAddress2,
						Code = order.DeliveryPostcode,
						City = order.DeliveryCity
					};
				}
				int operatorID;
				if (int.TryParse(order.UserID, out operatorID) && operatorID > 0) myOrder.Operator = new Operator { ID = operatorID };
				int stockID;
				if (int.TryParse(order.StockID, out stockID) && stockID > 0) myOrder.Stock = new Stock { ID = stockID };
				int orderGroupID;
				if (int.TryParse(order.OrderGroupID, out orderGroupID) && orderGroupID > 0) myOrder.OrderGroup = new SolviTo.DataService.Objects.OrderGroup { ID = orderGroupID };
				int deliveryTypeID;
				if (int.TryParse(order.OrderDeliveryTypeID, out deliveryTypeID) && deliveryTypeID > 0) myOrder.OrderDeliveryType = new SolviTo.DataService.Objects.OrderDeliveryType { ID = deliveryTypeID };
				int districtID;
				if (int.TryParse(order.DistrictID, out districtID) && districtID > 0) myOrder.District = new SolviTo.DataService.Objects.District { ID = districtID };
				int departmentID;
				if (int.TryParse(order.DepartmentID, out departmentID) && departmentID > 0) myOrder.Department = new SolviTo.DataService.Objects.Department { ID = departmentID };
				var offlineLines = BusinessLayer.GetOrderLines(order.ID, OrderLineOrderBy.LineIndex, OrderByDirection.Desc);
				foreach (var line in offlineLines)
				{
					// UnitID goes through ToInt32, and a null UnitID becomes 0, which leaves the
					// line without a unit.
					var unitID = line.UnitID?.ToInt32() ?? 0;
					myOrder.Lines.Add(new OrderLine
					{
						Product = new SolviTo.DataService.Objects.Product
						{
							ID = line.ProductID,
							Name = line.Product?.Name
						},
						Quantity = line.Quantity,
						Price1 = line.Price,
						DiscountPercentage = line.DiscountPercentage,
						Unit = unitID > 0 ? new SolviTo.DataService.Objects.Unit { ID = unitID } : null,
						Info1 = line.Info1,
						Info2 = line.Info2,
						Info3 = line.Info3,
						OrderLineOption = int.TryParse(line.OrderLineOptionID, out int orderLineOptionId) && orderLineOptionId > 0 ? new SolviTo.DataService.Objects.OrderLineOption { ID = orderLineOptionId } : null,
						Transactions = BusinessLayer.GetTransactions(order.ID, line.ID).ToDataServiceTransactions()
					});
				}
				var response = await _client.CreateSalesOrder(myOrder, cancellationToken);
				return response.Content;
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Inventory orders set no stock, price, discount or line info fields. Operator and order
		/// group are the only optional references, attached under the same positive-ID rule as the
		/// other orders.
		/// </summary>
		protected async override Task<int> SyncInventoryOrder(Data.Objects.Order order, CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				int customerNo;
				if (!int.TryParse(order.CustomerNo, out customerNo)) customerNo = -1;
				var myOrder = new InventoryOrder
				{
					RowID = order.RowID == Guid.Empty ? (Guid?)null : order.RowID,
					Status = OrderStatus.Visible,
					Level = OrderLevel.Full,
					DeliveryDate = order.DeliveryDate,
					OrderDate = order.OrderDate,
					Reference = order.Reference,
					Info1 = order.Info1,
					Info2 = order.Info2,
					Info3 = order.Info3,
					Info4 = order.Info4,
					Info5 = order.Info5,
					ProjectNumber = order.ProjectNumber,
					ProjectGroupNumber = order.ProjectGroupNumber
				};
				int operatorID;
				if (int.TryParse(order.UserID, out operatorID) && operatorID > 0) myOrder.Operator = new Operator { ID = operatorID };
				int orderGroupID;
				if (int.TryParse(order.OrderGroupID, out orderGroupID) && orderGroupID > 0) myOrder.OrderGroup = new SolviTo.DataService.Objects.OrderGroup { ID = orderGroupID };
				// The line list is built in one query, in descending LineIndex order, and replaces
				// the order's Lines collection rather than adding to it.
				myOrder.Lines = BusinessLayer.GetOrderLines(order.ID, OrderLineOrderBy.LineIndex, OrderByDirection.Desc)
					.Select(line =>
						new OrderLine
						{
							Product = new SolviTo.DataService.Objects.Product
							{
								ID = line.ProductID,
								Name = line.Product?.Name
							},
							Quantity = line.Quantity,
							OrderLineOption = int.TryParse(line.OrderLineOptionID, out int orderLineOptionId) && orderLineOptionId > 0 ? new SolviTo.DataService.Objects.OrderLineOption { ID = orderLineOptionId } : null,
							Transactions = BusinessLayer.GetTransactions(order.ID, line.ID).ToDataServiceTransactions()
						}).ToList();
				var response = await _client.CreateInventoryOrder(myOrder, cancellationToken);
				return response.Content;
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Unlike the order uploads, this method is public and logs in first, so it can run outside
		/// a full sync. Option and project are set only for positive parsed IDs, and Level only
		/// when the local transaction has one; otherwise the property is left unset.
		/// </summary>
		public async override Task SyncStockTransaction(Data.Objects.Transaction transaction, CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				await Login(cancellationToken);
				var myTransaction = new Transaction
				{
					Product = new SolviTo.DataService.Objects.Product
					{
						ID = transaction.ProductID,
						Name = transaction.Product?.Name
					},
					Stock = new SolviTo.DataService.Objects.Stock { ID = Syvidex.Extensions.ToInt32(transaction.StockID) },
					Location = transaction.Location,
					Quantity = transaction.Quantity,
					Time = transaction.TransactionDate,
					Info1 = transaction.Info1,
					Info2 = transaction.Info2,
					Info3 = transaction.Info3,
					Serial = transaction.Serial
				};
				int transactionOptionID;
				if (int.TryParse(transaction.TransactionOptionID, out transactionOptionID) && transactionOptionID > 0) myTransaction.Option = new SolviTo.DataService.Objects.TransactionOption { ID = transactionOptionID };
				int projectId;
				if (int.TryParse(transaction.ProjectID, out projectId) && projectId > 0) myTransaction.Project = new SolviTo.DataService.Objects.Project { ID = projectId };
				if (transaction.Level.HasValue) myTransaction.Level = transaction.Level.GetValueOrDefault();
				await _client.CreateStockTransaction(myTransaction, cancellationToken);
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Sends the stream into Customer storage at the given destination through a short-lived
		/// DataProvider. The overwrite flag is passed through to the service.
		/// </summary>
		internal override async Task UploadFile(Stream stream, string destination, bool overwrite, CancellationToken cancellationToken = default(CancellationToken))
		{
			using (var cli = new DataProvider())
				await cli.FileSend(SolviTo.DataService.StorageType.Customer, stream, destination, overwrite, cancellationToken);
		}

		/// <summary>
		/// Logs in if needed and writes the thumbnail to the row's ThumbnailPath. It then marks
		/// every row with the same ImageID as loaded, because several products can share one image.
		/// </summary>
		public async override Task Thumbnail(ProductImageInfo imageInfo)
		{
			await Login();
			// The file is closed before the rows are updated, and a failed download throws before
			// the loop, so the flags stay unchanged.
			using (var output = File.OpenWrite(imageInfo.ThumbnailPath))
				await _client.GetImageThumbnail(imageInfo.ImageID.ToInt32(), output);
			foreach (var x in BusinessLayer.GetProductImageInfoByImageID(imageInfo.ImageID))
			{
				x.ThumbnailLoaded = true;
				BusinessLayer.UpdateProductImageInfo(x);
			}
		}

		/// <summary>
		/// Follows the same steps as Thumbnail, but for the full-size image, its LargeImagePath and
		/// its LargeImageLoaded flag.
		/// </summary>
		public async override Task LargeImage(ProductImageInfo imageInfo)
		{
			await Login();
			using (var output = File.OpenWrite(imageInfo.LargeImagePath))
				await _client.GetImage(imageInfo.ImageID.ToInt32(), output);
			foreach (var x in BusinessLayer.GetProductImageInfoByImageID(imageInfo.ImageID))
			{
				x.LargeImageLoaded = true;
				BusinessLayer.UpdateProductImageInfo(x);
			}
		}

		/// <summary>
		/// Fetches the terminal configuration through SolviToClient with the adapter's
		/// configuration instead of the logged-in client. A missing configuration, or one made for
		/// another application, throws a plain Exception, which the catch does not wrap.
		/// </summary>
		protected async override Task UpdateTerminalConfiguration(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				UpdateStatus(L10N.GetText("Text.Downloading configuration"));
				var remoteConfig = await SolviToClient.GetTerminalConfiguration(_configuration, null);
				if (remoteConfig != null)
				{
					if (remoteConfig.ApplicationID == ProductInformation.ApplicationID)
					{
						var currentConfigurationID = Application.Instance.LocalConfiguration.GetInteger("TerminalConfiguration.ID", 0);
						// The local copy is replaced when it is older than the remote one or has a
						// different ID. Stored ID 5 with the same Modified as remote ID 5 is kept,
						// while remote ID 7 is applied even if its Modified is older.
						if (Application.Instance.LocalConfiguration.GetDateTime("TerminalConfiguration.Modified", DateTime.MinValue) < remoteConfig.Modified || currentConfigurationID != remoteConfig.ID)
						{
							// Modified, Name and ID are stored so the next run can compare them,
							// and TerminalConfiguration.Reload makes the new settings take effect.
							Helpers.Settings.TerminalConfiguration = remoteConfig.ConfigData;
							Application.Instance.LocalConfiguration.SetDateTime("TerminalConfiguration.Modified", remoteConfig.Modified);
							Application.Instance.LocalConfiguration.SetString("TerminalConfiguration.Name", remoteConfig.Name);
							Application.Instance.LocalConfiguration.SetInteger("TerminalConfiguration.ID", remoteConfig.ID);
							UpdateStatus(string.Format(L10N.GetText("Text.FoundTerminalConfiguration"), remoteConfig.Name));
							Log.Info(string.Format(L10N.GetText("Text.FoundTerminalConfiguration"), remoteConfig.Name));
							TerminalConfiguration.Reload();
						}
					}
					else
						throw new Exception(L10N.GetText("Text.InvalidTerminalConfiguration"));
				}
				else
					throw new Exception(L10N.GetText("Text.TerminalConfigurationNotFound"));
			}
			catch (DataServiceException ex)
			{
				throw new SyncException(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode), ex.ExceptionCode != DataServiceExceptionCode.AccessDenied);
			}
		}

		/// <summary>
		/// Sets the download mode from the terminal settings. User limiting takes precedence: when
		/// LocalData.LimitToUser is on, the incremental branch is skipped, _modified stays null and
		/// every table downloads in full. Otherwise, when LocalData.IncrementalUpdate is on, the
		/// server date becomes this run's start and the stored LastModified becomes the lower
		/// bound.
		/// </summary>
		protected async override Task OnTerminalConfugrationUpdated(CancellationToken cancellationToken = default(CancellationToken))
		{
			if (TerminalConfiguration.System.GetBoolean("LocalData.LimitToUser", false))
			{
				_limitToUser = true;
				_limitProductToUser = TerminalConfiguration.System.GetBoolean("LocalData.LimitProductToUser", defaultvalue: true);
			}
			else if (TerminalConfiguration.System.GetBoolean("LocalData.IncrementalUpdate", false))
			{
				// Taken from the server rather than the device, so the stored bound uses the same
				// clock as the server's change times.
				var date = await _client.GetCurrentDate(cancellationToken);
				_startDate = date.Content;
				var lastModified = Application.Instance.LocalConfiguration.GetDateTime("LocalData.IncrementalUpdate.LastModified", DateTime.MinValue);
				// A stored MinValue, as after a first run or after a run without incremental
				// update, means a full download. Otherwise the bound moves back one second: a
				// stored 10:00:00 requests rows changed since 09:59:59, so rows stamped within
				// that second are fetched again.
				_modified = lastModified == DateTime.MinValue ? (DateTime?)null : lastModified.AddSeconds(-1);
			}
		}
		#endregion
	}
}
