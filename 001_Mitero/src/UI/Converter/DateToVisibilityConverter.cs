/*
 * Hides an element while a nullable date binding has no value and shows it once a date is set;
 * Hidden keeps the element's layout space.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Mitero.UI.Converter
{
    public class DateToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null gives an empty nullable, while a value that is not a DateTime throws on this
            // cast.
            DateTime? d = (DateTime?)value;
            return (!d.HasValue) ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
