/*
 * Shows a form for creating or editing one bus transport record and saves it both remotely and in
 * the local database. The constructor fills a two-column grid with entries taken from the given
 * Buss, or from a new Buss whose Source is the configured department's Info1. Every input is
 * read-only once the Buss has a Departure value. The delay reason picker holds a placeholder at
 * index 0, so a picker index is always one more than its index in the loaded list. Save checks the
 * inputs, copies them into the Buss, creates a remote transaction when the Buss has no ID yet,
 * then inserts or updates it locally and closes the page. Delete asks for confirmation, deletes
 * the record locally and closes the page, also removing a BussScanPage that sits directly beneath
 * it.
 */
using Syvidex;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using System;
using Xamarin.Forms;

namespace Module.SylaTor.Views
{
    internal class BussEditPage : TorsaLin.Views.BaseView
    {
        private readonly ExtendedEntry _txtBussNr;
        private readonly ExtendedEntry _txtRegNr;
        private readonly ExtendedEntry _txtComment;
        private readonly ExtendedEntry _txtNumberOfSeats;
        private readonly ExtendedEntry _txtNumberOfChildSeats;
        private readonly ExtendedEntry _txtPhone;
        private readonly ExtendedEntry _txtSource;
        private readonly ExtendedEntry _txtDestination;
        private readonly Picker _cmbDelayReason;
        /// <summary>
        /// Options loaded for "2". Picker items follow this list's order, shifted down by one place
        /// by the placeholder.
        /// </summary>
        private readonly System.Collections.Generic.IList<TransactionOption> _delayReasons;
        private readonly AutomaticNextInput _automaticNextInput;
        private readonly IsBusyViewModel _model;
        /// <summary>
        /// True when the constructor got null. It enables Delete, chooses Insert over Update in
        /// Save, and decides whether focus moves to the first input on appearing.
        /// </summary>
        private readonly bool _isNew;
        private readonly Buss _buss;

