/*
 * Login screen that takes an email and password, or a configured demo account, and passes them to
 * OnLogin. OnLogin uses SolviToClient to fetch the terminal configuration and the user id, then
 * stores them in settings and local configuration and shows the main page. The IsBusyViewModel is
 * the state shared by the page: IsBusy shows the activity indicator and status label and, through
 * NegateBooleanConverter, disables the entries and buttons while a login runs, and the progress
 * callbacks write Status. Each entry in LoginPageUrlList adds a tappable label that opens its link
 * in a WebViewPage.
 */
using System;
using Xamarin.Forms;
using TorsaLin.Data;
using TorsaLin.ViewModels;
using TorsaLin.Sync;
using TorsaLin.ValueConverters;
using TorsaLin.Pages.Views;

namespace TorsaLin.Views
{
    public class LoginPage : BaseView
    {
        /// <summary>
        /// Kept in a field so OnLogin can set IsBusy and Status on the same object the bindings
        /// read.
        /// </summary>
        IsBusyViewModel model;
        public LoginPage()
        {
            model = new IsBusyViewModel {Title = Application.Options.Product, IsBusy = false};
            BindingContext = model;
            var stackLayout = new StackLayout {Padding = 10};
            stackLayout.Children.Add(new Label {Text = T("Text.LoginPageViewTitle",Application.Options.Product), FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), FontAttributes = FontAttributes.Bold });
            stackLayout.Children.Add(new Label {Text = T("Text.LoginPageViewDetail"), FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), FontAttributes = FontAttributes.Bold });
            var indicator=new ActivityIndicator();
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            indicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            stackLayout.Children.Add(indicator);
            var status = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand };
            status.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            status.SetBinding(Label.TextProperty, "Status");
            stackLayout.Children.Add(status);
            stackLayout.Children.Add(new Label { Text = T("Label.Email") });
            var email = new Entry { Keyboard = Keyboard.Email, Placeholder=T("Placeholder.Email") };
            email.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            stackLayout.Children.Add(email);
            stackLayout.Children.Add(new Label { Text = T("Label.Password") });
            var password = new Entry { IsPassword = true, Placeholder = T("Placeholder.Password") };
            password.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            stackLayout.Children.Add(password);
            // email.Text and password.Text are read when the button is pressed, not when the page
            // is built. If a field was never typed in, its value can be null.
            var loginButton = new Button { Text = T("Button.Login"), Command = new Command(() => OnLogin(email.Text, password.Text))};
            loginButton.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            stackLayout.Children.Add(loginButton);
            // The demo button is added only when a demo account is configured. It sends that
            // account's stored email and password through the same OnLogin path.
            if (Application.Options.DefaultDemoAccount != null)
            {
                var cred = Application.Options.DefaultDemoAccount;
                var demoButton = new Button { Text = T("Demo"), Command = new Command(() => OnLogin(cred.Email, cred.Password))};
                demoButton.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
                stackLayout.Children.Add(demoButton);
            }
            if (Application.Options.LoginPageUrlList.Count > 0)
            {
                // Transparent 10-unit spacer that separates the link labels from the buttons.
                stackLayout.Children.Add(new BoxView { HeightRequest = 10, Color = Color.Transparent });
                foreach (var url in Application.Options.LoginPageUrlList)
                {
                    var label = new Label
                    {
                        TextColor = Color.Blue,
                        FontSize = FontSize.Medium,
                        FontAttributes = FontAttributes.Bold,
                        Text = url.Label,
                        Margin = new Thickness(2, 2)
                    };
                    // Each lambda captures the url of its own loop pass, so a tap opens that
                    // label's link.
                    label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(async () =>
                        {
                            var webView = new WebViewPage(url.Label, url.Link);
                            await Navigation.PushAsync(webView, false);
                        })
                    });
                    stackLayout.Children.Add(label);
                }
            }
            Content = stackLayout;
        }

        /// <summary>
        /// Runs as async void from the button commands. The catch block turns every failure into an
        /// alert, and the finally block clears IsBusy on every exit, including the early returns.
        /// </summary>
        async private void OnLogin(string email, string password)
        {
            try
            {
                // Status is cleared before IsBusy turns on, so the label does not show the message
                // from an earlier attempt.
                model.Status = "";
                model.IsBusy = true;
                // Only a SolviToConfiguration can carry credentials; any other configuration
                // type ends in the error alert below.
                if (Helpers.Settings.AppConfiguration is SolviToConfiguration configuration)
                {
                    configuration.SetCredentials(email, password);

                    // A null result means no terminal configuration was found for these
                    // credentials. The page alerts and returns, and nothing is saved.
                    var cfg = await SolviToClient.GetTerminalConfiguration(configuration, (status) => model.Status = status);

                    if (cfg == null)
                    {
                        await DisplayAlert(T("Title.Terminal configuration"), T("Text.TerminalConfigurationNotFound"), T("Button.Ok"));
                        return;
                    }
                    // A configuration that belongs to a different application is rejected before
                    // anything is saved.
                    if (cfg.ApplicationID != ProductInformation.ApplicationID)
                    {
                        await DisplayAlert(T("Title.Terminal configuration"), T("Text.InvalidTerminalConfiguration"), T("Button.Ok"));
                        return;
                    }

                    // The id is stored only when it is not null and the user mode is Credentials
                    // or ExternalUser. In any other case it is ignored and login still goes on.
                    var id = await SolviToClient.GetMe(configuration, (status) => model.Status = status);
                    if (id != null)
                    {
                        if (configuration.UserMode == UserMode.Credentials)
                        {
                            configuration.SetUserId((int)id);
                        }
                        else if (configuration.UserMode == UserMode.ExternalUser)
                        {
                            configuration.SetExternalUserId((int)id);
                        }
                    }

                    // The user must close this alert before the login is saved and the main page
                    // opens.
                    await DisplayAlert(T("Title.Terminal configuration"), T("Text.FoundTerminalConfiguration", cfg.Name), T("Button.Ok"));

                    Helpers.Settings.IsLoggedIn = true;
                    // DateTime.MinValue is the earliest possible date, so the new terminal starts
                    // with no recorded full update.
                    Helpers.Settings.LastFullUpdate = DateTime.MinValue;
                    Helpers.Settings.AppConfiguration = configuration;
                    Helpers.Settings.TerminalConfiguration = cfg.ConfigData;
                    TorsaLin.Application.Instance.LocalConfiguration.SetDateTime("TerminalConfiguration.Modified", cfg.Modified);
                    TorsaLin.Application.Instance.LocalConfiguration.SetString("TerminalConfiguration.Name", cfg.Name);
                    TorsaLin.Application.Instance.LocalConfiguration.SetInteger("TerminalConfiguration.ID", cfg.ID);
                    // Reload is called only after the new configuration data and metadata are
                    // stored.
                    TerminalConfiguration.Reload();
                    TorsaLin.Application.Instance.ShowMainPage();
                    return;
                }
                else
                {
                    throw new NotSupportedException("Login page supports only SolviToConfiguration");
                }
            }
            catch (Exception e)
            {
                // Any failure shows its exception message here, including the
                // NotSupportedException below and errors from the network calls.
                await DisplayAlert(T("Title.Error message"), e.Message, T("Button.Ok"));
            }
            finally
            {
                model.IsBusy = false;
            }
        }
    }
}
