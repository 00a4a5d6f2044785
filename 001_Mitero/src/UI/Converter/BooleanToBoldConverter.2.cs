/*
 * WPF value converter that turns a boolean binding value into a font weight: true gives bold and
 * false gives normal.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Mitero.UI.Converter
{
    public class BooleanToBoldConverter : IValueConverter
    {


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed directly, so a null or non-boolean value throws here.
            bool bValue = (bool)value;
            return bValue ? FontWeights.Bold : FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
