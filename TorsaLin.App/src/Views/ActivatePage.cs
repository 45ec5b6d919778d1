/*
 * Builds the license activation screen and activates the device against the software management
 * service. The entry, editor, busy indicator and three buttons are all bound to one
 * ActivatePageViewModel, so the model's IsBusy flag drives their enabled and visible states. A key
 * can be typed, scanned with the scan button, or delivered by a hardware barcode event. OnActivate
 * first checks the key locally for length and application-code prefix. It then sends device
 * identification to ActivateDevice and, on success, writes the license state into Settings before
 * showing the main page. The demo button fills in a fixed key, runs the same activation, and
 * afterwards masks nothing and leaves the key empty again.
 */
using TorsaLin;
using TorsaLin.DependencyServices;
using TorsaLin.Helpers;
using TorsaLin.SoftwareManagement;
using TorsaLin.Utils;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin.Views
{
    class ActivatePage : BaseView
    {
        /// <summary>
        /// The fixed key is 5 groups of 4 characters plus 4 dashes, 24 characters in all, so it
        /// passes the length check in OnActivate. Comparisons against it later decide whether demo
        /// settings are applied and whether the key is cleared.
        /// </summary>
        private const string DEMO_LICENSE_KEY = "XXXX-XXXX-XXXX-XXXX-XXXX";

        ActivatePageViewModel model;
        /// <summary>
        /// Kept as a field so the demo path can switch IsPassword on while the fixed key sits in
        /// the box, and OnActivate can switch it off again.
        /// </summary>
        readonly Entry _licenseKey;
        public ActivatePage()
        {
            // UnitName starts as the device name but is editable, and is sent as the Description
            // of the device during activation.
            this.model = new ActivatePageViewModel()
            {
                Title = L10N.GetText("Title.Activate"),
                UnitName = DependencyService.Get<IDeviceInfo>().Name,
                IsBusy = false
            };
            BindingContext = model;

            var layout = new StackLayout();
            layout.Padding = 10;

            layout.Children.Add(new Label()
            {
                Text = T("Text.Activate description")
            });


            _licenseKey = new Entry();
            _licenseKey.SetBinding(Entry.TextProperty, nameof(model.LicenseKey));
            // NegateBooleanConverter flips IsBusy, so the key can only be edited while no scan or
            // activation is running.
            _licenseKey.SetBinding(Entry.IsEnabledProperty, nameof(model.IsBusy), converter: new NegateBooleanConverter());

            layout.Children.Add(new Label()
            {
                Text = T("Label.License key")
            });
            layout.Children.Add(_licenseKey);

            var _unitName = new Editor();
            _unitName.SetBinding(Editor.TextProperty, nameof(model.UnitName));
            // Entry.IsEnabledProperty is the IsEnabled property inherited from VisualElement, so
            // this binding works on the Editor as well.
            _unitName.SetBinding(Entry.IsEnabledProperty, nameof(model.IsBusy), converter: new NegateBooleanConverter());


            layout.Children.Add(new Label()
            {
                Text = T("Label.Unit name")
            });
            layout.Children.Add(_unitName);

            var activityIndicator = new ActivityIndicator();
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(model.IsBusy));
            activityIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, nameof(model.IsBusy));
            layout.Children.Add(activityIndicator);

            var scanButton = new Button
            {
                Text = L10N.GetText("Button.ScanQRorLicence")
            };
            scanButton.SetBinding(Button.IsEnabledProperty, nameof(model.IsBusy), mode: BindingMode.OneWay, converter: new NegateBooleanConverter());
            scanButton.SetBinding(Button.IsVisibleProperty, nameof(model.LicenseKey), mode: BindingMode.OneWay, converter: new StringEmptyConverter(true));
            scanButton.Command = new Command(async () =>
            {
                // The early return stops a second tap from starting another scan while one is in
                // progress, alongside the disabled-button binding.
                if (model.IsBusy) return;
                model.IsBusy = true;
                // A null result leaves the current key unchanged; any other result replaces it.
                var t = await BarcodeScanner.Scan(Navigation, "", "");
                if (t != null)
                    model.LicenseKey = t;
                model.IsBusy = false;
            });
            layout.Children.Add(scanButton);


            var activateButton = new Button
            {
                Text = L10N.GetText("Button.Activate")
            };
            activateButton.SetBinding(Button.IsEnabledProperty, nameof(model.IsBusy), mode: BindingMode.OneWay, converter: new NegateBooleanConverter());
            activateButton.SetBinding(Button.IsVisibleProperty, nameof(model.LicenseKey), mode: BindingMode.OneWay, converter: new StringEmptyConverter());
            activateButton.Command = new Command(OnActivate);
            layout.Children.Add(activateButton);

            var demoButton = new Button
            {
                Text = L10N.GetText("Button.Demo"),
            };
            demoButton.SetBinding(Button.IsEnabledProperty, nameof(model.IsBusy), mode: BindingMode.OneWay, converter: new NegateBooleanConverter());
            demoButton.Command = new Command(OnActivateDemo);

            layout.Children.Add(demoButton);

            var scrollView = new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Content = layout
            };

            Content = scrollView;
        }

        /// <summary>
        /// Barcode data from the device replaces the license key directly, then the barcode is
        /// still passed on to the base handler.
        /// </summary>
        protected override Task OnBarcodeEvent(Barcode.Barcode barcode)
        {
            model.LicenseKey = barcode.BarcodeData;
            return base.OnBarcodeEvent(barcode);
        }

        /// <summary>
        /// OnActivate is async void, so this method returns before activation finishes; unmasking
        /// and clearing of the demo key happen at the end of OnActivate.
        /// </summary>
        private void OnActivateDemo()
        {
            _licenseKey.IsPassword = true;
            this.model.LicenseKey = DEMO_LICENSE_KEY;
            OnActivate();
        }

        /// <summary>
        /// IsBusy stays true for the whole run, covering the local checks, the server call and the
        /// alerts. Every branch falls through to the demo cleanup and the final reset of IsBusy.
        /// </summary>
        async void OnActivate()
        {
            model.IsBusy = true;
            // A key such as five groups of four characters joined by four dashes is 24 long; any
            // other length only shows an alert and never contacts the server.
            if (this.model.LicenseKey.Length != 24)
            {
                await DisplayAlert(T("Title.Activate"), T("Error.Invalid license key length"), T("Button.Ok"));
            }
            else if (!this.model.LicenseKey.StartsWith(ProductInformation.ApplicationCode))
            {
                await DisplayAlert(T("Title.Activate"), T("Error.Invalid license key application code"), T("Button.Ok"));
            }
            else
            {
                var deviceInfo = DependencyService.Get<IDeviceInfo>();
                // The key is paired with the device ID, while the DeviceInfo carries name, IP
                // address, OS and hardware versions, the app version and the user's unit name.
                var identification = new Identification
                {
                    LicenseKey = this.model.LicenseKey,
                    ComputerID = deviceInfo.DeviceID
                };
                var deviceInfo1 = new DeviceInfo
                {
                    Name = deviceInfo.Name,
                    Address = deviceInfo.IPAddress,
                    OSVersion = deviceInfo.OSVersion,
                    HWVersion = deviceInfo.HWVersion,
                    Version = ProductInformation.InformationalVersion,
                    Description = this.model.UnitName
                };

                try
                {
                    var activation = await SoftwareManagementClient.ActivateDevice(identification, deviceInfo1);
                    // NoLicenseAvailable and InvalidLicenseKey only show a message; Settings is
                    // left untouched.
                    switch (activation.Status)
                    {
                        case ActivationStatus.NoLicenseAvailable:
                            {
                                await DisplayAlert(T("Title.Activate"), T("Error.No license available"), T("Button.Ok"));
                                break;
                            }
                        case ActivationStatus.InvalidLicenseKey:
                            {
                                await DisplayAlert(T("Title.Activate"), T("Error.Invalid license key"), T("Button.Ok"));
                                break;
                            }
                        case ActivationStatus.Activated:
                        // AlreadyActivated is handled exactly like Activated, so activating again
                        // rewrites the stored license settings.
                        case ActivationStatus.AlreadyActivated:
                            {
                                // The demo key is matched case-insensitively. When it matches,
                                // demo mode is set, the stored terminal and app configurations are
                                // cleared, and the business layer is initialised before the
                                // license fields are written.
                                if (this.model.LicenseKey.Equals(DEMO_LICENSE_KEY, StringComparison.OrdinalIgnoreCase))
                                {
                                    Settings.IsDemo = true;
                                    Settings.TerminalConfiguration = null;
                                    Settings.AppConfiguration = null;

                                    Data.BusinessLayer.Initialize();
                                }

                                Settings.LicenseKey = this.model.LicenseKey;
                                Settings.LicenseUnitName = this.model.UnitName;
                                // A missing end date is stored as default(DateTime).
                                Settings.LicenseAgreementDate = activation.LicenseAgreementEndDate.GetValueOrDefault();
                                // The next license check is set to one day from now in local time.
                                Settings.LicenseNextCheck = DateTime.Now.AddDays(1);
                                Settings.IsActivated = true;

                                // The alert is awaited before ShowMainPage, so the confirmation is
                                // seen before the page changes.
                                await DisplayAlert(T("Title.Activate"), T("Text.Activated"), T("Button.Ok"));
                                Application.Instance.ShowMainPage();
                                break;
                            }
                        default:
                            {
                                // Any other status is logged with its status and message, while
                                // the user sees only a generic error.
                                Log.Error($"Activation failed Status={activation.Status}, Message={activation.Message}");
                                await DisplayAlert(T("Title.Activate"), T("Error.Activate unknown error"), T("Button.Ok"));
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Activation failed");
                    // The alert is posted to the main thread instead of being awaited here, so the
                    // cleanup below runs without waiting for the user to dismiss it.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(T("Title.Error message"), T("Error.Unable to activate"), T("Button.Ok"));
                    });
                }
            }

            // This runs after every outcome, success included, so the demo key is never left
            // visible or kept in the entry.
            if (model.LicenseKey.Equals(DEMO_LICENSE_KEY, StringComparison.OrdinalIgnoreCase))
            {
                _licenseKey.IsPassword = false;
                this.model.LicenseKey = "";
            }
            model.IsBusy = false;
        }
    }
}
