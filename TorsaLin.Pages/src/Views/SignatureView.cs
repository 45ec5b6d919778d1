/*
 * Collects a handwritten signature and gives it to whoever awaits the supplied
 * TaskCompletionSource. The page shows a signature pad inside a black frame and adds Cancel and
 * Save buttons to ButtonBar. Each button sets _stream and then pops the page, and OnPopped
 * completes the task with whatever _stream holds. The awaiting caller therefore gets a PNG stream
 * after Save and null after Cancel.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DataService;
using TorsaLin.Pages.Views;
using TorsaLin.Sync;
using TorsaLin.Views;
using Xamarin.Forms;
using Syvidex;

namespace TorsaLin.Pages.Views
{
    class SignatureView : BaseView
    {
		private readonly TaskCompletionSource<Stream> _tcs;
        private readonly SignaturePad.Forms.SignaturePadView _signaturePad;
		/// <summary>
		/// Stays null unless Save ran, so leaving the page any other way also yields null.
		/// </summary>
		private Stream _stream;

		public SignatureView(TaskCompletionSource<Stream> tcs)
        {
			_tcs = tcs;
            Title = T("Title.Signature");

			_signaturePad = new SignaturePad.Forms.SignaturePadView
            {
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 150,
                ClearText = T("Clear"),
				ClearTextColor = Color.Red,
				CaptionTextColor = Color.Transparent,
				PromptTextColor = Color.Transparent,
				SignatureLineColor = Color.Transparent,
				StrokeColor = Color.Black,
				StrokeWidth = 2
			};
			_signaturePad.ClearLabel.FontSize = FontSize.Medium;

			var frame = new StackLayout
            {
				BackgroundColor = Color.Black,
                Margin = 0,
				Padding = 2,
				Children =
                {
					_signaturePad
				}
			};

            Content = new StackLayout
            {
                Children =
                {
					frame
                }
            };

			var btnCancel = new Button
            {
				Text = T("Cancel"),
				Command = new Command(async delegate ()
				{
					_stream = null;
					await Navigation.PopAsync(false);
				
				})
			};
			ButtonColor.Red(btnCancel);
			ButtonBar.Add(btnCancel);

			var btnSave = new Button
            {
				Text = T("Save"),
				Command = new Command(async delegate ()
				{
					_stream = await _signaturePad.GetImageStreamAsync(SignaturePad.Forms.SignatureImageFormat.Png);
					await Navigation.PopAsync(false);
				})
			};
			ButtonColor.Green(btnSave);
			ButtonBar.Add(btnSave);
		}

		protected override void OnPopped()
        {
            // SetResult throws if the task is already completed, so each instance may pass through
            // here only once.
            _tcs.SetResult(_stream);
        }
    }
}
