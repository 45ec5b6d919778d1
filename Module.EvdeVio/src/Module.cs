/*
 * Module setup that reads the local and remote report IDs from configuration when constructed. Its
 * root page first asks for a business-provider login. On connect it keeps the provider, builds the
 * transaction manager around a new root page, and can put a user-login page in front of it.
 */
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using TorsaLin.Views;
using BRIRIVO.Common;
using Xamarin.Forms;

namespace Module.EvdeVio
{
	public class Module : BaseModule<Module>
	{
		internal BusinessProvider BusinessProvider { get; private set; }
		internal TransactionManager TransactionManager { get; private set; }

		internal string UserId { get; set; }
		internal int LocalReportID { get; set; }
		internal int RemoteReportID { get; set; }

		public Module(IApplication application) : base(application)
		{
			LocalReportID = Configuration.GetInteger("Local.ReportID", 0);
			RemoteReportID = Configuration.GetInteger("Remote.ReportID", 0);

			TransactionManager.Initialize();
		}

		public override Page RootPage => new BusinessProviderLoginPage(false, false)
		{
			Connected = (provider, stock) =>
			{
				BusinessProvider = provider;

				var page = new Views.RootPage();

				TransactionManager = new TransactionManager(BusinessProvider, page);

				// With UserLogin on, the user-login page shows first and stores the chosen ID in
				// UserId, which is later written to each queued transaction.
				if (Current.Configuration.GetBoolean("UserLogin", false))
					return new VelvoTro.Views.UserLoginPage(page, Configuration, id => UserId = id);

				return page;
			}
		};
	}
}
