/*
 * Builds a scrollable about screen in the constructor from application options, Settings and
 * terminal configuration. It stacks a header grid, device and licence details, action buttons and
 * a server configuration grid. Which blocks appear is decided once at construction, so the page
 * does not change if Settings change while it is open. The deactivate and release buttons reset
 * Settings and then call Application.Instance.ShowMainPage. The helper at the end adds one
 * label/value row per call to the server grid.
 */
using System;
using System.Text;
using Xamarin.Forms;
using TorsaLin.SoftwareManagement;
using TorsaLin.Sync;
using TorsaLin.Utils;
using TorsaLin.DependencyServices;
using TorsaLin.Helpers;

namespace TorsaLin.Views
{
	public class AboutPage : BaseView
	{
		/// <summary>
		/// Counts taps on the logo for the life of the page. It is never reset, so once it reaches
		/// 5, every further tap pushes another VerifyImagesPage.
		/// </summary>
		int _clickCount;

		public AboutPage()
		{
			Title = T("Title.About");

			var stack = new StackLayout {
				Padding = 10,
			};

			Content = new ScrollView {
				Content = stack,
			};

			// Labels take the star-sized first column and the logo sits in the auto-sized second
			// column.
			var grid = new Grid {
				HorizontalOptions = LayoutOptions.Fill,
				ColumnSpacing = 0,
				RowSpacing = 5,
				Padding = 0,
				ColumnDefinitions = {
					new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition{ Width = GridLength.Auto },
				}
			};
			stack.Children.Add(grid);

			// Next free row in the header grid. Each label placed with line++ also adds one Auto
			// row definition to match.
			int line = 0;

			// UWP loads the logo from its Assets path; every other platform uses the launcher icon
			// file.
			var logo = new Image {
				Source = ImageSource.FromFile(Device.RuntimePlatform == "UWP" ? "Assets/Square44x44Logo.png" : "ic_launcher.png"),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Start,
			};

			logo.GestureRecognizers.Add(new TapGestureRecognizer {
				Command = new Command(async () => {
					_clickCount++;
					// Taps 1 to 4 do nothing, while tap 5 and each later tap push a page without
					// animation.
					if (_clickCount >= 5) {
						var page = new VerifyImagesPage();
						await Navigation.PushAsync(page, false);
					}
				})
			});
			grid.Children.Add(logo, 1, 0);
			// The logo spans three rows so it sits beside the first three header lines, whether or
			// not the TMA lines are present.
			Grid.SetRowSpan(logo, 3);

			var productInfo = new Label {
				Text = $"{Application.Options.Product} v{Application.Options.Version}",
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
			};
			grid.Children.Add(productInfo, 0, line++);
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			if (Application.Options.ApplicationType == ApplicationType.TMA) {
				var poweredBy = new Label {
					Text = T("Text.Powered by"),
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				};
				grid.Children.Add(poweredBy, 0, line++);
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var tmaInfo = new Label {
					Text = $"{ProductInformation.Product} v{ProductInformation.InformationalVersion}",
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				};
				grid.Children.Add(tmaInfo, 0, line++);
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}

			var companyText = new Label {
				Text = ProductInformation.Company,
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
			};
			grid.Children.Add(companyText, 0, line++);
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var copyText = new Label {
				Text = ProductInformation.Copyright,
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
			};
			grid.Children.Add(copyText, 0, line++);
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });


			// The update button needs updates not disabled in options, the Toolbar.About.Update
			// switch (default true), and a configured, activated device. Even then it is created
			// only on Android.
			if (!Application.Options.DisableUpdate && TerminalConfiguration.System.GetBoolean("Toolbar.About.Update", true) && Settings.IsConfigured && Settings.IsActivated) {
				if (Device.RuntimePlatform == Device.Android) {
					var updateButton = new Button {
						Text = T("Button.Check for update"),

						Command = new Command(async () => {
							await SyncManager.CheckForUpdate(Navigation);
						})
					};
					grid.Children.Add(updateButton, 0, line++);
					grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
					// Spans both columns so the button is not confined to the label column.
					Grid.SetColumnSpan(updateButton, 2);
				}
			}

