/*
 * Collects a user ID in an entry bound to the view model's ChipId and checks it against a regular
 * expression read from configuration. On a match it passes the ID to the supplied callback and
 * swaps this page for the root page. The login button stays disabled while the model is busy or
 * the text does not match. Login repeats the same check, since the entry's Done key also calls it.
 * If the configured pattern cannot be compiled, the page reports this when it appears and pops
 * itself.
 */
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using TorsaLin;
using TorsaLin.Elements;
using TorsaLin.Views;
using TorsaLin.ViewModels;
using TorsaLin.ValueConverters;

namespace Module.VelvoTro.Views
{
    /// <summary>
    /// Login page that stores the entered ID as the module user ID and then replaces itself with
    /// the root page on the navigation stack. Module.EvdeVio shows it too, with its own settings and
    /// user ID.
    /// </summary>
    internal class UserLoginPage : BaseView<UserLoginViewModel>
    {
        private readonly Page _root;
        private readonly System.Action<string> _setUserId;

        private readonly ExtendedEntry _entryChipId;
        private readonly Regex _chipIdRegEx;

        /// <summary>
        /// Login Screen
        /// </summary>
        public UserLoginPage(Page root, IConfigurationCollection configuration, System.Action<string> setUserId)
        {
            _root = root;
            _setUserId = setUserId;

            NavigationPage.SetHasBackButton(this, false);

            Model.Title = T("Title.EvdeVio.UserLogin");

            Model.Status = string.Empty;

            try
            {
                // Without the setting the pattern is exactly five digits, so "12345" passes while
                // "1234" or "12a45" fail; a malformed configured pattern throws here and is caught
                // below.
                _chipIdRegEx = new Regex(configuration.GetString("UserLogin.RegEx", @"^[\d]{5}$"));
            }
            catch (System.Exception)
            {
                // A null regex marks the configuration as unusable: the login button can never
                // enable, Login always shows the error, and OnAppearing pops the page.
                _chipIdRegEx = null;
            }

            var stackLayout = new StackLayout
                              {
                                  Padding = 10,
                                  Spacing = 10
                              };
            stackLayout.Children.Add(new Label
                                     {
                                         Text = T("Text.EvdeVio.UserLogin"),
                                         FontSize = FontSize.Large,
                                         HorizontalTextAlignment = TextAlignment.Center
                                     });

            var grid = GridExtensions.CreateGrid();
            grid.Padding = 0;
            stackLayout.Children.Add(grid);

            _entryChipId = new ExtendedEntry
                           {
                               SelectAllOnFocus = true,
                               ReturnType = ReturnType.Done,
                               Keyboard = configuration.GetBoolean("UserLogin.Keyboard.Numeric",
                                                                                               false) ? Keyboard.Numeric : Keyboard.Default,
                               ReturnCommand = new Command(Login)
                           };
            _entryChipId.SetBinding(Entry.TextProperty, "ChipId");
            // The converter inverts IsBusy, so the entry is read-only while work is in progress.
            _entryChipId.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            grid.AddView("Label.User ID", _entryChipId);

            Content = stackLayout;

            // Buttons
            var btnCancel = new Button
                         {
                             Text = T("Button.Cancel")
                         };
            btnCancel.Command = new Command(async () => await Navigation.PopAsync(false));
            ButtonBar.Add(btnCancel, ButtonColor.Color.Primary);

            var btnLogin = new Button
                           {
                               Text = T("Button.Login"),
                               Command = new Command(Login),
                               IsEnabled = false
                           };
            ButtonBar.Add(btnLogin, ButtonColor.Color.Confirmation);

            // Runs on every model property change, including each edit to ChipId through the entry
            // binding, so both buttons track the current text and busy state.
            Model.PropertyChanged += (s, e) =>
                {
                    btnCancel.IsEnabled = !Model.IsBusy;
                    // A null ChipId is tested as an empty string, which the default five-digit
                    // pattern rejects.
                    btnLogin.IsEnabled = !Model.IsBusy && _chipIdRegEx != null && _chipIdRegEx.IsMatch(Model.ChipId ?? string.Empty);
                };
        }

        private async void Login(object obj)
        {
            // Checked again here because the entry's ReturnCommand reaches Login without regard to
            // the button's enabled state.
            if (_chipIdRegEx != null && _chipIdRegEx.IsMatch(Model.ChipId ?? string.Empty))
            {
                _setUserId(Model.ChipId);
                await Navigation.PushAsync(_root, false);
                // After the push the root page sits at Count - 1, so Count - 2 is this login page;
                // removing it means back from the root does not return to login. The push must
                // come first.
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
            }
            else
            {
                await DisplayAlert(T("Title.Error message"), T("Error.EvdeVio.InvalidUserId"), T("Button.Ok"));
                await Task.Delay(250);
                // SelectAllOnFocus selects the rejected text, so the user can retype it straight
                // away.
                _entryChipId.Focus();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the hardware back button only works when
            // the model is not busy.
            return Model.IsBusy; // Suppress back button when busy
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (_chipIdRegEx == null)
            {
                await DisplayAlert(T("Title.Error message"), "UserLogin RegEx is invalid", T("Button.Ok"));

                // Returning here skips focusing the entry on a page that is being removed.
                Device.BeginInvokeOnMainThread(async () => await Navigation.PopAsync(false));
                return;
            }

            _entryChipId.Focus();
        }
    }
}
