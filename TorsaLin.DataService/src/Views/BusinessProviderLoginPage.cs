/*
 * Logs in to the SolviTo server with the credentials from the app configuration as soon as the
 * page first appears, then hands off to the page built by the Connected callback. The constructor
 * builds a status area bound to a small view model. Login runs its work on a background task and
 * posts each model and navigation change back to the main thread. When stock choice is on, the
 * page downloads the stock list and either moves on at once for a single stock or lets the user
 * pick one. OnPopped cancels the shared token to stop a running attempt.
 */
using SolviTo.Business.Filter;
using SolviTo.Business.Models;
using SolviTo.DataService;
using TorsaLin.DataService.Views;
using TorsaLin.Helpers;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;

namespace TorsaLin.DataService.Views
{
	public class BusinessProviderLoginPage : BaseView
	{
		/// <summary>
		/// Builds the page to open after login from the logged-in provider and the chosen stock;
		/// the stock is null when the page was made without a stock list. Every hand-off pushes
		/// whatever this returns.
		/// </summary>
		public Func<BusinessProvider, Stock, Page> Connected;
		/// <summary>
		/// Lets OnAppearing start the automatic login only once; later attempts come from the Retry
		/// button.
		/// </summary>
		private bool _appeared;
		private readonly bool _limitStockListToUser;
        /// <summary>
        /// Zero or less means no stock filter; a positive value limits the downloaded list to that
        /// stock.
        /// </summary>
        private readonly int _stockId;
		private readonly BusinessProvider _provider;
        private readonly BusinessProviderLoginPageViewModel _model;
		/// <summary>
		/// Replaced on each Login call so a retry gets a fresh token; OnPopped cancels whichever
		/// one is current.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;
		/// <summary>
		/// Null unless chooseStock was true; Login checks it to choose between downloading stocks
		/// and handing off at once.
		/// </summary>
		private readonly ListView _stocks;


        /// <summary>
        /// Always shows the stock list, filtered to the given stock; if the server returns just
        /// that one stock, the choice is skipped.
        /// </summary>
        public BusinessProviderLoginPage(int stockId)
            : this(true, false, stockId)
        {
        }
		
		public BusinessProviderLoginPage(bool chooseStock = true, bool limitStockListToUser = false) 
            : this(chooseStock, limitStockListToUser, 0)
		{
		}

        /// <summary>
        /// The form the modules call: showStockSelect is chooseStock. This page always logs in with
        /// the configured credentials as soon as it appears and holds no password, so autoLogin
        /// (spelt autologin by one caller) and savePassword have nothing to switch here.
        /// </summary>
        public BusinessProviderLoginPage(bool showStockSelect = false, bool autoLogin = false, bool autologin = false, bool savePassword = false)
            : this(showStockSelect, false, 0)
        {
        }

