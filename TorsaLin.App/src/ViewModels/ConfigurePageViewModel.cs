/*
 * Holds the configuration page's busy flag and status text as change-notifying properties.
 */
namespace TorsaLin.ViewModels
{
    internal class ConfigurePageViewModel : BaseViewModel
    {
        public const string IsBusyPropertyName = "IsBusy";
        public const string StatusPropertyName = "Status";

        private string status = string.Empty;
        private bool isBusy = false;

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                SetProperty(ref isBusy, value, IsBusyPropertyName);
                // Also notifies IsNotBusy on each set, so views bound to the inverse of the flag
                // update along with it.
                OnPropertyChanged("IsNotBusy");
            }
        }

        public string Status
        {
            get { return status; }
            set { SetProperty(ref status, value, StatusPropertyName); }
        }
    }
}