        public BussEditPage(Buss buss)
        {
            // The same model is the binding context, so the Save button's binding to IsBusy reads
            // this instance.
            _model = new IsBusyViewModel { Title = Module.Current.Title };
            BindingContext = _model;
            _isNew = buss == null;
            // When the department lookup finds nothing, the ?. leaves Source null, and the user
            // must then type a three-character source before Save accepts it.
            _buss = buss ?? new Buss { Source = BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID", ""))?.Info1 };
            _automaticNextInput = new AutomaticNextInput();
            var layout = new StackLayout();

            #region Grid

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10)
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            layout.Children.Add(grid);

            #endregion

            #region Buss nr

            // Entries are added to the AutomaticNextInput chain in the same order as they appear
            // on screen, and that order sets the focus sequence.
            _txtBussNr = new ExtendedEntry
            {
                IsEnabled = !_buss.Departure.HasValue,
                SelectAllOnFocus = true,
                Keyboard = Keyboard.Numeric,
                Text = _buss.BussNr.ToString()
            };
            grid.AddView("Buss number", _txtBussNr);
            _automaticNextInput.Add(_txtBussNr);

            #endregion

            #region RegNr

            _txtRegNr = new ExtendedEntry
            {
                IsEnabled = !_buss.Departure.HasValue,
                SelectAllOnFocus = true,
                Text = _buss.RegNr
            };
            grid.AddView("RegNr", _txtRegNr);
            _automaticNextInput.Add(_txtRegNr);

            #endregion

            #region Comment

            _txtComment = new ExtendedEntry
            {
                IsEnabled = !_buss.Departure.HasValue,
                SelectAllOnFocus = true,
                Text = _buss.Comment
            };
            grid.AddView("Comment", _txtComment);
            _automaticNextInput.Add(_txtComment);

            #endregion

            #region Number of seats

            _txtNumberOfSeats = new ExtendedEntry
            {
                IsEnabled = !_buss.Departure.HasValue,
                SelectAllOnFocus = true,
                Keyboard = Keyboard.Numeric,
                Text = _buss.Seats.ToString()
            };
            grid.AddView("Seats", _txtNumberOfSeats);
            _automaticNextInput.Add(_txtNumberOfSeats);

            #endregion

            #region Number of childseats

            _txtNumberOfChildSeats = new ExtendedEntry
            {
                IsEnabled = !_buss.Departure.HasValue,
                SelectAllOnFocus = true,
                Keyboard = Keyboard.Numeric,
                Text = _buss.ChildSeats.ToString()
            };
            grid.AddView("Child seats", _txtNumberOfChildSeats);
            _automaticNextInput.Add(_txtNumberOfChildSeats);

            #endregion

            #region Phone

            _txtPhone = new ExtendedEntry
            {
                IsEnabled = !_buss.Departure.HasValue,
                SelectAllOnFocus = true,
                Keyboard = Keyboard.Telephone,
                Text = _buss.Phone
            };
            grid.AddView("Phone", _txtPhone);
            _automaticNextInput.Add(_txtPhone);

            #endregion

            #region Source

            _txtSource = new ExtendedEntry
            {
                IsEnabled = !_buss.Departure.HasValue,
                SelectAllOnFocus = true,
                Text = _buss.Source
            };
            grid.AddView("Departure", _txtSource);
            _automaticNextInput.Add(_txtSource);

            #endregion

            #region Destination

            _txtDestination = new ExtendedEntry
            {
                IsEnabled = !_buss.Departure.HasValue,
                SelectAllOnFocus = true,
                Text = _buss.Destination
            };
            grid.AddView("Arrival", _txtDestination);
            _automaticNextInput.Add(_txtDestination);

            #endregion

            #region Delay reason

            // The list is kept in a field because Save maps the picker index back to an option
            // from it.
            _delayReasons = BusinessLayer.GetTransactionOptions("2");

            _cmbDelayReason = new Picker
            {
                Title = T("Delay reason"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsEnabled = !_buss.Departure.HasValue
            };
            // The picker is added to the chain after every entry, so it comes last in the focus
            // sequence.
            _automaticNextInput.Add(_cmbDelayReason, false);

            // The placeholder takes index 0, and Save refuses to save while it is selected.
            _cmbDelayReason.Items.Add(T("NoneSelected"));
            _cmbDelayReason.SelectedIndex = 0;

            foreach (var delayReason in _delayReasons)
            {
                _cmbDelayReason.Items.Add(delayReason.Name);
            }

            if (_buss.DelayReason != null)
            {
                // The match depends on how TransactionOption compares for equality. If no item
                // matches, IndexOf gives -1 and the placeholder stays selected.
                var index = _delayReasons.IndexOf(_buss.DelayReason);

                if (index >= 0)
                {
                    // Shifted by the placeholder: list index 2 becomes picker index 3.
                    _cmbDelayReason.SelectedIndex = index + 1;
                }
            }

            grid.AddView("Delay reason", _cmbDelayReason);

            #endregion

            grid.AddSpacer(7);

            Content = new ScrollView { Content = layout };

            #region Buttoms

            // A record that has not been saved yet has nothing to delete, so Delete starts
            // disabled for it.
            ButtonBar.Add(new Button
            {
                Text = T("Delete"),
                IsEnabled = !_isNew,
                Command = new Command(Delete)
            }, TorsaLin.ButtonColor.Color.Delete);

            var saveButton = new Button
            {
                Text = T("Save"),
                Command = new Command(Save),
            };
            // The negated binding disables Save while IsBusy is true, so a second tap cannot start
            // a parallel save.
            saveButton.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            ButtonBar.Add(saveButton, TorsaLin.ButtonColor.Color.Save);

            #endregion
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Focus moves to the first input only for a new record. An existing record opens with
            // no input focused.
            if (_isNew)
            {
                _automaticNextInput.Focus();
            }
        }

        private async void Delete()
        {
            if (await DisplayAlert("Delete buss transport", "Are you sure you want do delete buss transport?", "Yes", "No"))
            {
                Database.DeleteBuss(_buss);

                // This reads the page directly below this one, so the navigation stack must hold
                // at least two pages. When that page is a BussScanPage it is removed, and the pop
                // that follows goes back two levels.
                if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] is BussScanPage)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                }

