/*
 * Builds a frozen rounded-rectangle geometry from a bound width and height, with the corner radius
 * taken from the converter parameter. It converts in one direction only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Mitero.UI.Converter
{
    /// <summary>
    /// Cree un clip geometrique aux dimensions d'un Border et arrondi avec le rayon passe en
    /// parametre.
    /// </summary>
    public class RoundedClipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Missing or non-double inputs return null, and so does a zero or negative size below,
            // so no clip is applied.
            if (values == null || values.Length < 2 || !(values[0] is double) || !(values[1] is double))
                return null;

            double width = (double)values[0];
            double height = (double)values[1];
            if (width <= 0 || height <= 0)
                return null;

            double radius = 0;
            // The radius is parsed with the invariant culture, so "4.5" works in any locale. An
            // unparsable parameter leaves radius at 0, which gives square corners.
            if (parameter != null)
                double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out radius);

            RectangleGeometry geometry = new RectangleGeometry(new Rect(0, 0, width, height), radius, radius);
            // Freezing makes the geometry read-only and usable from other threads.
            geometry.Freeze();
            return geometry;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
