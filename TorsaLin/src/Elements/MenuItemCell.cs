/*
 * A list cell shows a 30x30 icon beside a large title label in a horizontal row with padding and
 * spacing of 10.
 */
using Xamarin.Forms;

namespace TorsaLin.Elements
{
	public class MenuItemCell : ViewCell
	{
		public static BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(MenuItemCell), null);
		public static BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(MenuItemCell), null);

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public ImageSource IconSource
		{
			get { return (ImageSource)GetValue(IconSourceProperty); }
			set { SetValue(IconSourceProperty, value); }
		}
		readonly Label _lblTitle;
		readonly Image _icon;

		public MenuItemCell()
		{
			_icon = new Image
			{
				HeightRequest = 30,
				WidthRequest = 30
			};
			_lblTitle = new Label
			{
				FontSize = FontSize.Large
			};

			var sl = new StackLayout
			{
				Padding = 10,
				Spacing = 10,
				Orientation = StackOrientation.Horizontal
			};
			sl.Children.Add(_icon);
			sl.Children.Add(_lblTitle);

			View = sl;
		}

		/// <summary>
		/// No bindings link the properties to the views; instead each change to Title or IconSource
		/// is pushed into the label or image here. Other properties only reach the base class.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			if (propertyName == TitleProperty.PropertyName)
			{
				_lblTitle.Text = Title;
			}
			else if (propertyName == IconSourceProperty.PropertyName)
			{
				_icon.Source = IconSource;
			}
		}
	}
}
