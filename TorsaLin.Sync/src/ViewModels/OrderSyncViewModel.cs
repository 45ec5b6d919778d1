/*
 * Holds a busy flag and a status text for data binding.
 */
using TorsaLin.ViewModels;

namespace TorsaLin.Sync.ViewModels
{
    class OrderSyncViewModel: BaseViewModel
    {
        public const string IsBusyPropertyName = "IsBusy";
        private bool isBusy = false;
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                // SetProperty reports whether IsBusy changed. Only then are bindings to IsNotBusy
                // told to re-read it, so anything keyed on the opposite flag stays in step without
                // extra notifications.
                if (SetProperty(ref isBusy, value, IsBusyPropertyName))
                {
                    OnPropertyChanged("IsNotBusy");
                }
            }
        }

        public const string StatusPropertyName = "Status";
        private string status = string.Empty;
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                SetProperty(ref status, value, StatusPropertyName);
            }
        }
    }
}
