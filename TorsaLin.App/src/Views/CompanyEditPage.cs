/*
 * Edits an existing firm record or creates a new one. The constructor loads the firm by id, and a
 * null result turns the page into a creation form with a generic title and no Delete caption. The
 * form holds four label-and-input rows, pre-filled from the firm or left empty. Button1 cancels,
 * Button3 asks for confirmation and deletes, and Button4 validates the inputs, then either adds or
 * updates the record through BusinessLayer before navigating back.
 */
using TorsaLin;
using TorsaLin.Data;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin.Views
{
    class CompanyEditPage : BaseView
    {
        Switch switchDefault;
        Entry txtCustomerNo;
        Entry txtFirmNm;
        Entry txtContact;
        TorsaLin.Data.Objects.Firm _firm;

        public CompanyEditPage(int id)
        {
            // An id with no matching firm yields null, and the null-conditional reads below fall
            // back to empty values.
            _firm = BusinessLayer.GetFirm(id);

            Title = _firm?.Name ?? T("New company info");

            ButtonGrid.IsVisible = true;

            ButtonGrid.Button1.Text = T("Cancel");
            if (_firm != null)
                ButtonGrid.Button3.Text = T("Delete");
            ButtonGrid.Button4.Text = T("Save");

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 0,
                Padding = new Thickness(10, 10)
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // The row index advances after each label and input pair, giving rows 0 to 3 for
            // customer number, name, contact and default.
            int row = 0;

            // Entries start with the firm's values or an empty string, never a null default,
            // before the values are trimmed on save.
            txtCustomerNo = new Entry
            {
                FontSize = FontSize.Medium,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = _firm?.CustomerNo ?? ""
            };
            grid.Children.Add(new Label()
            {
                Text = L10N.GetText("CustomerNo") + ":",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Entry))
            }, 0, row);
            grid.Children.Add(txtCustomerNo, 1, row);
            row++;

            txtFirmNm = new Entry
            {
                FontSize = FontSize.Medium,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = _firm?.Name ?? ""
            };
            grid.Children.Add(new Label()
            {
                Text = L10N.GetText("FirmNm") + ":",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Entry))
            }, 0, row);
            grid.Children.Add(txtFirmNm, 1, row);
            row++;

            txtContact = new Entry
            {
                FontSize = FontSize.Medium,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = _firm?.Contact ?? ""
            };
            grid.Children.Add(new Label()
            {
                Text = L10N.GetText("Contact") + ":",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Entry))
            }, 0, row);
            grid.Children.Add(txtContact, 1, row);
            row++;

            switchDefault = new Switch
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                IsToggled = _firm?.Default ?? false
            };
            grid.Children.Add(new Label()
            {
                Text = L10N.GetText("Default") + ":",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Entry))
            }, 0, row);
            grid.Children.Add(switchDefault, 1, row);
            row++;


            var layout = new StackLayout()
            {
                Padding = new Thickness(0, 0),
                Spacing = 0,
            };

            layout.Children.Add(grid);

            Content = layout;
        }

        protected override async Task Button1Clicked()
        {
            await Navigation.PopAsync(false);
        }

        protected override async Task Button3Clicked()
        {
            if (await DisplayAlert(
                T("Delete firm"),
                T("Delete firm"),
                T("Yes"),
                T("No")))
            {
                // Deletion uses the loaded firm's ID and happens only if the user answers Yes; the
                // dialog uses the same localized text for its title and its message.
                BusinessLayer.DeleteFirm(_firm.ID);
                await Navigation.PopAsync(false);
            }
        }

        protected override async Task Button4Clicked()
        {
            // Customer number and name are required, and whitespace-only input counts as empty;
            // contact is optional.
            if (string.IsNullOrWhiteSpace(txtCustomerNo.Text))
            {
                await DisplayAlert(
                    T("Title.Error message"),
                    T("CustomerNoCanNotBeEmpty"),
                    T("Button.Ok"));
                return;
            }
            if (string.IsNullOrWhiteSpace(txtFirmNm.Text))
            {
                await DisplayAlert(
                    T("Title.Error message"),
                    T("FirmNmCanNotBeEmpty"),
                    T("Button.Ok"));
                return;
            }

            // A new Firm is created only when the page was opened without an existing record; it
            // stays in the field, so a failed add is retried on the same object.
            _firm = _firm ?? new TorsaLin.Data.Objects.Firm();

            _firm.CustomerNo = txtCustomerNo.Text.Trim();
            _firm.Name = txtFirmNm.Text.Trim();
            _firm.Contact = txtContact.Text.Trim();
            _firm.Default = switchDefault.IsToggled;

            try
            {
                // ID 0 marks a record not yet stored, which is added; any other ID is updated in
                // place.
                if (_firm.ID == 0)
                {
                    BusinessLayer.AddFirm(_firm);
                }
                else
                {
                    BusinessLayer.UpdateFirm(_firm);
                }
                // The page closes only after the add or update returns; an exception shows its
                // message and keeps the page open with the entered values.
                await Navigation.PopAsync(false);
            }
            catch (Exception ex)
            {
                await DisplayAlert(
                    T("Title.Error message"),
                    ex.Message,
                    T("Button.Ok"));
            }
        }

    }
}
