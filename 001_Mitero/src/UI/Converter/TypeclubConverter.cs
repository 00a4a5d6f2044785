using System;
using System.Windows;
using System.Windows.Data;
using log4net;
using System.Drawing.Imaging;
using System.Resources;
using log4net.Repository.Hierarchy;

namespace Mitero.UI.Converter
{
    /// <summary>
    /// Turns a one-letter club type code into its localised label taken from the application
    /// resources.
    /// </summary>
    public class TypeclubConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo culture)
        {
            string donnee = "";
            // Null or empty input gives null, so the binding shows nothing, while an unknown code
            // gives the empty string.
            if (!(value == null) && !string.IsNullOrEmpty((value).ToString()))
            {
                // Only "C", "L" and "M" are mapped, matched exactly on the value's ToString;
                // lower-case letters are not matched.
                switch (value.ToString())
                {
                    case "C":
                        donnee = Properties.MiteroRes.Form_Typeclub_C;
                        break;
                    case "L":
                        donnee = Properties.MiteroRes.Form_Typeclub_L;
                        break;
                    case "M":
                        donnee = Properties.MiteroRes.Form_Typeclub_M;
                        break;
                }
            }
            else
                return null;
            return donnee;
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