                await Navigation.PopAsync(false);
            }
        }

        private async void Save()
        {
            try
            {
                // IsBusy is set before validation. The finally block clears it on every path,
                // including the early returns below.
                _model.IsBusy = true;

                // A bus number that is empty, or that converts to zero, is rejected.
                if (string.IsNullOrEmpty(_txtBussNr.Text) || _txtBussNr.Text.ToInt32() == 0)
                {
                    await DisplayAlert(T("Title.Error message"), T("Text.Buss number is missing"), T("Button.Ok"));
                    return;
                }

                if (string.IsNullOrEmpty(_txtRegNr.Text))
                {
                    await DisplayAlert(T("Title.Error message"), T("Text.Reg. nr. is missing"), T("Button.Ok"));
                    return;
                }

                // The source must be exactly three characters. Null fails too, because
                // null?.Length is not equal to 3. For example, "ABC" passes and "AB" fails.
                if (_txtSource.Text?.Length != 3)
                {
                    await DisplayAlert(T("Title.Error message"), T("Text.Source is missing"), T("Button.Ok"));
                    return;
                }

                if (_txtDestination.Text?.Length != 3)
                {
                    await DisplayAlert(T("Title.Error message"), T("Text.Arrival is missing"), T("Button.Ok"));
                    return;
                }

                // Index 0 is the placeholder, so no real delay reason has been chosen.
                if (_cmbDelayReason.SelectedIndex == 0)
                {
                    await DisplayAlert(T("Title.Error message"), T("Text.Delay reason not selected"), T("Button.Ok"));
                    return;
                }

                // Null text passes this check, because a null length compared with 50 is false.
                if (_txtComment?.Text?.Length > 50)
                {
                    await DisplayAlert(T("Title.Error message"), "Comment can only be 50 characters long", T("Button.Ok"));
                    return;
                }

                // Subtracting 1 removes the placeholder offset: picker index 3 gives
                // _delayReasons[2].
                var delayReason = _delayReasons[_cmbDelayReason.SelectedIndex - 1];

                // Values are copied into _buss only after every check has passed, so a rejected
                // save leaves the object unchanged.
                _buss.BussNr = _txtBussNr.Text.ToInt32();
                _buss.RegNr = _txtRegNr.Text.ToUpper();
                _buss.Comment = _txtComment.Text;
                // Null text becomes 0 through the ?? fallback.
                _buss.Seats = _txtNumberOfSeats.Text?.ToInt32() ?? 0;
                _buss.ChildSeats = _txtNumberOfChildSeats.Text?.ToInt32() ?? 0;
                _buss.Phone = _txtPhone.Text;
                // Source, destination and registration number are stored in upper case.
                _buss.Source = _txtSource.Text.ToUpper();
                _buss.Destination = _txtDestination.Text.ToUpper();
                _buss.DelayReasonID = delayReason.ID;
                _buss.DelayReason = delayReason;

                // A Buss that already has an ID is not sent again, so editing it changes only the
                // local copy.
                if (_buss.ID == 0) // if _buss not uploated to db
                {
                    // The returned ID is written into _buss, so it is stored by the Insert or
                    // Update below. If this call throws, nothing is saved locally and the error
                    // message is shown to the user.
                    _buss.ID = await Module.Current.BusinessProvider.CreateTransaction(new SolviTo.Business.Models.Transaction
                    {
                        Type = SolviTo.Business.TransactionType.CountBus,
                        Operation = new SolviTo.Business.Models.Operation { ID = Module.OPERATION_ID_GROUND_TRANSPORT },
                        Option = new SolviTo.Business.Models.TransactionOption { ID = Convert.ToInt32(_buss.DelayReasonID) },
                        Department = new SolviTo.Business.Models.Department { ID = int.Parse(Module.Current.Configuration.GetString("DepartmentID", "")) },
                        TrackingNumber1 = _buss.BussNr,
                        TrackingNumber2 = _buss.Seats,
                        TrackingNumber3 = _buss.ChildSeats,
                        TrackingText1 = _buss.Phone,
                        TrackingText2 = _buss.Source,
                        TrackingText3 = _buss.Destination,
                        TrackingText4 = _buss.RegNr,
                        TrackingText5 = _buss.Comment
                    });
                }

                // The choice between Insert and Update follows _isNew, not the ID check above. A
                // Buss passed in with ID 0 is sent remotely and then updated locally.
                if (_isNew)
                {
                    Database.Insert(_buss);
                    await Navigation.PopAsync(false);
                }
                else
                {
                    Database.Update(_buss);
                    await Navigation.PopAsync(false);
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the remote call, the database or navigation, is shown to the
                // user, and the page stays open.
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
            finally
            {
                // Turning IsBusy off enables Save again through the binding, after a success, an
                // error or a rejected input.
                _model.IsBusy = false;
            }
        }
    }
}
