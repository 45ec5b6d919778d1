/*
 * Fills in what a module page needs from the app when it runs under ModuleHost. Open logs a module
 * in with working timers and pop notifications. Top and UntilLabel wait on the navigation stack or
 * a label, and TimerPlatform serves Device.StartTimer with a thread pool timer.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using TorsaLin;
using TorsaLin.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrinoRix.Tests.Modules
{
    /// <summary>What the app adds around a module page that ModuleHost leaves out.</summary>
    static class Ui
    {
        /// <summary>ModuleHost.Login with Device.StartTimer (Module.HotelVoucherScan starts one) and, as the app's NavigationPage does,
        /// BaseView.SendPopped on a pop.</summary>
        public static Page Open(this ModuleHost host, BaseModule module, string moduleNamespace)
        {
            // Swaps in the timer platform only once: a later Open finds TimerPlatform already in
            // place and leaves it.
            if (Device.PlatformServices is TestApp.Platform && !(Device.PlatformServices is TimerPlatform))
                Device.PlatformServices = DispatchProxy.Create<IPlatformServices, TimerPlatform>();
            var page = host.Login(module, moduleNamespace);
            ((NavigationPage)page.Parent).Popped += (s, e) => (e.Page as BaseView)?.SendPopped();
            return page;
        }

        /// <summary>The page on top once the stack holds that many pages.</summary>
        public static async Task<Page> Top(this Page root, int depth)
        {
            await TestApp.Until(() => Task.FromResult(root.Navigation.NavigationStack.Count == depth));
            return root.Navigation.NavigationStack.Last();
        }

        public static async Task<bool> UntilLabel(Page page, string text)
        {
            await TestApp.Until(() => Task.FromResult(ModuleHost.Find<Label>(page).Any(x => x.Text == text)));
            // Checks again after the wait, so the result says whether the label is there now.
            return ModuleHost.Find<Label>(page).Any(x => x.Text == text);
        }

        public class TimerPlatform : TestApp.Platform
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Every other platform call passes to the test platform unchanged.
                if (method.Name != "StartTimer")
                    return base.Invoke(method, args);
                var callback = (Func<bool>)args[1];
                Timer timer = null;
                // First fires after the interval, then every interval, and is disposed once the
                // callback returns false. The variable is declared first so the callback can reach
                // it.
                timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, (TimeSpan)args[0], (TimeSpan)args[0]);
                return null;
            }
        }
    }
}
