/*
 * Hosts a login page and, once a business provider connects, keeps that provider and a transaction
 * manager on the module so the scanning page can reach them through Module.Current.
 */
using BRIRIVO.Common;

using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Barcode;
using TorsaLin.Views;
using TorsaLin.ViewModels;
using TorsaLin.Helpers;

using SolviTo.Business;
using SolviTo.Business.Filter;
using SolviTo.Business.Models;
using SolviTo.DataService;

using Xamarin.Forms;

namespace Module.RalnoTia
{
    public class Module : BaseModule<Module>
    {
        internal BusinessProvider BusinessProvider { get; private set; }

        internal TransactionManager TransactionManager { get; private set; }

        public Module(IApplication application) : base(application)
        {
            TransactionManager.Initialize();
        }

        public override Page RootPage
        {
            get
            {
                return new BusinessProviderLoginPage(false, false)
                {
                    Connected = (provider, stock) =>
                    {
                        // These properties stay null until the login callback runs, so code that
                        // uses BusinessProvider or TransactionManager must only run after the
                        // connection succeeds and the root page has been built.
                        BusinessProvider = provider;
                        var page = new Views.RootPage();
                        TransactionManager = new TransactionManager(BusinessProvider, page);
                        return page;
                    },
                };
            }
        }
    }
}
