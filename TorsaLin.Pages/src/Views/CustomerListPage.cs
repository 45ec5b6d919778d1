/*
 * Shows a caller-supplied list of customers and returns the tapped one through the caller's
 * TaskCompletionSource. The cell template can be passed in and defaults to CustomerCell. A tap
 * stores the customer and pops the page, and OnPopped completes the task with it, or with null if
 * none was tapped.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    class CustomerListPage : BaseView
    {

        private ListView lvwList;
        private TaskCompletionSource<Customer> tcs;
        private IList<Customer> items;
        private Customer _selectedCustomer;

        public CustomerListPage(TaskCompletionSource<Customer> tcs, IList<Customer> customers, System.Type itemTemplate=null)
        {
            this.tcs = tcs;
            this.items = customers;

            Title = T("ChooseCustomer");

            lvwList = new ListView
            {
                ItemTemplate = new DataTemplate(itemTemplate??typeof(CustomerCell)),
				HasUnevenRows = true
            };
            lvwList.ItemTapped += async (s, e) =>
            {
                _selectedCustomer = e.Item as Customer;
                await Navigation.PopAsync(false);
            };
            
            var layout = new StackLayout();
            layout.Children.Add(lvwList);

            Content = layout;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Assigned on every appearance, not in the constructor, so the list shows the items
            // reference as it stands when the page appears.
            lvwList.ItemsSource = items;
        }

        protected override void OnPopped()
        {
            tcs.SetResult(_selectedCustomer);
        }

        class CustomerCell : TextCell
        {
            public CustomerCell()
            {
                this.SetBinding(TextProperty, "ID");
                this.SetBinding(DetailProperty, "Name");
                this.SetValue(TextColorProperty, Color.Black);
            }
        }

    }
}
