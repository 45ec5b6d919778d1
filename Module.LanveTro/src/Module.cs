/*
 * Module that sells airport bus tickets: it prepares the transaction queue table and, after login,
 * builds the root page along with the provider and queue manager it uses.
 */
using BRIRIVO.Common;
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using Module.LanveTro.Views;
using Xamarin.Forms;

namespace Module.LanveTro
{
    /// <summary>
    /// Airport bus tickets (prefix "SASFB"), the counterpart of GarraVia's Airport Express tickets.
    /// </summary>
    public class Module : BaseModule<Module>
    {
        internal BusinessProvider BusinessProvider { get; private set; }
        internal TransactionManager TransactionManager { get; private set; }

        public Module(IApplication application) :
            base(application)
        {
            // Creates the queue table before any TransactionManager exists; the manager starts
            // sending from that table as soon as it is constructed.
            TransactionManager.Initialize();
        }

        public override Page RootPage => new BusinessProviderLoginPage(false, false)
        {
            Connected = (provider, stock) =>
            {
                BusinessProvider = provider;
                var page = new RootPage();
                // The manager gets the new page so that send errors can be shown on it.
                TransactionManager = new TransactionManager(BusinessProvider, page);
                return page;
            }
        };
    }
}
