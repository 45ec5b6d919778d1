/*
 * Holds the delete command that the page builds and its list rows bind to.
 */
using System.Windows.Input;
using TorsaLin.ViewModels;

namespace Module.TaxiAndHotel.Views
{
	class VoucherParticipantsViewModel : BaseViewModel
	{
		public ICommand OnDelete { get; set; }
    }
}
