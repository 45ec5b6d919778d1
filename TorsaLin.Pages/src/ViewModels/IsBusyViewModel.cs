/*
 * Adds an IsBusy flag to BaseViewModel; each set also raises a change notice named IsNotBusy, so
 * bindings to that name refresh along with IsBusy.
 */
using TorsaLin.ViewModels;

namespace TorsaLin.Pages.ViewModels
{
    class IsBusyViewModel : BaseViewModel
    {
        bool isBusy;
        public const string IsBusyPropertyName = "IsBusy";
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                SetProperty(ref isBusy, value, IsBusyPropertyName);
                OnPropertyChanged("IsNotBusy");
            }
        }
    }
}
