/*
 * Holds the activation page's license key, unit name and busy flag as change-notifying properties,
 * each raising its own property name through SetProperty.
 */
namespace TorsaLin.ViewModels
{
    internal class ActivatePageViewModel : BaseViewModel
    {
        public const string IsBusyPropertyName = "IsBusy";
        public const string LicenseKeyPropertyName = "LicenseKey";
        public const string UnitNamePropertyName = "UnitName";

        private string licenseKey = string.Empty;
        private string unitName = string.Empty;
        private bool isBusy = false;

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                SetProperty(ref isBusy, value, IsBusyPropertyName);
                // IsNotBusy is announced on every set, even when the value is unchanged, so
                // bindings to that name re-read it.
                OnPropertyChanged("IsNotBusy");
            }
        }

        public string LicenseKey
        {
            get { return licenseKey; }
            set { SetProperty(ref licenseKey, value, LicenseKeyPropertyName); }
        }

        public string UnitName
        {
            get { return unitName; }
            set { SetProperty(ref unitName, value, UnitNamePropertyName); }
        }
    }
}
