using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    /// <summary>
    /// Converts a Boolean to a short, with a value of 1 for true and null for false.
    /// This is compatible with some entity framework database implementation
    /// </summary>
    public class BooleanToShortConverter : IValueConverter
    {
        /// <summary>
        /// False maps to null rather than 0. value must be a bool; a null value throws from the
        /// cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value == true)
            {
                return 1;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
