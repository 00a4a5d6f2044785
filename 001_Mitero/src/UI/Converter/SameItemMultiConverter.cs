using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    /// <summary>
    /// Retourne vrai si les deux valeurs de la liaison multiple designent le meme objet.
    /// </summary>
    internal class SameItemMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// Shared instance; the converter holds no state.
        /// </summary>
        public static readonly SameItemMultiConverter Instance = new SameItemMultiConverter();

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Compares by reference, so separately boxed equal values never match. Two nulls give
            // false.
            return values != null && values.Length == 2 && values[0] != null && values[0] == values[1];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
