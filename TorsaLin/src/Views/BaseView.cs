/*
 * Provides a page shell with a replaceable content area above a four-slot button grid and a
 * growable button bar, plus barcode message routing, a one-shot popped notification,
 * localized-text formatting and a modal text-input dialog. Derived pages override the virtual
 * hooks for button clicks, barcodes and popping, and assign Content, which lands in the middle
 * slot rather than replacing the shell. BaseView<T> creates the view model and makes it the page's
 * BindingContext, which the Title binding set up in the BaseView constructor then resolves
 * against. ButtonBar keeps its own Grid and adds one equal-width column per added button.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using TorsaLin.Barcode;
using Xamarin.Forms;

using TorsaLin.ViewModels;
using TorsaLin.ValueConverters;

namespace TorsaLin.Views
{
    public class BaseView : ContentPage
    {
        ContentView content;
        ButtonGrid buttonGrid;
        bool _popped;

        public event EventHandler Popped;

        public BaseView()
        {
            // Binds the page title to the context's Title; with a BaseViewModel context, that
            // getter prepends a space to the stored value.
            SetBinding(TitleProperty, new Binding(BaseViewModel.TitlePropertyName));

            // This goes through base.Content because this class's own Content property redirects
            // to the inner ContentView, which does not exist yet at this point. The nested
            // initializer sets Command on the slots the grid's model already created, and each
            // command calls a virtual handler, so overrides receive the clicks. ButtonBar is
            // already set because its property initializer runs before this constructor body.
            base.Content = new StackLayout
            {
                Padding = 0,
                Spacing = 0,
                Children =
                {
                    // Main Content
                    (content = new ContentView()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    }),
                    // Button Grid
                    (buttonGrid = new ButtonGrid()
                    {
                        Model =
                        {
                            Button1 = { Command = new Command(() => Button1Clicked()) },
                            Button2 = { Command = new Command(() => Button2Clicked()) },
                            Button3 = { Command = new Command(() => Button3Clicked()) },
                            Button4 = { Command = new Command(() => Button4Clicked()) },
                        }
                    }),
                    // Button Bar
                    ButtonBar.View
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Barcode messages are handled only between appearing and disappearing, so only the
            // page currently shown reacts. The handler is posted to the main thread so
            // OnBarcodeEvent can touch the UI whatever thread sent the message, and its returned
            // Task is not awaited.
            MessagingCenter.Subscribe<TorsaLin.Barcode.Barcode>(this, "BarcodeEvent", message => Device.BeginInvokeOnMainThread(() => OnBarcodeEvent(message)));
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing here stops a hidden page from reacting to scans and ends the
            // subscription held for this instance.
            MessagingCenter.Unsubscribe<TorsaLin.Barcode.Barcode>(this, "BarcodeEvent");

            base.OnDisappearing();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendPopped()
        {
            // _popped makes this once-only: a second call does nothing, so OnPopped and the Popped
            // event each run at most once per page, with the override running before external
            // subscribers.
            if (!_popped)
            {
                _popped = true;
                OnPopped();
                Popped?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void OnPopped()
        {
        }

        /// <summary>
        /// The default hooks return an already-completed Task, so derived pages override only the
        /// ones they use.
        /// </summary>
        protected virtual Task OnBarcodeEvent(TorsaLin.Barcode.Barcode barcode)
        {
            return Task.FromResult<object>(null);
        }

        protected virtual Task Button1Clicked()
        {
            return Task.FromResult<object>(null);
        }

        protected virtual Task Button2Clicked()
        {
            return Task.FromResult<object>(null);
        }

        protected virtual Task Button3Clicked()
        {
            return Task.FromResult<object>(null);
        }

        protected virtual Task Button4Clicked()
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Exposes the grid's view model so pages can set button text, colors and count; the grid
        /// stays hidden until IsVisible is set to true there.
        /// </summary>
        public ButtonGridViewModel ButtonGrid => buttonGrid.Model;
        public ButtonBar ButtonBar { get; } = new ButtonBar();

        /// <summary>
        /// Hides ContentPage.Content so page code fills the middle ContentView while the button
        /// grid and bar stay in the shell; Padding below likewise applies only to that area.
        /// </summary>
        public new View Content
        {
            get => content.Content;
            set => content.Content = value;
        }

        public new Thickness Padding
        {
            get => content.Padding;
            set => content.Padding = value;
        }

        /// <summary>
        /// Looks up a localized string. With no args it is returned unformatted, so braces stay
        /// literal; otherwise string.Format fills the placeholders, e.g. text "{0} items" with arg
        /// 3 gives "3 items".
        /// </summary>
        protected string T(string name, params object[] args)
        {
            if (args.Length == 0)
            {
                return L10N.GetText(name);
            }
            
            return string.Format(L10N.GetText(name), args);
        }

        /// <summary>
        /// The returned task completes when the modal dialog disappears, not when it is pushed. OK
        /// yields the editor text, or an empty string if that text is null; Cancel or any other
        /// dismissal yields null, so callers can tell an empty entry from a cancel.
        /// </summary>
        public Task<string> InputBox(string title, string message, string initContent = null)
        {
            var tcs = new TaskCompletionSource<string>();
            string result = null;

            Label lblTitle = new Label()
            {
                Text = title,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = FontSize.Large,
                FontAttributes = FontAttributes.Bold
            };
            Label lblMessage = new Label()
            {
                Text = message,
                FontSize = FontSize.Medium,
            };
            
            var txtInput = new Editor
            {
                HeightRequest = 200,
                Text = initContent
            };

            var btnOk = new Button
            {
                Text = T("Button.Ok"),
                WidthRequest = 150,
                BackgroundColor = Color.FromRgb(0.8, 0.8, 0.8),
            };
            btnOk.Clicked += async (s, e) =>
            {
                result = txtInput.Text ?? string.Empty;
                await Navigation.PopModalAsync();
            };

            var btnCancel = new Button
            {
                Text = T("Button.Cancel"),
                WidthRequest = 150,
                BackgroundColor = Color.FromRgb(0.8, 0.8, 0.8),
            };
            btnCancel.Clicked += async (s, e) =>
            {
                result = null;
                await Navigation.PopModalAsync();
            };

            var btnStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    btnCancel,
                    btnOk,
                },
            };

            var layout = new StackLayout
            {
                Padding = new Thickness(0, 40, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Children = {
                    lblTitle, 
                    lblMessage,
                    txtInput, 
                    btnStackLayout
                }
            };
           

            var dialog = new ContentPage()
            {
                Content = layout,
            };
            // Focus is requested once the dialog is showing, so the editor can take input at once.
            dialog.Appearing += (s, e) =>
            {
                txtInput.Focus();
            };

            // Completing on Disappearing covers every way the dialog closes; TrySetResult ignores
            // any later Disappearing once the task is already completed.
            dialog.Disappearing += (s, e) =>
            {
                tcs.TrySetResult(result);
            };

            // Not awaited; the caller waits on tcs.Task instead.
            Navigation.PushModalAsync(dialog);

            return tcs.Task;
        }
    }

    /// <summary>
    /// Model's initializer runs before the BaseView constructor, and the context is assigned
    /// afterwards, so the Title binding and the shell already exist when they receive the model.
    /// </summary>
    public class BaseView<T> : BaseView where T : BaseViewModel, new()
    {
        public BaseView()
        {
            BindingContext = Model;
        }

        protected T Model { get; } = new T();
    }

    public class ButtonBar
    {
        /// <summary>
        /// Hidden until the first Add; a single Auto-height row holds all buttons.
        /// </summary>
        internal ButtonBar()
        {
            _grid = new Grid
            {
                VerticalOptions = LayoutOptions.End,
                ColumnSpacing = 3,
                RowSpacing = 0,
                Padding = 2,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                },
                IsVisible = false,
            };
        }

        public void Add(Button button)
        {
            Add(button, null);
        }

        /// <summary>
        /// Shows the bar and appends the button in a new equal-star column at the current column
        /// count, e.g. a third button goes to column 2 and the three share the width evenly. An
        /// explicit color wins; otherwise a button still on the default background gets gray, and
        /// one with its own background keeps it.
        /// </summary>
        public void Add(Button button, ButtonColor.Color? color)
        {
            _grid.IsVisible = true;

            int colIndex = _grid.ColumnDefinitions.Count;

            int height = PlatformTools.OnPlatform(75, 75, 75);

            button.HeightRequest = height;

            if (color != null)
            {
                ButtonColor.Apply(button, color.Value);
            }else if (button.BackgroundColor == Color.Default)
            {
                ButtonColor.Apply(button, ButtonColor.Color.Gray);
            }

            _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            _grid.Children.Add(button, colIndex, 0);
        }

        public void Add(ImageButton button)
        {
            Add(button, null);
        }

        /// <summary>
        /// Same layout as the Button overload, with aspect fit, a border color and padding set
        /// before coloring.
        /// </summary>
        public void Add(ImageButton button, ButtonColor.Color? color)
        {
            _grid.IsVisible = true;

            int colIndex = _grid.ColumnDefinitions.Count;

            int height = PlatformTools.OnPlatform(75, 75, 75);

            button.HeightRequest = height;
            button.Aspect = Aspect.AspectFit;
            button.BorderColor = Color.Green;
            button.Padding = 10;

            if (color != null)
            {
                ButtonColor.Apply(button, color.Value);
            }
            else if (button.BackgroundColor == Color.Default)
            {
                ButtonColor.Apply(button, ButtonColor.Color.Gray);
            }

            _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            _grid.Children.Add(button, colIndex, 0);
        }

        /// <summary>
        /// Uses the child index as the column index, so it relies on the children being in column
        /// order, as Add leaves them. After the child and its column are removed, the remaining
        /// children are renumbered from 0, e.g. removing the middle of three moves the last from
        /// column 2 to 1. A button not in the bar is ignored.
        /// </summary>
        public void Remove(Button button)
        {
            int index = _grid.Children.IndexOf(button);

            if (index >= 0)
            {
                _grid.Children.RemoveAt(index);
                _grid.ColumnDefinitions.RemoveAt(index);

                index = 0;
                foreach (var item in _grid.Children)
                {
                    Grid.SetColumn(item, index++);
                }
            }
        }

        /// <summary>
        /// Empties children and columns but leaves IsVisible as it was.
        /// </summary>
        public void Clear()
        {
            _grid.Children.Clear();
            _grid.ColumnDefinitions.Clear();
        }

        public bool IsVisible
        {
            get => _grid.IsVisible;
            set => _grid.IsVisible = value;
        }

        internal View View => _grid;

        Grid _grid;
    }
}
