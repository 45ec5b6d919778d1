/*
 * Base for one step on the synchronize screen: a bindable object whose title, message, running
 * flag and status color drive a list cell, while subclasses supply the async Worker. The Message
 * and IsRunning setters route through Progress objects. A worker can therefore set them from any
 * thread, and the bound values change on the context captured at construction.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using System;

namespace TorsaLin.Synchronize {
    internal abstract class SynchronizeTask : BindableObject {

        readonly IProgress<string> _message;
        readonly IProgress<bool> _isRunning;

        public static readonly BindableProperty StatusColorProperty = BindableProperty.Create ("StatusColor", typeof(Color), typeof(SynchronizeTask), Color.Default, BindingMode.OneWay);
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create ("IsRunning", typeof(bool), typeof(SynchronizeTask), false, BindingMode.OneWay);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create ("Title", typeof(string), typeof(SynchronizeTask), string.Empty, BindingMode.OneWay);
        public static readonly BindableProperty MessageProperty = BindableProperty.Create ("Message", typeof(string), typeof(SynchronizeTask), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Subclasses report failure by throwing from Worker.
        /// </summary>
        public abstract Task Worker ();

        public SynchronizeTask ()
        {
            // Starts with a fixed hex color until a caller changes it.
            StatusColor = Color.FromHex ("ffa500");
            // Progress posts each update asynchronously, so reading Message straight after setting
            // it can still return the old value.
            _message = new Progress<string> ((value) => SetValue (MessageProperty, value));
            _isRunning = new Progress<bool> ((value) => SetValue (IsRunningProperty, value));
        }

        public Color StatusColor {
            get { return (Color)GetValue (StatusColorProperty); }
            set { SetValue (StatusColorProperty, value); }
        }

        public bool IsRunning {
            get { return (bool)GetValue (IsRunningProperty); } 
            set { _isRunning.Report(value); }
        }

        public string Title {
            get {return (string)GetValue (TitleProperty);} 
			set {SetValue (TitleProperty, value);}
        }
        public string Message {
            get { return (string)GetValue(MessageProperty); } 
            set { _message.Report(value); }
        }
    }
}
