namespace TorsaLin.ViewModels
{
    public class IsBusyViewModel : BaseViewModel
    {
        private bool isBusy;

        /// <summary>
        /// The name of the <see cref="IsBusy"/> property, to be used in the <see cref="IsBusyViewModel.OnPropertyChanged(string)"/> handler to 
        /// check which property has been changed.
        /// </summary>
        public const string IsBusyPropertyName = "IsBusy";

        /// <summary>
        /// The name of the <see cref="Status"/> property, to be used in the <see cref="IsBusyViewModel.OnPropertyChanged(string)"/> handler to 
        /// check which property has been changed.
        /// </summary>
        public const string StatusPropertyName = "Status";

        /// <summary>
        /// IsBusy may be used to let us know when we're doing some sort of work. 
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            // IsNotBusy is raised on every set, even when IsBusy did not change; no IsNotBusy
            // property is declared here, so a binding to it resolves nothing on this class.
            set { SetProperty(ref isBusy, value, IsBusyPropertyName); OnPropertyChanged("IsNotBusy"); }
        }

        private string status = string.Empty;

        /// <summary>
        /// Status can be used as a quick status message to let the user know what's going on in longer-running tasks.
        /// </summary>
        public string Status
        {
            get { return status; }
            set { SetProperty(ref status, value, StatusPropertyName); }
        }
    }
}
