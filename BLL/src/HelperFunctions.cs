/*
 * Gives a substitute value for null or DBNull (a boxed int 0, an empty string or
 * DateTime.MinValue) and returns any other value unchanged; the Extension converters use these
 * before calling Convert.
 */
using System;

namespace BLL
{
    public static class HelperFunctions
    {
        /// <summary>
        /// The result is a boxed int, so callers turn it into long or decimal with Convert rather
        /// than by casting.
        /// </summary>
        public static object ReturnZeroIfNull(object value)
        {
            if (value == DBNull.Value)
                return 0;
            if (value == null)
                return 0;
            else
                return value;
        }

        public static object ReturnEmptyIfNull(object value)
        {
            if (value == DBNull.Value)
                return string.Empty;
            if (value == null)
                return string.Empty;
            else
                return value;
        }

        public static object ReturnDateTimeMinIfNull(object value)
        {
            if (value == DBNull.Value)
                return DateTime.MinValue;
            if (value == null)
                return DateTime.MinValue;
            else
                return value;
        }
    }
}
