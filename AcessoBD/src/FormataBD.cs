/*
 * Converts C# values into SQL text fragments for MySQL statements built by string concatenation,
 * and converts a few values read back from the database. The static helpers share no state and can
 * be called independently. Zero codes become the literal null, strings are quoted and escaped,
 * booleans become 1 or 0, and decimals and dates are rewritten into MySQL's dot-decimal and
 * dash-date forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using MySql.Data.MySqlClient;
using MySql.Data.Types;

namespace AcessoBD
{
	public class FormataBD
	{        
        /// <summary>
        /// Zero and negative ids both give null: -3 gives "null" and 7 gives "7".
        /// </summary>
        public static string IdOrNull(int id)
        {
            if (id <= 0)
                return "null";
            else
                return id.ToString();
        }

        public static DateTime DateTimeFromMysql(object o)
        {
            MySqlDateTime mdt = (MySqlDateTime)o;
            return mdt.Value;
        }
        
		public static string DiaSemana(string campo)
        {
            return "(CASE WEEKDAY(" + campo + ") when 0 then 'Segunda' when 1 then 'Terça' when 2 then 'Quarta' when 3 then 'Quinta' when 4 then 'Sexta' when 5 then 'Sabado' when 6 then 'Domingo' END) AS Dia";
        }

        /// <summary>
        /// Only exactly 0 maps to null here; negative codes are printed as they are.
        /// </summary>
        public static string Codigo(int codigo)
        {
            if (codigo == 0)
                return "null";
            else
                return codigo.ToString();
        }

        /// <summary>
        /// Only int or long codes equal to zero give null; codes of any other type are printed with
        /// ToString.
        /// </summary>
        public static string Codigo(iCodigo obj)
        {
            if (obj == null || (obj.getCodigo() is int && ((int)obj.getCodigo()) == 0) || (obj.getCodigo() is long && ((long)obj.getCodigo()) == 0))
                return "null";
            else
                return obj.getCodigo().ToString();
        }

        public static object CodigoSP(iCodigo obj)
        {
            if (obj == null)
                return null;
            else
                return obj.getCodigo();
        }

        public static string String(string s)
        {
            // An empty string also becomes SQL null, not ''.
            if (string.IsNullOrEmpty(s))
                return "null";
            else
                return "'" + MySqlHelper.EscapeString(s) + "'";
        }

        public static string Boolean(bool b)
        {
            if (b)
                return "1";
            else
                return "0";
        }

        public static bool Boolean(string b)
        {
            // Only the exact text "1" is true, so "true" or " 1" give false.
            if (b == "1")
                return true;
            else
                return false;
        }

        public static string Decimal(decimal d)
        {
            // The pt-BR culture writes 1234.5 as "1234,50"; the comma then becomes a dot, giving
            // "1234.50", with up to seven decimals kept.
            return d.ToString("0.00#####", new System.Globalization.CultureInfo("pt-BR")).Replace(".", "").Replace(",", ".");
        }

        public static string Decimal(string d)
        {
            // Expects pt-BR text: "1.234,5" becomes "1234.5".
            return d.Replace(".", "").Replace(",", ".");
        }

        public static string Data(DateTime x)
        {
            // In a custom format, "/" is the culture's date separator, so replacing it guarantees
            // dashes whatever the culture.
            return Convert.ToDateTime(x).ToString("yyyy/MM/dd").Replace("/", "-");        
        }

        public static string DataHora(DateTime x)
        {
            return Convert.ToDateTime(x).ToString("yyyy/MM/dd HH:mm:ss").Replace("/", "-");
        }

        public static string IdIn(string id, List<selecionado> selecionados)
        {
            // The guard is needed because Aggregate throws on an empty sequence. With codes 4 and
            // 9 the result is " AND id IN (4,9)".
            if (selecionados == null || selecionados.Count == 0)
                return string.Empty;

            return " AND " + id + " IN (" + selecionados.Select(x => x.getCodigo().ToString()).Aggregate((i, j) => i + "," + j) + ")";
        }

        internal static string Escapa(string s)
        {
            if (s == null)
                return null;
            else
                return MySqlHelper.EscapeString(s);
        }
    }
}
