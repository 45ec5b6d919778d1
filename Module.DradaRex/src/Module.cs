/*
 * Serves as the module's entry point. Its root page is a business provider login. Once that login
 * connects, the chosen provider is kept on the module and the data-entry root page is shown.
 */
using SolviTo.Business.Models;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using TorsaLin.Elements;
using TorsaLin.Views;
using BRIRIVO.Common;
using Xamarin.Forms;
using Button = Xamarin.Forms.Button;

namespace Module.DradaRex
{
    public class Module : BaseModule<Module>
    {
        internal BusinessProvider BusinessProvider { get; private set; }

        public Module(IApplication application)
            : base(application)
        {
        }

        public override Page RootPage
        {
            get
            {
                return new BusinessProviderLoginPage(false, false)
                {
                    Connected = (provider, stock) =>
                    {
                        // Only the provider is kept; the stock argument passed to the callback is
                        // not stored.
                        this.BusinessProvider = provider;

                        return new Views.RootPage();
                    },
                };
            }
        }
    }
}
