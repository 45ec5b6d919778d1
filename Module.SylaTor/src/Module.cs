/*
 * Entry point of the module: construction prepares the database, and the root page is a
 * business-provider login. Once connected, the login keeps the provider for later transactions and
 * opens the module's own root page; BusinessProvider stays null until then.
 */
namespace Module.SylaTor
{
	using TorsaLin;
	using TorsaLin.DataService;
	using TorsaLin.DataService.Views;
    using Xamarin.Forms;

	public class Module : BaseModule<Module>
	{
		public const string OPERATION_ID_GROUND_TRANSPORT = "Ground Transport";
		public const string OPERATION_ID_GROUND_TRANSPORT_SCAN = "Ground Transport Scan";
		public const string OPERATION_ID_GROUND_TRANSPORT_SCAN_CANCEL = "Ground Transport Scan Cancel";
		public const string OPERATION_ID_GROUND_TRANSPORT_DEPARTURE = "Ground Transport Departure";

		/// <summary>
		/// Initializes a new instance of the <see cref="Module"/> class.
		/// </summary>
		public Module(TorsaLin.IApplication application)
			: base(application)
		{
			Database.Initialize();
		}

		internal BusinessProvider BusinessProvider { get; private set; }

		/// <summary>
		/// A new login page is built each time RootPage is read.
		/// </summary>
		public override Page RootPage => new BusinessProviderLoginPage(false, false)
		{
			Connected = (provider, stock) =>
			{
				this.BusinessProvider = provider;
				return new Views.RootPage();
			}
		};
	}
}
