/*
 * Turns a BadgeColor into the Xamarin.Forms colour of a badge box, in one direction only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TorsaLin.ValueConverters
{
    /// <summary>
    /// The colour of a module's badge box.
    /// </summary>
    public class BadgeColorToColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast yields null for a null, an int or any other non-BadgeColor value. That
            // null, like Transparent and any unlisted member, falls to the default case.
            switch (value as BadgeColor?)
            {
                case BadgeColor.Green:
                    return Color.Green;
                case BadgeColor.Orange:
                    return Color.Orange;
                case BadgeColor.Red:
                    return Color.Red;
                case BadgeColor.Blue:
                    return Color.Blue;
                default:
                    return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding that writes a colour back would throw here.
            throw new NotImplementedException();
        }
    }
}
