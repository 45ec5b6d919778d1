using System;
using TorsaLin.ViewModels;
using TorsaLin.Helpers;
using TorsaLin.Interfaces;
using TorsaLin.Stores;
using Xamarin.Forms;
using TorsaLin.Global;
using TorsaLin.Models;
using TorsaLin.Utils;
using TorsaLin.DataService.Models;
using MobileDataServices;
using CloudServices.Common.Utilities.EncryptionUtils;
using DataService.Common.Services;
using System.Security.Cryptography;
using SolviTo.Module.Share.Views.Patrol;
using SolviTo.Business.Core.Store;
using SolviTo.Business.Core.Model.Task;
using SolviTo.Business.Core.Service;
using Module.GarraVia.Services;
using SolviTo.Business.Core.Utils;
using TorsaLin.Services.Remote.Client;
using TorsaLin.DataService.Constants;

namespace Module.GarraVia.Views {
    /// <summary>
    /// View model for the root page; busy-state handling comes from IsBusyViewModel, and this class
    /// adds only the progress value the screen binds to.
    /// </summary>
    internal class RootPageViewModel : IsBusyViewModel {

        double progress;
        public double Progress {
            get { return progress; }
            set {
                // SetProperty stores the value and raises change notification so bound controls
                // update.
                SetProperty(ref progress, value);
            }
        }
    }
}
