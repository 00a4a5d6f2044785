/*
 * Maps a boolean binding value to the boxed integer 1 when true and to null when false.
 */
using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    public class BooleanToShortConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool bValue = (bool)value;
            // The cast to object lets both branches of the conditional share a type, so false
            // yields null rather than 0.
            return bValue ? (object)1 : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
