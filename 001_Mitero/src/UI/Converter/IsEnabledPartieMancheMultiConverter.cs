/*
 * Enables a control only when the first bound flag is true and the second is false.
 */
using System;
using System.Windows.Data;
using System.Windows;
using log4net;

namespace Mitero.UI.Converter
{
    public class IsEnabledPartieMancheMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType,
             object parameter, System.Globalization.CultureInfo culture)
        {
            // If either value is not a bool, for example while a binding is not yet resolved, the
            // result is false, so the control is disabled.
            if (values[0] is bool && values[1] is bool)
            {
                bool isEnabledTEPHF = (bool)values[0];
                bool epreuveTourale = (bool)values[1];
                return isEnabledTEPHF && !epreuveTourale;
            }
            return false;
        }

        /// <summary>
        /// Only the one-way direction is supported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
