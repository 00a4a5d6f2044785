using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Mitero.UI.Converter
{
    /// <summary>
    /// Colour code of a background (a name or "#RRGGBB", as StringToBrushConverter reads it) to the
    /// text brush that stays readable on it: white on a dark colour, black on a light one.
    /// </summary>
    public class ContrastForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No colour means the default background, so the default text colour is kept.
            if (value == null || string.IsNullOrEmpty(value.ToString()))
                return DependencyProperty.UnsetValue;

            return GetForeground(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Black or white from the perceived brightness of the colour (ITU-R BT.601 weights); the
        /// system text brush when there is no colour. A code the Brush converter cannot read throws.
        /// </summary>
        public static Brush GetForeground(string couleur)
        {
            if (string.IsNullOrEmpty(couleur))
                return SystemColors.ControlTextBrush;

            SolidColorBrush background = TypeDescriptor.GetConverter(typeof(Brush)).ConvertFrom(couleur) as SolidColorBrush;
            if (background == null)
                return SystemColors.ControlTextBrush;

            Color color = background.Color;
            double brightness = 0.299 * color.R + 0.587 * color.G + 0.114 * color.B;
            return brightness < 128 ? Brushes.White : Brushes.Black;
        }
    }
}
