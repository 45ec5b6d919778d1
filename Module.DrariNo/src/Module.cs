/*
 * Shows a business-provider login page first, and on connection stores the provider and opens the
 * sale page.
 */
namespace Module.DrariNo
{
	public class Module : TorsaLin.BaseModule<Module>
	{
		internal TorsaLin.DataService.BusinessProvider BusinessProvider { get; private set; }

		public Module(TorsaLin.IApplication application) : base(application)
		{
		}

		public override Xamarin.Forms.Page RootPage
		{
			get
			{
				return new TorsaLin.DataService.Views.BusinessProviderLoginPage(false, false)
				{
					Connected = (provider,stock) =>
					{
						// RootPage builds its print service from this provider, so it must be set
						// before that page is created.
						BusinessProvider = provider;

						return new Views.RootPage();
					}
				};
			}
		}
	}
}
