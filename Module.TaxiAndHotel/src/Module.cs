/*
 * Shows a business-provider login page as the module's root. A fresh login page is built on each
 * read of RootPage. When the login connects, the chosen provider is stored, and a data service
 * client with empty debug, error and warning handlers is created. That client is initialized from
 * the app configuration, and the voucher root page is returned.
 */
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using GARRETRA.DataService.Client;

namespace Module.TaxiAndHotel
{
	public class Module : BaseModule<Module>
	{
        public Module(IApplication application) : base(application) { }
        public override Xamarin.Forms.Page RootPage
        {
            get
            {
                return new BusinessProviderLoginPage(false, false)
                {
                    Connected = (provider, stock) =>
                    {
                        BusinessProvider = provider;
                        DataServiceClient = new DataServiceClient
                        {
                            OnDebug = (msg) =>
                            {
                            },
                            OnError = (msg) =>
                            {
                            },
                            OnWarning = (msg) =>
                            {
                            },
                        };
                        // The client is initialized before the root page is created, so pages
                        // reached from it find it ready for calls.
                        DataServiceClientExtensions.Initialize(DataServiceClient);
                        return new Views.RootPage();
                    },
                };
            }
        }
        public BusinessProvider BusinessProvider { get; private set; }

        public DataServiceClient DataServiceClient { get; private set; }

        /// <summary>
        /// Entry 0 is a localized placeholder for no selection; the other three options are fixed
        /// English strings.
        /// </summary>
        internal static string[] Food = new string[]
        {
            L10N.GetText("NoneSelected"),
            "Lunch",
            "Dinner",
            "Lunch & Dinner",
        };
    }
}
