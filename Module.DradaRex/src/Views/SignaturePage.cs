/*
 * Shows a summary of a points purchase, collects a drawn signature, an email and a consent switch,
 * and on Register sends them as one transaction to the business provider. The constructor builds
 * the layout and wires four handlers that keep the Register button's enabled state current.
 * Register marks the model busy, builds the transaction, encodes the signature as PNG, awaits its
 * creation and then pops the page. When the page is popped, the caller's TaskCompletionSource is
 * completed with whether registration succeeded, so the caller awaits that task to learn the
 * outcome.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SolviTo.Business.Models;
using TorsaLin;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace Module.DradaRex.Views
{
    class SignaturePage : BaseView<IsBusyViewModel>
    {
        const string OPERATION_ID_EUROBONUS_CLASS_UPGRADE = "Eurobonus Class Upgrade";

        readonly SignaturePageSettings _settings;
        /// <summary>
        /// Completed only in OnPopped; the creator awaits its Task to learn the outcome.
        /// </summary>
        readonly TaskCompletionSource<bool> _tcs;
        readonly SignaturePadView _signaturePad;
        readonly Switch _switch;
        readonly ExtendedEntry _txtEmail;

        /// <summary>
        /// Stays false unless the transaction is created and the confirmation alert is dismissed,
        /// so leaving the page any other way reports false.
        /// </summary>
        bool _result;

        public SignaturePage(SignaturePageSettings settings, TaskCompletionSource<bool> tcs)
        {
            this._settings = settings;
            this._tcs = tcs;

            Model.Title = Module.Current.Title;

            var stack = new StackLayout();
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width= GridLength.Auto},
                    new ColumnDefinition {Width= new GridLength(1, GridUnitType.Star) }
                }
            };
            stack.Children.Add(grid);

            grid.AddInfo("Flight", _settings.Flight);
            grid.AddInfo("Product", _settings.Product.Name);
            grid.AddInfo("Price (points)", _settings.Price.ToString());
            grid.AddInfo("Card no", _settings.CardNumber);
            grid.AddInfo("Name", _settings.Name);
            grid.AddSpacer(7);

            grid.AddInfo("Signature");

            _signaturePad = new SignaturePadView
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 150,
                ClearText = T("Clear"),
                ClearTextColor = Color.Red,
                CaptionTextColor = Color.Transparent,
                PromptTextColor = Color.Transparent,
                SignatureLineColor = Color.Transparent,
                StrokeColor = Color.Black,
                StrokeWidth = 2
            };

            // The pad is disabled while IsBusy is true, so the signature cannot change during
            // submission.
            _signaturePad.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            _signaturePad.ClearLabel.FontSize = FontSize.Medium;

            var signaturePadFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 2,
                Margin = 0,
                BackgroundColor = Color.Black,
                Content = _signaturePad
            };

            stack.Children.Add(signaturePadFrame);

            var grid2 = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width= GridLength.Auto},
                    new ColumnDefinition {Width= new GridLength(1, GridUnitType.Star) }
                }
            };

            stack.Children.Add(grid2);

            _txtEmail = new ExtendedEntry
            {
                SelectAllOnFocus = true,
                Keyboard = Keyboard.Email
            };
            grid2.AddView("Email", _txtEmail);

            _switch = new Switch();

            // The new row's index is Count - 1, so the switch in column 0 and the consent label in
            // column 1 share that row.
            grid2.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid2.Children.Add(_switch, 0, grid2.RowDefinitions.Count - 1);
            grid2.Children.Add(new Label { Text = "I accept that this personal data is stored in GARRETRA's database, and hereby accepts that these Eurobonus points can be deducted from my Eurobonus card. To enter my email address, I would like to receive a receipt per mail on this." }, 1, grid2.RowDefinitions.Count - 1);

            Content = new ScrollView { Content = stack };

            // Starts disabled because at construction the pad has no points and the switch is off.
            var btn = new Button { Text = "Register", Command = new Command(Register), IsEnabled = false };
            ButtonBar.Add(btn, ButtonColor.Color.Positive);

            // All four handlers apply the same rule: enabled only when not busy, the pad holds at
            // least one point, and consent is toggled. A change to the rule must be made in all
            // four.
            _signaturePad.Cleared += (s, e) => btn.IsEnabled = !Model.IsBusy && _signaturePad.Points.Any() && _switch.IsToggled;
            _signaturePad.StrokeCompleted += (s, e) => btn.IsEnabled = !Model.IsBusy && _signaturePad.Points.Any() && _switch.IsToggled;
            _switch.Toggled += (s, e) => btn.IsEnabled = !Model.IsBusy && _signaturePad.Points.Any() && _switch.IsToggled;
            // Re-evaluating when IsBusy changes lets the button come back after a failed attempt
            // resets busy.
            Model.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Model.IsBusy)) btn.IsEnabled = !Model.IsBusy && _signaturePad.Points.Any() && _switch.IsToggled; };
        }

        /// <summary>
        /// Exceptions are caught inside this async void command handler, so a failure shows an
        /// alert and leaves the page open for another try.
        /// </summary>
        async void Register()
        {
            try
            {
                Model.IsBusy = true;

                // Email, card number and flight go into Info1, Info2 and Info3, and the PNR goes
                // into Batch.
                var transaction = new Transaction
                {
                    Type = SolviTo.Business.TransactionType.Register,
                    Product = new Product { ID = _settings.Product.ID, Name = _settings.Product.Name },
                    Price = _settings.Price,
                    Info1 = _txtEmail.Text,
                    Info2 = _settings.CardNumber,
                    Info3 = _settings.Flight,
                    Batch = _settings.PNR,
                    Department = new Department { ID = int.Parse(Module.Current.Configuration.GetString("DepartmentID", "")) },
                    Operation = new Operation { ID = OPERATION_ID_EUROBONUS_CLASS_UPGRADE },
                    SignatureName = _settings.Name,
                };

                // The image stream is copied into memory because the transaction stores the
                // signature as a byte array.
                using (var stream = await _signaturePad.GetImageStreamAsync(SignatureImageFormat.Png, true, true))
                using (var ms = new MemoryStream())
                {
                    await stream.CopyToAsync(ms);
                    transaction.Signature = ms.ToArray();
                }

                await Module.Current.BusinessProvider.CreateTransaction(transaction);

                await DisplayAlert(Module.Current.Title, "Data registered", T("Button.Ok"));
                await Task.Delay(300);
                // Set before PopAsync so that OnPopped reports success.
                _result = true;
                await Navigation.PopAsync(false);
            }
            catch (System.Exception e)
            {
                // Errors from any step are reported here. This includes a missing DepartmentID
                // setting, whose empty default makes int.Parse throw.
                await DisplayAlert(T("Title.Error message"), e.Message, T("Button.Ok"));
            }
            finally
            {
                // Runs on success and failure. Through the PropertyChanged handler, it also
                // recomputes the button state.
                Model.IsBusy = false;
            }
        }

        /// <summary>
        /// Passes the stored outcome to the waiting caller once the base view reports the page as
        /// popped.
        /// </summary>
        protected override void OnPopped()
        {
            _tcs.SetResult(_result);
        }
    }
}