			// Device details go into the outer stack below the grid, not into the grid.
			stack.Children.Add(new Label {
				Text = T("Label.Device ID"),
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
			});
			stack.Children.Add(new Label {
				Text = DependencyService.Get<IDeviceInfo>().DeviceID,
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
			});

			if (Settings.IsActivated && Application.Options.LicenseCheck) {
				// Demo activations skip unit name, licence key and agreement date.
				if (!Settings.IsDemo) {
					stack.Children.Add(new Label {
						Text = T("Label.Unit name"),
						FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
						FontAttributes = FontAttributes.Bold,
					});
					stack.Children.Add(new Label {
						Text = Settings.LicenseUnitName,
						FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
					});
					stack.Children.Add(new Label {
						Text = T("Label.License key"),
						FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
						FontAttributes = FontAttributes.Bold,
					});
					stack.Children.Add(new Label {
						Text = Settings.LicenseKey,
						FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
					});
					// MinValue means no agreement date is stored. Otherwise the date is converted
					// to local time and shown in short date format.
					if (Settings.LicenseAgreementDate != DateTime.MinValue) {
						stack.Children.Add(new Label {
							Text = T("Label.License agreement expiration date"),
							FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
							FontAttributes = FontAttributes.Bold,
						});
						stack.Children.Add(new Label {
							Text = Settings.LicenseAgreementDate.ToLocalTime().ToString("d"),
							FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
						});
					}
				}
			}

			if (Settings.IsActivated && Application.Options.LicenseCheck) {
				if (TerminalConfiguration.System.GetBoolean("Toolbar.About.Deactivate", true)) {
					stack.Children.Add(new Button {
						Text = T(Settings.IsDemo ? "Button.ReleaseDemo" : "Button.Deactivate"),

						Command = new Command(async () => {
							// A demo is released without asking; a real licence needs the user to
							// confirm first.
							if (Settings.IsDemo || await DisplayAlert(T("Title.Deactivate"), T("Text.Deactivate"), T("Button.Ok"), T("Button.Cancel"))) {
								try {
									await SoftwareManagementClient.DeactivateDevice(new Identification {
										ComputerID = DependencyService.Get<IDeviceInfo>().DeviceID,
										LicenseKey = Settings.LicenseKey
									});
									// Settings change only after the server call returns. If the
									// call throws, the error is only logged and the device stays
									// activated.
									Settings.IsActivated = false;
									// Releasing a demo also drops both cached configurations and
									// resets LastFullUpdate to MinValue.
									if (Settings.IsDemo) {
										Settings.IsDemo = false;
										Settings.AppConfiguration = null;
										Settings.TerminalConfiguration = null;
										Settings.LastFullUpdate = DateTime.MinValue;
									}
									Application.Instance.ShowMainPage();
								} catch (Exception ex) {
									Log.Error(ex, "Unable to deactivate");
								}
							}
						})
					});
				}
			}

			// This iOS demo button clears demo state locally, with no server call, no confirmation
			// and no change to IsActivated.
			if (Settings.IsDemo && Device.RuntimePlatform == Device.iOS) {
				stack.Children.Add(new Button {
					Text = T("Button.ReleaseDemo"),

					Command = new Command(() => {
						// The flag is rechecked at tap time because it may have changed since the
						// page was built. ShowMainPage runs either way.
						if (Settings.IsDemo) {
							Settings.IsDemo = false;
							Settings.AppConfiguration = null;
							Settings.TerminalConfiguration = null;
							Settings.LastFullUpdate = DateTime.MinValue;
						}
						Application.Instance.ShowMainPage();
					})
				});
			}

