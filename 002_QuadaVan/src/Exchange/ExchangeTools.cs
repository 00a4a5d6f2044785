/*
 * Converts raw text fields from import files into typed values, and throws an ApplicationException
 * with the shared format message when the text does not parse. Each type has a strict variant that
 * returns a plain value and a nullable variant. The nullable variant turns null, empty or
 * whitespace-only text into null and throws only on non-blank text that fails to parse. Parsing
 * goes through the framework TryParse methods, so numbers and dates follow the current culture.
 * The date imports also clamp or drop values earlier than Constant.MIN_DATETIME.
 */
using QuadaVan.Commons;
using QuadaVan.Properties;
using System;

namespace QuadaVan.Exchange
{
    public static class ExchangeTools
    {
        public static int ImportInt(string value)
        {
            // TryParse returns false for null, empty and whitespace text as well as for
            // out-of-range numbers, so all of those reach the throw below; for example
            // "99999999999" exceeds int and throws here.
            int intValue = 0;
            if (!int.TryParse(value, out intValue))//Accepte string vide ET null
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return intValue;
        }
        public static int? ImportNullableInt(string value)
        {
            int? intValue = null;
            // Parsing is tried first and the blank check applies only when it fails, so "  "
            // returns null while "abc" throws.
            if (int.TryParse(value, out int _intValue))
            {
                intValue = _intValue;
            }
            else if (!string.IsNullOrWhiteSpace(value))//On tolère la chaine vide comme NULL
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return intValue;
        }
        public static short ImportShort(string value)
        {
            short shortValue = 0;
            if (!short.TryParse(value, out shortValue))//Accepte string vide ET null
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return shortValue;
        }
        public static short? ImportNullableShort(string value)
        {
            short? shortValue = null;
            // Same pattern as ImportNullableInt; "40000" is outside the short range and is not
            // blank, so it throws.
            if (short.TryParse(value, out short _intValue))
            {
                shortValue = _intValue;
            }
            else if (!string.IsNullOrWhiteSpace(value))//On tolère la chaine vide comme NULL
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return shortValue;

        }
        public static long ImportLong(string value)
        {
            long longValue = 0;
            // Null or empty text makes long.TryParse return false, so it throws here as in
            // ImportInt.
            if (!long.TryParse(value, out longValue))//Accepte string vide ET null
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return longValue;
        }

        public static long? ImportNullableLong(string value)
        {
            long? longValue = null;
            if (long.TryParse(value, out long _longValue))
            {
                longValue = _longValue;
            }
            else if (!string.IsNullOrWhiteSpace(value))//On tolère la chaine vide comme NULL
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return longValue;
        }
        public static bool ImportBool(string value)
        {
            bool boolValue;
            // bool.TryParse accepts only the words true and false, in any letter case; "1" and "0"
            // fail and throw here, unlike in ImportNullableBool.
            if (!bool.TryParse(value, out boolValue))//Accepte string vide ET null
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return boolValue;
        }
        public static bool? ImportNullableBool(string value)
        {
            // Reads the flag as an integer code: "1" gives true, "0" gives false and blank text
            // gives null. Other integers such as "2" fall to the default branch and also give null
            // without error, while non-numeric text such as "true" throws.
            bool? boolValue = null;
            if (int.TryParse(value, out int _intValue))
            {
                switch (_intValue)
                {
                    case 1:
                        boolValue = true;
                        break;
                    case 0:
                        boolValue = false;
                        break;
                    default:
                        break;
                }
            }
            else if (!string.IsNullOrWhiteSpace(value))//On tolère la chaine vide comme NULL
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return boolValue;
        }
        public static DateTime ImportDateTime(string value, DateTime? defaultValue = null)
        {
            // When parsing fails, defaultValue is returned if one is supplied and otherwise the
            // method throws.
            if (!DateTime.TryParse(value, out DateTime dateValue))//Accepte string vide ET null
            {
                if (defaultValue.HasValue)
                {
                    return defaultValue.Value;
                }
                else
                {
                    throw new ApplicationException(Resources.Fail_Import_Format);
                }
            }
            else
            {
                // A parsed date before Constant.MIN_DATETIME is raised to that minimum rather than
                // rejected.
                if (dateValue >= Constant.MIN_DATETIME)
                {
                    return dateValue;
                }
                else
                {
                    return Constant.MIN_DATETIME;
                }
            }
        }
        public static DateTime? ImportNullableDateTime(string value)
        {
            DateTime? result = null;
            if (DateTime.TryParse(value, out DateTime _dateValue))
            {
                DateTime? dateValue;
                // Dates earlier than Constant.MIN_DATETIME come back as null here, whereas
                // ImportDateTime clamps them up to the minimum.
                if (_dateValue < Constant.MIN_DATETIME)
                {
                    dateValue = null;
                }
                else
                {
                    dateValue = _dateValue;
                }
                result = dateValue;
            }
            else if (!string.IsNullOrWhiteSpace(value))//On tolère la chaine vide comme NULL
            {
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            return result;
        }
    }
}
