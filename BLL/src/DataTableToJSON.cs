/*
 * Builds JSON text by hand from DataTable contents. Convert and ConvertRow walk rows and columns
 * and pass each cell to appendCell, which writes a "name":value pair and a comma according to the
 * column's type. The callers then remove or reuse that trailing comma and close the braces.
 * Convert returns a "model": property fragment rather than a complete document, which is what lets
 * ConvertRow splice child tables into a row object.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BLL
{
    public static class DataTableToJSON
    {
        /// <summary>
        /// A fixed en-US culture makes decimals always use a dot, so 1234.5m is written as 1234.5
        /// whatever the thread culture is.
        /// </summary>
        private static CultureInfo culture = new CultureInfo("en-US");
        // Export DataTable into a Json
        public static string Convert(DataTable table, string model, bool array = true)
        {
            StringBuilder JSONString = new StringBuilder();
            // The caller must place the result inside an enclosing object. For example, model
            // "itens" with two rows gives "itens":[{...},{...}].
            JSONString.Append("\"" + model + "\":");
            if (array)
            {
                JSONString.Append("[");
            }
            // With array false and no rows the value is null. With array true, an empty table
            // gives [].
            if (table.Rows.Count == 0 && !array)
            {
                JSONString.Append("null");
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                JSONString.Append("{");
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    appendCell(table.Rows[i][j], table.Columns[j], JSONString);
                    if (j == table.Columns.Count - 1 && JSONString[JSONString.Length - 1] == ',')
                    {
                        // Drops the trailing comma left by the last cell. If that cell was DBNull,
                        // nothing was appended, so the removed character is the previous cell's
                        // comma; when every cell was DBNull, nothing is removed.
                        JSONString.Length--;
                    }
                }
                // Commas go only between row objects, so the last row closes without one.
                if (i == table.Rows.Count - 1)
                {
                    JSONString.Append("}");
                }
                else
                {
                    JSONString.Append("},");
                }
            }
            if (array)
            {
                JSONString.Append("]");
            }
            return JSONString.ToString();
        }
        // Export DataRow into a Json
        public static string ConvertRow(DataRow row, DataTable child = null, string childModel = null,
        DataTable child2 = null, string childModel2 = null)
        {
            DataTable table = row.Table;
            StringBuilder JSONString = new StringBuilder();
            JSONString.Append("{");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                appendCell(row[i], table.Columns[i], JSONString);
            }
            // trigger childs
            if (child != null && childModel != null)
            {
                // The comma left by the last cell is kept here and separates the row's fields from
                // the child's "childModel":[...] property.
                JSONString.Append(Convert(child, childModel));
            }
            else
            {
                if (JSONString[JSONString.Length - 1] == ',')
                {
                    JSONString.Length--;
                }
            }
            // This comma is written whether or not the first child was added. Without a first
            // child, the else branch above has already removed the trailing cell comma.
            if (child2 != null && childModel2 != null)
            {
                JSONString.Append(",");
                JSONString.Append(Convert(child2, childModel2));
            }

            JSONString.Append("}");
            return JSONString.ToString();
        }
        // StringBuilder append row based on column type
        public static void appendCell(object cell, DataColumn column, StringBuilder sb)
        {
            // Null and DBNull cells write nothing at all, so the key is left out of the object and
            // no comma follows.
            if (cell == null || cell.Equals(DBNull.Value))
            {
                return;
            }
            sb.Append(util.JSONString(column.ColumnName.ToString()));
            sb.Append(":");
            if (column.DataType == Type.GetType("System.String"))
            {
                sb.Append(util.JSONString(cell.ToString()));
            }
            else if (column.DataType == Type.GetType("System.Decimal"))
            {
                sb.AppendFormat(((Decimal)cell).ToString(culture));
            }
            else if (column.DataType == Type.GetType("System.Int16"))
            {
                sb.Append((Int16)cell);
            }
            else if (column.DataType == Type.GetType("System.Int32"))
            {
                sb.Append((System.Int32)cell);
            }
            else if (column.DataType == Type.GetType("System.Int64"))
            {
                sb.Append((System.Int64)cell);
            }
            else if (column.DataType == Type.GetType("System.SByte"))
            {
                sb.Append(System.Convert.ToInt16((sbyte)cell));
            }
            else if (column.DataType.Name == "MySqlDateTime" || column.DataType == typeof(DateTime))
            {
                // MySqlDateTime values are unwrapped by reading their Value property through
                // reflection. The time is then shifted with ToUniversalTime and written with no
                // offset suffix.
                DateTime t = cell is DateTime ? (DateTime)cell : (System.DateTime)cell.GetType().GetProperty("Value").GetValue(cell, null);
                sb.Append(util.JSONString(t.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss")));
            }
            else if (column.DataType == Type.GetType("System.Byte[]"))
            {
                // Images wider than 300 are passed to scaleImage with width 300 and the original
                // height, then re-encoded and written as Base64.
                Image im = util.byteArrayToImage((Byte[])cell);
                if (im.Width > 300)
                {
                    im = util.scaleImage(im, 300, im.Height);
                }
                String b64 = System.Convert.ToBase64String(util.imageToByteArray(im), Base64FormattingOptions.None);
                sb.Append(util.JSONString(b64));
            }
            else
            {
                // Default assumes string
                sb.Append(util.JSONString(cell.ToString()));
            }
            // Every written pair ends with a comma, which the callers strip or keep as a
            // separator.
            sb.Append(",");
        }
        public static DataTable copyRows(DataTable table, EnumerableRowCollection rows)
        {
            // Clone copies only the schema, so the new table holds just the imported rows.
            DataTable t = table.Clone();
            foreach (DataRow row in rows)
            {
                t.ImportRow(row);
            }
            return t;
        }
    }

}
