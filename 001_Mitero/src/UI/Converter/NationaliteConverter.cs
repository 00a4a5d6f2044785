/*
 * Turns a one-letter nationality code into its localised label from the application resources.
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
    public class NationaliteConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            string donnee = "";
            // Null or empty input gives null, and the bound text then falls back to its default,
            // while an unknown code gives the empty string.
            if (!(value == null) && !string.IsNullOrEmpty((value).ToString()))
            {
                // The codes are compared case-sensitively on the value's ToString: "E", "C" and
                // "F" are mapped, so "e" gives "".
                switch (value.ToString())
                {
                    case "E":
                        donnee = Properties.MiteroRes.Form_Nationalite_E;
                        break;
                    case "C":
                        donnee = Properties.MiteroRes.Form_Nationalite_C;
                        break;
                    case "F":
                        donnee = Properties.MiteroRes.Form_Nationalite_F;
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
