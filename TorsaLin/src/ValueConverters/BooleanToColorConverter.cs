using System;
using System.Globalization;
using Xamarin.Forms;

namespace TorsaLin.ValueConverters
{
    /// <summary>
    /// Picks one of two colours by a bool, e.g. blue while busy and light gray otherwise; a
    /// non-bool reads as false.
    /// </summary>
    public class BooleanToColorConverter : IValueConverter
    {
        readonly Color _whenFalse;
        readonly Color _whenTrue;

        public BooleanToColorConverter(Color whenFalse, Color whenTrue)
        {
            _whenFalse = whenFalse;
            _whenTrue = whenTrue;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? _whenTrue : _whenFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
