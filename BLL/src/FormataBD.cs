using System;
using System.Globalization;

namespace BLL
{
    public class FormataBD
    {
        /// <summary>
        /// The database stores flags as the text "1" or "0".
        /// </summary>
        public static string Boolean(bool b)
        {
            return b ? "1" : "0";
        }

        public static bool Boolean(string b)
        {
            return b == "1" ? true : false;
        }

        /// <summary>
        /// DBNull and null read as false. Any value other than "1" also reads as false.
        /// </summary>
        public static bool Boolean(object o)
        {
            if (o == System.DBNull.Value || o == null)
                return false;

            return o.ToString() == "1" ? true : false;
        }

        public static string Decimal(decimal d)
        {
            // The thousands separator is removed, then the decimal comma becomes a point. The
            // pt-BR culture, which uses a comma for decimals, is used. Example: 1234.5 becomes
            // "1234.50".
            return d.ToString("0.00#####", new CultureInfo("pt-BR")).Replace(".", "").Replace(",", ".");
        }

        public static string Data(DateTime x)
        {
            // The date is written as yyyy-MM-dd, with dashes, whatever the culture's date
            // separator is.
            return Convert.ToDateTime(x).ToString("yyyy/MM/dd").Replace("/", "-");
        }

        public static string DataHora(DateTime x)
        {
            return Convert.ToDateTime(x).ToString("yyyy/MM/dd HH:mm:ss").Replace("/", "-");
        }
    }
}
