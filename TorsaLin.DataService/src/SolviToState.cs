/*
 * Holds one app-wide instance whose DataServiceTooOld flag the providers set after each login from
 * the client's version mismatch result.
 */
namespace TorsaLin.DataService
{
    public class SolviToState : ObservableObject
    {
        #region Singleton

        private static readonly SolviToState _instance = new SolviToState();
        public static SolviToState Instance => _instance;
        #endregion


        private SolviToState()
        {

        }

        bool _dataServiceTooOld;

        public bool DataServiceTooOld
        {
            get => _dataServiceTooOld;
            set => SetProperty(ref _dataServiceTooOld, value);
        }
    }
}
