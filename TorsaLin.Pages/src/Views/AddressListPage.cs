/*
 * Shows the given addresses in a list and hands one back through a TaskCompletionSource. Tapping a
 * row stores that address and pops the page. OnPopped then completes the source with that address,
 * or with null when the page is left without a tap. The list is filled in OnAppearing, and
 * AddressCell lays out each address in a two-column grid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TorsaLin.Data.Objects;
using TorsaLin.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views {
	class AddressListPage : BaseView {
		private ListView lvwList;
		private TaskCompletionSource<Address> tcs;
		private IList<Address> items;
		private Address _selectedAddress;

		public AddressListPage(TaskCompletionSource<Address> tcs, IList<Address> addresses)
		{
			this.tcs = tcs;
			items = addresses;
			Title = T("ChooseAddress");
			lvwList = new ListView {
				ItemTemplate = new DataTemplate(typeof(AddressCell)),
				HasUnevenRows = true
			};
			// The tapped item is stored before popping so that OnPopped can report it.
			lvwList.ItemTapped += async (s, e) => {
				_selectedAddress = e.Item as Address;
				await Navigation.PopAsync(false);
			};

			Content = new StackLayout {
				Children = {lvwList}
			};
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Items are bound here rather than in the constructor, so the list is reassigned each
			// time the page appears.
			lvwList.ItemsSource = items;
		}

		protected override void OnPopped() {

			tcs.SetResult(_selectedAddress);

		}

		async void lvwList_ItemTapped(object s, ItemTappedEventArgs e)
		{
			_selectedAddress = e.Item as Address;
			await Navigation.PopAsync(false);

		}

	}
	class AddressCell : ViewCell
	{
		public AddressCell()
		{
			var grid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 10,
				RowSpacing = 2,
				Padding = new Thickness(10, 3, 10, 3),
				ColumnDefinitions =
				{
					new ColumnDefinition {Width = GridLength.Auto},
					new ColumnDefinition {Width = GridLength.Star}
				},
				RowDefinitions =
				{
					new RowDefinition {Height = GridLength.Auto},
					new RowDefinition {Height = GridLength.Auto},
				    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto}
                }
			};

			// Name and both address lines each span both columns on their own rows. Postal code
			// and city share the fourth row, with the postal code in the auto-width column and the
			// city taking the remaining width.
			var lblName = new Label { FontSize = FontSize.Small, FontAttributes = FontAttributes.Bold };
			lblName.SetBinding(Label.TextProperty, nameof(Address.Name));
			grid.Children.Add(lblName, 0, 0);
			Grid.SetColumnSpan(lblName, 2);

			var lblAddress1 = new Label { FontSize = FontSize.Small };
			lblAddress1.SetBinding(Label.TextProperty, nameof(Address.Address1));
			grid.Children.Add(lblAddress1, 0, 1);
			Grid.SetColumnSpan(lblAddress1, 2);

			var lblAddress2 = new Label { FontSize = FontSize.Small };
			lblAddress2.SetBinding(Label.TextProperty, nameof(Address.Address2));
			grid.Children.Add(lblAddress2, 0, 2);
			Grid.SetColumnSpan(lblAddress2, 2);

			var lblPostalCode = new Label { FontSize = FontSize.Small };
			lblPostalCode.SetBinding(Label.TextProperty, nameof(Address.PostalCode));
			grid.Children.Add(lblPostalCode, 0, 3);

			var lblCity = new Label { FontSize = FontSize.Small };
			lblCity.SetBinding(Label.TextProperty, nameof(Address.City));
			grid.Children.Add(lblCity, 1, 3);

			View = grid;
		}

	}
}
