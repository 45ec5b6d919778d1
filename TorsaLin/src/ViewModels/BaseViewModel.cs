using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TorsaLin.ViewModels
{
    /// <summary>
    /// Basic ViewModel implementation to demonstrate Xamarin Forms MVVM architecture.
    /// This class implements the standard <see cref="INotifyPropertyChanged"/> interface to
    /// provide standard property changed notifications.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The name of the <see cref="Title"/> property, to be used in the <see cref="OnPropertyChanged(string)"/> handler to 
        /// check which property has been changed.
        /// </summary>
        public const string TitlePropertyName = "Title";

        /// <summary>
        /// Event that is fired when a change is made to a property on this class or a derived class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string title = string.Empty;

        /// <summary>
        /// Gets or sets the Title property. This property should usually be set in the constructor
        /// of the deriving view model. Changes to this property will fire
        /// a PropertyChanged event.
        /// </summary>
        public string Title
        {
            // The getter always prefixes a space, so Title never equals the stored value; an empty
            // title reads as " ".
            get => " " + title;
            set
            {
                SetProperty(ref title, value, TitlePropertyName);
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when the value differs under the default equality; onChanged
        /// runs after the store and before the event. Returns true when the value changed.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName]string propertyName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;

            if (onChanged != null)
                onChanged();

            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Triggers the PropertyChanged event for the named property.
        /// </summary>
        /// <remarks>
        /// The preferred approach is to use the <see cref="SetProperty{T}(ref T, T, string, Action)"/>
        /// method, to ensure that the event is triggered when changing properties, which performs
        /// an equality check.
        /// </remarks>
        /// <param name="propertyName">Name of the property changing value.</param>
        public virtual void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // Copying to a local keeps the null check and call on the same delegate if a handler
            // unsubscribes in between.
            var handler = PropertyChanged;
            if (handler == null)
                return;

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
