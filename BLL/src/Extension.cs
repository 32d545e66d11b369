/*
 * Static extension helpers for the business layer. They split sequences into chunks, write an
 * XmlDocument with no indentation and no declaration, do fixed-width padding and bounded
 * substrings on text, and map DataTable rows onto objects by reflection. DataTableToList matches
 * each column to a public property of the same name and converts the value through the private
 * ConvertTo* helpers. Those helpers use HelperFunctions to turn null and DBNull into 0, an empty
 * string or DateTime.MinValue. GetListProperties lists an object's properties as sorted "Name:
 * value" strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace BLL
{
    public static class Extension
    {
        /// <summary>
        /// This is an iterator, so nothing runs until the first item is requested. The source is
        /// then read once into a list and returned in slices of chunkSize, with the last slice
        /// holding what remains: 7 items at size 3 give 3, 3 and 1. An empty source gives no
        /// chunks. A positive chunkSize is required.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> ToChunks<T>(this IEnumerable<T> enumerable,
        int chunkSize)
        {
            int itemsReturned = 0;
            var list = enumerable.ToList();
            int count = list.Count;
            while (itemsReturned < count)
            {
               int currentChunkSize = Math.Min(chunkSize, count - itemsReturned);
               yield return list.GetRange(itemsReturned, currentChunkSize);
                  itemsReturned += currentChunkSize;
            }
        }

        /// <summary>
        /// Writes the document to the file at path with no indentation and no XML declaration.
        /// Disposing the writer at the end of the using block is what finishes and closes the file.
        /// </summary>
        public static void SaveFormattingNone(this XmlDocument objProc, string path)
        {
            var settings = new XmlWriterSettings
            {
                 Indent = false,
                 OmitXmlDeclaration = true
           };

            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                objProc.Save(writer);
            }
        }

        /// <summary>
        /// Uses the same writer settings as SaveFormattingNone, but the XML goes to a string
        /// instead of a file.
        /// </summary>
        public static string OuterXMLFormattingNone(this XmlDocument objProc)
        {
            var settings = new XmlWriterSettings
            {
                Indent = false,
                OmitXmlDeclaration = true
            };

            using (var stringWriter = new StringWriter())
            using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
            {
                objProc.Save(writer);

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Ajusta o tamanho para uma string por completo, deixando um espaço no final. 
        /// Caso a string tenha um tamanho maior que o disponível para o restante, é removido o último caracter.
        /// </summary>
        /// <param name="str">String original que será ajustada com espaços a direita.</param>
        /// <param name="totalWidth">Tamanho total da string.</param>
        /// <returns></returns>
        public static string PadRightWeltalor(this string str, int totalWidth)
        {
            // Example: "ABCDE" at width 4 gives "ABC ", and at width 5 it gives "ABCD ", because a
            // string exactly as long as the width also loses its last character.
            if (str.Length >= totalWidth) return str.Substring(0, totalWidth - 1) + " ";
            return str.PadRight(totalWidth);
        }
        public static string PadLeftWeltalor(this string str, int totalWidth)
        {
            // This is the mirror of PadRightWeltalor: a leading space, then the first totalWidth -
            // 1 characters. Example: "ABCDE" at width 4 gives " ABC".
            if (str.Length >= totalWidth) return " " + str.Substring(0, totalWidth - 1);
            return str.PadLeft(totalWidth);
        }

        /// <summary>
        /// Returns a trimmed slice and clamps it to the end of the string. Example: "AB CD" with
        /// ini 2 and count 10 takes the second branch and gives "CD". If ini is at or past the end,
        /// the result is empty, and a null input returns null.
        /// </summary>
        public static string SubstringWeltalor(this string str, int ini, int count)
        {
            if (str == null) return null;
            if (str.Length > ini + count)
                return str.Substring(ini, count).Trim();
            if (str.Length > ini)
                return str.Substring(ini).Trim();
            return string.Empty;
        }

        /// <summary>
        /// Returns the text up to the first space, after leading whitespace is skipped. Example: "
        /// abc def" gives "abc". Only the space character separates words, and null gives an empty
        /// string.
        /// </summary>
        public static string PrimeiraPalavra(this string str)
        {
            if (str == null) return string.Empty;
            return str.TrimStart().Split(' ')[0];
        }

        /// <summary>
        /// Gives the four-digit year followed by the two-digit month, with no separator.
        /// </summary>
        public static string AnoMes(this DateTime data)
        {
            return data.ToString("yyyyMM");
        }

        /// <summary>
        /// Faz uma copia de uma lista de cópias rasas. Exemplo: Elementos de 1-n niveis porem sem lista.
        /// </summary>
        /// <typeparam name="T">Tipo da lista.</typeparam>
        /// <param name="listToClone">Lista que sera clonada.</param>
        /// <returns></returns>
        public static IList<T> Clone<T>(this IList<T> listToClone) where T : ICloneable
        {
            // Each element goes through its own ICloneable.Clone, so how deep the copy goes
            // depends on the element type. The result is a new List.
            return listToClone.Select(item => (T)item.Clone()).ToList();
        }

        /// <summary>
        /// Makes one new T per row and sets every public property whose name matches a column name
        /// exactly. Only DateTime, int, long, decimal and string properties are filled; properties
        /// of any other type keep their defaults. The type test uses the declared property type, so
        /// nullable properties such as int? fall through every branch and keep their defaults too.
        /// </summary>
        public static List<T> DataTableToList<T>(this DataTable dataTable) where T : new()
        {
            List<T> data = new List<T>();

            var lpf = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Cast<PropertyInfo>()
                .Select(item => new { Name = item.Name, typeRet = Nullable.GetUnderlyingType(item.PropertyType) ?? item.PropertyType })
                .ToList();
    
            var lsdtf = dataTable.Columns.Cast<DataColumn>()
                .Select(item => new { Name = item.ColumnName, typeRet = item.DataType })
                .ToList();
    
            foreach (DataRow row in dataTable.AsEnumerable().ToList())
            {
                T item = new T();
    
                foreach (var dtField in lsdtf)
                {
                    PropertyInfo propertyInfo = item.GetType().GetProperty(dtField.Name);
                    var pfObj = lpf.Find(x => x.Name == dtField.Name);
    
                    if (pfObj != null)
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                            propertyInfo.SetValue(item, ConvertToDateTime(row[dtField.Name]), null);
                        else if (propertyInfo.PropertyType == typeof(int))
                            propertyInfo.SetValue(item, ConvertToInt(row[dtField.Name]), null);
                        else if (propertyInfo.PropertyType == typeof(long))
                            propertyInfo.SetValue(item, ConvertToLong(row[dtField.Name]), null);
                        else if (propertyInfo.PropertyType == typeof(decimal))
                            propertyInfo.SetValue(item, ConvertToDecimal(row[dtField.Name]), null);
                        else if (propertyInfo.PropertyType == typeof(string))
                        {
                            // A string property fed from a DateTime column gets the date in the
                            // current culture's default format.
                            if (row[dtField.Name].GetType() == typeof(DateTime))
                                propertyInfo.SetValue(item, ConvertToDateString(row[dtField.Name]), null);
                            else
                                propertyInfo.SetValue(item, ConvertToString(row[dtField.Name]), null);
                        }
                    }
                }
    
                data.Add(item);
            }
            return data;
        }

        /// <summary>
        /// Null property values show as "(null)". The list is sorted with the culture-aware
        /// String.Compare, and since every entry starts with the property name, that effectively
        /// orders it by name.
        /// </summary>
        public static string[] GetListProperties(this object obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            var l = new string[properties.Length];

            for (int i = 0; i < properties.Length; i++)
            {
                var d = properties[i].GetValue(obj, null) ?? "(null)";
                l[i] = properties[i].Name + ": " + d.ToString();

            }
            Array.Sort(l, delegate (string x, string y)
            {
                return String.Compare(x, y);
            });


            return l;
        }

        private static string ConvertToDateString(object date)
        {
            if (date == null)
                return string.Empty;
            // Only reached when the cell already holds a DateTime, so DBNull never arrives here.
            return Convert.ToDateTime(date).ToString();
        }
        private static string ConvertToString(object value)
        {
            return HelperFunctions.ReturnEmptyIfNull(value).ToString();
        }
        /// <summary>
        /// Null and DBNull become 0 first. Convert.ToInt32 still throws on text that is not numeric
        /// or on values outside the int range.
        /// </summary>
        private static int ConvertToInt(object value)
        {
            return Convert.ToInt32(HelperFunctions.ReturnZeroIfNull(value));
        }
        private static long ConvertToLong(object value)
        {
            return Convert.ToInt64(HelperFunctions.ReturnZeroIfNull(value));
        }
        private static decimal ConvertToDecimal(object value)
        {
            return Convert.ToDecimal(HelperFunctions.ReturnZeroIfNull(value));
        }
        /// <summary>
        /// Null and DBNull become DateTime.MinValue, so empty date cells map to that value.
        /// </summary>
        private static DateTime ConvertToDateTime(object date)
        {
            return Convert.ToDateTime(HelperFunctions.ReturnDateTimeMinIfNull(date));
        }
    }
}
