/*
 * Synchronises a list of orders one after another on a background task, starting the first time
 * the page appears. Each order is shown as a list row that turns green on success, or red with the
 * error message on failure. Each successful sync stores the adapter's external ID on the order and
 * marks it Synchronized through the business layer. A shared success flag records whether anything
 * failed. When the page is left through OK or back, the caller's TaskCompletionSource receives
 * that flag, or is cancelled if the user cancelled. With autoclose, a run without failures leaves
 * the page by itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

using TorsaLin.Views;
using TorsaLin.ViewModels;
using TorsaLin.Utils;

namespace TorsaLin.Sync.Views
{
    class OrderSyncPage : BaseView
    {
        /// <summary>
        /// orderids sets both the rows and the sync order; a null array makes Select throw.
        /// showCancel adds a red Cancel button that is visible only while busy.
        /// </summary>
        public OrderSyncPage(TaskCompletionSource<bool> tcs, int[] orderids, bool autoclose, bool showCancel)
        {
            this.tcs = tcs;
            this.autoclose = autoclose;

            _model = new IsBusyViewModel
            {
                Title = T("Title.Synchronizing"),
            };

            BindingContext = _model;

            NavigationPage.SetHasBackButton(this, false);

            // One row model per ID, so a repeated ID gets two rows and is synced twice.
            orders = orderids.Select(x => new OrderSyncStatusViewModel(x)).ToList();

            var stack = new StackLayout();

            var message = new Label
            {
                FontSize = FontSize.Medium,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            message.SetBinding(Label.TextProperty, "Status");
            stack.Children.Add(message);

            stack.Children.Add(new BoxView
            {
                HeightRequest = 1,
                Color = Color.Gray
            });

            var list = new ListView();
            list.ItemTemplate = new DataTemplate(typeof(OrderSyncStatusCell));
            list.HasUnevenRows = true;
            list.ItemsSource = orders;
            // Tapping a row only clears the selection, so no row stays highlighted.
            list.ItemTapped += (s, e) =>
            {
                list.SelectedItem = null;
            };
            stack.Children.Add(list);

            if (showCancel)
            {
                var btnCancel = new Button
                {
                    Text = T("Button.Cancel"),
                };

                btnCancel.Clicked += (s, e) =>
                {
                    btnCancel.IsEnabled = false;
                    this.cancellationTokenSource.Cancel();
                };
                btnCancel.SetBinding(IsVisibleProperty, "IsBusy");

                ButtonColor.Red(btnCancel);

                stack.Children.Add(btnCancel);
            }

            Content = stack;

            // The page starts busy, so Cancel is visible and the OK button in ButtonGrid stays
            // disabled until the run ends.
            _model.IsBusy = true;
            ButtonGrid.IsVisible = true;
            ButtonGrid.ButtonCount = 1;
            ButtonGrid.Button1.IsEnabled = false;
            ButtonGrid.Button1.Text = TorsaLin.L10N.GetText("Ok");
            this.cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Keeps OnAppearing from starting a second run if it is called again.
        /// </summary>
        private bool _appeared = false;
        private readonly TaskCompletionSource<bool> tcs;
        private readonly bool autoclose;
        private readonly IsBusyViewModel _model;
        private readonly List<OrderSyncStatusViewModel> orders;
        private readonly CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Starts true and is cleared by any per-order or overall failure. This value is what the
        /// caller receives.
        /// </summary>
        private bool success = true;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!_appeared)
            {
                _appeared = true;
                Task.Run(async () =>
                {
                    await Task.Delay(750);

                    try
                    {
                        using (var sync = SyncAdapter.Create())
                        {
                            if (sync == null)
                            {
                                // A missing adapter is handled by the general catch below, which
                                // clears success and shows the message.
                                throw new Exception(T("Error.Unable to create sync adapter"));
                            }

                            // Status callbacks may come from any thread and are forwarded to the
                            // page status on the main thread.
                            sync.OnStatus = (status) =>
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    _model.Status = status.Message;
                                });
                            };

                            foreach (var order in orders)
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        order.IsBusy = true;
                                    });

                                    // The returned external ID is stored as text, and the order is
                                    // then marked Synchronized and saved.
                                    var externalOrderId = await sync.SyncOrder(order.ID, cancellationTokenSource.Token);

                                    var o = TorsaLin.Data.BusinessLayer.GetOrderByID(order.ID);
                                    o.ExternalID = externalOrderId.ToString();
                                    o.SynchronizeStatus = TorsaLin.Data.SynchronizeStatus.Synchronized;
                                    TorsaLin.Data.BusinessLayer.UpdateOrder(o);

                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        order.BackgroundColor = Color.Green;
                                    });
                                }
                                catch (TaskCanceledException)
                                {
                                    // Cancellation is rethrown to stop the whole loop. Other
                                    // exceptions fail only this order, and the loop goes on to the
                                    // next one.
                                    throw;
                                }
                                catch(Exception ex)
                                {
                                    this.success = false;
                                    Log.Error(ex, $"Unable to sync order #{order.ID}");
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        order.Status = ex.Message;
                                        order.BackgroundColor = Color.Red;
                                    });
                                }
                                finally
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        order.IsBusy = false;
                                    });
                                }
                            }

                            Device.BeginInvokeOnMainThread(() =>
                            {
                                _model.Status = T("Finish");
                            });
                        }
                    }
                    catch(TaskCanceledException ex)
                    {
                        // If the exception was raised without a cancel request from the user, it
                        // counts as an error and clears success. After a user cancel, only the
                        // status text changes.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (!cancellationTokenSource.IsCancellationRequested)
                            {
                                this.success = false;
                                _model.Status = ex.Message;
                                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
                            }
                            else
                            {
                                _model.Status = T("Text.Order sync cancelled");
                            }
                        });
                        // Returning here still runs the finally block below.
                        return;
                    }
                    catch (Exception ex)
                    {
                        this.success = false;
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            _model.Status = ex.Message;
                            await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
                        });
                    }
                    finally
                    {
                        // Always clears busy and enables OK. With autoclose and no failures, the
                        // page closes through the OK path, which also happens after a user cancel
                        // and then cancels the caller's task.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            _model.IsBusy = false;
                            ButtonGrid.Button1.IsEnabled = true;
                            if (success && autoclose)
                            {
                                await Button1Clicked();
                            }
                        });
                    }
                });
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Back is blocked during the run and only shows a notice; stopping early is possible
            // only through Cancel, when it is shown.
            if (_model.IsBusy)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var message = T("Text.Synchronizing in progress");
                    await DisplayAlert(T("Title.Synchronizing"), message, T("Button.Ok"));
                });
                return true;
            }

            // A user cancel takes precedence over the success flag, so the caller sees a cancelled
            // task instead of true or false.
            if (cancellationTokenSource.IsCancellationRequested)
            {
                tcs.SetCanceled();
            }
            else
            {
                tcs.SetResult(success);
            }

            return false;
        }

        protected override async Task Button1Clicked()
        {
            // The page is popped before the caller's task is completed.
            await Navigation.PopAsync(false);

            if (cancellationTokenSource.IsCancellationRequested)
            {
                tcs.SetCanceled();
            }
            else
            {
                tcs.SetResult(success);
            }
        }
    }
}
