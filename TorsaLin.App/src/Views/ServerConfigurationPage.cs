/*
 * Builds a setup page that turns a server configuration into a session and then opens the main
 * page. A configuration reaches ProcessAppConfiguration by one of four paths: the login button,
 * which builds section-and-key text from the entry fields; a scanned QR code through ReadQR; a
 * barcode event; or the built-in demo text, from the demo button or automatically on first
 * appearance in demo mode. While it is processed, the view model's IsBusy hides the inputs and
 * buttons through bindings and shows the activity indicator and status text. The result is stored
 * in Settings before the main page is shown.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Scandit.BarcodePicker.Unified.Abstractions;
using Xamarin.Forms;
using TorsaLin.Barcode;
using TorsaLin.Helpers;
using TorsaLin.ValueConverters;

namespace TorsaLin.Views
{
	class ServerConfigurationPage : BaseView
	{
		/// <summary>
		/// Shared binding context: its IsBusy and Status control whether the entries, buttons,
		/// indicator and status label are visible, and what the status label says.
		/// </summary>
		TorsaLin.ViewModels.IsBusyViewModel model;
		/// <summary>
		/// Makes the automatic demo login in OnAppearing run only the first time the page appears,
		/// not when the user navigates back to it.
		/// </summary>
		private bool _appeared;
		/// <summary>
		/// The entry fields are created only outside demo mode; in demo mode they stay null.
		/// </summary>
		readonly Entry _url;
		readonly Entry _client;
		readonly Entry _password;
		readonly Entry _userId;
		readonly Entry _terminalId;

		public ServerConfigurationPage()
		{
			// IsBusy starts true in demo mode. The scan, demo and login controls therefore start
			// hidden and the indicator spins until ProcessAppConfiguration clears IsBusy.
			model = new ViewModels.IsBusyViewModel { Title = Application.Options.Product, IsBusy = Settings.IsDemo };
			BindingContext = model;

			var topStackLayout = new StackLayout { 
				Children =
				{
					new Label
					{
						Text = T("Text.ConfigureViewTitle", Application.Options.Product),
						FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
						FontAttributes = FontAttributes.Bold,
					},
					new Label
					{
						Text = T(Device.RuntimePlatform == "iOS" ? "Text.ConfigureViewDetailIOS" : "Text.ConfigureViewDetail"),
						FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
					},
				},
				Padding = 10
			};

			// Scanning is offered only outside demo mode; in demo mode the configuration comes
			// from the built-in text.
			if (!Settings.IsDemo)
			{
				var scanButton = new Button
				{
					Text = T("Button.ScanQR"),
					Command = new Command(obj => ReadQR()),
				};
				// NegateBooleanConverter hides the button while IsBusy is true, so it is not shown
				// while a configuration is being processed.
				scanButton.SetBinding(VisualElement.IsVisibleProperty, "IsBusy", BindingMode.OneWay, new NegateBooleanConverter());
				topStackLayout.Children.Add(scanButton);
			}

			// The demo button is added on iOS, or on any platform when demo mode is already on.
			if (Device.RuntimePlatform == Device.iOS || Settings.IsDemo)
			{
				var demoButton = new Button
				{
					Text = L10N.GetText("Button.Demo"),
					Command = new Command(obj =>
						{
							// Demo mode is switched on and the business layer is initialized
							// before the demo configuration is parsed and processed.
							Settings.IsDemo = true;
							Data.BusinessLayer.Initialize();

							var appConfiguration = Helpers.AppConfigurationHelper.Parse(@"
[SolviTo]
URL=https://cloud02.example/SolviTo/DataService
Client=Test AS
Password=<demo-password>
UserID=1
TerminalID=1");
						// Parse may return null. Only a parsed configuration is passed on, because
						// ProcessAppConfiguration throws on null.
						if (appConfiguration != null)
							ProcessAppConfiguration(appConfiguration);
						}),
				};
				demoButton.SetBinding(VisualElement.IsVisibleProperty, "IsBusy", BindingMode.OneWay, new NegateBooleanConverter());
				topStackLayout.Children.Add(demoButton);
			}

			var activityIndicator = new Xamarin.Forms.ActivityIndicator();
			activityIndicator.SetBinding(Xamarin.Forms.ActivityIndicator.IsRunningProperty, "IsBusy");
			activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
			topStackLayout.Children.Add(activityIndicator);

			var statusLabel = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand };
			statusLabel.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
			statusLabel.SetBinding(Label.TextProperty, "Status");
			topStackLayout.Children.Add(statusLabel);

			// Manual entry and login exist only outside demo mode; OnBarcodeEvent checks the same
			// flag before writing to these fields.
			if (!TorsaLin.Helpers.Settings.IsDemo)
			{
				_url = new Entry { Placeholder = T("Placeholder.URL"), Keyboard = Keyboard.Url };
				_url.SetBinding(VisualElement.IsVisibleProperty, "IsBusy", BindingMode.OneWay, new NegateBooleanConverter());
				topStackLayout.Children.Add(_url);

				_client = new Entry { Placeholder = T("Placeholder.Client") };
				_client.SetBinding(VisualElement.IsVisibleProperty, "IsBusy", BindingMode.OneWay, new NegateBooleanConverter());
				topStackLayout.Children.Add(_client);

				_password = new Entry { Placeholder = T("Placeholder.Password") };
				_password.SetBinding(VisualElement.IsVisibleProperty, "IsBusy", BindingMode.OneWay, new NegateBooleanConverter());
				topStackLayout.Children.Add(_password);

				// The numeric keyboard does not guarantee digits; the text is still checked with
				// int.TryParse at login.
				_userId = new Entry { Placeholder = T("Placeholder.User ID"), Keyboard = Keyboard.Numeric };
				_userId.SetBinding(VisualElement.IsVisibleProperty, "IsBusy", BindingMode.OneWay, new NegateBooleanConverter());
				topStackLayout.Children.Add(_userId);

				_terminalId = new Entry { Placeholder = T("Placeholder.Terminal ID"), Keyboard = Keyboard.Numeric };
				_terminalId.SetBinding(VisualElement.IsVisibleProperty, "IsBusy", BindingMode.OneWay, new NegateBooleanConverter());
				topStackLayout.Children.Add(_terminalId);

				var loginButton = new Button
				{
					Text = T("Button.Login"),
					Command = new Command(obj =>
					{
						// Produces the same section-and-key text as the QR and demo paths, so
						// every path goes through AppConfigurationHelper.Parse.
						var appConfigurationSb = new System.Text.StringBuilder();
						appConfigurationSb.AppendLine("[SolviTo]");
						appConfigurationSb.AppendLine("URL=" + _url.Text);
						appConfigurationSb.AppendLine("Client=" + _client.Text);
						appConfigurationSb.AppendLine("Password=" + _password.Text);

						// The UserID and TerminalID lines are written only when the text parses as
						// an int. For example, "12" gives UserID=12, while "" or "abc" leaves the
						// line out.
						if (!string.IsNullOrWhiteSpace(_userId.Text) && int.TryParse(_userId.Text, out int userId))
							appConfigurationSb.AppendLine(string.Format("UserID={0}", userId));
						if (!string.IsNullOrWhiteSpace(_terminalId.Text) && int.TryParse(_terminalId.Text, out int terminalId))
							appConfigurationSb.AppendLine(string.Format("TerminalID={0}", terminalId));
						var appConfiguration = Helpers.AppConfigurationHelper.Parse(appConfigurationSb.ToString());

						ProcessAppConfiguration(appConfiguration);
					}),
				};
				loginButton.SetBinding(VisualElement.IsVisibleProperty, "IsBusy", BindingMode.OneWay, new NegateBooleanConverter());

				topStackLayout.Children.Add(loginButton);
			}

			var topScrollView = new ScrollView
			{
				Orientation = ScrollOrientation.Vertical,
				Content = topStackLayout,
			};

			Content = topScrollView;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			if (!_appeared)
			{
				_appeared = true;

				if (Settings.IsDemo)
				{
					// Runs on the main thread. The 1500 ms delay lets the page and its spinning
					// indicator show before the demo login starts.
					Device.BeginInvokeOnMainThread(async () =>
					{
						await Task.Delay(1500);

						var appConfiguration = Helpers.AppConfigurationHelper.Parse(@"
[SolviTo]
URL=https://cloud02.example/SolviTo/DataService
Client=Test AS
Password=<demo-password>
UserID=1
TerminalID=1");
						if (appConfiguration != null)
							ProcessAppConfiguration(appConfiguration);
					});
				}
			}
		}

		/// <summary>
		/// Handles barcodes delivered to the view. A parsed SolviTo configuration is first copied
		/// into the entry fields, with null IDs shown as empty text, and is then processed; the
		/// base handler runs in every case afterwards.
		/// </summary>
		protected override Task OnBarcodeEvent(Barcode.Barcode barcode)
		{
			// Skipped in demo mode, where the entry fields are null.
			if (!TorsaLin.Helpers.Settings.IsDemo)
			{
				var appConfiguration = Helpers.AppConfigurationHelper.Parse(barcode.BarcodeData);
				if (appConfiguration is SolviToConfiguration solviToConfiguration)
				{
					_url.Text = solviToConfiguration.Uri;
					_client.Text = solviToConfiguration.ClientName;
					_password.Text = solviToConfiguration.ClientPassword;
					_userId.Text = solviToConfiguration.UserID?.ToString() ?? string.Empty;
					_terminalId.Text = solviToConfiguration.TerminalID?.ToString() ?? string.Empty;
				}
				if (appConfiguration != null)
					ProcessAppConfiguration(appConfiguration);
			}

			return base.OnBarcodeEvent(barcode);
		}

		public async void ReadQR()
		{
			// Opens the scanner page; a null result leaves the page unchanged.
			var data = await BarcodeScanner.Scan(Navigation, "", "");

			if (data != null)
			{
				var appConfiguration = Helpers.AppConfigurationHelper.Parse(data);
				if (appConfiguration != null)
					ProcessAppConfiguration(appConfiguration);

				if (appConfiguration is SolviToConfiguration solviToConfiguration)
				{
					_url.Text = solviToConfiguration.Uri;
					_client.Text = solviToConfiguration.ClientName;
					_password.Text = solviToConfiguration.ClientPassword;
					_userId.Text = solviToConfiguration.UserID?.ToString() ?? string.Empty;
					_terminalId.Text = solviToConfiguration.TerminalID?.ToString() ?? string.Empty;
				}
			}
		}

		/// <summary>
		/// Being async void, callers cannot await it. Failures inside the try are shown to the user
		/// as an alert rather than passed back.
		/// </summary>
		public async void ProcessAppConfiguration(IAppConfiguration appConfiguration)
		{
			if (appConfiguration == null)
				throw new ArgumentNullException(nameof(appConfiguration));

			try
			{
				// Clears any old status before IsBusy hides the inputs. The finally block resets
				// IsBusy on every exit, including the early returns.
				model.Status = "";
				model.IsBusy = true;

				if (appConfiguration is SolviToConfiguration solviToConfiguration)
				{
					// UserMode None fetches the terminal configuration and logs in. Any other mode
					// only tests the connection and stores the server settings with IsLoggedIn
					// false and no terminal configuration.
					if (solviToConfiguration.UserMode == UserMode.None)
					{
						// The callback writes progress text into model.Status, which the status
						// label shows.
						var terminalConfiguration = await Sync.SolviToClient.GetTerminalConfiguration(solviToConfiguration, (status) => { model.Status = status; });
						if (terminalConfiguration == null)
						{
							await DisplayAlert(T("Title.Terminal configuration"), T("Text.TerminalConfigurationNotFound"), T("Button.Ok"));
							return;
						}

						// A terminal configuration made for a different application ID is
						// rejected, and nothing is stored.
						if (terminalConfiguration.ApplicationID != TorsaLin.ProductInformation.ApplicationID)
						{
							await DisplayAlert(T("Title.Terminal configuration"), T("Text.InvalidTerminalConfiguration"), T("Button.Ok"));
							return;
						}

						await DisplayAlert(T("Title.Terminal configuration"), T("Text.FoundTerminalConfiguration", terminalConfiguration.Name), T("Button.Ok"));

						// Settings are written only after the user dismisses the confirmation
						// alert.
						Settings.IsLoggedIn = true;
						Settings.AppConfiguration = appConfiguration;
						Settings.TerminalConfiguration = terminalConfiguration.ConfigData;

						// The name, ID and modified time are stored before Reload and ShowMainPage
						// run.
						Application.Instance.LocalConfiguration.SetDateTime("TerminalConfiguration.Modified", terminalConfiguration.Modified);
						Application.Instance.LocalConfiguration.SetString("TerminalConfiguration.Name", terminalConfiguration.Name);
						Application.Instance.LocalConfiguration.SetInteger("TerminalConfiguration.ID", terminalConfiguration.ID);
						TerminalConfiguration.Reload();
						Application.Instance.ShowMainPage();
					}
					else
					{
						// A failed test becomes an exception, which the catch below shows as an
						// error alert with its localized message.
						if (!await Sync.SolviToClient.TestCommunication(solviToConfiguration, (status) => { model.Status = status; }))
							throw new Exception(L10N.GetText("Error.Unable to login to server"));

						Settings.IsLoggedIn = false;
						Settings.AppConfiguration = appConfiguration;
						Settings.TerminalConfiguration = null;
						Application.Instance.ShowMainPage();
					}
				}
				else if (appConfiguration is RalveNixConfiguration ralveNixConfiguration)
				{
					Settings.IsLoggedIn = true;
					Settings.AppConfiguration = appConfiguration;
					// The RalveNix configuration skips the server calls. It uses the
					// built-in default terminal configuration with ID 0, timestamped now.
					Settings.TerminalConfiguration = Application.Options.DefaultTerminalConfiguration;

					Application.Instance.LocalConfiguration.SetDateTime("TerminalConfiguration.Modified", DateTime.Now);
					Application.Instance.LocalConfiguration.SetString("TerminalConfiguration.Name", "RalveNix");
					Application.Instance.LocalConfiguration.SetInteger("TerminalConfiguration.ID", 0);
					TerminalConfiguration.Reload();
					Application.Instance.ShowMainPage();
				}
			}
			catch (Exception ex)
			{
				// Shows the exception message; the finally block then makes the inputs visible
				// again.
				await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
			}
			finally
			{
				model.IsBusy = false;
			}

		}
	}
}
