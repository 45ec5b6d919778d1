/*
 * View model for the root page that exposes an observable collection of RootPage.LegProxy flight
 * legs, with Flights assignments going through the base class's SetProperty.
 */
using System.Collections.ObjectModel;
using TorsaLin.ViewModels;

namespace Module.LanvoRio.Views
{
    internal class RootPageViewModel : IsBusyViewModel
    {
        private ObservableCollection<RootPage.LegProxy> _flights;
        public ObservableCollection<RootPage.LegProxy> Flights
        {
            get { return _flights; }
            set { SetProperty(ref _flights, value, "Flights"); }
        }

        public RootPageViewModel()
        {
        }
    }
}
