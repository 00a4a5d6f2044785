/*
 * Maps a bound Boolean to a WPF font weight: true gives Bold and false gives Normal.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Mitero.UI.Converter
{
    public class BooleanToBoldConverter : IValueConverter
    {
        public BooleanToBoldConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast expects a Boolean, so a null or non-Boolean value throws here instead of
            // giving Normal.
            if ((Boolean)value)
            {
                return FontWeights.Bold;
            }
            return FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
