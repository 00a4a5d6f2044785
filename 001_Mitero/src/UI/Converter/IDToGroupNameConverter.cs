/*
 * Builds a string by prefixing the bound value's text with the converter parameter, e.g. parameter
 * "grp" and value 12 give "grp12".
 */
using System;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    public class IDToGroupNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here and a non-string parameter throws on the cast; a null
            // parameter just adds nothing to the result.
            string strValue = value.ToString();
            string strParameter = (string)parameter;

            return strParameter + strValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
   
}
