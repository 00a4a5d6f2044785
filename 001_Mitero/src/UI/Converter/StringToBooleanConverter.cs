/*
 * Radio-button binding for a string property: a button is checked when the bound text matches its
 * parameter.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Mitero.UI.Converter
{
    public class StringToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
                return false;
            else
            {
                string val = value.ToString();
                string param = parameter.ToString();
                // The comparison ignores case, so a value of "oui" matches the parameter "OUI"; a
                // null value or parameter gives false.
                return val.Equals(param, StringComparison.InvariantCultureIgnoreCase);
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
                return null;
            else
            {
                bool isChecked = (bool)value;
                string txtValue = parameter.ToString();
                // Checking stores the parameter text, while unchecking stores null, which clears
                // the property.
                return (isChecked) ? txtValue : null;
            }
        }
    }
}
