/*
 * Edits the quantity of a package and, when the configuration flag "PackageEdit.Gwgt.Show" is
 * true, also its gross weight. Saving from the toolbar or the button parses the fields, writes
 * them into the package and pops the page. OnPopped then completes the task source, so a caller
 * awaiting it resumes only after the page has left the stack. The package object passed in is
 * changed in place.
 */
using System;
using System.Threading.Tasks;
using SolviTo.Business.Models;
using Syvidex;
using TorsaLin.Elements;
using TorsaLin.Views;
using Xamarin.Forms;
using TorsaLin.ViewModels;

namespace TorsaLin.Pages.Views
{
    class PackageEditPage:BaseView
    {
        /// <summary>
        /// Completed only in OnPopped, once per pop.
        /// </summary>
        private TaskCompletionSource<Package> _tcs;
        private ExtendedEntry _txtQty;
        /// <summary>
        /// Stays null when the gross-weight flag is false; btnSave reads it only under the same
        /// flag check.
        /// </summary>
        private ExtendedEntry _txtGwgt;
        private Package _package;
        /// <summary>
        /// The entries are registered in display order: quantity, then gross weight when shown.
        /// </summary>
        private readonly AutomaticNextInput _nextInput;

        public PackageEditPage(TaskCompletionSource<Package> tcs, Package package)
        {
            _tcs = tcs;
            _package = package;


            #region Init
            _nextInput = new AutomaticNextInput();
            BindingContext = new BaseViewModel() { Title = T("ReportPackage")};
            Grid g = new Grid()
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 2,
                Padding = 10,
                ColumnDefinitions = {
                   new ColumnDefinition() { Width = GridLength.Auto },
                   new ColumnDefinition() { Width = GridLength.Star },
                }
            };

            g.AddInfo("PackageType", _package.Name);

            _txtQty = new ExtendedEntry()
            {
                FontSize = FontSize.Small,
                FontAttributes = FontAttributes.Bold,
                Keyboard = Keyboard.Numeric,
                SelectAllOnFocus = true,
                Text = _package.Quantity.ToString()
            };

            g.AddView("Qty", _txtQty);
            _nextInput.Add(_txtQty);

            // The flag is read here and again in btnSave; both reads must agree, or _txtGwgt would
            // be used while null.
            if (TerminalConfiguration.System.GetBoolean("PackageEdit.Gwgt.Show", false))
            {
                _txtGwgt = new ExtendedEntry()
                {
                    FontSize = FontSize.Small,
                    FontAttributes = FontAttributes.Bold,
                    Keyboard = Keyboard.Numeric,
                    SelectAllOnFocus = true,
                    Text = _package.GrossWeight.ToString()
                };

                g.AddView("GrossWeight", _txtGwgt);
                _nextInput.Add(_txtGwgt);
            }

            this.Content = new StackLayout()
            {
                Margin = 0,
                Padding = 0,
                Spacing = 10,
                Children =
                {
                    g
                }
            };

            #endregion

            #region Menu

            ToolbarItems.Add(new ToolbarItem("Save", Icons.Toolbar.Save, () =>
            {
                btnSave_Clicked(null, null);
            }));
            #endregion


            #region Button

            Button btn = new Button() { Text = T("Save"), Command = new Command(() =>
            {
                btnSave_Clicked(null, null);
            }) };
            ButtonColor.Green(btn);
            ButtonBar.Add(btn);
            #endregion
        }



        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Focuses quantity first, then hides the keyboard only if "Keyboard.Hide" is
            // configured.
            _txtQty.Focus();
            HideKeyboard();
        }

        /// <summary>
        /// Collects every parse error into one message; for example, two bad fields give the header
        /// plus "* Qty" and "* GrossWeight" lines. The package changes only when all shown fields
        /// parse, so a partial edit is never applied. The sender and event arguments are unused.
        /// </summary>
        private void btnSave_Clicked(object sender, EventArgs e)
        {
            bool isOk = true;
            string error = T("FieldsError") + "\r\n";

            // If gross weight is hidden, gwgt keeps the package's gross weight.
            double qty = 0;
            double gwgt = _package?.GrossWeight ?? 0;

            try
            {
                qty = Function.ParseDouble(_txtQty.Text, true);
            }
            catch
            {
                isOk = false;
                error += "* " + T("Qty") + "\r\n";
            }

            if (TerminalConfiguration.System.GetBoolean("PackageEdit.Gwgt.Show", false))
            {
                try
                {
                    gwgt = Function.ParseDouble(_txtGwgt.Text, true);
                }
                catch
                {
                    isOk = false;
                    error += "* " + T("GrossWeight") + "\r\n";
                }
            }

            if (isOk)
            {
                if (_package == null)
                {
                    _package = new Package();
                }

                _package.Quantity = qty;
                _package.GrossWeight = gwgt;

                // The pop is not awaited; the result reaches the caller through OnPopped.
                Navigation.PopAsync();
            }
            else
            {
                DisplayAlert(T("Error"), error, T("Ok"));
            }
        }

        /// <summary>
        /// Also runs when the page is left by back navigation; the caller then gets the package
        /// unchanged.
        /// </summary>
        protected override void OnPopped()
        {
            _tcs.SetResult(_package);
        }

        private void HideKeyboard()
        {
            if (TerminalConfiguration.System.GetBoolean("Keyboard.Hide", false))
            {
                // The platform implementation is fetched through DependencyService.
                DependencyService.Get<DependencyServices.IKeyboardHelper>().HideKeyboard();
            }
        }
    }
}
