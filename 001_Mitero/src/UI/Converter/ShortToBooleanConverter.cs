/*
 * Radio-button binding between a short property and the short value given as the converter
 * parameter.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using log4net;

namespace Mitero.UI.Converter
{
    class ShortToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            short scoretype = 0;
            // The value must be a boxed short; a boxed int would throw on unboxing. Null counts as
            // 0.
            if (value != null)
                scoretype = (short)value;
            // The parameter must parse as a short, for example "3"; a missing or non-numeric
            // parameter throws.
            short paramscoretype = short.Parse(parameter.ToString());
            return scoretype == paramscoretype;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return null;
            else
            {
                bool isChecked = (bool)value;
                short scoretype = short.Parse(parameter.ToString());
                // Checking writes the parameter's value back, while unchecking writes null.
                return (isChecked) ? scoretype : (short?)null;
            }
        }
    }
}
