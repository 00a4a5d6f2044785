using System;
using System.Windows;
using System.Windows.Data;
using QuadaVan.Commons;
using log4net;
using System.Windows.Interop;
using System.Drawing.Imaging;
using System.Resources;
using log4net.Repository.Hierarchy;

namespace Mitero.UI.Converter
{
    // Classe de conversion d'un identifiant en visibilité dans les grids
    public class IdToVisibilityConverter : IValueConverter
    {
        // Visible uniquement pour un identifiant négatif différent de la valeur de base
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast requires a boxed long; any other type, including null, throws.
            long id = (long)value;
            // Zero, every positive id and the base value stay hidden, so only other negative ids
            // show the marker.
            if (id >= 0 || id == Constant.ID_VALEUR_BASE)
            {
                return Visibility.Hidden;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// The value is only read for display; nothing is written back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = "";
            return result;
        }
    }
}
