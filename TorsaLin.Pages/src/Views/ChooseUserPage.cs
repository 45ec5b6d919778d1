/*
 * Lets the operator pick a user and hands the choice back to the caller through the
 * TaskCompletionSource given to the constructor. A configured mode decides how the user is picked:
 * from a searchable list, by a chip ID typed or scanned as a barcode, or by an NFC tag. Every chip
 * ID path goes through VerfiyChipID, which looks up the user and pops the page when one is found.
 * OnPopped then completes the task with the selected user, which is null if nothing was chosen.
 */
using System.Linq;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.Views;
using Xamarin.Forms;
using Poz1.NFCForms.Abstract;
using System;
using TorsaLin.Barcode;

namespace TorsaLin.Pages.Views
{
    class ChooseUserPage : BaseView
    {

        /// <summary>
        /// Owned by the caller, who awaits it; completed once in OnPopped.
        /// </summary>
        private readonly TaskCompletionSource<IUser> _tcs;
        /// <summary>
        /// Set only by a list tap or a successful chip lookup, so it stays null when the page is
        /// left any other way.
        /// </summary>
        private IUser _selectedUser;
        private SearchBar _sb;
        private ListView _lvwList;
        private ExtendedEntry _entryChipID;
        private INfcForms _device;

        public ChooseUserPage(TaskCompletionSource<IUser> tcs)
        {
            _tcs = tcs;
            Title = T("ChooseUser");
            // The stored integer is cast straight to the enum, so a value matching no member falls
            // to default and no Content is built.
            var type = (ChooseUserType)TerminalConfiguration.System.GetInteger("ChooseUser.Type", (int)ChooseUserType.SelectUser);
            switch (type)
            {
                case ChooseUserType.SelectUser:
                    InitSelectUser();
                    break;

                case ChooseUserType.BarcodeChipID:
                    InitBarcodeChipID();
                    break;

                case ChooseUserType.NFCChipID:
                    InitNFCChipID();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// When no INfcForms implementation is registered, _device stays null, so OnAppearing never
        /// subscribes and only the fixed message is shown.
        /// </summary>
        void InitNFCChipID()
        {
            var wrap = GridExtensions.CreateGrid();

            _device = DependencyService.Get<INfcForms>();
            if (_device == null)
            {
                wrap.AddHeader("Choose user with NFC is not implemented");
            }
            else
            {
                wrap.AddHeader(T("Text.ScanNfcUserChipID"));
            }



            Content = new ScrollView { Content = wrap };
        }

        /// <summary>
        /// The first four bytes of the tag ID are read as an Int32 in platform byte order, and that
        /// number's decimal text is the chip ID. A tag ID shorter than four bytes makes
        /// BitConverter throw, and the exception text is shown in the alert.
        /// </summary>
        private async void DeviceOnNewTag(object sender, NfcFormsTag nfcFormsTag)
        {
            try
            {
                await VerfiyChipID(BitConverter.ToInt32(nfcFormsTag.Id, 0).ToString());
            }
            catch (Exception ex)
            {
                await DisplayAlert("Unsupported NFC", ex.Message, T("Cancel"));
            }
        }

        private void InitBarcodeChipID()
        {
            var wrap = GridExtensions.CreateGrid();
            wrap.AddHeader(T("Text.Scan User Chip ID"));
            Content = new ScrollView { Content = wrap };

            // Default mode reads scanner input into a text entry. Camera mode adds a Scan button
            // to the button bar instead.
            var type = TerminalConfiguration.System.GetInteger("Scanner.Type", (int)ScannerType.Default);
            switch (type)
            {
                case (int)ScannerType.Default:
                    _entryChipID = new ExtendedEntry { SelectAllOnFocus = true };
                    _entryChipID.Completed += async (s, e) =>
                    {
                        await VerfiyChipID(_entryChipID.Text?.Trim());
                        // Focus goes back to the entry after each lookup, so the next scan lands
                        // in it again.
                        _entryChipID?.Focus();
                    };

                    wrap.AddView("ChipID", _entryChipID);
                    break;

                case (int)ScannerType.CameraScanning:
                    var cmdScan = new Button
                    {
                        Text = T("Scan"),
                        Command = new Command(async () =>
                        {
                            var result = await BarcodeScanner.Scan(Navigation, "", "");
                            // A null scan result skips the lookup.
                            if (result != null)
                            {
                                await VerfiyChipID(result);
                            }
                        })
                    };

                    ButtonBar.Add(cmdScan, ButtonColor.Color.Primary);
                    break;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _entryChipID?.Focus();

            // Subscribing here and unsubscribing in OnDisappearing keeps the handler attached once
            // per appearance and stops tags being handled while the page is hidden.
            if (_device != null)
            {
                _device.NewTag += DeviceOnNewTag;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (_device != null)
            {
                _device.NewTag -= DeviceOnNewTag;
            }
        }

        protected override async Task OnBarcodeEvent(Barcode.Barcode barcode)
        {
            // The mode is read again on every barcode event, so barcodes are acted on only in
            // BarcodeChipID mode.
            var type = TerminalConfiguration.System.GetInteger("ChooseUser.Type", (int)ChooseUserType.SelectUser);
            if (type != (int)ChooseUserType.BarcodeChipID)
            {
                return;
            }

            await VerfiyChipID(barcode.BarcodeData?.Trim());
        }

        async Task VerfiyChipID(string id)
        {
            // Internal users are tried first, and external users only when that lookup returns
            // null.
            var user = (BusinessLayer.GetUserByChipID(id)) ?? (IUser)(BusinessLayer.GetExternalUserByChipID(id));

            if (user == null)
            {
                await DisplayAlert(T("Title.Error message"), T("Text.UserWithChipIDNotFound", id), T("Button.Ok"));
            }
            else
            {
                _selectedUser = user;
                // Popping without animation leads to OnPopped, which passes _selectedUser to the
                // caller.
                await Navigation.PopAsync(false);
            }
        }

        void InitSelectUser()
        {
            _sb = new ExtendedSearchBar();
            _sb.TextChanged += SearchTextChanged;
            _sb.SearchButtonPressed += SearchButtonPressed;

            _lvwList = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(UserCell)),
                ItemsSource = BusinessLayer.GetUsers()
            };
            _lvwList.ItemTapped += async (s, e) =>
            {
                // Items that are not User become null, so the caller receives null.
                _selectedUser = e.Item as User;
                await Navigation.PopAsync(false);
            };

            var layout = new StackLayout();
            layout.Children.Add(_sb);
            layout.Children.Add(_lvwList);

            Content = layout;
        }

        void SearchButtonPressed(object sender, EventArgs e)
        {
            if (sender is SearchBar sb)
            {
                // Filters by case-insensitive substring, so a search for "ann" keeps "Joanne". A
                // null search text matches every name.
                _lvwList.ItemsSource = BusinessLayer.GetUsers().Where(x => x.Name.IndexOf(sb.Text ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0);
            }
        }

        void SearchTextChanged(object sender, TextChangedEventArgs e)
        {
            var sb = sender as SearchBar;
            // Typing does not filter; only clearing the text restores the full list, and filtering
            // waits for the search button.
            if (sb != null && string.IsNullOrEmpty(sb.Text))
            {
                _lvwList.ItemsSource = BusinessLayer.GetUsers();
            }
        }

        protected override void OnPopped()
        {
            _tcs.SetResult(_selectedUser);
        }

        class UserCell : TextCell
        {
            public UserCell()
            {
                this.SetBinding(TextProperty, "ID");
                this.SetBinding(DetailProperty, "Name");
                this.SetValue(TextColorProperty, Color.Black);
            }
        }
    }
}
