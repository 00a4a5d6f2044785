/*
 * Shows two bound ints as "score / recordScore".
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Mitero.UI.Converter
{
    public class ScoreWLToStringMultiConverter : IMultiValueConverter
    {
        public ScoreWLToStringMultiConverter()
        {

        }

        public object Convert(object[] values, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            string donnee = "";
            // Unless both values are ints the result is empty text.
            if (values[0] is int && values[1] is int)
            {
                int score = (int)values[0];
                int recordScore = (int)values[1];
                // A pair of zeros is treated as no result and stays blank, while 0 and 4 gives "0
                // / 4" and 3 and 5 gives "3 / 5".
                if (score != 0 || recordScore != 0)
                    donnee = score.ToString() + " / " + recordScore.ToString();
            }
            return donnee;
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
