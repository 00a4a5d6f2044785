/*
 * Makes a radio-button-style two-way binding between an int property and the integer given as the
 * converter parameter.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Mitero.UI.Converter
{
    class IntToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int scoretype = 0;
            // A null value counts as 0, so a parameter of "0" shows as checked when nothing is
            // set.
            if (value != null)
                scoretype = (int)value;
            int paramscoretype = int.Parse(parameter.ToString());
            return scoretype == paramscoretype;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return null;
            else
            {
                bool isChecked = (bool)value;
                int scoretype = int.Parse(parameter.ToString());
                // Only a checked button writes its parameter back. Unchecking writes null, so for
                // example parameter "2" sets the property to 2 only when checked.
                return (isChecked) ? scoretype : (int?)null;
            }
        }
    }
}
