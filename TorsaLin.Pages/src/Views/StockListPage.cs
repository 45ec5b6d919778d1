/*
 * Lets the user pick one Stock from a given list and returns it through a TaskCompletionSource.
 * Tapping a row stores the item and pops the page, and OnPopped completes the task with it.
 * Leaving without a tap yields null.
 */
using System;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DataService;
using TorsaLin.DataService.Objects;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using Xamarin.Forms;
using Syvidex;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TorsaLin.Pages.Views
{
    class StockListPage : BaseView
    {
        ListView lvwList;
        TaskCompletionSource<Stock> tcs;
        IList<Stock> items;
        Stock _selectedStock;

        public StockListPage(TaskCompletionSource<Stock> tcs, IList<Stock> stocks)
        {
            this.tcs = tcs;
            items = stocks;
            Title = this.T("ChooseStock");

            lvwList = new ListView();
            lvwList.ItemTemplate = new DataTemplate(typeof(TextCell));
            lvwList.ItemTemplate.SetBinding(TextCell.TextProperty, "ID");
            lvwList.ItemTemplate.SetBinding(TextCell.DetailProperty, "Name");
            lvwList.ItemTemplate.SetValue(TextCell.TextColorProperty, Color.Black);
            lvwList.HasUnevenRows = true;
            lvwList.ItemTapped += async (s, e) =>
            {
                // The as cast yields null if the tapped item is not a Stock.
                _selectedStock = e.Item as Stock;
                await Navigation.PopAsync(false);
            };
            Content = new StackLayout
            {
                Children = {
					lvwList
				}
            };
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Binds the list on each appearance to the same IList passed to the constructor.
            lvwList.ItemsSource = items;
        }

		protected override void OnPopped()
        {
            // SetResult throws if the task is already completed, so this may run only once per
            // instance.
            tcs.SetResult(_selectedStock);
        }

        /// <summary>
        /// TextCell with the same ID and Name bindings and black text as the list's template.
        /// </summary>
        class CustomerCell : TextCell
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
