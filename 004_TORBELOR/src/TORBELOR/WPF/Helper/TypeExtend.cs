/*
 * Null-safe conversions the helper library applies to cell values, tokens and texts, callable both
 * as static methods and as extensions. Null and DBNull read as "" or 0.
 */
using System;
using System.Globalization;

namespace TORBELOR.WPF.Helper
{
    public static class TypeExtend
    {
        /// <summary>
        /// The value's text; null and DBNull give "".
        /// </summary>
        public static string ToStringEx(this object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        /// <summary>
        /// "YMD" gives yyyy-MM-dd and "YMD HMS" yyyy-MM-dd HH:mm:ss, both of which Convert.ToDateTime reads back.
        /// </summary>
        public static string ToStringEx(this DateTime value, string format)
        {
            switch (format)
            {
                case "YMD":
                    return value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case "YMD HMS":
                    return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                default:
                    return value.ToString(format);
            }
        }

        public static string ToUpperEx(this string value)
        {
            return value == null ? "" : value.ToUpper();
        }

        /// <summary>
        /// The value as a whole number; null, DBNull and text that is not a number give 0.
        /// </summary>
        public static int ToInt(object value)
        {
            decimal result;
            return decimal.TryParse(ToStringEx(value), out result) ? (int)result : 0;
        }

        /// <summary>
        /// True for true, 1, Y and TRUE in any case.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            string text = ToUpperEx(ToStringEx(value).Trim());
            return text == "TRUE" || text == "1" || text == "Y";
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The first length characters, or the whole text when it is shorter.
        /// </summary>
        public static string Left(this string value, int length)
        {
            string text = ToStringEx(value);
            return text.Length <= length ? text : text.Substring(0, length);
        }

        /// <summary>
        /// The text as a decimal; empty or non-numeric text gives 0.
        /// </summary>
        public static decimal ToDecimal(this string value)
        {
            decimal result;
            return decimal.TryParse(value, out result) ? result : 0;
        }
    }
}
