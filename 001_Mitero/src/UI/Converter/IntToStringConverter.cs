/*
 * Shows a nullable int as text and leaves it blank unless the number is positive.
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
    public class IntToStringConverter : IValueConverter
    {
        public IntToStringConverter()
        {
        }

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            string donnee = "";
            // The value must be a boxed int or null; any other type makes the cast throw.
            int? myInt = (int?)value;
            if (myInt!=null)
            {
                // Zero and negative numbers give the empty string, the same as null: 5 gives "5",
                // while 0 gives "".
                if (myInt > 0)
                    donnee = myInt.ToString();
            }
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
