/*
 * Builds form-style layouts on a Xamarin.Forms Grid. CreateGrid makes a padded grid with an
 * auto-width caption column and a star-width value column, and each extension method then appends
 * one new row at the bottom. Every helper takes the next row index from RowDefinitions.Count
 * before adding an Auto-height row, so rows appear in call order and nothing is inserted between
 * existing rows. Caption text is passed through L10N.GetText, so keys resolve against the loaded
 * texts or fall back to the part after the first dot.
 */
using TorsaLin.DependencyServices;
using TorsaLin.Helpers;
using System;
using Xamarin.Forms;

namespace TorsaLin
{
    public static class GridExtensions
    {
        public static Grid CreateGrid()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10)
            };
            // Column 0 sizes to its widest caption; column 1 takes all remaining width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            return grid;
        }

        public static Label AddInfo(this Grid grid, string label, string value, Color color = default)
        {
            var lbl = new Label() { TextColor = color, FontSize = FontSize.Small, FontAttributes = FontAttributes.Bold, Text = value };
            // The row index is read before the definition is added, so with three rows already
            // present the new content goes into row 3.
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            // A null or empty label yields an empty caption without a lookup.
            grid.Children.Add(new Label() { FontSize = FontSize.Small, VerticalOptions = LayoutOptions.StartAndExpand, Text = String.IsNullOrEmpty(label) ? string.Empty : L10N.GetText(label) }, 0, row);
            grid.Children.Add(lbl, 1, row);
            var colspan = grid.ColumnDefinitions.Count;
            // On grids wider than two columns the value spans every column after the first; with
            // four columns it gets span 3, covering columns 1 to 3.
            if (colspan > 2)
            {
                Grid.SetColumnSpan(lbl, colspan - 1);
            }
            // Returned so callers can change the value text or colour later.
            return lbl;
        }

        /// <summary>
        /// Variant without a caption: the bold value occupies the whole row.
        /// </summary>
        public static Label AddInfo(this Grid grid, string value, Color color = default)
        {
            var lbl = new Label() { TextColor = color, FontSize = FontSize.Small, FontAttributes = FontAttributes.Bold, Text = value };
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(lbl, 0, row);
            Grid.SetColumnSpan(lbl, grid.ColumnDefinitions.Count);

            return lbl;
        }

        /// <summary>
        /// Caption in column 0, vertically centred, with the view in column 1 under the same
        /// widening rule as AddInfo.
        /// </summary>
        public static void AddView(this Grid grid, string label, View view)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(new Label() { Text = L10N.GetText(label), VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small }, 0, row);
            grid.Children.Add(view, 1, row);
            var colspan = grid.ColumnDefinitions.Count;
            if (colspan > 2)
            {
                Grid.SetColumnSpan(view, colspan - 1);
            }
        }

        /// <summary>
        /// Places the view alone across every defined column.
        /// </summary>
        public static void AddView(this Grid grid, View view)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(view, 0, row);
            Grid.SetColumnSpan(view, grid.ColumnDefinitions.Count);
        }

        /// <summary>
        /// Adds a caption-only row; column 1 stays empty.
        /// </summary>
        public static void AddView(this Grid grid, string label)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(new Label() { Text = L10N.GetText(label), VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small }, 0, row);
        }

        public static void AddView(this Grid grid, Image image, string label, View view)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            // An empty Image stands in when none is given, so column 2 always receives a child.
            if (image == null)
            {
                image = new Image();
            }
            grid.Children.Add(new Label() { Text = L10N.GetText(label), VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small }, 0, row);
            grid.Children.Add(view, 1, row);
            grid.Children.Add(image, 2, row);
            var colspan = grid.ColumnDefinitions.Count;
            if (colspan > 2)
            {
                Grid.SetColumnSpan(view, colspan - 1);
            }
        }

        /// <summary>
        /// Same as the preceding overload, but a caller-supplied button replaces the caption in
        /// column 0.
        /// </summary>
        public static void AddView(this Grid grid, Image image, Button button, View view)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            if (image == null)
            {
                image = new Image();
            }
            grid.Children.Add(button, 0, row);
            grid.Children.Add(view, 1, row);
            grid.Children.Add(image, 2, row);
            var colspan = grid.ColumnDefinitions.Count;
            if (colspan > 2)
            {
                Grid.SetColumnSpan(view, colspan - 1);
            }
        }

        /// <summary>
        /// Caption, view and a trailing button go into columns 0, 1 and 2.
        /// </summary>
        public static void AddView(this Grid grid, string label, View view, Button button)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(new Label() { Text = L10N.GetText(label), VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small }, 0, row);
            grid.Children.Add(view, 1, row);
            grid.Children.Add(button, 2, row);
            var colspan = grid.ColumnDefinitions.Count;
            if (colspan > 2)
            {
                Grid.SetColumnSpan(view, colspan - 1);
            }
        }


        /// <summary>
        /// Header text is used as given, not looked up in L10N, and the bold Medium label spans the
        /// full row; the label is returned for later changes.
        /// </summary>
        public static Label AddHeader(this Grid grid, string text)
        {
            var lbl = new Label()
            {
                FontSize = FontSize.Medium,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Text = text
            };
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(lbl, 0, row);
            Grid.SetColumnSpan(lbl, grid.ColumnDefinitions.Count);
            return lbl;
        }

        /// <summary>
        /// Adds a coloured BoxView of the requested height across the full row; the Auto row takes
        /// its height from that HeightRequest.
        /// </summary>
        public static void AddSpacer(this Grid grid, int height, Color color = default)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            var spacer = new BoxView() { Color = color, HeightRequest = height };
            grid.Children.Add(spacer, 0, row);
            Grid.SetColumnSpan(spacer, grid.ColumnDefinitions.Count);
        }

        /// <summary>
        /// Puts two caption and view pairs side by side in columns 0 to 3 with no spans; fontsize,
        /// when given, replaces FontSize.Small for both captions.
        /// </summary>
        public static void AddView(this Grid grid, string label1, View view1, string label2, View view2, double? fontsize = null)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(new Label() { Text = L10N.GetText(label1), VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = fontsize ?? FontSize.Small }, 0, row);
            grid.Children.Add(view1, 1, row);

            grid.Children.Add(new Label() { Text = L10N.GetText(label2), VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = fontsize ?? FontSize.Small }, 2, row);
            grid.Children.Add(view2, 3, row);
        }
    }
}
