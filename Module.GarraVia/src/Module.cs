/*
 * Starts the module at a business provider login page. Once a provider connects, the module keeps
 * it, builds the main page and a transaction manager bound to both, and shows that page.
 */
using BRIRIVO.Common;
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using Module.GarraVia.Views;
using Xamarin.Forms;

namespace Module.GarraVia
{
    public class Module : BaseModule<Module>
    {
        internal BusinessProvider BusinessProvider { get; private set; }
        internal TransactionManager TransactionManager { get; private set; }

        public Module(IApplication application) :
            base(application)
        {
            TransactionManager.Initialize();
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new login page rather than reusing one.
        /// </summary>
        public override Page RootPage => new BusinessProviderLoginPage(false, false)
        {
            Connected = (provider, stock) =>
            {
                BusinessProvider = provider;
                var page = new RootPage();
                // Replaces any earlier manager, so each connection gets one tied to the current
                // provider and page.
                TransactionManager = new TransactionManager(BusinessProvider, page);
                return page;
            }
        };
    }
}
