/*
 * Entry point of the module. The constructor prepares the Flight table and the transaction
 * manager's shared state before any page is shown. RootPage starts at a business provider login
 * page. Once the provider connects, the module keeps the provider, builds the main page with its
 * transaction manager, and can put a user login page in front of it.
 */
using SolviTo.Business.Models;
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using TorsaLin.Views;
using Module.VelvoTro.Views;
using Xamarin.Forms;

namespace Module.VelvoTro
{
    public class Module : BaseModule<Module>
    {
        internal BusinessProvider BusinessProvider { get; private set; }
        internal BRIRIVO.Common.TransactionManager TransactionManager { get; private set; }
        internal string UserId { get; set; }

        public Module(IApplication application) : base(application)
        {
            // Runs before any page can read or write flights, so the table exists by then.
            Database.Initialize();
            BRIRIVO.Common.TransactionManager.Initialize();
        }

        public override Page RootPage
        {
            get
            {
                // Each read of RootPage builds a new login page.
                return new BusinessProviderLoginPage(false, false)
                {
                    Connected = (provider, stock) =>
                    {
                        this.BusinessProvider = provider;

                        var rootPage = new RootPage();

                        this.TransactionManager = new BRIRIVO.Common.TransactionManager(this.BusinessProvider, rootPage);

                        // The "UserLogin" setting is false when it is absent. When it is true, the
                        // user login page comes before the root page and stores the chosen user id
                        // in UserId.
                        if (Current.Configuration.GetBoolean("UserLogin", false))
                            return new Views.UserLoginPage(rootPage, Configuration, id => UserId = id);
                        else
                            return rootPage;
                    }
                };
            }
        }
    }
}
