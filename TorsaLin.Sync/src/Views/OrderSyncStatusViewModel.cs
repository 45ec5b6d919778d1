/*
 * Row model for one order being synchronised. It keeps the order ID, a localised title and a
 * bindable background colour, on top of the busy and status state from IsBusyViewModel.
 */
using Xamarin.Forms;

using TorsaLin.ViewModels;

namespace TorsaLin.Sync.Views
{
    class OrderSyncStatusViewModel: IsBusyViewModel
    {
        private readonly int _id;

        public OrderSyncStatusViewModel(int id)
        {
            _id = id;
            // For example, id 42 gives "Order #42" when the localised word is "Order".
            Title = string.Format(
                "{0} #{1}",
                L10N.GetText("Order"),
                id);
        }

        public int ID { get { return _id; } }

        public const string BackgroundColorPropertyName = "BackgroundColor";
        private Color backgroundColor = Color.Default;

        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { SetProperty(ref backgroundColor, value, BackgroundColorPropertyName); }
        }
    }
}
