/*
 * A product picker page whose caller waits on the TaskCompletionSource passed to the constructor.
 * Typing in the search bar runs prefix searches on each product field the terminal configuration
 * enables, merges the hits into one list, and shows that list in place of the detail grid. Tapping
 * a hit loads it into the grid and clears the search text, which brings the grid back. The Ok
 * button (Button4) accepts the loaded product and pops the page, and OnPopped then hands the
 * accepted product, or null, to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

using TorsaLin.Data;
using TorsaLin.Data.Objects;

using TorsaLin.ViewModels;
using TorsaLin.Views;

namespace TorsaLin.Pages.Views
{
	class ProductSearchOnePage : BaseView
	{
		IsBusyViewModel model;
		/// <summary>
		/// Completion source supplied by the caller; this page completes it only in OnPopped.
		/// </summary>
		TaskCompletionSource<Data.Objects.Product> tcs;
		/// <summary>
		/// Product last loaded by BuildProduct and shown in the grid; it is what Ok accepts.
		/// </summary>
		Product product;
		Grid gridEntry;
		SearchBar sbSearch;
		ListView lvwSearch;
		Label lblProdID;
		Label lblProdNm;
		Label lblProdID1;
		Label lblPr1;
		Label lblInf1;
		Label lblInf2;
		Label lblInf3;
		Label lblUPcsD;
		Label lblEpdNo;
		Label lblGtin;
		Label lblPrGr;
		ListView lvwGtin;

		/// <summary>
		/// Set only by Button4Clicked, so it stays null unless the user accepted a product before
		/// the page was popped.
		/// </summary>
		Product _selectedProduct;

		public ProductSearchOnePage(TaskCompletionSource<TorsaLin.Data.Objects.Product> tcs)
		{
			this.tcs = tcs;

			model = new IsBusyViewModel { Title = T("ProductSearch") };
			BindingContext = model;

			var ai = new ActivityIndicator();
			ai.SetBinding(ActivityIndicator.IsVisibleProperty, nameof(IsBusyViewModel.IsBusy));
			ai.SetBinding(ActivityIndicator.IsRunningProperty, nameof(IsBusyViewModel.IsBusy));

			// Ten auto-height rows, one per detail field; column 0 holds captions sized to their
			// text and column 1 takes the remaining width for values.
			gridEntry = new Grid
			{
				HorizontalOptions = LayoutOptions.Fill,
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
				},
				ColumnSpacing = 10,
				RowSpacing = 0,
				Padding = new Thickness(10),
			};

			// Each result shows the product ID as the main text, the name as detail and the
			// thumbnail as the image; the list starts hidden and collapsed to a height of 1.
			lvwSearch = new ListView
			{
				HasUnevenRows = false,
				ItemTemplate = new DataTemplate(typeof(ImageCell)),
			};
			lvwSearch.ItemTemplate.SetBinding(TextCell.TextProperty, "ID");
			lvwSearch.ItemTemplate.SetBinding(TextCell.DetailProperty, "Name");
			lvwSearch.ItemTemplate.SetBinding(ImageCell.ImageSourceProperty, "ImageInfo.Thumbnail");
			lvwSearch.ItemTemplate.SetValue(TextCell.TextColorProperty, Color.Black);
			lvwSearch.ItemTapped += lvwSearch_ItemTapped;
			lvwSearch.HeightRequest = 1;
			lvwSearch.IsVisible = false;

			sbSearch = new TorsaLin.Elements.ExtendedSearchBar
			{
				FontSize = TorsaLin.FontSize.Medium,
				Placeholder = "",
			};
			// The placeholder names each enabled search field in the order the handler queries
			// them: its translated caption, lowercased and followed by a space. Every flag
			// defaults to true when it is not configured.
			if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.ProdNm.Search", true))
				sbSearch.Placeholder += T("Name").ToLower() + " ";
			if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.ProdID.Search", true))
				sbSearch.Placeholder += T("No.").ToLower() + " ";
			if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.ProdID1.Search", true))
				sbSearch.Placeholder += T("No2.").ToLower() + " ";
			if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.EpdNumber.Search", true))
				sbSearch.Placeholder += T("EpdNo").ToLower() + " ";
			if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.Gtin.Search", true))
				sbSearch.Placeholder += T("Gtin").ToLower() + " ";
			sbSearch.TextChanged += (s, e) =>
			{
				// Cleared text resets the view: the grid is shown again and the result list is
				// emptied, collapsed and hidden.
				if (string.IsNullOrEmpty(e.NewTextValue))
				{
					gridEntry.IsVisible = true;

					lvwSearch.ItemsSource = null;
					lvwSearch.HeightRequest = 1;
					lvwSearch.IsVisible = false;
					return;
				}

				// Text shorter than the configured minimum (default 1) resets the view the same
				// way; for example, with a minimum of 3, typing "ab" keeps the grid showing.
				if (e.NewTextValue.Length < TorsaLin.TerminalConfiguration.System.GetInteger("ProductSearchOne.MinLength", 1))
				{
					gridEntry.IsVisible = true;

					lvwSearch.ItemsSource = null;
					lvwSearch.HeightRequest = 1;
					lvwSearch.IsVisible = false;
					return;
				}

				// The first enabled field adopts the list its query returns, and later fields
				// append into that same list object. No deduplication is done, so a product
				// matching by both name and ID is listed twice.
				IList<Product> products = null;
				if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.ProdNm.Search", true))
				{
					IList<Product> fieldMatches = Data.BusinessLayer.GetProducts(
						new ProductQuery(QueryOperator.Or) { Name = sbSearch.Text, NameCondition = QueryStringCondition.StartWith }, null, 50);
					if (products == null)
						products = fieldMatches;
					else
						foreach (Product p in fieldMatches)
							products.Add(p);
				}
				if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.ProdID.Search", true))
				{
					IList<Product> fieldMatches = Data.BusinessLayer.GetProducts(
						new ProductQuery(QueryOperator.Or) { ID = sbSearch.Text, IDCondition = QueryStringCondition.StartWith }, null, 50);
					if (products == null)
						products = fieldMatches;
					else
						foreach (Product p in fieldMatches)
							products.Add(p);
				}
				if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.ProdID1.Search", true))
				{
					IList<Product> fieldMatches = Data.BusinessLayer.GetProducts(
						new ProductQuery(QueryOperator.Or) { ID1 = sbSearch.Text, ID1Condition= QueryStringCondition.StartWith }, null, 50);
					if (products == null)
						products = fieldMatches;
					else
						foreach (Product p in fieldMatches)
							products.Add(p);
				}
				if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.EpdNumber.Search", true))
				{
					IList<Product> fieldMatches = Data.BusinessLayer.GetProducts(
						new ProductQuery(QueryOperator.Or) { EpdNumber = sbSearch.Text, EpdNumberCondition = QueryStringCondition.StartWith }, null, 50);
					if (products == null)
						products = fieldMatches;
					else
						foreach (Product p in fieldMatches)
							products.Add(p);
				}
				// GTIN search finds GTIN records whose number starts with the text and then loads
				// each one's product by ProductID. A lookup that returns null is skipped, and a
				// list is created here if no earlier field produced one.
				if (TorsaLin.TerminalConfiguration.System.GetBoolean("ProductSearchOne.Gtin.Search", true))
				{
					var gtinQuery = new GtinQuery();
					gtinQuery.GtinNo = sbSearch.Text;
					gtinQuery.GtinNoCondition = QueryStringCondition.StartWith;
					var gtins = Data.BusinessLayer.GetGtins(gtinQuery, 50, 0, GtinOrderBy.ProductID);
					if (products == null)
						products = new List<Product>();
					foreach (var gtin in gtins)
					{
						var p = Data.BusinessLayer.GetProductByID(gtin.ProductID);
						if (p != null)
							products.Add(p);
					}
				}

				// If every search flag is off, products is still null here, so the list is shown
				// empty.
				lvwSearch.ItemsSource = products;

				// The list expands to 400 and replaces the grid until the text is cleared or falls
				// below the minimum.
				lvwSearch.HeightRequest = 400;
				lvwSearch.IsVisible = true;
				gridEntry.IsVisible = false;
			};

			// The row counter places each caption and bold value pair on the next grid row, so the
			// order here is the order on screen.
			var row = 0;
			lblProdID = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("ProdID")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblProdID, 1, row);

			row++;
			lblProdNm = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("ProdNm")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblProdNm, 1, row);

			row++;
			lblProdID1 = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("ProdID1")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblProdID1, 1, row);

			row++;
			lblPr1 = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("Pr1")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblPr1, 1, row);

			row++;
			lblInf1 = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("PInf1")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblInf1, 1, row);

			row++;
			lblInf2 = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("PInf2")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblInf2, 1, row);

			row++;
			lblInf3 = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("PInf3")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblInf3, 1, row);

			row++;
			lblUPcsD = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("UPcsD")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblUPcsD, 1, row);

			row++;
			lblEpdNo = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("EpdNo")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblEpdNo, 1, row);

			row++;
			lblPrGr = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			gridEntry.Children.Add(new Label { Text = $"{L10N.GetText("PriceGroup")}:", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = TorsaLin.FontSize.Small }, 0, row);
			gridEntry.Children.Add(lblPrGr, 1, row);

			row++;
			lblGtin = new Label { FontSize = TorsaLin.FontSize.Small, FontAttributes = FontAttributes.Bold };
			lvwGtin = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };
			lvwGtin.ItemTemplate.SetBinding(TextCell.TextProperty, "GtinNo");
			lvwGtin.RowHeight = 30;
			// The GTIN row holds a list instead of a value label, because a product can have
			// several GTINs; its caption is top-aligned so it sits beside the first entry.
			gridEntry.Children.Add(new Label {Text = $"{L10N.GetText("Gtin")}:", VerticalOptions = LayoutOptions.StartAndExpand, FontSize = TorsaLin.FontSize.Small}, 0, row);
			gridEntry.Children.Add(lvwGtin, 1, row);

			// After this step the counter is 10, matching the ten row definitions.
			row++;

			// The search bar, result list and detail grid stack vertically; after any search, only
			// one of the list and the grid is visible.
			Content = new StackLayout
			{
				Children =
				{
					sbSearch,
					lvwSearch,
					gridEntry,
				}
			};


			// On UWP the button grid is hidden, so Button4Clicked has no button to trigger it
			// there; elsewhere Button4 is labelled Ok and acts as the accept action.
			if (Device.RuntimePlatform == "UWP")
				ButtonGrid.IsVisible = false;
			else
			{
				ButtonGrid.IsVisible = true;
				ButtonGrid.Button4.Text = L10N.GetText("Ok");
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// The search bar takes focus on each appearance, so the user can start typing at once.
			sbSearch.Focus();
		}

		/// <summary>
		/// Reads SelectedItem rather than the tapped item. Clearing the text afterwards fires
		/// TextChanged with empty text, which hides the list and reveals the grid with the product
		/// just loaded.
		/// </summary>
		void lvwSearch_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			if (lvwSearch.SelectedItem != null)
			{
				BuildProduct((Data.Objects.Product)lvwSearch.SelectedItem);
				sbSearch.Text = "";
			}
		}

		/// <summary>
		/// Stores the product first, so a null argument clears what Ok would accept but leaves the
		/// labels showing the previous product.
		/// </summary>
		void BuildProduct(Product product)
		{
			this.product = product;

			if (product != null)
			{
				lblProdID.Text = product.ID;
				lblProdNm.Text = product.Name;
				lblProdID1.Text = product.ID1;
				lblPr1.Text = product.Price1.ToString();
				lblInf1.Text = product.Info1;
				lblInf2.Text = product.Info2;
				lblInf3.Text = product.Info3;
				lblUPcsD.Text = product.FPakInDPak.ToString();
				lblEpdNo.Text = product.EpdNumber;
				lblGtin.Text = "";
				var gtinQuery = new GtinQuery();
				gtinQuery.ProductID = product.ID;
				gtinQuery.ProductIDCondition = QueryStringCondition.Equal;
				// Lists every GTIN whose ProductID equals this product's ID.
				lvwGtin.ItemsSource = BusinessLayer.GetGtins(gtinQuery, 0, 0, GtinOrderBy.ProductID);
				lblPrGr.Text = "";
				// Collects the product's price matrix rows and keeps the first row per
				// PriceGroupID, so each group is named once. Groups that resolve to a price group
				// are joined with ", ". For example, rows for groups A, B, A become "A, B, " and
				// are trimmed to "A, B".
				var pmgl = BusinessLayer.GetPriceMatrices(new PriceMatrixQuery { ProductID = product.ID });
				if (pmgl.Count > 0)
				{
					pmgl = pmgl.GroupBy(s => s.PriceGroupID).Select(s => s.First()).ToList();
					foreach (var pmg in pmgl)
					{
						var pg = BusinessLayer.GetPriceGroupByID(pmg.PriceGroupID);
						if (pg != null)
							lblPrGr.Text += $"{pg.Name}, ";
					}
					// Removes the trailing ", " left by the loop, when a known group was listed.
					if (lblPrGr.Text.Length > 0)
						lblPrGr.Text = lblPrGr.Text.Remove(lblPrGr.Text.Length - 2, 2);
				}
			}
		}

		/// <summary>
		/// Accepts only while the result list is hidden and a product is loaded; otherwise the
		/// click does nothing. The page pops without animation.
		/// </summary>
		protected override async Task Button4Clicked()
		{
			if (lvwSearch.IsVisible == false && product != null)
			{
				_selectedProduct = product;
				await Navigation.PopAsync(false);
			}
		}

		/// <summary>
		/// Completes the caller's task with the accepted product, or null if Ok never accepted one.
		/// </summary>
		protected override void OnPopped()
		{
			tcs.SetResult(_selectedProduct);
		}

	}
}
