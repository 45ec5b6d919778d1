/*
 * Holds a progress value for a root page view model and routes every assignment through the
 * inherited SetProperty helper.
 */
using System;
using TorsaLin.ViewModels;
using TorsaLin.Helpers;
using Xamarin.Forms;
using TorsaLin.Utils;
using System.Security.Cryptography;

namespace Module.GarraVia.Views {
    internal class RootPageViewModel : IsBusyViewModel {

        double progress;
        public double Progress {
            get { return progress; }
            set {
                // Any double is accepted, because no range check or clamping happens here.
                SetProperty(ref progress, value);
            }
        }
    }
}
