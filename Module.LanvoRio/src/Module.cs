/*
 * Serves as the module entry point. The constructor prepares the airport database. The root page
 * is a login page whose success callback stores the connected provider and opens the main page.
 * ReadAllLines streams an embedded resource line by line for the database seed.
 */
using Module.LanvoRio.Views;
using System.Collections.Generic;
using System.Text;
using Xamarin.Forms;
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using System.IO;

namespace Module.LanvoRio
{
	public class Module : BaseModule<Module>
	{
		internal BusinessProvider BusinessProvider { get; private set; }

		public Module(IApplication application) : base(application)
		{
			// Runs in the constructor, so the airport table exists before any page of this
			// instance can search it.
			Database.Initialize();
		}

		public override Page RootPage
        {
            get
            {
                // A new login page is built on each read. The stock argument of the callback is
                // ignored.
                return new BusinessProviderLoginPage(showStockSelect: false, autoLogin: false)
                {
                    Connected = (provider, stock) =>
                    {
                        BusinessProvider = provider;
                        return new RootPage();
                    }
                };
            }
        }

        /// <summary>
        /// This is a lazy iterator. The stream opens on the first enumeration and is disposed when
        /// enumeration ends or stops. The loop ends when ReadLine returns null at the end of the
        /// stream.
        /// </summary>
        internal IEnumerable<string> ReadAllLines(string resourceName, Encoding encoding)
        {
            using (var stream = typeof(Module).Assembly.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream, encoding))
            {
                while (reader.ReadLine() is string value)
                {
                    yield return value;
                }
            }
        }
	}
}
