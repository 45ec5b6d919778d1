/*
 * Lets the user pick an order delivery type and returns it to an awaiting caller through a
 * TaskCompletionSource that is completed when the page is popped. A given default appears as a
 * large green shortcut button above the full list, which is reloaded from the business layer each
 * time the page appears. Tapping a row, pressing the default button or cancelling each sets the
 * selection and pops the page; OnPopped then passes on the chosen type, or null after Cancel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    public class OrderDeliveryTypeListPage : BaseView
    {
        private ListView lvwList;
        private Button btnOrddeltpdefault;
        private TaskCompletionSource<OrderDeliveryType> _tcs;

        private IList<OrderDeliveryType> _orddeltpitems;

        /// <summary>
        /// Holds the choice made by the last action; it stays null until one is made, so popping
        /// without a choice also yields null.
        /// </summary>
        private OrderDeliveryType _selectedOrdDelTp;
        private OrderDeliveryType _orddeltpdefault;
      
        public OrderDeliveryTypeListPage(TaskCompletionSource<OrderDeliveryType> tcs, OrderDeliveryType orddeltpdefault)
        {
            _tcs = tcs;
            _orddeltpdefault = orddeltpdefault;
            // With the back button hidden, leaving goes through the list, the default button or
            // Cancel, each of which sets the selection first.
            NavigationPage.SetHasBackButton(this, false);
            Title = T("OrderDeliveryType");

            btnOrddeltpdefault = new Button();

            // Without a default the button is still added to the layout, but with no text and no
            // Clicked handler.
            if (orddeltpdefault != null)
            {
                btnOrddeltpdefault.Text = orddeltpdefault.ID + ". " + orddeltpdefault.Name;
                btnOrddeltpdefault.Clicked += BtnOrddeltpdefault_Clicked;
                btnOrddeltpdefault.BackgroundColor = Color.Green;
                btnOrddeltpdefault.TextColor = Color.White;
                btnOrddeltpdefault.HeightRequest = 80;
                btnOrddeltpdefault.BorderColor = Color.White;
                btnOrddeltpdefault.BorderWidth = 8;
            }

            lvwList = new ListView();

            lvwList.ItemTemplate = new DataTemplate(typeof(TextCell));
            lvwList.ItemTemplate.SetBinding(TextCell.TextProperty, "ID");
            lvwList.ItemTemplate.SetBinding(TextCell.DetailProperty, "Name");
            lvwList.ItemTemplate.SetValue(TextCell.TextColorProperty, Color.Black);
            lvwList.HasUnevenRows = true;
            lvwList.ItemTapped += async (s, e) =>
            {
                // A tapped item that is not an OrderDeliveryType yields null.
                _selectedOrdDelTp = e.Item as OrderDeliveryType;        
                await Navigation.PopAsync(false);
            };

            var stack = new StackLayout();
            stack.Children.Add(btnOrddeltpdefault);
            stack.Children.Add(lvwList);

            Content = stack;

            var cancelButton = new Button
            {
                Text = T("Button.Cancel"),
                Command = new Command(Cancel)
            };
            // Cancel is disabled while the bound IsBusy value is true.
            cancelButton.SetBinding(Button.IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            ButtonColor.Red(cancelButton);
            ButtonBar.Add(cancelButton);
        }

        private async void BtnOrddeltpdefault_Clicked(object sender, EventArgs e)
        {
            _selectedOrdDelTp = _orddeltpdefault;
            await Navigation.PopAsync(false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list is loaded again on every appearance; setting SelectedItem to the default
            // highlights it when it is among the loaded items.
            this._orddeltpitems = BusinessLayer.GetOrderDeliveryType();
            lvwList.ItemsSource = _orddeltpitems;
            lvwList.SelectedItem = _orddeltpdefault; 
        }

        protected override void OnPopped()
        {
            _tcs.SetResult(_selectedOrdDelTp);
        }

        private async void Cancel(object obj)
        {
            _selectedOrdDelTp = null;
            await Navigation.PopAsync(false);
        }

        /// <summary>
        /// Text cell with the same ID and Name bindings and black text as the list's item template.
        /// </summary>
        private class CustomerCell : TextCell
        {
            public CustomerCell()
            {
                this.SetBinding(TextCell.TextProperty, "ID");
                this.SetBinding(TextCell.DetailProperty, "Name");
                SetValue(TextCell.TextColorProperty, Color.Black);
            }
        }
    }
}
