/*
 * Turns the sex code "M" or "F" into its localised label.
 */
using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    public class TypeSexeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string sexe = "";
            // Null or empty input gives null, while any other code, such as "m" or "X", gives the
            // empty string because the switch is case-sensitive.
            if (!(value == null) && !string.IsNullOrEmpty((value).ToString()))
            {
                switch (value.ToString())
                {
                    case "M":
                        sexe = Properties.MiteroRes.Form_Sexe_Masculin;
                        break;
                    case "F":
                        sexe = Properties.MiteroRes.Form_Sexe_Feminin;
                        break;
                }
            }
            else
                return null;
            return sexe;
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
