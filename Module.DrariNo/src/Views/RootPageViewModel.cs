/*
 * Holds a booking reference and a price for the root page. Each value is kept in a backing field
 * and assigned through the base class's SetProperty.
 */
#region

using TorsaLin.ViewModels;

#endregion

namespace Module.DrariNo.Views
{
    internal class RootPageViewModel : IsBusyViewModel
    {
        private string _bookingRef;
        private double _price;

        public string BookingRef
        {
            get => _bookingRef;
            set => SetProperty(ref _bookingRef, value);
        }

        public double Price
        {
            get => _price;
            set => SetProperty(ref _price, value);
        }
    }
}
