/*
 * Lets a boolean target track whether an enum property equals the member named in the converter
 * parameter, and writes that member back when the target becomes true.
 */
using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    public class EnumMatchToBooleanConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
                return false;

            string checkValue = value.ToString();
            string targetValue = parameter.ToString();

            // Values are compared by name, ignoring case, so a value Open matches the parameter
            // "open".
            return checkValue.Equals(targetValue, StringComparison.InvariantCultureIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
                return null;

            bool useValue = (bool)value;
            string targetValue = parameter.ToString();

            // Enum.Parse throws if the parameter does not name a member of targetType; a false
            // target gives null rather than another member.
            return useValue ? Enum.Parse(targetType, targetValue) : null;
        }
    }
}
