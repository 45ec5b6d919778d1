/*
 * List cell that shows a bus header and details as two stacked labels and tints its background
 * when a departure time is set. Values arrive through bindable properties. OnPropertyChanged
 * copies each change onto a label or the background, so the labels update only through those
 * properties.
 */
namespace Module.SylaTor.Views
{
	using TorsaLin;
	using System;
	using System.Runtime.CompilerServices;
	using Xamarin.Forms;

	class BussCell : ViewCell
	{
		public static readonly BindableProperty HeaderProperty = BindableProperty.Create("Header", typeof(String), typeof(BussCell), "");
		public static readonly BindableProperty DetailsProperty = BindableProperty.Create("Details", typeof(String), typeof(BussCell), "");
		/// <summary>
		/// Departure and Arrival default to null, and only Departure changes how the cell looks.
		/// </summary>
		public static readonly BindableProperty DepartureProperty = BindableProperty.Create("Departure", typeof(DateTime?), typeof(BussCell), null);
		public static readonly BindableProperty ArrivalProperty = BindableProperty.Create("Arrival", typeof(DateTime?), typeof(BussCell), null);

		readonly Label _header;
		readonly Label _details;

		/// <summary>
		/// Behaves like a string. Used for binding data objects containing the header of the cell
		/// </summary>
		public String Header
		{
			get { return (String)GetValue(BussCell.HeaderProperty); }
			set { SetValue(BussCell.HeaderProperty, value); }
		}

		/// <summary>
		/// Behaves like a string. Used for binding data objects containing the details of the cell
		/// </summary>
		public String Details
		{
			get { return (String)GetValue(BussCell.DetailsProperty); }
			set { SetValue(BussCell.DetailsProperty, value); }
		}

		public DateTime? Departure
		{
			get { return (DateTime?)GetValue(BussCell.DepartureProperty); }
			set { SetValue(BussCell.DepartureProperty, value); }
		}

		public DateTime? Arrival
		{
			get { return (DateTime?)GetValue(BussCell.ArrivalProperty); }
			set { SetValue(BussCell.ArrivalProperty, value); }
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			// Matching by name works because each bindable property is registered under the same
			// name as its CLR property, such as "Header".
			if (propertyName == BussCell.HeaderProperty.PropertyName)
			{
				this._header.Text = this.Header;
			}

			else if (propertyName == BussCell.DetailsProperty.PropertyName)
			{
				this._details.Text = this.Details;
			}

			else if (propertyName == BussCell.DepartureProperty.PropertyName)
			{
				// A set departure shows light green, and clearing it to null restores the default
				// color. Arrival changes match no branch and leave the cell as it is.
				this.View.BackgroundColor = Departure.HasValue ? Color.LightGreen : Color.Default;
			}
		}

		public BussCell()
		{
			var layout = new StackLayout()
			{
				Spacing = 5,
				Padding = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical
			};

			// The labels are created in the constructor so OnPropertyChanged has them to write to
			// once bound values arrive.
			this._header = new Label() { FontSize = FontSize.Large };
			layout.Children.Add(this._header);

			this._details = new Label() { FontSize = FontSize.Medium };
			layout.Children.Add(this._details);

			View = layout;
		}
	}
}
