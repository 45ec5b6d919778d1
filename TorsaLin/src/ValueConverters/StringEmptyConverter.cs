using System;
using System.Globalization;
using Xamarin.Forms;

namespace TorsaLin.ValueConverters
{
    /// <summary>
    /// Gives valueWhenEmpty for a null or empty text and its opposite otherwise, so the default
    /// shows a control only while its bound text has content.
    /// </summary>
    public class StringEmptyConverter : IValueConverter
    {
        readonly bool _valueWhenEmpty;

        public StringEmptyConverter(bool valueWhenEmpty = false)
        {
            _valueWhenEmpty = valueWhenEmpty;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value?.ToString()) ? _valueWhenEmpty : !_valueWhenEmpty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
