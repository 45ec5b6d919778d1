/*
 * Shows a product lookup form and hands the chosen product back through a TaskCompletionSource
 * that the caller supplies. Terminal configuration decides which fields are visible and what
 * starts a search. The constructor lays out up to seven input entries, a busy indicator, a
 * row-count status line and a result list, with the busy-related bindings resolving against an
 * IsBusyViewModel. Depending on the EnterKey setting, each entry searches either on every text
 * change or only on Enter. Both paths turn the non-empty fields into one AND-combined ProductQuery
 * and pass it to BusinessLayer.GetProducts. Tapping a result, or an Enter search that returns
 * exactly one product, stores that product and pops the page; OnPopped then completes the caller's
 * task with it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using Xamarin.Forms;
using TorsaLin.Views;

namespace TorsaLin.Pages.Views
{
    class ProductSearchManyPage : BaseView
    {
        ListView lvwList;
        /// <summary>
        /// Shared with the bindings through BindingContext; its IsBusy flag drives the entries'
        /// IsEnabled, the list's IsVisible and the activity indicator, but only entry_Completed
        /// ever sets it.
        /// </summary>
        IsBusyViewModel model;
        /// <summary>
        /// Handed in by the caller and left untouched until OnPopped completes it.
        /// </summary>
        TaskCompletionSource<Product> tcs;
        /// <summary>
        /// Every entry is created and wired even when its Show setting keeps it off the grid, so
        /// both search methods can read all seven fields unconditionally. An entry that is not on
        /// the grid gets no user input, so the IsNullOrEmpty checks skip it.
        /// </summary>
        Entry txtProdID;
        Entry txtProdNm;
        Entry txtEpdNo;
        Entry txtProdID1;
        Entry txtInf1;
        Entry txtInf2;
        Entry txtInf3;
        Label lblStatus;
        /// <summary>
        /// Product handed back to the caller; set by a list tap or by an Enter search with a single
        /// match, and still null if the page is closed any other way.
        /// </summary>
        Product _selectedProduct;

        /// <summary>
        /// The constructor only stores tcs; nothing completes the caller's task until OnPopped.
        /// </summary>
        public ProductSearchManyPage(TaskCompletionSource<Product> tcs)
        {
                this.tcs = tcs;
                model = new IsBusyViewModel
                {
                    Title = T("ProductSearch")
                };
                BindingContext = model;

                // Visible and spinning only while IsBusy is true, which in this page happens only
                // during an Enter-triggered search.
                ActivityIndicator loading = new ActivityIndicator();
                loading.SetBinding(ActivityIndicator.IsVisibleProperty, "IsBusy");
                loading.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");

                // Two columns: auto-width labels on the left and a star column that gives each
                // entry the remaining width. Ten auto rows are declared, more than the seven
                // fields that can be placed.
                Grid grid = new Grid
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
                        new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    ColumnSpacing = 10,
                    RowSpacing = 0,
                    Padding=new Thickness(10)
                };

                // Next free grid row. It advances only when a field is shown, so hidden fields
                // leave no gap: with ProdID hidden and ProdNm shown, ProdNm lands in row 0.
                int i = 0;

                txtProdID = new Entry
                {
                    FontSize=FontSize.Small,
                    HorizontalOptions = LayoutOptions.Fill,
                };
                // With EnterKey true, a search runs only when the user confirms an entry, through
                // entry_Completed, which queries in the background and picks a single match
                // automatically. Otherwise every text change runs entry_TextChanged. Exactly one
                // of the two handlers is attached to each entry.
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.EnterKey", false))
                    txtProdID.Completed += entry_Completed;
                else
                    txtProdID.TextChanged += entry_TextChanged;
                // NegateBooleanConverter inverts IsBusy, so the entry is disabled while a
                // background search runs.
                txtProdID.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.ProdID.Show",true))
                {
                    grid.Children.Add(new Label
                    {
                        Text = L10N.GetText("ProdID") + ":",
                        FontSize=FontSize.Small,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }, 0, i);
                    grid.Children.Add(txtProdID, 1, i);
                    i++;
                }

                txtProdNm = new Entry { FontSize = FontSize.Small, HorizontalOptions = LayoutOptions.Fill };
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.EnterKey", false))
                    txtProdNm.Completed += entry_Completed;
                else
                    txtProdNm.TextChanged += entry_TextChanged;
                txtProdNm.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.ProdNm.Show", true))
                {
                    grid.Children.Add(new Label
                    {
                        Text = L10N.GetText("ProdNm") + ":",
                        FontSize = FontSize.Small,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }, 0, i);
                    grid.Children.Add(txtProdNm, 1, i);
                    i++;
                }

                txtEpdNo = new Entry { FontSize = FontSize.Small, HorizontalOptions = LayoutOptions.Fill };
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.EnterKey", false))
                    txtEpdNo.Completed += entry_Completed;
                else
                    txtEpdNo.TextChanged += entry_TextChanged;
                txtEpdNo.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
                // The Show defaults differ: ProdID and ProdNm appear unless configured off, while
                // EpdNo, ProdID1 and Inf1 to Inf3 appear only when configured on.
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.EpdNo.Show", false))
                {
                    grid.Children.Add(new Label
                    {
                        Text = L10N.GetText("EpdNo") + ":",
                        FontSize=FontSize.Small,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }, 0, i);
                    grid.Children.Add(txtEpdNo, 1, i);
                    i++;
                }

                txtProdID1 = new Entry { FontSize = FontSize.Small, HorizontalOptions = LayoutOptions.Fill };
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.EnterKey", false))
                    txtProdID1.Completed += entry_Completed;
                else
                    txtProdID1.TextChanged += entry_TextChanged;
                txtProdID1.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.ProdID1.Show",false))
                {
                    grid.Children.Add(new Label
                    {
                        Text = L10N.GetText("ProdID1") + ":",
                        FontSize=FontSize.Small,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }, 0, i);
                    grid.Children.Add(txtProdID1, 1, i);
                    i++;
                }

                txtInf1 = new Entry { FontSize = FontSize.Small, HorizontalOptions = LayoutOptions.Fill };
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.EnterKey", false))
                    txtInf1.Completed += entry_Completed;
                else
                    txtInf1.TextChanged += entry_TextChanged;
                txtInf1.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.Inf1.Show", false))
                {
                    grid.Children.Add(new Label
                    {
                        Text = L10N.GetText("Inf1") + ":",
                        FontSize = FontSize.Small,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }, 0, i);
                    grid.Children.Add(txtInf1, 1, i);
                    i++;
                }

                txtInf2 = new Entry { FontSize = FontSize.Small, HorizontalOptions = LayoutOptions.Fill };
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.EnterKey", false))
                    txtInf2.Completed += entry_Completed;
                else
                    txtInf2.TextChanged += entry_TextChanged;
                txtInf2.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.Inf2.Show", false))
                {
                    grid.Children.Add(new Label
                    {
                        Text = L10N.GetText("Inf2") + ":",
                        FontSize = FontSize.Small,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }, 0, i);
                    grid.Children.Add(txtInf2, 1, i);
                    i++;
                }

                txtInf3 = new Entry { FontSize = FontSize.Small, HorizontalOptions = LayoutOptions.Fill };
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.EnterKey", false))
                    txtInf3.Completed += entry_Completed;
                else
                    txtInf3.TextChanged += entry_TextChanged;
                txtInf3.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
                if (TerminalConfiguration.System.GetBoolean("ProductSearchMany.Inf3.Show", false))
                {
                    grid.Children.Add(new Label
                    {
                        Text = L10N.GetText("Inf3") + ":",
                        FontSize = FontSize.Small,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }, 0, i);
                    grid.Children.Add(txtInf3, 1, i);
                    i++;
                }

                // Holds the row count after a successful search, or the exception message after a
                // failed Enter search.
                lblStatus = new Label
                {
                    Text = "",
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = FontSize.Small,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };

                var statusBar = new StackLayout
                {
                    Padding = new Thickness(8,4),
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { lblStatus }
                };

            lvwList = new ListView()
            {
                HasUnevenRows = true
            };
            // Hidden while busy, so the previous results can't be seen or tapped during a
            // background search.
            lvwList.SetBinding(IsVisibleProperty, "IsBusy", converter: new NegateBooleanConverter());
            // Each row is a TextCell with the product's ID as main text and its Name as detail;
            // these paths resolve against each Product item in ItemsSource.
            lvwList.ItemTemplate = new DataTemplate(typeof(TextCell));
            lvwList.ItemTemplate.SetBinding(TextCell.TextProperty, "ID");
            lvwList.ItemTemplate.SetBinding(TextCell.DetailProperty, "Name");
            // Any tapped row becomes the selection and closes the page; the handler is async so
            // PopAsync can be awaited, and passing false pops without animation.
            lvwList.ItemTapped +=async (object s, ItemTappedEventArgs e) =>
            {
                // The as-cast yields null for an item that is not a Product, and the caller would
                // then receive null.
                _selectedProduct = e.Item as Product;
                await Navigation.PopAsync(false);
            };

            // Stacked top to bottom: the input grid, the busy indicator, the status line, then the
            // results list.
            StackLayout layout = new StackLayout();
            layout.Children.Add(grid);
            layout.Children.Add(loading);
                layout.Children.Add(statusBar);
                layout.Children.Add(lvwList);
            
            Content = layout;

        }
        /// <summary>
        /// Keystroke-mode search. It fires when the text of the changed entry reaches MinLength
        /// characters (default 1); only the sender's length is checked, and the other fields
        /// contribute whatever they hold. Example with MinLength 3: typing "bo" into the name entry
        /// does nothing, while "bol" queries every non-empty field. Deleting back to empty runs no
        /// query, so the list keeps the last results, unless MinLength is 0 or less.
        /// </summary>
        private void entry_TextChanged(object sender, TextChangedEventArgs e)
        {            
            // Text may be null when a TextChanged event reports a cleared entry, so it is read as
            // empty here; the other entries are checked with IsNullOrEmpty instead.
            if ((((Entry)sender).Text ?? "").Length >= TerminalConfiguration.System.GetInteger("ProductSearchMany.MinLength", 1))
            {
                // With AND, a product must match every field that has text; an empty field adds no
                // condition.
                ProductQuery query = new ProductQuery(QueryOperator.AND);
                #region set query

                if (!String.IsNullOrEmpty(txtProdID.Text))
                {
                    // A leading % or * selects a Like match, and only that first character is
                    // stripped: "*123" queries ID "123" with Like, while "123" queries with
                    // BeginsWith.
                    if(txtProdID.Text.StartsWith("%")|| txtProdID.Text.StartsWith("*"))
                    {
                        query.ID = txtProdID.Text.Substring(1);
                        query.IDCondition = QueryStringCondition.Like;
                    }
                    else
                    {
                        query.ID = txtProdID.Text;
                        query.IDCondition = QueryStringCondition.BeginsWith;
                    }
                }
                if (!String.IsNullOrEmpty(txtProdNm.Text))
                {
                    if (txtProdNm.Text.StartsWith("%") || txtProdNm.Text.StartsWith("*"))
                    {
                        query.Name = txtProdNm.Text.Substring(1);
                        query.NameCondition = QueryStringCondition.Like;
                    }
                    else
                    {
                        // For plain name text the match mode comes from the
                        // ProdNm.QueryStringCondition setting: 0 gives BeginsWith, 1 (the default)
                        // gives Like, and any other value falls back to BeginsWith.
                        if (TerminalConfiguration.System.GetInteger("ProductSearchMany.ProdNm.QueryStringCondition", 1) == 0)
                        {
                            query.Name = txtProdNm.Text;
                            query.NameCondition = QueryStringCondition.BeginsWith;
                        }
                        else if (TerminalConfiguration.System.GetInteger("ProductSearchMany.ProdNm.QueryStringCondition", 1) == 1)
                        {
                            query.Name = txtProdNm.Text;
                            query.NameCondition = QueryStringCondition.Like;
                        }
                        else
                        {
                            query.Name = txtProdNm.Text;
                            query.NameCondition = QueryStringCondition.BeginsWith;
                        }
                    }
                }
                if (!String.IsNullOrEmpty(txtEpdNo.Text))
                {
                    if (txtEpdNo.Text.StartsWith("%") || txtEpdNo.Text.StartsWith("*"))
                    {
                        query.EpdNumber = txtEpdNo.Text.Substring(1);
                        query.EpdNumberCondition = QueryStringCondition.Like;
                    }
                    else
                    {
                        query.EpdNumber = txtEpdNo.Text;
                        query.EpdNumberCondition = QueryStringCondition.BeginsWith;
                    }
                }
                if (!String.IsNullOrEmpty(txtProdID1.Text))
                {
                    if (txtProdID1.Text.StartsWith("%") || txtProdID1.Text.StartsWith("*"))
                    {
                        query.ID1 = txtProdID1.Text.Substring(1);
                        query.ID1Condition = QueryStringCondition.Like;
                    }
                    else
                    {
                        query.ID1 = txtProdID1.Text;
                        query.ID1Condition = QueryStringCondition.BeginsWith;
                    }
                }
                if (!String.IsNullOrEmpty(txtInf1.Text))
                {
                    if (txtInf1.Text.StartsWith("%") || txtInf1.Text.StartsWith("*"))
                    {
                        query.Info1 = txtInf1.Text.Substring(1);
                        query.Info1Condition = QueryStringCondition.Like;
                    }
                    else
                    {
                        // Same 0 / 1 / other mapping as the name field, read from the Inf1 key;
                        // Inf2 and Inf3 below repeat it with their own keys.
                        if (TerminalConfiguration.System.GetInteger("ProductSearchMany.Inf1.QueryStringCondition", 1) == 0)
                        {
                            query.Info1 = txtInf1.Text;
                            query.Info1Condition = QueryStringCondition.BeginsWith;
                        }
                        else if (TerminalConfiguration.System.GetInteger("ProductSearchMany.Inf1.QueryStringCondition", 1) == 1)
                        {
                            query.Info1 = txtInf1.Text;
                            query.Info1Condition = QueryStringCondition.Like;
                        }
                        else
                        {
                            query.Info1 = txtInf1.Text;
                            query.Info1Condition = QueryStringCondition.BeginsWith;
                        }
                    }
                }
                if (!String.IsNullOrEmpty(txtInf2.Text))
                {
                    if (txtInf2.Text.StartsWith("%") || txtInf2.Text.StartsWith("*"))
                    {
                        query.Info2 = txtInf2.Text.Substring(1);
                        query.Info2Condition = QueryStringCondition.Like;
                    }
                    else
                    {
                        if (TerminalConfiguration.System.GetInteger("ProductSearchMany.Inf2.QueryStringCondition", 1) == 0)
                        {
                            query.Info2 = txtInf2.Text;
                            query.Info2Condition = QueryStringCondition.BeginsWith;
                        }
                        else if (TerminalConfiguration.System.GetInteger("ProductSearchMany.Inf2.QueryStringCondition", 1) == 1)
                        {
                            query.Info2 = txtInf2.Text;
                            query.Info2Condition = QueryStringCondition.Like;
                        }
                        else
                        {
                            query.Info2 = txtInf2.Text;
                            query.Info2Condition = QueryStringCondition.BeginsWith;
                        }
                    }
                }
                if (!String.IsNullOrEmpty(txtInf3.Text))
                {
                    if (txtInf3.Text.StartsWith("%") || txtInf3.Text.StartsWith("*"))
                    {
                        query.Info3 = txtInf3.Text.Substring(1);
                        query.Info3Condition = QueryStringCondition.Like;
                    }
                    else
                    {
                        if (TerminalConfiguration.System.GetInteger("ProductSearchMany.Inf3.QueryStringCondition", 1) == 0)
                        {
                            query.Info3 = txtInf3.Text;
                            query.Info3Condition = QueryStringCondition.BeginsWith;
                        }
                        else if (TerminalConfiguration.System.GetInteger("ProductSearchMany.Inf3.QueryStringCondition", 1) == 1)
                        {
                            query.Info3 = txtInf3.Text;
                            query.Info3Condition = QueryStringCondition.Like;
                        }
                        else
                        {
                            query.Info3 = txtInf3.Text;
                            query.Info3Condition = QueryStringCondition.BeginsWith;
                        }
                    }
                }
                #endregion
                // Passes the same GetProducts arguments as entry_Completed. It runs on the thread
                // that raised TextChanged and never sets IsBusy, so the entries stay enabled and
                // no indicator appears while it runs.
                IList<Product> items = BusinessLayer.GetProducts(query, null, 100, 0, ProductOrderBy.Default);
                lvwList.ItemsSource = items;
                lblStatus.Text = T("RowCount") + ": " + items.Count.ToString();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Puts the cursor in the product ID entry whenever the page appears.
            txtProdID.Focus();
        }

        

        /// <summary>
        /// Enter-mode search, raised when the user confirms any entry. It builds the query the same
        /// way as entry_TextChanged but checks no MinLength. Plain text in the name and Inf fields
        /// always uses BeginsWith here, whatever their QueryStringCondition settings say. It is
        /// async void because it is an event handler.
        /// </summary>
        async void entry_Completed(object sender, EventArgs e)
        {

            #region implement search
            ProductQuery query = new ProductQuery(QueryOperator.AND);
            #region set query

            if (!String.IsNullOrEmpty(txtProdID.Text))
            {
                if (txtProdID.Text.StartsWith("%") || txtProdID.Text.StartsWith("*"))
                {
                    query.ID = txtProdID.Text.Substring(1);
                    query.IDCondition = QueryStringCondition.Like;
                }
                else
                {
                    query.ID = txtProdID.Text;
                    query.IDCondition = QueryStringCondition.BeginsWith;
                }
            }
            if (!String.IsNullOrEmpty(txtProdNm.Text))
            {
                // Example: "%nut" searches Name "nut" with Like, while "nut" searches Name "nut"
                // with BeginsWith.
                if (txtProdNm.Text.StartsWith("%") || txtProdNm.Text.StartsWith("*"))
                {
                    query.Name = txtProdNm.Text.Substring(1);
                    query.NameCondition = QueryStringCondition.Like;
                }
                else
                {
                    query.Name = txtProdNm.Text;
                    query.NameCondition = QueryStringCondition.BeginsWith;
                }
            }
            if (!String.IsNullOrEmpty(txtEpdNo.Text))
            {
                if (txtEpdNo.Text.StartsWith("%") || txtEpdNo.Text.StartsWith("*"))
                {
                    query.EpdNumber = txtEpdNo.Text.Substring(1);
                    query.EpdNumberCondition = QueryStringCondition.Like;
                }
                else
                {
                    query.EpdNumber = txtEpdNo.Text;
                    query.EpdNumberCondition = QueryStringCondition.BeginsWith;
                }
            }
            if (!String.IsNullOrEmpty(txtProdID1.Text))
            {
                if (txtProdID1.Text.StartsWith("%") || txtProdID1.Text.StartsWith("*"))
                {
                    query.ID1 = txtProdID1.Text.Substring(1);
                    query.ID1Condition = QueryStringCondition.Like;
                }
                else
                {
                    query.ID1 = txtProdID1.Text;
                    query.ID1Condition = QueryStringCondition.BeginsWith;
                }
            }
            if (!String.IsNullOrEmpty(txtInf1.Text))
            {
                if (txtInf1.Text.StartsWith("%") || txtInf1.Text.StartsWith("*"))
                {
                    query.Info1 = txtInf1.Text.Substring(1);
                    query.Info1Condition = QueryStringCondition.Like;
                }
                else
                {
                    query.Info1 = txtInf1.Text;
                    query.Info1Condition = QueryStringCondition.BeginsWith;
                }
            }
            if (!String.IsNullOrEmpty(txtInf2.Text))
            {
                if (txtInf2.Text.StartsWith("%") || txtInf2.Text.StartsWith("*"))
                {
                    query.Info2 = txtInf2.Text.Substring(1);
                    query.Info2Condition = QueryStringCondition.Like;
                }
                else
                {
                    query.Info2 = txtInf2.Text;
                    query.Info2Condition = QueryStringCondition.BeginsWith;
                }
            }
            if (!String.IsNullOrEmpty(txtInf3.Text))
            {
                if (txtInf3.Text.StartsWith("%") || txtInf3.Text.StartsWith("*"))
                {
                    query.Info3 = txtInf3.Text.Substring(1);
                    query.Info3Condition = QueryStringCondition.Like;
                }
                else
                {
                    query.Info3 = txtInf3.Text;
                    query.Info3Condition = QueryStringCondition.BeginsWith;
                }
            }
            #endregion
            // Setting IsBusy before the query disables every entry, hides the list and starts the
            // indicator through the bindings made in the constructor, so the fields can't be
            // edited while the query runs.
            model.IsBusy = true;
            IList<Product> items;
            try
            {
                // The query runs on a thread-pool thread so the UI stays responsive. The await
                // resumes on the UI synchronization context, which lets the lines after it update
                // controls directly.
                items = await Task.Run(() =>
                {
                    return BusinessLayer.GetProducts(query, null, 100, 0,ProductOrderBy.Default);
                });
            }
            catch (Exception ex)
            {
                // On failure the busy state is cleared so the entries are enabled again. The list
                // keeps its previous results, and the exception message takes the place of the row
                // count.
                model.IsBusy = false;
                lblStatus.Text = ex.Message;
                return;
            }
            // Results are assigned before IsBusy is cleared, so the list becomes visible already
            // holding the new items.
            lvwList.ItemsSource = items;
            model.IsBusy = false;
            lblStatus.Text = T("RowCount") + ": " + items.Count.ToString();
            // A single match is taken as the answer and closes the page at once. With zero
            // matches, or two or more, the user stays on the page and picks from the list.
            if (items.Count == 1)
            {
                _selectedProduct = items[0];
                await Navigation.PopAsync(false);
            }
#endregion
        }
        protected override void OnPopped()
        {
            // Completes the task handed to the constructor, so the awaiting caller receives
            // _selectedProduct, or null if nothing was chosen. TaskCompletionSource.SetResult
            // throws InvalidOperationException if the task is already completed, so this may run
            // only once per page instance.
            tcs.SetResult(_selectedProduct);
        }
    }
}
