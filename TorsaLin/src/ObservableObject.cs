/*
 * Base class for bindable objects: SetProperty stores a new value and raises PropertyChanged with
 * the calling property's name, which CallerMemberName supplies. It does nothing when the default
 * equality comparer finds the value unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TorsaLin
{
    /// <summary>
    /// A class representation for an observable object which can also notify property changes
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T backingStore, T value, [CallerMemberName]string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return;

            backingStore = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // No event is raised when nothing has subscribed.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
