/*
 * Shows or collapses an element depending on whether the bound code equals
 * Constant.classement_NUMEROTE_CODE; the parameter string "true" or "false" picks which of the two
 * cases is visible.
 */
using System;
using System.Windows.Data;
using System.Windows;
using QuadaVan.Commons;

namespace Mitero.UI.Converter
{
    public class classementCodeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           
            string code = (string)value;
            // bool.Parse accepts only "true" or "false" in any letter case, so a missing or other
            // parameter throws.
            bool inverse = bool.Parse((string)parameter);

            // A matching code is Visible when inverse is true and Collapsed when false; any other
            // code gives the opposite result.
            if (code == Constant.classement_NUMEROTE_CODE)
            {
                if (inverse==true)
                 return Visibility.Visible; 
                else return Visibility.Collapsed; 

            }
            else
            {
                if (inverse == true)
                    return Visibility.Collapsed;
                else return Visibility.Visible;
               
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }


}
