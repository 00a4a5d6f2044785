/*
 * Shows a DateTime as a short date string in the current culture and parses edited text back into
 * a DateTime.
 */
using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == null ? null : ((DateTime)value).ToShortDateString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Text that fails to parse is returned unchanged, so the binding receives the original
            // input instead of a date.
            string str = value.ToString();
            DateTime dt;
            if (DateTime.TryParse(str, out dt))
            {
                return dt;
            }
            else
                return value;
        }
    }
}
