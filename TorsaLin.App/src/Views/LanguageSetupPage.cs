/*
 * Lets the user pick the app language from a fixed picker and stores the choice in
 * Settings.Language. The picker entries and _languageCodes are aligned by index: entry i is saved
 * as code i. On appearing, the stored code is looked up to preselect its entry. Saving writes the
 * selected code, if any, and closes the page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TorsaLin.ViewModels;
using TorsaLin.Data;
using TorsaLin.Helpers;

namespace TorsaLin.Views
{
    internal class LanguageSetupPage : BaseView
    {
        private Grid gridEntry;
        private Picker _pickerLanguage;
        /// <summary>
        /// Aligned by index with the four picker items added in the constructor, so a new language
        /// must be added to both at the same position.
        /// </summary>
        private readonly string[] _languageCodes = { "", "en", "nb", "sv" };

        public LanguageSetupPage()
        {
            BindingContext = new BaseViewModel { Title = T("Language") };

            int r = 0;

            gridEntry = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 0,
                Padding = new Thickness(10),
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
                }
            };

            _pickerLanguage = new Picker { Title = T("Language"), VerticalOptions = LayoutOptions.CenterAndExpand };

            gridEntry.Children.Add(new Label { Text = L10N.GetText("Language") + ":", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small }, 0, r);
            

            _pickerLanguage.Items.Add("Automatic");
            _pickerLanguage.Items.Add("English");
            _pickerLanguage.Items.Add("Norsk");
            _pickerLanguage.Items.Add("Svenska");
            gridEntry.Children.Add(_pickerLanguage, 1, r);

            r++;

            var stack = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                Children =
                {
                    gridEntry
                }
            };

            Content = stack;
            string icon = Icons.Toolbar.Save;

            ToolbarItems.Add(new ToolbarItem(T("Save"), icon, () =>
            {
                // The lambda cannot await btnSave_Clicked, which is async void. Inside that method
                // the setting is still written before the page pops.
                btnSave_Clicked(null, null);
            }, ToolbarItemOrder.Default, 0));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            string language = Settings.Language;

            // A stored "sv" matches at i = 3 and selects Svenska. A code not in the array, such as
            // "de", leaves the selection unchanged, which on first showing is none.
            for (int i = 0; i < _languageCodes.Length; ++i)
            {
                if (_languageCodes[i] == language)
                {
                    _pickerLanguage.SelectedIndex = i;
                    return;
                }
            }
        }

        private async void btnSave_Clicked(object sender, EventArgs e)
        {
            // With no selection (index -1) the stored language is kept.
            if (_pickerLanguage.SelectedIndex >= 0)
            {
                // For example, selected index 2 saves "nb".
                Settings.Language = _languageCodes[_pickerLanguage.SelectedIndex];
            }

            await Navigation.PopAsync();
        }
        
    }
}
