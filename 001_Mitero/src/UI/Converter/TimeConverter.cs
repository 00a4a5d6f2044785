using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    // Converter utilisé pour l'affichage des heures dans les listes déroulantes de choix d'heures
    // Exemple "10 hours" --> 10:00
    public class TimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Short time follows the current thread culture, not the binding culture argument.
            return value == null ? null : ((DateTime)value).ToShortTimeString();
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here.
            string s = value.ToString();
            DateTime dt;
            if (DateTime.TryParse(s, out dt))
            {
                return dt;
            }
            // Unparseable text is returned unchanged, so the binding gets the raw string.
            return value;
        }
    }
}
