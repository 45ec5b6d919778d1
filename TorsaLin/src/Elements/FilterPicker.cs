/*
 * A tappable picker shows a header label and a filter icon. A tap opens an action sheet of Items
 * on the parent page, and the chosen text becomes SelectedItem. Property-changed callbacks then
 * turn SelectedItem into SelectedIndex, and SelectedIndex back into the header text and the
 * SelectedIndexChanged event. Items is a local observable list. When ItemsSource is set, Items
 * mirrors it: Add and Remove notifications are copied step by step, and any other change rebuilds
 * Items. Every change to Items re-clamps the index. A selection of -1 means nothing is chosen, and
 * the header then shows Title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace TorsaLin.Elements
{
	public class FilterPicker : ContentView
	{
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(FilterPicker), Color.Default);
		public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(FilterPicker), null, BindingMode.Default, propertyChanged: OnTitlePropertyChanged);
		/// <summary>
		/// SelectedIndex is two-way and is coerced through CoerceSelectedIndex, so it always stays
		/// between -1 and the last index of Items.
		/// </summary>
		public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(FilterPicker), -1, BindingMode.TwoWay, propertyChanged: OnSelectedIndexChanged, coerceValue: CoerceSelectedIndex);
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList<string>), typeof(FilterPicker), null, propertyChanged: OnItemsSourceChanged);
		public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(string), typeof(FilterPicker), null, BindingMode.TwoWay, propertyChanged: OnSelectedItemChanged);

		readonly Page _parentPage;
		readonly Label _selectorHeader;

		public IList<string> Items
		{
			get;
		}

		public IList<string> ItemsSource
		{
			get { return (IList<string>)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public int SelectedIndex
		{
			get { return (int)GetValue(SelectedIndexProperty); }
			set { SetValue(SelectedIndexProperty, value); }
		}

		public string SelectedItem
		{
			get { return (string)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}

		public Color TextColor
		{
			get { return (Color)GetValue(TextColorProperty); }
			set { SetValue(TextColorProperty, value); }
		}

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// With three items, 5 becomes 2 and -3 becomes -1. With no items the range is -1..-1, so
		/// every value becomes -1.
		/// </summary>
		private static object CoerceSelectedIndex(BindableObject bindable, object value)
		{
			FilterPicker picker = (FilterPicker)bindable;
			if (picker.Items == null)
				return -1;
			return Clamp((int)value, -1, picker.Items.Count - 1);
		}

		/// <summary>
		/// The page is needed to show the action sheet; if it is null, tapping does nothing.
		/// </summary>
		public FilterPicker(Page page)
		{
			Items = new ObservableCollection<string>();
			((ObservableCollection<string>)Items).CollectionChanged += OnItemsCollectionChanged;
			_parentPage = page;

			_selectorHeader = new Label
			{
				FontSize = FontSize.Medium,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				LineBreakMode = LineBreakMode.MiddleTruncation,
				VerticalTextAlignment = TextAlignment.Center,
				BindingContext = this
			};
			
			// The header's text colour is bound to this control's TextColor, since the label's
			// BindingContext is the picker.
			_selectorHeader.SetBinding(Label.TextColorProperty, "TextColor");

			var filterIcon = new Image { Source = Icons.Button.Filter, HeightRequest = 30, VerticalOptions = LayoutOptions.CenterAndExpand };

			var sl = new StackLayout
			{
				Padding = new Thickness(5, 3),
				Orientation = StackOrientation.Horizontal
			};
			sl.Children.Add(_selectorHeader);
			sl.Children.Add(filterIcon);
			this.Content = sl;

			this.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(async () =>
				{
						if (_parentPage == null)
							return;

						// The action sheet returns null or the localized Cancel text when
						// dismissed. Both are ignored, so an item whose text equals the Cancel
						// label cannot be chosen this way.
						var result = await _parentPage.DisplayActionSheet(Title, L10N.GetText("Cancel"), null, Items.ToArray());
						if (result != null && result != L10N.GetText("Cancel"))
							SelectedItem = result;
				})
			});
		}

		/// <summary>
		/// Runs on every change to Items, including each item added during ResetItems. It keeps the
		/// index in range after items shrink, then refreshes the header and SelectedItem.
		/// </summary>
		void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			SelectedIndex = Clamp(SelectedIndex, -1, Items.Count - 1);
			UpdateSelectedItem();
		}

		private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FilterPicker)bindable).OnItemsSourceChanged((IList)oldValue, (IList)newValue);
		}

		/// <summary>
		/// The change handler moves from the old source to the new one, so only the current source
		/// updates Items. A new non-null source rebuilds Items; a null source empties it.
		/// </summary>
		void OnItemsSourceChanged(IList oldValue, IList newValue)
		{
			var observable = oldValue as INotifyCollectionChanged;
			if (observable != null)
				observable.CollectionChanged -= CollectionChanged;

			var newObservable = newValue as INotifyCollectionChanged;
			if (newObservable != null)
				newObservable.CollectionChanged += CollectionChanged;

			if (newValue != null)
			{
				ResetItems();
			}
			else
			{
				Items.Clear();
			}
		}

		/// <summary>
		/// Replace, Move and Reset are not copied step by step; they rebuild Items from
		/// ItemsSource.
		/// </summary>
		void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					AddItems(e);
					return;
				case NotifyCollectionChangedAction.Remove:
					RemoveItems(e);
					return;
				default:
					ResetItems();
					return;
			}
		}

		void AddItems(NotifyCollectionChangedEventArgs e)
		{
			// A negative NewStartingIndex means the position is unknown, so the items are
			// appended. Two items added at index 1 land at indexes 1 and 2, in order.
			int index = e.NewStartingIndex < 0 ? Items.Count : e.NewStartingIndex;
			foreach (string item in e.NewItems)
			{
				Items.Insert(index++, item);
			}
		}

		/// <summary>
		/// The same index is removed once per old item because later items shift down. Removing two
		/// items from index 1 of a, b, c, d leaves a, d.
		/// </summary>
		void RemoveItems(NotifyCollectionChangedEventArgs e)
		{
			int index = e.OldStartingIndex < Items.Count ? e.OldStartingIndex : Items.Count;
			foreach (object item in e.OldItems)
			{
				Items.RemoveAt(index);
			}
		}

		void ResetItems()
		{
			// Without a source there is nothing to mirror, so Items is left as it is.
			if (ItemsSource == null)
				return;
			Items.Clear();
			foreach (var item in ItemsSource)
			{
				Items.Add(item);
			}
			UpdateSelectedItem();
		}

		/// <summary>
		/// A changed index refreshes SelectedItem and the header first, then raises
		/// SelectedIndexChanged.
		/// </summary>
		static void OnSelectedIndexChanged(object bindable, object oldValue, object newValue)
		{
			FilterPicker picker = (FilterPicker)bindable;

			picker.UpdateSelectedItem();
			picker.SelectedIndexChanged?.Invoke(bindable, EventArgs.Empty);
		}

		/// <summary>
		/// A new Title shows at once only while nothing is selected, because the header shows Title
		/// only at index -1.
		/// </summary>
		static void OnTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			FilterPicker picker = (FilterPicker)bindable;

			picker.UpdateSelectedItem();
		}

		static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
		{
			FilterPicker picker = (FilterPicker)bindable;

			picker.UpdateSelectedIndex(newValue != null ? newValue.ToString() : null);
		}

		/// <summary>
		/// The item is looked up by IndexOf in ItemsSource if set, else in Items; text that is not
		/// found gives -1, which clears the selection.
		/// </summary>
		void UpdateSelectedIndex(string selectedItem)
		{
			if (selectedItem == null)
			{
				SelectedIndex = -1;
				return;
			}

			if (ItemsSource != null)
				SelectedIndex = ItemsSource.IndexOf(selectedItem);
			else
				SelectedIndex = Items.IndexOf(selectedItem);
		}

		/// <summary>
		/// Setting SelectedItem here calls back into UpdateSelectedIndex, which sets the same index
		/// again. Bindable properties do not fire a change for an equal value, so the loop ends
		/// there. The index was clamped against Items, so reading ItemsSource depends on Items
		/// mirroring it.
		/// </summary>
		void UpdateSelectedItem()
		{
			if (SelectedIndex == -1)
			{
				_selectorHeader.Text = Title;
				SelectedItem = null;
				return;
			}

			if (ItemsSource != null)
			{
				SelectedItem = ItemsSource[SelectedIndex];
				_selectorHeader.Text = SelectedItem;
			}
			else
			{
				SelectedItem = Items[SelectedIndex];
				_selectorHeader.Text = SelectedItem;
			}
		}

		/// <summary>
		/// Returns min if val is below it, max if above, else val; Clamp(7, -1, 4) is 4.
		/// </summary>
		public static int Clamp(int val, int min, int max)
		{
			if (val.CompareTo(min) < 0) return min;
			else if (val.CompareTo(max) > 0) return max;
			else return val;
		}
	}
}