        /// <summary>
        /// Every public constructor ends here. The model starts busy, so the list and choose label
        /// stay hidden until the first attempt ends.
        /// </summary>
        private BusinessProviderLoginPage(bool chooseStock, bool limitStockListToUser, int stockId)
		{
			_limitStockListToUser = limitStockListToUser;
            _stockId = stockId;
            
            this._model = new BusinessProviderLoginPageViewModel
            {
                Title = "SolviTo Server",
                IsBusy = true
            };
            this.BindingContext = this._model;
            
			this._provider = new BusinessProvider(Settings.AppConfiguration as SolviToConfiguration);

			StackLayout statusLayout = new StackLayout
			{
				Padding = 10.0,
				Margin = 0.0
			};
			ActivityIndicator busyIndicator = new ActivityIndicator();
			// Busy indicator and status text show only while IsBusy; error text and Retry show
			// only while IsError; the choose label and list show only when IsDataReady, meaning
			// neither busy nor in error.
			busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
			busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
			statusLayout.Children.Add(busyIndicator);
            Label statusLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = FontSize.Medium
            };
            statusLabel.SetBinding(Label.TextProperty, "Status");
            statusLabel.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            statusLayout.Children.Add(statusLabel);
            Label errorLabel = new Label();
            errorLabel.SetBinding(Label.TextProperty, "Error");
            errorLabel.SetBinding(VisualElement.IsVisibleProperty, "IsError");
            statusLayout.Children.Add(errorLabel);
            if (chooseStock)
			{
				Label chooseLabel = new Label
                {
                    Text = this.T("ChooseStock"),
                    FontSize = FontSize.Medium
                };
                chooseLabel.SetBinding(VisualElement.IsVisibleProperty, "IsDataReady");
                statusLayout.Children.Add(chooseLabel);
                this._stocks = new ListView
				{
					ItemTemplate = new DataTemplate(typeof(BusinessProviderLoginPage.StockCell)),
					HasUnevenRows = true
				};
				this._stocks.SetBinding(VisualElement.IsVisibleProperty, "IsDataReady");
				// Pushes the page from Connected without animation, then removes this page from
				// the stack so going back skips the login.
				this._stocks.ItemSelected += async (object s, SelectedItemChangedEventArgs e) => {
					if (e?.SelectedItem != null)
					{
						Stock stock = e.SelectedItem as Stock;
						Page page = Connected?.Invoke(this._provider, stock);
						await this.Navigation.PushAsync(page, false);
                        this.Navigation.RemovePage(this);
                    }
                };
			}
            Button retryButton = new Button
            {
                Text = this.T("Retry"),
                Command = new Command(this.Login)
            };
            retryButton.SetBinding(VisualElement.IsVisibleProperty, "IsError");
            statusLayout.Children.Add(retryButton);
			base.Content = new StackLayout
			{
				Children = 
				{
					statusLayout
				}
			};
			// The list goes below the status area, and only when it was created.
			if (this._stocks != null)
			{
				((base.Content as StackLayout)?.Children).Add(this._stocks);
			}
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			// OnAppearing also fires when the user comes back to this page; the flag keeps that
			// from starting a second login.
			if (!this._appeared)
			{
				this._appeared = true;
				this.Login();
			}
		}
		private void Login()
		{
			// Set on the calling thread before the task starts, so OnPopped can cancel this
			// attempt's token right away.
			this._cancellationTokenSource = new CancellationTokenSource();
            this._model.IsBusy = true;
            this._model.IsError = false;
            this._model.Status = L10N.GetText("Text.Logging in");

            // Runs off the UI thread; every change to the model, the list or navigation inside it
            // is posted with Device.BeginInvokeOnMainThread.
            Task.Run(async delegate
			{
				try
				{
					// Waits two seconds before logging in; cancelling during the wait throws
					// TaskCanceledException, which is caught silently below.
					await Task.Delay(2000, this._cancellationTokenSource.Token);
					SolviToConfiguration configuration = Settings.AppConfiguration as SolviToConfiguration;
					if (configuration == null)
					{
						throw new NotImplementedException("BusinessProvider supports only SolviTo configuration");
					}
					// Limiting the list to the user cannot be combined with ExternalUser mode, so
					// this is rejected before any login request is sent.
					if (configuration.UserMode == UserMode.ExternalUser && this._limitStockListToUser)
					{
						throw new Exception(L10N.GetText("Error.Cannot limit stock list to user in current user mode (ExternalUser)"));
					}
					bool loggedIn = false;
					// User mode decides the credentials: UserName and UserPassword for Credentials and
					// ExternalUser, otherwise UserID alone.
					if (configuration.UserMode == UserMode.Credentials)
					{
						loggedIn = await this._provider.LoginUser(configuration.UserName, configuration.UserPassword, this._cancellationTokenSource.Token);
					}
                    else if (configuration.UserMode == UserMode.ExternalUser)
                    {
                        loggedIn = await this._provider.LoginExternalUser(configuration.UserName, configuration.UserPassword, this._cancellationTokenSource.Token);
                    } 
					else
					{
						loggedIn = await this._provider.Login(configuration.UserID, this._cancellationTokenSource.Token);
					}
					// A false result, unlike a thrown DataServiceException, becomes a generic
					// localized error.
					if (!loggedIn)
					{
						throw new Exception(L10N.GetText("Error.Unable to login to server"));
					}
					if (this._stocks != null)
					{
						     Device.BeginInvokeOnMainThread(delegate
							{
                                this._model.Status = this.T("Text.Downloading stocks");
                             });
						// An empty filter asks for all stocks. With limiting on, both user IDs are
						// set, and a positive stock ID adds a stock filter; for example, new
						// BusinessProviderLoginPage(5) sends StockID 5 and no user IDs.
						StockListFilter stockListFilter = new StockListFilter();
						if (this._limitStockListToUser)
						{
							stockListFilter.UserID = configuration.UserID;
							stockListFilter.ExternalUserID = configuration.ExternalUserID;
						}
						if (this._stockId > 0)
						{
							stockListFilter.StockID = this._stockId;
						}
						// This call is given the page's token, so OnPopped can stop the
						// download.
						IEnumerable<Stock> stocks = await this._provider.GetStockList(stockListFilter, this._cancellationTokenSource.Token);
						// If the page was popped during the download, the results are dropped and
						// nothing is shown or pushed.
						if (this._cancellationTokenSource.IsCancellationRequested)
						{
							return;
						}
						// Exactly one stock skips the choice and goes straight to Connected; zero
						// or several stocks fill the list instead, so an empty result shows an
						// empty list.
						if (stocks.Count() == 1)
						{
							Device.BeginInvokeOnMainThread(async delegate
							{
								Page page = Connected?.Invoke(this._provider, stocks.First<Stock>());
								await this.Navigation.PushAsync(page, false);
                                this.Navigation.RemovePage(this);
                            });
							return;
						}
						Device.BeginInvokeOnMainThread(delegate
						{
							// Sorted by Name for display; the finally block then clears IsBusy,
							// which makes IsDataReady true and shows the list.
							this._stocks.ItemsSource = stocks.OrderBy(fn => fn.Name);
							this._model.Status = this.T("Finish");
                         });
						return;
					}
					else
					{
						Device.BeginInvokeOnMainThread(async delegate
						{
							// Without a stock list, the hand-off passes a null stock.
							Page page = Connected?.Invoke(this._provider, null);
							await this.Navigation.PushAsync(page, false);
                            this.Navigation.RemovePage(this);
                        });
					}
				}
				catch (DataServiceException ex)
				{
					// Each service error code maps to its own localized text, found under a key
					// made by appending the code's name to the prefix.
					string errorText = L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode.ToString());
					Device.BeginInvokeOnMainThread(delegate
					{
                        this._model.IsError = true;
                        this._model.Error = errorText;
                     });
				}
				catch (TaskCanceledException) when (this._cancellationTokenSource.IsCancellationRequested)
				{
				}
				catch (Exception ex)
				{
					// Catches every other failure, including a TaskCanceledException when the
					// current token was not cancelled; the exception's message is shown as is.
					Device.BeginInvokeOnMainThread(delegate
					{
                        this._model.IsError = true;
                        this._model.Error = ex.Message;
                     });
				}
				finally
				{
					// Posted after any error update, so IsError already holds its final value when
					// IsBusy drops and IsDataReady is recomputed.
					Device.BeginInvokeOnMainThread(delegate
					{
                        this._model.IsBusy = false;
                     });
				}
			});
		}
		protected override void OnPopped()
		{
			// Stops the delay, the login call and the stock download that received the token; the
			// null check covers a pop before any login has started.
			this._cancellationTokenSource?.Cancel();
		}
		/// <summary>
		/// Follows the same steps as the list's ItemSelected lambda: hands the chosen stock to
		/// Connected, pushes its page and removes this one.
		/// </summary>
		private async void OnStocksSelected(object s, SelectedItemChangedEventArgs e)
		{
			if (e?.SelectedItem != null)
			{
				Stock stock = e.SelectedItem as Stock;
				Page page = Connected?.Invoke(this._provider, stock);
				await this.Navigation.PushAsync(page, false);
                this.Navigation.RemovePage(this);
            }
        }
		/// <summary>
		/// List row showing the stock's Name in bold above its ID, each cut off at the end when too
		/// long.
		/// </summary>
		private class StockCell : ViewCell
		{
			public StockCell()
			{
				StackLayout cellLayout = new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Spacing = 2.0,
					Padding = new Thickness(10.0, 3.0, 10.0, 3.0)
				};
				Label nameLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.Start,
					FontSize = FontSize.Medium,
					FontAttributes = FontAttributes.Bold,
					LineBreakMode = LineBreakMode.TailTruncation,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				nameLabel.SetBinding(Label.TextProperty, "Name");
				cellLayout.Children.Add(nameLabel);
				Label idLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.Start,
					FontSize = FontSize.Normal,
					LineBreakMode = LineBreakMode.TailTruncation,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				idLabel.SetBinding(Label.TextProperty, "ID");
				cellLayout.Children.Add(idLabel);
				base.View = cellLayout;
			}
		}

    }

    /// <summary>
    /// Holds the page's busy, status and error state for its bindings.
    /// </summary>
    internal class BusinessProviderLoginPageViewModel : BaseViewModel
    {

        private bool isBusy;
        public const string IsBusyPropertyName = "IsBusy";

        public const string StatusPropertyName = "Status";
        private string status = string.Empty;
        private bool _isError;
        public const string IsErrorPropertyName = "IsError";

        private string _error = string.Empty;
        public const string ErrorPropertyName = "Error";
        public const string IsDataReadyPropertyName = "IsDataReady";

        public bool IsBusy
        {
            get => this.isBusy;
            set
            {
                SetProperty(ref this.isBusy, value, IsBusyPropertyName);
                // IsDataReady is computed from IsBusy and IsError, so both setters also raise its
                // change; without this, the list and choose label would keep their old visibility.
                OnPropertyChanged(IsDataReadyPropertyName);
            }
        }

        public string Status
        {
            get => this.status;
            set => this.SetProperty(ref this.status, value, BusinessProviderLoginPageViewModel.StatusPropertyName, null);
        }

        public bool IsError
        {
            get => this._isError;
            set
            {
                SetProperty(ref this._isError, value, IsErrorPropertyName);
                OnPropertyChanged(IsDataReadyPropertyName);
            }
        }

        public string Error
        {
            get => this._error;
            set => this.SetProperty(ref this._error, value, BusinessProviderLoginPageViewModel.ErrorPropertyName, null);
        }

        public bool IsDataReady
        {
            // True only when an attempt has ended without error; after a failed attempt the list
            // stays hidden until a retry succeeds.
            get => !this.IsBusy && !this.IsError;
        }

    }
}
