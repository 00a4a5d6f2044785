/*
 * Displays only the 24-hour hours and minutes of a DateTime and parses typed text back into a
 * DateTime.
 */
using System;
using System.Windows.Data;
using Mitero.Properties;

namespace Mitero.UI.Converter
{
    class DateTimeHeureConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // HH:mm gives a two-digit 24-hour time, e.g. 14:05 for five past two in the afternoon;
            // a null value yields null.
            return value == null ? null :
                string.Format("{0:HH:mm}", ((DateTime)value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value.ToString();
            DateTime dt;
            // Time-only text such as "14:05" parses to today's date at that time; text that does
            // not parse is passed back as is.
            if (DateTime.TryParse(str, out dt))
            {
                return dt;
            }
            else
                return value;
        }
    }
}
