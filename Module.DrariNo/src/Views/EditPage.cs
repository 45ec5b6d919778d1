/*
 * Edits one product's quantity: shows its name and price, takes a numeric quantity, and writes it
 * into the same wrapper the sale page lists. The sale page then sees the new value when it
 * reappears. Both Save and Cancel pop the page without animation.
 */
using System;
using Syvidex;
using TorsaLin;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using BRIRIVO.Common.Print;
using Xamarin.Forms;

namespace Module.DrariNo.Views
{
	class EditPage : BaseView<TorsaLin.ViewModels.BaseViewModel>
	{
		/// <summary>
		/// This is the same instance held in RootPage's product list, so edits apply in place
		/// rather than being returned.
		/// </summary>
		private readonly ProductWrapper _product;
		private readonly ExtendedEntry _txtQuantity;

		public EditPage(ProductWrapper product)
		{
			Model.Title = Module.Current.Title;

			_product = product;

			var stackLayout = new StackLayout();

			var grid = new Grid
						{
							HorizontalOptions = LayoutOptions.Fill,
							ColumnSpacing = 10,
							RowSpacing = 5,
							Padding = new Thickness(10),
							ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto },
													new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }
						};
			stackLayout.Children.Add(grid);

			grid.AddInfo("Product", _product.Name);
			grid.AddInfo("Price", _product.Price.ToString("N2"));


			grid.AddSpacer(7);

			_txtQuantity = new ExtendedEntry
			{
				SelectAllOnFocus = true, Keyboard = Keyboard.Numeric,
				Text = _product.Quantity.ToString()
			};
			// Pressing Enter in the field saves, just like the Save button.
			_txtQuantity.Completed += (s, e) => Save(null);
			grid.AddView("Quantity", _txtQuantity);

			Content = stackLayout;

			var btnCancel = new Button { Text = T("Cancel"), Command = new Command(Cancel) };
			ButtonBar.Add(btnCancel, TorsaLin.ButtonColor.Color.Grey);

			var btnSave = new Button { Text = T("Save"), Command = new Command(Save) };
			ButtonBar.Add(btnSave);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Focusing here lets the quantity be typed at once, and SelectAllOnFocus makes the
			// typed text replace the old value.
			_txtQuantity.Focus();
		}

		private async void Save(object obj)
		{
			// The text goes through ToInt32, so the stored quantity is whole even though Quantity
			// is a double.
			_product.Quantity = _txtQuantity.Text.ToInt32();
			await Navigation.PopAsync(false);
		}

		private async void Cancel(object obj)
		{
			// Cancel leaves the wrapper untouched.
			await Navigation.PopAsync(false);
		}
	}
}
