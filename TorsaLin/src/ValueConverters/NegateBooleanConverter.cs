using System;
using System.Globalization;
using Xamarin.Forms;

namespace TorsaLin.ValueConverters
{
    /// <summary>
    /// Binds a control to the opposite of a bool, e.g. IsEnabled to IsBusy; a non-bool reads as
    /// false and so gives true.
    /// </summary>
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
