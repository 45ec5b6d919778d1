using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using BrinoRix.Tests.Modules023_027;
using TorsaLin.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrinoRix.Tests.Modules018_022
{
    /// <summary>What the app adds around a module page that ModuleHost leaves out.</summary>
    static class Ui
    {
        /// <summary>Device.StartTimer (018 starts one) and, as the app's NavigationPage does, BaseView.SendPopped on a pop.</summary>
        public static Page WithApp(this Page page)
        {
            if (Device.PlatformServices is TestApp.Platform && !(Device.PlatformServices is TimerPlatform))
                Device.PlatformServices = DispatchProxy.Create<IPlatformServices, TimerPlatform>();
            if (page.Parent is NavigationPage navigation)
                navigation.Popped += (s, e) => (e.Page as BaseView)?.SendPopped();
            return page;
        }

        /// <summary>The page on top of the module's navigation stack, shown.</summary>
        public static Page Top(this Page root)
        {
            var page = root.Navigation.NavigationStack.Last();
            ModuleHost.Show(page);
            return page;
        }

        public static async Task<bool> UntilLabel(Page page, string text)
        {
            await TestApp.Until(() => Task.FromResult(ModuleHost.Find<Label>(page).Any(x => x.Text == text)));
            return ModuleHost.Find<Label>(page).Any(x => x.Text == text);
        }

        public class TimerPlatform : TestApp.Platform
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name != "StartTimer")
                    return base.Invoke(method, args);
                var callback = (Func<bool>)args[1];
                Timer timer = null;
                timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, (TimeSpan)args[0], (TimeSpan)args[0]);
                return null;
            }
        }
    }
}
