/*
 * A page that scans for Bluetooth LE devices, lists only those carrying a particular two-byte
 * advertisement record, and hands the user's pick back to the caller. The constructor builds the
 * list and status label, both bound to a nested view model. OnAppearing subscribes to adapter
 * events and starts a scan. Each discovered device is added to the list or refreshes its existing
 * row on the main thread. A confirmed selection is stored and the page popped, and OnPopped then
 * cancels the scan and completes the caller's task with that device, or with null if none was
 * chosen.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Xamarin.Forms;
using TorsaLin.ValueConverters;

namespace TorsaLin.Views
{
	internal class SelectRfidReaderPage : BaseView
	{
		/// <summary>
		/// Supplied by the caller and completed in OnPopped, which is how the caller learns the
		/// outcome.
		/// </summary>
		readonly TaskCompletionSource<IDevice> _tcs;
		readonly SelectRfidReaderViewModel _model;
		readonly IBluetoothLE _bluetoothLE;
		readonly IAdapter _adapter;
		/// <summary>
		/// Stays null unless the user confirms a row, so leaving the page without choosing yields
		/// null.
		/// </summary>
		IDevice _selectedDevice;
		/// <summary>
		/// Replaced on every Scan, so OnPopped cancels only the most recent scan.
		/// </summary>
		CancellationTokenSource _cancellationTokenSource;

		public SelectRfidReaderPage(TaskCompletionSource<IDevice> tcs) : base()
		{
			_tcs = tcs;

			_model = new SelectRfidReaderViewModel { Title = T("Select RFID reader") };
			BindingContext = _model;

			_bluetoothLE = CrossBluetoothLE.Current;
			_adapter = CrossBluetoothLE.Current.Adapter;
			// Invokes the handler directly with the current state, so the status text and CanScan
			// are correct before any StateChanged event arrives; the handler ignores the null
			// sender.
			BluetoothStateChanged(null, new BluetoothStateChangedArgs(Plugin.BLE.Abstractions.Contracts.BluetoothState.Unknown, _bluetoothLE.State));

			var layout = new StackLayout();

			var itemTemplate = new DataTemplate(typeof(DeviceListItemCell));
			itemTemplate.SetBinding(DeviceListItemCell.IDProperty, "Id");
			itemTemplate.SetBinding(DeviceListItemCell.NameProperty, "Name");
			itemTemplate.SetBinding(DeviceListItemCell.RssiProperty, "Rssi");
			var deviceListView = new ListView { HasUnevenRows = true, ItemTemplate = itemTemplate };
			deviceListView.SetBinding(ListView.ItemsSourceProperty, "Devices");
			deviceListView.ItemSelected += ListViewDeviceSelected;
			layout.Children.Add(deviceListView);

			var lblStatus = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				FontSize = FontSize.Medium,
				HorizontalTextAlignment = TextAlignment.Center,
				FontAttributes = FontAttributes.Bold
			};
			lblStatus.SetBinding(Label.TextProperty, "Status");
			lblStatus.SetBinding(Label.TextColorProperty, "IsBluetoothOn", converter: new BooleanToColorConverter(Color.Red, Color.Green));
			layout.Children.Add(lblStatus);

			Content = layout;

			var btnScan = new Button { Text = T("Scan"), Command = new Command(Scan) };
			// The Scan button is enabled only while Bluetooth is on and no scan is running; the
			// view model re-raises CanScan when either input changes.
			btnScan.SetBinding(Button.IsEnabledProperty, nameof(_model.CanScan));
			ButtonBar.Add(btnScan, ButtonColor.Color.ClearAll);
		}

		async void ListViewDeviceSelected(object sender, SelectedItemChangedEventArgs e)
		{
			var lv = sender as ListView;
			var vm = e.SelectedItem as DeviceListItemViewModel;
			if (vm != null)
			{
				var dialogResult = await DisplayAlert(_model.Title, 
					T("Do you want to use the selected reader?"),
					T("Yes"), T("No"));
				if (dialogResult)
				{
					_selectedDevice = vm.Device;
					// Popping runs OnPopped, which passes _selectedDevice to the waiting caller.
					await Navigation.PopAsync(false);
				}
			}

			// Clearing the selection lets the same row be tapped again after "No"; the
			// ItemSelected event this raises has a null item and is skipped by the null check.
			lv.SelectedItem = null;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Paired with the unsubscriptions in OnDisappearing, so events stop reaching the page
			// once it is hidden.
			_bluetoothLE.StateChanged += BluetoothStateChanged;
			_adapter.DeviceDiscovered += BluetoothDeviceDiscovered;
			Scan();
		}

		protected override void OnDisappearing()
		{
			_adapter.DeviceDiscovered -= BluetoothDeviceDiscovered;
			_bluetoothLE.StateChanged -= BluetoothStateChanged;
			base.OnDisappearing();
		}

		/// <summary>
		/// IsBusy stays true for the whole awaited scan, which disables the Scan button; a failure
		/// is shown as an alert, and finally resets IsBusy in both cases.
		/// </summary>
		async void Scan()
		{
			try
			{
				_model.IsBusy = true;
				// Clearing first means the list shows only devices seen during this scan.
				_model.Devices.Clear();
				_cancellationTokenSource = new CancellationTokenSource();
				// No service or device filter is passed here, so the filtering is done in
				// BluetoothDeviceDiscovered.
				await _adapter.StartScanningForDevicesAsync(null, null, false, _cancellationTokenSource.Token);
			}
			catch (Exception ex)
			{
				await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
			}
			finally
			{
				_model.IsBusy = false;
			}
		}

		protected override void OnPopped()
		{
			_cancellationTokenSource?.Cancel();
			_tcs.SetResult(_selectedDevice);
		}

		void BluetoothDeviceDiscovered(object sender, DeviceEventArgs e)
		{
			// Accepts a device only if one of its advertisement records is exactly two bytes long
			// and equal to 0x98, 0x00; every other device is ignored.
			if (e.Device.AdvertisementRecords.Where(x => x.Data.Length == 2).Where(x => x.Data[0] == 0x98 && x.Data[1] == 0x00).Any())
			{
				// The discovery event can arrive off the UI thread, and the ObservableCollection
				// bound to the ListView must be changed on the main thread.
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
				{
					// Matching on Id keeps repeated reports of the same device to one row,
					// refreshing its RSSI and name instead of adding a duplicate.
					var updateDevice = (from d in _model.Devices where d.Id == e.Device.Id select d).FirstOrDefault();
					if (updateDevice != null)
					{
						updateDevice.Update(e.Device);
					}
					else
					{

						_model.Devices.Add(new DeviceListItemViewModel(e.Device));
					}
				});
			}
		}

		void BluetoothStateChanged(object sender, BluetoothStateChangedArgs e)
		{
			// For example, a state of On gives "Bluetooth: On".
			_model.Status = "Bluetooth: " + e.NewState.ToString();
			_model.IsBluetoothOn = e.NewState == Plugin.BLE.Abstractions.Contracts.BluetoothState.On;
		}

		internal class SelectRfidReaderViewModel : ViewModels.IsBusyViewModel
		{
			bool _isBluetoothOn;
			public bool IsBluetoothOn
			{
				get { return _isBluetoothOn; }
				set
				{
					SetProperty(ref _isBluetoothOn, value);
					// CanScan is computed from this field, so bindings on it must be notified as
					// well.
					OnPropertyChanged(nameof(CanScan));
				}
			}

			public bool CanScan => _isBluetoothOn && !IsBusy;

			ObservableCollection<DeviceListItemViewModel> _devices = new ObservableCollection<DeviceListItemViewModel>();
			public ObservableCollection<DeviceListItemViewModel> Devices
			{
				get { return _devices; }
				set { SetProperty(ref _devices, value); }
			}

			/// <summary>
			/// IsBusy is declared in the base class, so CanScan is re-raised from here; the nested
			/// call passes a different name, so the recursion ends after one level.
			/// </summary>
			public override void OnPropertyChanged([CallerMemberName]string propertyName = "")
			{
				base.OnPropertyChanged(propertyName);
				if (propertyName == nameof(IsBusy))
				{
					OnPropertyChanged(nameof(CanScan));
				}
			}
		}

		internal class DeviceListItemCell : ViewCell
		{
			public static readonly BindableProperty IDProperty = BindableProperty.Create(
				"ID",
				typeof(Guid),
				typeof(DeviceListItemCell),
				default(Guid),
				BindingMode.OneWay);

			public static readonly BindableProperty NameProperty = BindableProperty.Create(
				"Name",
				typeof(string),
				typeof(DeviceListItemCell),
				"",
				BindingMode.OneWay);

			public static readonly BindableProperty RssiProperty = BindableProperty.Create(
				"Rssi",
				typeof(int),
				typeof(DeviceListItemCell),
				0,
				BindingMode.OneWay);

			private readonly Label lblName;
			private readonly Label lblId;
			private readonly Label lblRssi;

			public Guid ID
			{
				get { return (Guid)GetValue(IDProperty); }
				set { SetValue(IDProperty, value); }
			}

			public string Name
			{
				get { return (string)GetValue(NameProperty); }
				set { SetValue(NameProperty, value); }
			}

			public int Rssi
			{
				get { return (int)GetValue(RssiProperty); }
				set { SetValue(RssiProperty, value); }
			}

			public DeviceListItemCell() : base()
			{
				var grid = new Grid
				{
					Padding = 5,
					ColumnSpacing = 10,
					HorizontalOptions = LayoutOptions.Fill,
					RowDefinitions =
					{
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto }
					},
					ColumnDefinitions =
					{
						new ColumnDefinition { Width= GridLength.Star},
						new ColumnDefinition { Width= GridLength.Auto }
					}
				};

				lblName = new Label
				{
					FontSize = FontSize.Medium,
					FontAttributes = FontAttributes.Bold,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				grid.Children.Add(lblName, 0, 0);

				lblRssi = new Label
				{
					FontSize = FontSize.Medium,
					FontAttributes = FontAttributes.Bold,
					VerticalTextAlignment = TextAlignment.Center
				};
				grid.Children.Add(lblRssi, 1, 0);
				
				lblId = new Label
				{
					FontSize = FontSize.Small,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				// Spans columns 0 to 1 of the second row, placing the Id under both the name and
				// the RSSI.
				grid.Children.Add(lblId, 0, 2, 1, 2);

				View = grid;
			}

			/// <summary>
			/// The labels are not bound; each one is copied from its bindable property whenever
			/// that property changes.
			/// </summary>
			protected override void OnPropertyChanged([CallerMemberName]string propertyName = null)
			{
				base.OnPropertyChanged(propertyName);
				if (propertyName == NameProperty.PropertyName)
				{
					lblName.Text = Name;
				}
				else if (propertyName == IDProperty.PropertyName)
				{
					lblId.Text = ID.ToString();
				}
				else if (propertyName == RssiProperty.PropertyName)
				{
					lblRssi.Text = Rssi.ToString();
				}
			}
		}

		/// <summary>
		/// Every property reads through to the wrapped device, so values stay current only if
		/// Update is called to raise change notifications.
		/// </summary>
		internal class DeviceListItemViewModel : INotifyPropertyChanged
		{
			public IDevice Device { get; private set; }

			public Guid Id => Device.Id;

			public bool IsConnected => Device.State == Plugin.BLE.Abstractions.DeviceState.Connected;

			public int Rssi => Device.Rssi;

			public string Name => Device.Name;

			public DeviceListItemViewModel(IDevice device)
			{
				Device = device;
			}

			/// <summary>
			/// Raises changes for Name, IsConnected and Rssi but not Id, since rows are only
			/// updated with a device of the same Id.
			/// </summary>
			public void Update(IDevice newDevice = null)
			{
				if (newDevice != null)
				{
					Device = newDevice;
				}
				
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name"));
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsConnected"));
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Rssi"));
			}

			public event PropertyChangedEventHandler PropertyChanged;
		}
	}
}
