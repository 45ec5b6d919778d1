/*
 * Runs a configurable sequence of synchronization steps and shows each step as a row in a list.
 * The constructor picks the steps from system configuration flags and wires two buttons whose
 * enabled state is the negation of the shared IsBusy flag. Pressing Synchronize sets IsBusy and
 * starts TaskRunner on a pool thread, which awaits each step in list order and records its outcome
 * on that step. When all steps are done, the Synchronize button becomes a Close button and IsBusy
 * is cleared; back navigation is refused while busy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TorsaLin.Synchronize.Tasks;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using Xamarin.Forms;

namespace TorsaLin.Synchronize
{
    class SynchronizePage : BaseView
    {
        readonly IsBusyViewModel _model;
        readonly List<SynchronizeTask> _tasks;
        readonly Button _closeButton;
        readonly Button _synchronizeButton;

        public SynchronizePage()
        {
            NavigationPage.SetHasBackButton(this, false);
            _model = new IsBusyViewModel
            {
                Title = T("Synchronize")
            };
            BindingContext = _model;

            // The order of the additions below is the order of execution; each flag defaults to
            // true, so a missing setting keeps its step.
            _tasks = new List<SynchronizeTask>();

            if (TerminalConfiguration.System.GetBoolean("BatchSync.CheckDate", true))
            {
                _tasks.Add(new DateCheckTask());
            }
            if (TerminalConfiguration.System.GetBoolean("BatchSync.Orders", true))
            {
                _tasks.Add(new OrdersTask());
            }
            if (TerminalConfiguration.System.GetBoolean("BatchSync.UpdateLocalData", true))
            {
                _tasks.Add(new UpdateLocalDataTask());
            }

            var lv = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(SynchronizeTaskCell)), ItemsSource = _tasks };
            // Clears the selection right away so that tapping a row does not leave it highlighted.
            lv.ItemSelected += (s, e) => { lv.SelectedItem = null; };
            Content = lv;

            _closeButton = new Button
            {
                Text = T("Close"),
                Command = new Command(async () => await Navigation.PopAsync(false))
            };
            _closeButton.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            ButtonBar.Add(_closeButton, ButtonColor.Color.Red);

            _synchronizeButton = new Button
            {
                Text = T("Synchronize"),
                Command = new Command(() =>
                                      {
                                          // IsBusy is set before the run starts, so both buttons
                                          // are disabled at once through their negated bindings.
                                          _model.IsBusy = true;
                                          Task.Run(() => TaskRunner());
                                      })
            };
            _synchronizeButton.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            ButtonBar.Add(_synchronizeButton);
        }

        async void TaskRunner()
        {
            // A failing step is marked red with its exception message and the loop goes on with
            // the next step, so one failure does not stop later steps.
            foreach (var task in _tasks)
            {
                task.IsRunning = true;
                try
                {
                    await task.Worker();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        task.StatusColor = Color.Green;
                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        task.StatusColor = Color.Red;
                        task.Message = ex.Message;
                    });
                }
                finally
                {
                    task.IsRunning = false;
                }
            }

            // After the run only one button remains, relabelled Close and coloured green, and it
            // pops the page.
            Device.BeginInvokeOnMainThread(() =>
            {
                ButtonBar.Remove(_closeButton);
                _synchronizeButton.Text = T("Close");
                _synchronizeButton.Command = new Command(async () => await Navigation.PopAsync(false));
                _model.IsBusy = false;
                ButtonColor.Green(_synchronizeButton);
            });
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true while busy blocks the hardware back button until the run has ended.
            return _model.IsBusy;
        }
    }
}
