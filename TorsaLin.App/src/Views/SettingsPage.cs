/*
 * Shows a settings menu whose buttons each push a setup page onto the navigation stack with
 * animation off. The RFID reader button is added only when Bluetooth LE is available at the time
 * the page is built.
 */
using System;
using Plugin.BLE;
using Xamarin.Forms;

namespace TorsaLin.Views
{
	public class SettingsPage : BaseView
	{
		public SettingsPage()
		{
			BindingContext = new ViewModels.BaseViewModel() { Title = L10N.GetText("Title.Settings") };

			var topStackLayout = new StackLayout();

			topStackLayout.Children.Add(new Button { Text = T("Company setup"), Command = new Command(async obj => await Navigation.PushAsync(new CompanySetupPage(), false)) });
			topStackLayout.Children.Add(new Button { Text = T("DefaultValues"), Command = new Command(async obj => await Navigation.PushAsync(new DefaultSetupPage(), false)) });
			topStackLayout.Children.Add(new Button { Text = T("Language"), Command = new Command(async obj => await Navigation.PushAsync(new LanguageSetupPage(), false)) });
			// Availability is checked once, in the constructor.
			if (CrossBluetoothLE.Current.IsAvailable)
				topStackLayout.Children.Add(new Button { Text = T("RFID reader"), Command = new Command(async obj => await Navigation.PushAsync(new RfidReaderSetupPage(), false)) });

			Content = topStackLayout;
		}

		/// <summary>
		/// Each of these pushes the same page as the matching button above, with animation off.
		/// </summary>
		async void OnClickConfigurationCommand() => await Navigation.PushAsync(new CompanySetupPage(), false);
		async void OnClickDefaultSetupCommand() => await Navigation.PushAsync(new DefaultSetupPage(), false);
		async void OndClickLanguageCommand() => await Navigation.PushAsync(new LanguageSetupPage(), false);
		async void OnClickRfidReaderCommand() => await Navigation.PushAsync(new RfidReaderSetupPage(), false);
	}
}
