using System;
using System.Globalization;
using Xamarin.Forms;

namespace TorsaLin.ValueConverters
{
    /// <summary>
    /// The colour of the count on a module's badge: white on a coloured box, the default text
    /// colour where the box is transparent.
    /// </summary>
    public class BadgeColorToTextColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is BadgeColor color && color != BadgeColor.Transparent ? Color.White : Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
