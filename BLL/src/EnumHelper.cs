/*
 * Converts numbers or member names to enum values through Enum.Parse. Text that is not an integer
 * becomes 0 first. Numeric input is accepted even when no member has that value.
 */
using System;

namespace BLL
{
    public static class EnumHelper
    {
        public static T FromInt<T>(String value)
        {
            int valor;
            int.TryParse(value, out valor);
            return FromInt<T>(valor);
        }
        public static T FromInt<T>(int value)
        {
            return (T)Enum.Parse(typeof(T), value.ToString());
        }
        public static T FromString<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
