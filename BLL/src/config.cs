/*
 * Keeps one space-separated parameter string in static state and reads typed values from it by
 * position. getParamToSave builds such a string from values and encodes strings so they hold no
 * spaces. setParam must run before the getters, which otherwise return empty or default values.
 */
using System;
using System.Linq;

namespace BLL
{
    public class config
    {
        static String[] pa;

        public static void setParam(String param)
        {
            pa = param.Split(' ');
        }

        /// <summary>
        /// Reads the value as a tick count. Text that fails to parse gives 0 ticks, which is
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime getDateTime(int i)
        {
            long.TryParse(getString(i), out long result);
            DateTime d = new DateTime(result);
            return d;
        }
         

        public static string getString(int i)
        {
            return getString(i, true);
        }

        public static string getStringNoReplace(int i)
        {
            return getString(i, false);
        }

        /// <summary>
        /// Undoes the getParamToSave encoding: first '_' becomes a space, then "[underline]"
        /// becomes '_', then '/' becomes a backslash. Swapping the first two steps would turn the
        /// restored underscores into spaces. An index past the end gives an empty string.
        /// </summary>
        private static String getString(int i, Boolean replace)
        {
            if (pa == null)
                return "";
            else
            {
                if (i < pa.Length)
                {
                    if (replace)
                        return pa[i].Replace("_", " ").Replace("[underline]", "_").Replace("/", "\\");
                    else
                        return pa[i];
                }
                return "";
            }
        }

        public static short getShort(int i)
        {
            short.TryParse(getString(i), out short sret);
            return sret;
        }

        public static int getInt(int i)
        {
            int.TryParse(getString(i), out int iret);
            return iret;
        }

        public static Decimal getDecimal(int i)
        {
            decimal.TryParse(getString(i), out decimal dret);
            return dret;
        }

        public static Single getFloat(int i)
        {
            Single.TryParse(getString(i), out Single sret);
            return sret;
        }

        /// <summary>
        /// Only "1" or "True" count as true, which matches the "1" that getParamToSave writes for
        /// true.
        /// </summary>
        public static Boolean getBool(int i)
        {
            if ((getString(i) == "1") || (getString(i) == "True"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// For example ("a_b c", true, 3) gives "a[underline]b_c 1 3". Any type other than string,
        /// bool, decimal, float, int or short throws, and an empty argument list makes Aggregate
        /// throw InvalidOperationException.
        /// </summary>
        public static string getParamToSave(params Object[] parameters)
        {
            return parameters.Select(p =>
            {
                if (p is string)
                    return (p as String).Replace("_", "[underline]").Replace(" ", "_").Replace("\\", "/");
                else if (p is Boolean)
                    return (((Boolean)p) == false) ? "0" : "1";
                else if (p is decimal || p is float || p is int || p is short)
                    return p.ToString();
                else
                    throw new Exception(string.Format("Parametro {0}, tipo {1} nao suportado!", p, p.GetType()));
            }).
                   Aggregate((a, x) => a + " " + x);
        }

    }
}
