/*
 * Shows the orders of one order type, with a picker that switches between three views: new orders,
 * closed orders not yet synchronized, and synchronized orders. Each time the page appears,
 * UpdateFilter recounts the three groups into the picker labels, and UpdateGui reloads the list on
 * a background task. Changing the picker calls UpdateGui again, which also reconfigures the single
 * bottom button for the chosen view. Subclasses decide what tapping or creating an order does, and
 * can turn on template orders, which adds a menu and an extra choice when creating. Deleting runs
 * through a command placed in the list view's binding context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.Pages.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    /// <summary>
    /// Pokud chcete v listview použít contextactions, musíte nastavit v binding context query funkci OnDelete=
    /// </summary>
    public abstract class OrderListPage<TItemTemplate> : BaseView
        where TItemTemplate : OrderContextActionsViewCell
    {
        #region Fields
        /// <summary>
        /// Keeps the order type fixed at construction plus the status filters last set by
        /// UpdateGui; other queries copy only its OrderType.
        /// </summary>
        private readonly OrderQuery _orderQuery;
        /// <summary>
        /// Picker index 0, 1 or 2, which UpdateGui maps to a filter; it starts at 0, the new-orders
        /// view.
        /// </summary>
        private int _selectedOrderStatus;
        private readonly ListView _listViewOrders;
        private readonly Label _lblFooter;
        private readonly FilterPicker _orderStatusFilter;
        private readonly Command _onCreateOrder;
        private readonly Command _synchronizeOrders;
        /// <summary>
        /// The single button-bar button, whose text, command and color UpdateGui swaps per view.
        /// </summary>
        private readonly Button _btn;
        /// <summary>
        /// Incremented on every UpdateGui call so that a load finishing after a newer one has
        /// started throws its result away.
        /// </summary>
        private int _updateVersion;
        #endregion

        public OrderListPage(OrderType orderType)
        {
            _orderQuery = new OrderQuery(orderType);

            // events
            _onCreateOrder = new Command(CreateOrder);
            _synchronizeOrders = new Command(SynchronizeOrders);

            #region Content
            StackLayout sl = new StackLayout()
            {
                Padding = 0,
                Spacing = 0
            };

            // The picker has no items until UpdateFilter runs when the page appears.
            _orderStatusFilter = new FilterPicker(this) { Title = T("OrderStatus") };
            _orderStatusFilter.SelectedIndexChanged += OrderStatusFilterOnSelectedIndexChanged;
            sl.Children.Add(_orderStatusFilter);

            sl.Children.Add(new BoxView()
            {
                HeightRequest = 1,
                Color = Color.FromHex("CCCCCC")
            });

            _listViewOrders = new ListView()
            {
                ItemTemplate = new DataTemplate(typeof (TItemTemplate)),
                HasUnevenRows = true
            };

            // Only Order items reach OnOrderSelected; clearing the selection afterwards lets the
            // same row be tapped again.
            _listViewOrders.ItemTapped += (s, e) =>
            {
                if (e.Item is Order)
                {
                    OnOrderSelected((Order) e.Item);
                }

                _listViewOrders.SelectedItem = null;
            };

            // The delete command is carried by the list view's own binding context, not by the
            // page's.
            _listViewOrders.BindingContext = new ContextActionsBinding()
            {
                OnDelete = new Command(async (e) =>
                {
                    Order order = e as Order;
                    bool result = await DisplayAlert(T("Confirm"), T("ConfirmDeleteElement"), T("Yes"), T("No"));

                    // After a confirmed delete, both refreshes are needed: UpdateGui reloads the
                    // rows and UpdateFilter recounts the picker labels.
                    if (result)
                    {
                        BusinessLayer.DeleteOrder(order);
                        UpdateGui();
                        UpdateFilter();
                    }
                })
            };

            sl.Children.Add(_listViewOrders);

            sl.Children.Add(new BoxView()
            {
                HeightRequest = 1,
                Color = Color.FromHex("CCCCCC")
            });

            _lblFooter = new Label()
            {
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = 3
            };

            sl.Children.Add(_lblFooter);

            this.Content = sl;

            #endregion

            #region Buttons
            // The starting text, command and color match case 0 of UpdateGui, because index 0 is
            // the initial view.
            _btn = new Button() { Text = T("New"),  Command = _onCreateOrder };
            ButtonColor.Green(_btn);
            this.ButtonBar.Add(_btn);
            #endregion

            #region Menu

            // This virtual property is read inside the base constructor, before any derived
            // constructor body has run, so an override must not depend on state that body sets.
            if (EnableTemplateOrders)
            {
                ToolbarItems.Add(new ToolbarItem(T("Menu"), Icons.Toolbar.MoreVertical, () =>
                {
                    Menu();
                }));
            }

            #endregion
        }

        #region Protected properties
        /// <summary>
        /// When false, no menu is added and CreateOrder goes straight to OnCreateOrder.
        /// </summary>
        protected virtual bool EnableTemplateOrders => false;
        #endregion

        #region Protected methods
        /// <summary>
        /// Po vybrání existující objednávky
        /// </summary>
        protected abstract void OnOrderSelected(Order order);

        /// <summary>
        /// No-op hook; Menu wires it as the selection handler of the template list.
        /// </summary>
        protected virtual void OnTemplateOrderEdit(Order template)
        {
        }

        protected abstract void OnCreateOrder();
        protected virtual void OnCreateTemplateOrder()
        {
        }

        protected virtual void OnCreateOrderFromTemplate(Order template)
        {
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The action sheet is matched by translated text, so Cancel or dismissing the sheet leaves
        /// nothing to do. The template list opens with true as its second argument, and its create
        /// and select handlers are the template-specific hooks.
        /// </summary>
        private async void Menu()
        {
            string menu = await DisplayActionSheet(T("Menu"), T("Cancel"), null, 
                T("TemplateOrders"));

            if (menu == T("TemplateOrders"))
            {
                TemplateOrderListPage page = new TemplateOrderListPage(_orderQuery.OrderType, true)
                {
                    OnCreateOrder = OnCreateTemplateOrder,
                    OnOrderSelected = OnTemplateOrderEdit
                };

                await Navigation.PushAsync(page, false);
            }
        }

        /// <summary>
        /// Stores the new index before reloading, because UpdateGui reads only the field.
        /// </summary>
        private void OrderStatusFilterOnSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            _selectedOrderStatus = ((FilterPicker)sender).SelectedIndex;
            UpdateGui();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // UpdateFilter runs first, so the picker has items and a restored index before the
            // list reloads.
            UpdateFilter();
            UpdateGui();
        }

        /// <summary>
        /// Runs three synchronous count queries that match the three cases of UpdateGui, reusing
        /// one query and resetting both fields each time. For example, counts of 4, 2 and 7 give
        /// labels ending in " 4", " 2" and " 7".
        /// </summary>
        private void UpdateFilter()
        {
            OrderQuery query = new OrderQuery(_orderQuery.OrderType);

            query.OrderStatus = OrderStatus.New;
            query.SynchronizeStatus = SynchronizeStatus.EMPTY;
            int activeCount = BusinessLayer.GetOrders(query).Count;

            query.OrderStatus = OrderStatus.Closed;
            query.SynchronizeStatus = SynchronizeStatus.EMPTY;
            int notSentCount = BusinessLayer.GetOrders(query).Count;

            // With no status filter, every synchronized order is counted, whatever its order
            // status.
            query.OrderStatus = null;
            query.SynchronizeStatus = SynchronizeStatus.OK;
            int sentCount = BusinessLayer.GetOrders(query).Count;

            var activeText = T("ActiveOrders") + " " + activeCount;
            var notSentText = T("NotSentOrFailedOrders") + " " + notSentCount;
            var sentText = T("SentOrders") + " " + sentCount;

            // The handler is detached while ItemsSource is replaced, so the reset does not trigger
            // UpdateGui. The previous index is then restored, and -1 (nothing chosen yet, on first
            // appearance) becomes 0.
            _orderStatusFilter.SelectedIndexChanged -= OrderStatusFilterOnSelectedIndexChanged;
            int idx = _orderStatusFilter.SelectedIndex;

            if (idx == -1)
            {
                idx = 0;
            }

            _orderStatusFilter.ItemsSource = new List<String>() { activeText, notSentText, sentText };
            _orderStatusFilter.SelectedIndex = idx;
            _orderStatusFilter.SelectedIndexChanged += OrderStatusFilterOnSelectedIndexChanged;
        }

        /// <summary>
        /// Sends the IDs of the orders currently listed; the button has this command only in the
        /// closed view. An empty list returns before any sync call.
        /// </summary>
        private async void SynchronizeOrders()
        {
            var ids = _listViewOrders.ItemsSource.Cast<Order>().Select((Order x) =>
            {
                return x.ID;
            }).ToArray();

            if(ids.Length == 0)
            { return; }

            await Sync.SyncManager.SyncOrder(Navigation, ids, false, true);
        }

        /// <summary>
        /// First sets the filter and button for the chosen index; in case 2 the whole button bar is
        /// hidden. It then loads a copy of the query off the UI thread, so later changes to
        /// _orderQuery cannot affect a load in progress.
        /// </summary>
        private async void UpdateGui()
        {
            switch (_selectedOrderStatus)
            {
                case 0: // New
                    _orderQuery.OrderStatus = OrderStatus.New;
                    _orderQuery.SynchronizeStatus = SynchronizeStatus.EMPTY;
                    _btn.Text = T("New");
                    _btn.Command = _onCreateOrder;
                    ButtonColor.Green(_btn);
                    ButtonBar.IsVisible = true;
                    break;

                case 1: // Closed
                    _orderQuery.OrderStatus = OrderStatus.Closed;
                    _orderQuery.SynchronizeStatus = SynchronizeStatus.EMPTY;
                    _btn.Text = T("SendAll");
                    _btn.Command = _synchronizeOrders;
                    ButtonColor.Yellow(_btn);
                    ButtonBar.IsVisible = true;
                    break;

                case 2:// Sent
                    _orderQuery.OrderStatus = null;
                    _orderQuery.SynchronizeStatus = SynchronizeStatus.OK;
                    ButtonBar.IsVisible = false;
                    break;
            }

            // Example: two quick picker changes start versions 5 and 6. If load 5 returns after 6
            // has started, 5 != 6 and it leaves the list alone.
            int version = ++_updateVersion;
            OrderQuery query = new OrderQuery(_orderQuery.OrderType)
            {
                OrderStatus = _orderQuery.OrderStatus,
                SynchronizeStatus = _orderQuery.SynchronizeStatus
            };

            var data = await Task.Run(() =>
            {
                return BusinessLayer.GetOrders(query);
            });

            // A newer refresh was started while this one was loading.
            if (version != _updateVersion)
            {
                return;
            }

            // In the closed view, "send all" is disabled when there is nothing to send; in the
            // other views the button stays enabled.
            _btn.IsEnabled = _selectedOrderStatus != 1 || data.Count > 0;

            _listViewOrders.ItemsSource = data;
            _lblFooter.Text = T("RowCount") + ": " + data.Count;
        }

        /// <summary>
        /// With templates on, the chooser appears only when at least one template order exists;
        /// otherwise creation goes straight to OnCreateOrder.
        /// </summary>
        private async void CreateOrder()
        {
            if (EnableTemplateOrders)
            {
                if (BusinessLayer.GetOrders(new OrderQuery(_orderQuery.OrderType)
                {
                     OrderStatus = OrderStatus.Template
                }).Count == 0)
                {
                    OnCreateOrder();
                    return;
                }

                string choice = await DisplayActionSheet(T("HowToCreateNewOrder"), T("Cancel"), null,
                    T("New"), T("FromTemplateOrder"));

                if (choice == T("New"))
                {
                    OnCreateOrder();
                }
                else if (choice == T("FromTemplateOrder"))
                {
                    // Opens the template list with false as its second argument; picking a
                    // template calls OnCreateOrderFromTemplate.
                    TemplateOrderListPage page = new TemplateOrderListPage(_orderQuery.OrderType, false)
                    {
                        OnOrderSelected = OnCreateOrderFromTemplate
                    };

                    await Navigation.PushAsync(page, false);
                }
                else
                {
                    return;
                }
            }
            else
            {
                OnCreateOrder();
            }
        }

        #endregion
    }
}
