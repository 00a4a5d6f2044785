/*
 * Turns a brush description string into a WPF Brush using the framework's Brush type converter.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.ComponentModel;

namespace Mitero.UI.Converter
{
    public class StringToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || string.IsNullOrEmpty(value.ToString()))
                return null;
            else
            {
                // This cast expects a string; any other non-null type makes it throw.
                string str_brush = (string)value;
                TypeConverter cvt = TypeDescriptor.GetConverter(typeof(Brush));
                // Accepts named colours such as "Red" or hex forms such as "#FF0000"; text that
                // can't be parsed makes ConvertFrom throw.
                return (Brush)cvt.ConvertFrom(str_brush);
            }
        }

        /// <summary>
        /// Returns an empty string whatever the input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = "";
            return result;
        }
    }
}
