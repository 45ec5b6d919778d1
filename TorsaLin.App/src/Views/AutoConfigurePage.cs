/*
 * Applies the app configuration from Application.Options on first display and switches to the main
 * page once a usable setup is stored. The model starts busy, and about two seconds after the page
 * first appears the configuration is parsed and handled on the main thread. For a SolviTo
 * configuration in UserMode.None, a terminal configuration is fetched from the server, checked
 * against the application ID and stored. In other user modes only server communication is tested,
 * and the app configuration is stored with no terminal configuration. A RalveNix configuration
 * uses the default terminal configuration without any server call. Failures appear as alerts, and
 * the retry button reappears when IsBusy is cleared.
 */
using TorsaLin;
using TorsaLin.DependencyServices;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin.Views
{
    class AutoConfigurePage : BaseView
    {
        IsBusyViewModel model;
        public AutoConfigurePage()
        {
            // IsBusy starts true so the indicator runs and the retry button stays hidden until the
            // first attempt has finished.
            model = new IsBusyViewModel()
            {
                Title = Application.Options.Product,
                IsBusy = true
            };
            BindingContext = model;

            var layout = new StackLayout()
            {
                Padding = 10
            };

            layout.Children.Add(new Label
            {
                Text = T("Text.AutoConfigureViewDetail"),
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
            });

            var retryButton = new Button { Text = T("Retry") };
            // Retry is visible only while not busy, the inverse of the indicator and the status
            // label.
            retryButton.SetBinding(Button.IsVisibleProperty, nameof(model.IsBusy), converter: new NegateBooleanConverter());
            retryButton.Command = new Command(ProcessAppConfiguration);
            layout.Children.Add(retryButton);


            var activityIndicator = new ActivityIndicator();
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(model.IsBusy));
            activityIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, nameof(model.IsBusy));
            layout.Children.Add(activityIndicator);

            var statusLabel = new Label();
            statusLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            statusLabel.SetBinding(Label.IsVisibleProperty, nameof(model.IsBusy));
            statusLabel.SetBinding(Label.TextProperty, nameof(model.Status));
            layout.Children.Add(statusLabel);

            Content = layout;
        }

        /// <summary>
        /// Set on first appearance so the automatic run starts once; later appearances of the page
        /// do not start it again.
        /// </summary>
        bool _appeared;
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!_appeared)
            {
                _appeared = true;
                // The delay runs off the UI thread, and the work is then marshalled back because
                // it updates bound properties, shows alerts and navigates.
                Task.Run(async () =>
                {
                    await Task.Delay(2000);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ProcessAppConfiguration();
                    });
                });
            }
        }

        public async void ProcessAppConfiguration()
        {
            var configuration = AppConfigurationHelper.Parse(Application.Options.AppConfiguration);

            try
            {
                // Status is cleared at the start of every attempt so a retry doesn't show the
                // previous attempt's progress text.
                this.model.Status = "";
                model.IsBusy = true;

                switch (configuration)
                {
                    case SolviToConfiguration serverConfiguration:
                        {
                            switch (serverConfiguration.UserMode)
                            {
                                case UserMode.None:
                                    {
                                        // Hämta automatisk konfiguration
                                        var newConf = await SolviToClient.GetTerminalConfiguration(serverConfiguration, status =>
                                        {
                                            // Progress messages from the client go into Status,
                                            // which the status label shows while busy.
                                            this.model.Status = status;
                                        });

                                        // A null result means no terminal configuration exists, so
                                        // nothing is stored and the page stays with Retry
                                        // available.
                                        if (newConf == null)
                                        {
                                            // "Automatisk konfiguration" finns inte det här då kan vi inte starta
                                            await DisplayAlert(T("Title.Terminal configuration"), T("Text.TerminalConfigurationNotFound"), T("Button.Ok"));
                                            break;
                                        }
                                        // A configuration belonging to another application is
                                        // rejected and nothing is stored.
                                        if (newConf.ApplicationID != ProductInformation.ApplicationID)
                                        {
                                            // "Automatisk konfiguration" den hämtades inte rätt
                                            await DisplayAlert(T("Title.Terminal configuration"), T("Text.InvalidTerminalConfiguration"), T("Button.Ok"));
                                            break;
                                        }
                                        await DisplayAlert(T("Title.Terminal configuration"), T("Text.FoundTerminalConfiguration", newConf.Name), T("Button.Ok"));

                                        // The settings and the local Modified, Name and ID entries
                                        // are all written before TerminalConfiguration.Reload and
                                        // the switch to the main page.
                                        Settings.IsLoggedIn = true;
                                        Settings.AppConfiguration = serverConfiguration;
                                        Settings.TerminalConfiguration = newConf.ConfigData;
                                        Application.Instance.LocalConfiguration.SetDateTime("TerminalConfiguration.Modified", newConf.Modified);
                                        Application.Instance.LocalConfiguration.SetString("TerminalConfiguration.Name", newConf.Name);
                                        Application.Instance.LocalConfiguration.SetInteger("TerminalConfiguration.ID", newConf.ID);

                                        TerminalConfiguration.Reload();

                                        Application.Instance.ShowMainPage();

                                        break;
                                    }
                                default:
                                    {
                                        // A false result throws with a localized message, which
                                        // the catch below shows; Settings is not changed in that
                                        // case.
                                        if (!await SolviToClient.TestCommunication(serverConfiguration, status =>
                                        {
                                            this.model.Status = status;
                                        }))
                                            throw new Exception(L10N.GetText("Error.Unable to login to server"));

                                        // In these user modes IsLoggedIn is false and any stored
                                        // terminal configuration is cleared.
                                        Settings.IsLoggedIn = false;
                                        Settings.AppConfiguration = serverConfiguration;
                                        Settings.TerminalConfiguration = null;

                                        Application.Instance.ShowMainPage();
                                        break;
                                    }
                            }
                        }
                        break;

                    case RalveNixConfiguration ralveNixConfiguration:
                        {
                            // No server call is made; the local metadata uses the current time, a
                            // fixed name and ID 0.
                            Settings.IsLoggedIn = true;
                            Settings.AppConfiguration = ralveNixConfiguration;
                            Settings.TerminalConfiguration = Application.Options.DefaultTerminalConfiguration;
                            Application.Instance.LocalConfiguration.SetDateTime("TerminalConfiguration.Modified", DateTime.Now);
                            Application.Instance.LocalConfiguration.SetString("TerminalConfiguration.Name", "RalveNix");
                            Application.Instance.LocalConfiguration.SetInteger("TerminalConfiguration.ID", 0);

                            TerminalConfiguration.Reload();

                            Application.Instance.ShowMainPage();
                            break;
                        }

                    default:
                        // Any other configuration type, and a null result from Parse, reaches this
                        // default, since null matches no type pattern; the exception is shown by
                        // the catch.
                        throw new NotSupportedException();
                }
            }
            catch (Exception e)
            {
                await DisplayAlert(T("Title.Error message"), e.Message, T("Button.Ok"));
            }
            finally
            {
                // Clearing IsBusy here brings the retry button back after any failure, and also
                // after success.
                model.IsBusy = false;
            }
        }
    }
}
