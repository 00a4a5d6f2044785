/*
 * Turns a one-letter certificate type code into its localised label taken from the application
 * resources.
 */
using System;
using System.Windows;
using System.Windows.Data;
using log4net;
using System.Drawing.Imaging;
using System.Resources;
using log4net.Repository.Hierarchy;

namespace Mitero.UI.Converter
{
    public class TypeCertificatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo culture)
        {
            string donnee = "";
            // Null or empty input gives null, while a non-empty code that isn't mapped gives the
            // empty string.
            if (!(value == null) && !string.IsNullOrEmpty((value).ToString()))
            {
                // The codes C, P, A, U and N are matched exactly on the value's ToString,
                // case-sensitively, so a lower-case "c" falls through and gives "".
                switch (value.ToString())
                {
                    case "C":
                        donnee = Properties.MiteroRes.Form_TypeCertificat_C;
                        break;
                    case "P":
                        donnee = Properties.MiteroRes.Form_TypeCertificat_P;
                        break;
                    case "A":
                        donnee = Properties.MiteroRes.Form_TypeCertificat_A;
                        break;
                    case "U":
                        donnee = Properties.MiteroRes.Form_TypeCertificat_U;
                        break;
                    case "N":
                        donnee = Properties.MiteroRes.Form_TypeCertificat_N;
                        break;
                }
            }
            else
                return null;
            // The result is either one of the five resource strings or the empty string.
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
