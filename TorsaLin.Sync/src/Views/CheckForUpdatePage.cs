/*
 * Shows a page that, once it appears, checks for program updates on a background task, asks
 * whether to install a newer version, downloads it and hands it to the platform self-update
 * service. The caller waits on the TaskCompletionSource passed in, which is completed with null as
 * the page is left through OK, the back button, an install, a refusal or an error. One
 * CancellationTokenSource, shared by the Cancel button, the back-button prompt and every adapter
 * call, aborts the check. Background work reaches the UI only through
 * Device.BeginInvokeOnMainThread, and IsBusy switches between the progress controls and the OK
 * button.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;

using TorsaLin.Views;
using TorsaLin.ViewModels;
using TorsaLin.Utils;
using TorsaLin.DependencyServices;

namespace TorsaLin.Sync.Views
{
    class CheckForUpdatePage : BaseView
    {
        private IsBusyViewModel model;
        /// <summary>
        /// Completed with null from several exit paths, each of which also leaves the page, so the
        /// awaiting caller can continue.
        /// </summary>
        private TaskCompletionSource<object> tcs;
        public CheckForUpdatePage(TaskCompletionSource<object> tcs)
        {
            this.tcs = tcs;

            model = new IsBusyViewModel
            {
                Title = T("Title.Check for update"),
                IsBusy = false
            };

            BindingContext = model;

            NavigationPage.SetHasBackButton(this, false);

            var stack = new StackLayout();
            Content = stack;

            var lblStatus = new Label
            {
                FontSize = FontSize.Medium,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            lblStatus.SetBinding(Label.TextProperty, "Status");
            stack.Children.Add(lblStatus);

            var progress = new ActivityIndicator();
            progress.SetBinding(IsVisibleProperty, "IsBusy");
            progress.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            stack.Children.Add(progress);

            var btnOk = new Button
            {
                Text = T("Button.Ok"),
                Command = new Command(() =>
                {
                    this.tcs.SetResult(null);
                    Navigation.PopAsync(false);
                })
            };

            // The converter negates IsBusy, so OK appears only once the check has ended, while the
            // indicator and Cancel show only during it.
            btnOk.SetBinding(IsVisibleProperty, "IsBusy", converter: new ValueConverters.NegateBooleanConverter());
            stack.Children.Add(btnOk);

            var btnCancel = new Button
            {
                Text = T("Button.Cancel"),
            };
            btnCancel.Command = new Command(() =>
            {
                // Signals the token used by the adapter calls. Disabling the button stops repeat
                // presses while the check winds down.
                cancellationTokenSource.Cancel();
                btnCancel.IsEnabled = false;
            });

            btnCancel.SetBinding(IsVisibleProperty, "IsBusy");
            stack.Children.Add(btnCancel);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            model.IsBusy = true;
            model.Status = T("Text.Checking for update");
            // Each appearance starts a check on the thread pool that is not awaited, so
            // CheckForUpdate must handle its own failures.
            Task.Run(async () => await CheckForUpdate());
        }

        protected override bool OnBackButtonPressed()
        {
            // While busy, the back press is consumed and the user is asked whether to cancel.
            // Otherwise the caller is released and the page is allowed to close.
            if (model.IsBusy)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var message = T("Text.Cancel check for update");
                    if (await DisplayAlert(T("Title.Check for update"), message, T("Button.Yes"), T("Button.No")))
                    {
                        cancellationTokenSource.Cancel();
                    }
                });
                return true;
            }

            tcs.SetResult(null);
            return false;
        }

        /// <summary>
        /// Created once per page and never replaced, so once cancelled it stays cancelled.
        /// </summary>
        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private async Task CheckForUpdate()
        {
            try
            {
                using (var sync = SyncAdapter.Create())
                {
                    // A null adapter ends the check quietly. The finally block still clears IsBusy
                    // so that OK appears.
                    if (sync == null)
                        return;

                    var files = await sync.GetAvailableProgramUpdates(cancellationTokenSource.Token);
                    // Names are taken as product name, one separator character, version and
                    // ".apk". For example, with product "Shop", "Shop-1.2.3.apk" gives version
                    // text "1.2.3". The highest parsed version wins, and FirstOrDefault yields
                    // null when no files are listed.
                    var latest = files.Select(x => 
                    {
                        var version = x.Substring(Application.Options.Product.Length + 1).Replace(".apk", "");
                        return new { Name = x, Version = ParseVersion(version), VersionTxt = version };
                    }).OrderByDescending(x => x.Version).FirstOrDefault();

                    // Both sides go through ParseVersion, so the installed version and the file
                    // versions are compared with the same normalisation.
                    if (latest == null || latest.Version <= ParseVersion(Application.Options.Version))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            model.IsBusy = false;
                            model.Status = T("Text.Latest version already installed");
                        });
                        return;
                    }

                    // Carries the Yes/No answer from the main-thread dialog back to this
                    // background task, which waits on it.
                    var doUpdateTCS = new TaskCompletionSource<bool>();

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        var message = T("Text.New version (%%version%%) available");
                        message = message.Replace("%%version%%", latest.VersionTxt);
                        doUpdateTCS.SetResult(await DisplayAlert(T("Title.New version available"), message, T("Button.Yes"), T("Button.No")));
                    });

                    if (await doUpdateTCS.Task)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            model.Status = T("Text.Downloading update");
                        });

                        // The stream from ISelfUpdate is filled by the adapter and closed by the
                        // using block before DoUpdate is called with the same file name.
                        using (var stream = DependencyService.Get<ISelfUpdate>().OpenFile(latest.Name))
                        {
                            await sync.DownloadProgramUpdate(latest.Name, stream, cancellationTokenSource.Token);
                        }
                        DependencyService.Get<ISelfUpdate>().DoUpdate(latest.Name);

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            tcs.SetResult(null);
                            Navigation.PopAsync(false);
                        });
                        return;
                    }

                    // The user declined the update, so the caller is released and the page is
                    // left.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        tcs.SetResult(null);
                        Navigation.PopAsync(false);
                    });
                }
            }
            catch (TaskCanceledException)
            {
                // Cancellation keeps the page open with a cancelled status. The caller is released
                // only when the user then presses OK or back.
                Device.BeginInvokeOnMainThread(() =>
                {
                    model.Status = T("Text.Checking for update cancelled");
                });
            }
            catch (Exception ex)
            {
                // Any other failure, including a version string that Version.Parse rejects, is
                // logged and shown before the caller is released and the page popped.
                Log.Error(ex, "Unable to check for new version");
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
                    tcs.SetResult(null);
                    await Navigation.PopAsync(false);
                });
            }
            finally
            {
                // Runs on every exit, including the early returns, so the OK button always
                // replaces the progress controls.
                Device.BeginInvokeOnMainThread(() =>
                {
                    model.IsBusy = false;
                });
            }
        }

        private static Version ParseVersion(string input)
        {
            var regex = new Regex(@"[^\d\.\s]+");
            input = regex.Replace(input, ".");
            if (input.Split('.').Length == 3)
                input += ".9999";
            return Version.Parse(input);
        }
    }
}
