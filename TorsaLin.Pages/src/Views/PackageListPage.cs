/*
 * Lists packages and opens each tapped one in PackageEditPage, which edits that Package object in
 * place. OK returns the same list and Cancel returns null, both through the task source completed
 * in OnPopped. The back button is hidden, so leaving normally goes through these two buttons.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SolviTo.Business.Models;
using TorsaLin.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    class PackageListPage :BaseView
    {
        private List<Package> items;
        private TaskCompletionSource<List<Package>> tcs;
        private ListView lvwList;
        

        public PackageListPage(TaskCompletionSource<List<Package>> tcs, List<Package> packages)
        {
            this.tcs = tcs;
            items = packages;
            NavigationPage.SetHasBackButton(this, false);
            Title = T("Package");
            lvwList = new ListView();
            lvwList.ItemTemplate = new DataTemplate(typeof(PackageCell));
            lvwList.HasUnevenRows = true;

            lvwList.ItemTapped += async (s, e) =>
            {
                // The edit page's task is never awaited; its edits show up because the tapped
                // object is the one held in items.
                TaskCompletionSource<Package> tcs2 = new TaskCompletionSource<Package>();
                await this.Navigation.PushAsync(new PackageEditPage(tcs2, e.Item as Package), false);
            };


            this.Content = new StackLayout()
            {
                Children =
                {
                   lvwList
                }
            };

            #region Buttons
            Button btnCancel = new Button() { Text = T("Button.Cancel"), Command = new Command(Cancel) };
            // Each button is enabled only while the bound IsBusy value is false.
            btnCancel.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", BindingMode.Default, new TorsaLin.ValueConverters.NegateBooleanConverter());
            ButtonColor.Red(btnCancel);
            this.ButtonBar.Add(btnCancel);

            Button btnOk = new Button() { Text = T("Button.Ok"), Command = new Command(Ok) };
            btnOk.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", BindingMode.Default, new TorsaLin.ValueConverters.NegateBooleanConverter());
            ButtonColor.Green(btnOk);
            this.ButtonBar.Add(btnOk);
            #endregion
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clearing ItemsSource before reassigning the same list makes the cells rebind and
            // show values edited on the child page.
            lvwList.ItemsSource = null;
            lvwList.ItemsSource = items;
        }


        protected override void OnPopped()
        {
            tcs.SetResult(items);
        }

        /// <summary>
        /// Setting items to null before popping makes OnPopped report null, even though edits
        /// already made to the packages remain.
        /// </summary>
        private async void Cancel(object obj)
        {
            items = null;
            await Navigation.PopAsync(false);
        }

        private async void Ok(object obj)
        {
            await Navigation.PopAsync(false);
        }
    }
}