			// Server details are shown only for an activated, configured non-demo device whose
			// AppConfiguration is a SolviToConfiguration. Any other configuration type shows
			// nothing here.
			if (Settings.IsActivated && Settings.IsConfigured && !Settings.IsDemo) {
				var solviToConfiguration = Settings.AppConfiguration as SolviToConfiguration;
				if (solviToConfiguration != null) {
					var infoContent = new Grid {
						HorizontalOptions = LayoutOptions.Fill,
						ColumnDefinitions = {
							new ColumnDefinition{ Width = GridLength.Auto },
							new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
						},
						RowDefinitions = {
							new RowDefinition{ Height = GridLength.Auto },
						},
						ColumnSpacing = 10,
						RowSpacing = 5,
						Padding = new Thickness(0, 10, 0, 0),
					};
					var content = new Label { Text = T("Text.Configuration") };
					content.HorizontalOptions = LayoutOptions.CenterAndExpand;
					content.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
					content.FontAttributes = FontAttributes.Bold;
					infoContent.Children.Add(content, 0, 0);
					Grid.SetColumnSpan(content, 2);

					// Row 0 holds the heading, so info rows start at 1 and each helper call
					// consumes one row.
					int current = 1;
					AddServerConfigurationInfo(infoContent, T("Label.Type"), "SolviTo", current++);
					AddServerConfigurationInfo(infoContent, T("Label.Url"), solviToConfiguration.Uri, current++);
					AddServerConfigurationInfo(infoContent, T("Label.Client"), solviToConfiguration.ClientName, current++);
					// Login-dependent rows are added only when their values exist, so current
					// tracks the real row count and later rows stay contiguous.
					if (Settings.IsLoggedIn) {
						if (solviToConfiguration.UserMode != UserMode.None) {
							AddServerConfigurationInfo(infoContent, T("Label.User Mode"), solviToConfiguration.UserMode.ToString(), current++);
							AddServerConfigurationInfo(infoContent, T("Label.User"), solviToConfiguration.UserName, current++);
						}
						if (solviToConfiguration.UserID != null) {
							AddServerConfigurationInfo(infoContent, T("Label.User ID"), solviToConfiguration.UserID.ToString(), current++);
						}
						if (solviToConfiguration.ExternalUserID != null) {
							AddServerConfigurationInfo(infoContent, T("Label.External User ID"), solviToConfiguration.ExternalUserID.ToString(), current++);
						}
						if (solviToConfiguration.TerminalID != null) {
							AddServerConfigurationInfo(infoContent, T("Label.Terminal ID"), solviToConfiguration.TerminalID.ToString(), current++);
						}
					}
					infoContent.AddSpacer(7);
					// Skips one row after the spacer. For example, with info rows 1 to 3 filled,
					// current becomes 5 and the terminal heading goes on row 5.
					current++;
					var terminalContent = new Label { Text = T("Title.Terminal configuration") };
					terminalContent.HorizontalOptions = LayoutOptions.CenterAndExpand;
					terminalContent.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
					terminalContent.FontAttributes = FontAttributes.Bold;
					// The heading row needs its own definition because it is added directly rather
					// than through the helper.
					infoContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
					infoContent.Children.Add(terminalContent, 0, current++);
					Grid.SetColumnSpan(terminalContent, 2);
					// Terminal values fall back to 0, an empty string and MinValue when local
					// configuration supplies nothing else.
					AddServerConfigurationInfo(infoContent, T("ID"), Application.Instance.LocalConfiguration.GetInteger("TerminalConfiguration.ID" , 0).ToString(), current++);
					// The terminal name row appears only for FT builds.
					if (Application.Options.ApplicationType == ApplicationType.FT) {
						AddServerConfigurationInfo(infoContent, T("Name"), Application.Instance.LocalConfiguration.GetString("TerminalConfiguration.Name", ""), current++);
					}
					AddServerConfigurationInfo(infoContent, T("Modified"), Application.Instance.LocalConfiguration.GetDateTime("TerminalConfiguration.Modified", DateTime.MinValue).ToString("g"), current++);
					stack.Children.Add(infoContent);
				}
			}
		}

		/// <summary>
		/// Adds one Auto row, with the bold label in column 0 and the value in column 1 at row top.
		/// Callers must pass consecutive top values so cells and row definitions stay aligned.
		/// </summary>
		void AddServerConfigurationInfo(Grid infoContent, string label, string value, int top)
		{
			infoContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			infoContent.Children.Add(new Label {
				Text = label,
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
			}, 0, top);
			infoContent.Children.Add(new Label {
				Text = value,
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
			}, 1, top);
		}
	}
}
