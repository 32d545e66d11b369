/*
 * Defines report row shapes. dadosRelat and dadosRelat2 are plain holders, while dadosRelat1 is a
 * generic row of numbered string, decimal, int and long slots. The static methods of dadosRelat1
 * each turn a DataTable into one list item per row, kept in row order. Most read columns by
 * position into a fixed set of slots. List reads columns by the names s1-s8, f1-f9, i1-i6 and
 * l1-l2, and leaves slots for missing columns at null or 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Plain holder for one report line. Its amounts are doubles, unlike the decimal slots of
    /// dadosRelat1.
    /// </summary>
    public class dadosRelat
    {
        public string tipoMovimento { get; set; }
        public string moeda { get; set; }
        public double quantidade { get; set; }
        public double valor { get; set; }
        public double lucro { get; set; }
        public string descritivo { get; set; }
        public long inteiro { get; set; }

    }

    public class dadosRelat1
    {
        /// <summary>
        /// Expects text at position 0 and a number at position 1. Each value goes through ToString
        /// and back through Convert.ToDecimal, both in the current culture. A DBNull cell becomes
        /// an empty string, and Convert.ToDecimal then throws FormatException.
        /// </summary>
        public static List<dadosRelat1> Balanco(DataTable result)
        {
            List<dadosRelat1> lista = new List<dadosRelat1>();
            foreach (DataRow row in result.Rows)
            {
                lista.Add(new dadosRelat1
                {
                    str1 = row[0].ToString(),
                    flt1 = Convert.ToDecimal(row[1].ToString()),
                });
            }
            return lista;
        }
        /// <summary>
        /// Column 0 must hold an integer and column 1 a number. For example, a row (5, 12.5) yields
        /// int1 5 and flt1 12.5.
        /// </summary>
        public static List<dadosRelat1> int1_flt1(DataTable table)
        {
            List<dadosRelat1> lista = new List<dadosRelat1>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(new dadosRelat1
                {
                    int1 = Convert.ToInt32(row[0].ToString()),
                    flt1 = Convert.ToDecimal(row[1].ToString()),
                });
            }
            return lista;
        }
        /// <summary>
        /// Reads ten columns in order: four texts into str1-str4, two integers into int1-int2 and
        /// four numbers into flt1-flt4. A table with fewer than ten columns throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static List<dadosRelat1> str4_int2_flt4(DataTable table)
        {
            List<dadosRelat1> lista = new List<dadosRelat1>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(new dadosRelat1
                {
                    str1 = row[0].ToString(),
                    str2 = row[1].ToString(),
                    str3 = row[2].ToString(),
                    str4 = row[3].ToString(),
                    int1 = Convert.ToInt32(row[4].ToString()),
                    int2 = Convert.ToInt32(row[5].ToString()),
                    flt1 = Convert.ToDecimal(row[6].ToString()),
                    flt2 = Convert.ToDecimal(row[7].ToString()),
                    flt3 = Convert.ToDecimal(row[8].ToString()),
                    flt4 = Convert.ToDecimal(row[9].ToString()),
                });
            }
            return lista;
        }
        /// <summary>
        /// Reads three texts and then four numbers from columns 0 to 6.
        /// </summary>
        public static List<dadosRelat1> ListaProdutos(DataTable table)
        {
            List<dadosRelat1> lista = new List<dadosRelat1>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(new dadosRelat1
                {
                    str1 = row[0].ToString(),
                    str2 = row[1].ToString(),
                    str3 = row[2].ToString(),
                    flt1 = Convert.ToDecimal(row[3].ToString()),
                    flt2 = Convert.ToDecimal(row[4].ToString()),
                    flt3 = Convert.ToDecimal(row[5].ToString()),
                    flt4 = Convert.ToDecimal(row[6].ToString()),
                });
            }
            return lista;
        }
        /// <summary>
        /// Works like ListaProdutos but with only three numbers, so a column 6 is never read.
        /// </summary>
        public static List<dadosRelat1> Produtos(DataTable table)
        {
            List<dadosRelat1> lista = new List<dadosRelat1>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(new dadosRelat1
                {
                    str1 = row[0].ToString(),
                    str2 = row[1].ToString(),
                    str3 = row[2].ToString(),
                    flt1 = Convert.ToDecimal(row[3].ToString()),
                    flt2 = Convert.ToDecimal(row[4].ToString()),
                    flt3 = Convert.ToDecimal(row[5].ToString()),
                });
            }
            return lista;
        }
        /// <summary>
        /// Reads five texts, two integers and one number, in that order, from columns 0 to 7.
        /// </summary>
        public static List<dadosRelat1> Contas(DataTable table)
        {
            List<dadosRelat1> lista = new List<dadosRelat1>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(new dadosRelat1
                {
                    str1 = row[0].ToString(),
                    str2 = row[1].ToString(),
                    str3 = row[2].ToString(),
                    str4 = row[3].ToString(),
                    str5 = row[4].ToString(),
                    int1 = Convert.ToInt32(row[5].ToString()),
                    int2 = Convert.ToInt32(row[6].ToString()),
                    flt1 = Convert.ToDecimal(row[7].ToString()),
                });
            }
            return lista;
        }
        /// <summary>
        /// Reads six texts, one integer and one number, in that order, from columns 0 to 7.
        /// </summary>
        public static List<dadosRelat1> Titulos(DataTable table)
        {
            List<dadosRelat1> lista = new List<dadosRelat1>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(new dadosRelat1
                {
                    str1 = row[0].ToString(),
                    str2 = row[1].ToString(),
                    str3 = row[2].ToString(),
                    str4 = row[3].ToString(),
                    str5 = row[4].ToString(),
                    str6 = row[5].ToString(),
                    int1 = Convert.ToInt32(row[6].ToString()),
                    flt1 = Convert.ToDecimal(row[7].ToString()),
                });
            }
            return lista;
        }

        /// <summary>
        /// Column names are collected once per table, so each slot lookup is only a set test. Names
        /// must match in exact case, because the set uses the default string comparer. For a table
        /// with columns s1 and f2, every item gets str1 and flt2 from its row, and all other slots
        /// stay null or 0.
        /// </summary>
        public static List<dadosRelat1> List(DataTable table)
        {
            List<dadosRelat1> lista = new List<dadosRelat1>();
            HashSet<String> colunas = new HashSet<String>();
            foreach (DataColumn column in table.Columns)
            {
                colunas.Add(column.ColumnName);
            }
            foreach (DataRow row in table.Rows)
            {
                lista.Add(new dadosRelat1
                {
                    str1 = getStr(row, colunas, "s1"),
                    str2 = getStr(row, colunas, "s2"),
                    str3 = getStr(row, colunas, "s3"),
                    str4 = getStr(row, colunas, "s4"),
                    str5 = getStr(row, colunas, "s5"),
                    str6 = getStr(row, colunas, "s6"),
                    str7 = getStr(row, colunas, "s7"),
                    str8 = getStr(row, colunas, "s8"),
                    flt1 = getFlt(row, colunas, "f1"),
                    flt2 = getFlt(row, colunas, "f2"),
                    flt3 = getFlt(row, colunas, "f3"),
                    flt4 = getFlt(row, colunas, "f4"),
                    flt5 = getFlt(row, colunas, "f5"),
                    flt6 = getFlt(row, colunas, "f6"),
                    flt7 = getFlt(row, colunas, "f7"),
                    flt8 = getFlt(row, colunas, "f8"),
                    flt9 = getFlt(row, colunas, "f9"),
                    int1 = getInt(row, colunas, "i1"),
                    int2 = getInt(row, colunas, "i2"),
                    int3 = getInt(row, colunas, "i3"),
                    int4 = getInt(row, colunas, "i4"),
                    int5 = getInt(row, colunas, "i5"),
                    int6 = getInt(row, colunas, "i6"),
                    lng1 = getLng(row, colunas, "l1"),
                    lng2 = getLng(row, colunas, "l2"),
                });
            }
            return lista;
        }
        /// <summary>
        /// Returns null when the column is missing. A DBNull cell gives an empty string instead.
        /// </summary>
        private static string getStr(DataRow row, HashSet<String> cols, String name)
        {
            if (cols.Contains(name))
            {
                return row[name].ToString();
            }
            return null;
        }
        /// <summary>
        /// A missing column gives 0. A DBNull cell in a present column makes Convert.ToInt32 throw
        /// InvalidCastException.
        /// </summary>
        private static int getInt(DataRow row, HashSet<String> cols, String name)
        {
            if (cols.Contains(name))
            {
                return Convert.ToInt32(row[name]);
            }
            return 0;
        }
        /// <summary>
        /// Follows the same rule as getInt but converts with Convert.ToDecimal.
        /// </summary>
        private static decimal getFlt(DataRow row, HashSet<String> cols, String name)
        {
            if (cols.Contains(name))
            {
                return Convert.ToDecimal(row[name]);
            }
            return 0;
        }
        /// <summary>
        /// Follows the same rule as getInt but converts with Convert.ToInt64.
        /// </summary>
        private static long getLng(DataRow row, HashSet<String> cols, String name)
        {
            if (cols.Contains(name))
            {
                return Convert.ToInt64(row[name]);
            }
            return 0;
        }
        /// <summary>
        /// Which figure a slot holds depends only on the mapper used and the order or names of the
        /// table's columns.
        /// </summary>
        public string str1 { get; set; }
        public string str2 { get; set; }
        public string str3 { get; set; }
        public string str4 { get; set; }
        public string str5 { get; set; }
        public string str6 { get; set; }
        public string str7 { get; set; }
        public string str8 { get; set; }
        public decimal flt1 { get; set; }
        public decimal flt2 { get; set; }
        public decimal flt3 { get; set; }
        public decimal flt4 { get; set; }
        public decimal flt5 { get; set; }
        public decimal flt6 { get; set; }
        public decimal flt7 { get; set; }
        public decimal flt8 { get; set; }
        public decimal flt9 { get; set; }
        public int int1 { get; set; }
        public int int2 { get; set; }
        public int int3 { get; set; }
        public int int4 { get; set; }
        public int int5 { get; set; }
        public int int6 { get; set; }
        public long lng1 { get; set; }
        public long lng2 { get; set; }
    }
    /// <summary>
    /// Plain holder for a report line. Its data field is kept as a string and is not parsed.
    /// </summary>
    public class dadosRelat2
    {
        public string tipoMovimento { get; set; }
        public double valor { get; set; }
        public string descritivo { get; set; }
        public string data { get; set; }

    }
}
