/*
 * Holds the bindable state behind a row of up to four buttons. ButtonGridButtonViewModel carries
 * one button's text, colors, image, enabled flag and command, and ButtonGridViewModel owns four
 * such slots plus grid-wide visibility and button count. Both raise PropertyChanged only when a
 * setter receives a value that differs from the stored one, so bound views refresh only on real
 * changes. The slot objects are created once and never replaced, so callers change a button by
 * setting properties on an existing slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TorsaLin.ViewModels
{
    public class ButtonGridButtonViewModel : INotifyPropertyChanged
    {
        string _text = null;
        Color _textColor = Color.Default;
        FileImageSource _image = new FileImageSource();
        Color _backgroundColor = Color.FromRgb(220, 220, 220);
        bool _isEnabled = true;
        Command _command = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }
        public Color TextColor
        {
            get => _textColor;
            set => SetProperty(ref _textColor, value);
        }
        public FileImageSource Image
        {
            get => _image;
            set => SetProperty(ref _image, value);
        }
        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }
        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }
        public Command Command
        {
            get => _command;
            set => SetProperty(ref _command, value);
        }

        /// <summary>
        /// Compares with EqualityComparer&lt;T&gt;.Default, so Color compares by value while
        /// reference types such as Command use their Equals. On a change it stores first, runs
        /// onChanged, then raises the event, so handlers already read the new value. Unlike the
        /// BaseViewModel version it returns nothing.
        /// </summary>
        protected void SetProperty<T>(ref T backingStore, T value, [CallerMemberName]string propertyName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return;

            backingStore = value;

            if (onChanged != null)
                onChanged();

            OnPropertyChanged(propertyName);
        }

        public void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler == null)
                return;

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class ButtonGridViewModel : BaseViewModel
    {
        bool _isVisible = false;
        int _buttonCount = 0;

        /// <summary>
        /// The four slots exist before any binding runs and their properties are get-only, so a
        /// path like Button2.Text always resolves to the same object.
        /// </summary>
        public ButtonGridViewModel()
        {
            Button1 = new ButtonGridButtonViewModel();
            Button2 = new ButtonGridButtonViewModel();
            Button3 = new ButtonGridButtonViewModel();
            Button4 = new ButtonGridButtonViewModel();
        }

        public ButtonGridButtonViewModel Button1 { get; }
        public ButtonGridButtonViewModel Button2 { get; }
        public ButtonGridButtonViewModel Button3 { get; }
        public ButtonGridButtonViewModel Button4 { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public int ButtonCount
        {
            get => _buttonCount;
            set => SetProperty(ref _buttonCount, value);
        }
    }
}
