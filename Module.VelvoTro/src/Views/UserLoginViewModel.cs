/*
 * View model for the login page that adds the typed ChipId to the inherited busy state.
 */
using TorsaLin.ViewModels;

namespace Module.VelvoTro.Views
{
    internal class UserLoginViewModel : IsBusyViewModel
    {
        private string _chipId;
        public string ChipId
        {
            get { return _chipId; }
            set { SetProperty(ref _chipId, value); }
        }
    }
}
