/*
 * Displays a decimal binding value as an int and parses edited text back into a decimal, using the
 * current culture.
 */
using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    public class DecimalToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == null ? null :
                (object)(int)((decimal?)value).Value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value.ToString();
            decimal dt;
            if (decimal.TryParse(str, out dt))
            {
                return dt;
            }
            else
                return value;
        }
    }
}
