using ExcelDataReader;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Spreadsheets in and out. Files written here are CSV with ';' between fields (what Excel in
    /// Portuguese opens directly), UTF-8 with BOM, first line the column names; .xls/.xlsx are
    /// read through ExcelDataReader.
    /// </summary>
    public static class ExportToExcel
    {
        private const char SEPARADOR = ';';

        /// <summary>
        /// First sheet of an .xls or .xlsx: its first row names the columns, the other rows are
        /// the data, every cell as text (numbers and dates as the current culture writes them).
        /// </summary>
        public static DataTable ConvertExcelToDataTable(string path)
        {
            DataTable dt = new DataTable();
            using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(fs))
            {
                bool cabecalho = true;
                while (reader.Read())
                {
                    string[] valores = new string[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        object valor = reader.GetValue(i);
                        valores[i] = valor == null ? string.Empty : valor.ToString();
                    }
                    if (cabecalho)
                    {
                        adicionaColunas(dt, valores);
                        cabecalho = false;
                    }
                    else
                    {
                        adicionaLinha(dt, valores);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// CSV with ';' between fields, read as the system's default encoding unless the file has
        /// a BOM: the first line names the columns. Fields are taken as written, quotes included
        /// (as the NCM table import expects), and empty lines are skipped.
        /// </summary>
        public static DataTable ConvertCSVToDataTable(string path)
        {
            DataTable dt = new DataTable();
            using (StreamReader sr = new StreamReader(path, Encoding.Default, true))
            {
                string linha;
                bool cabecalho = true;
                while ((linha = sr.ReadLine()) != null)
                {
                    if (linha.Trim().Length == 0)
                        continue;
                    string[] valores = linha.Split(SEPARADOR);
                    if (cabecalho)
                    {
                        adicionaColunas(dt, valores);
                        cabecalho = false;
                    }
                    else
                    {
                        adicionaLinha(dt, valores);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Writes the table to path (replacing it): the column names, then one line per row.
        /// </summary>
        public static void saveCSV(DataTable dt, string path)
        {
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(true)))
            {
                sw.WriteLine(linhaCSV(dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr.RowState == DataRowState.Deleted)
                        continue;
                    sw.WriteLine(linhaCSV(dr.ItemArray.Select(v => v == null || v == DBNull.Value ? string.Empty : v.ToString())));
                }
            }
        }

        /// <summary>
        /// Asks where to save and writes the grid as the user sees it: the visible columns in
        /// display order (their headers first, when the grid shows headers) and the cells'
        /// displayed text.
        /// </summary>
        public static void saveExcel(DataGridView dgv)
        {
            string arquivo;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Planilha (*.csv)|*.csv";
                dialog.DefaultExt = "csv";
                dialog.FileName = (string.IsNullOrEmpty(dgv.FindForm()?.Text) ? "Planilha" : dgv.FindForm().Text) + ".csv";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                arquivo = dialog.FileName;
            }

            DataGridViewColumn[] colunas = dgv.Columns.Cast<DataGridViewColumn>()
                .Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToArray();
            using (StreamWriter sw = new StreamWriter(arquivo, false, new UTF8Encoding(true)))
            {
                if (dgv.ColumnHeadersVisible)
                    sw.WriteLine(linhaCSV(colunas.Select(c => c.HeaderText)));
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    if (row.IsNewRow)
                        continue;
                    sw.WriteLine(linhaCSV(colunas.Select(c =>
                    {
                        object valor = row.Cells[c.Index].FormattedValue;
                        return valor == null ? string.Empty : valor.ToString();
                    })));
                }
            }
            MessageBoxHelper.ShowAviso("Planilha salva em:\r\n" + arquivo);
        }

        private static void adicionaColunas(DataTable dt, string[] nomes)
        {
            for (int i = 0; i < nomes.Length; i++)
            {
                string nome = nomes[i].Trim();
                if (nome.Length == 0)
                    nome = "Coluna" + (i + 1);
                string unico = nome;
                for (int n = 2; dt.Columns.Contains(unico); n++)
                    unico = nome + n;
                dt.Columns.Add(unico, typeof(string));
            }
        }

        /// <summary>
        /// A row longer than the header gets extra columns named by their position.
        /// </summary>
        private static void adicionaLinha(DataTable dt, string[] valores)
        {
            while (dt.Columns.Count < valores.Length)
                adicionaColunas(dt, new string[] { "Coluna" + (dt.Columns.Count + 1) });
            DataRow dr = dt.NewRow();
            for (int i = 0; i < valores.Length; i++)
                dr[i] = valores[i];
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Fields joined by ';', quoting (with doubled quotes) only those holding ';', quotes or
        /// line breaks.
        /// </summary>
        private static string linhaCSV(System.Collections.Generic.IEnumerable<string> campos)
        {
            return string.Join(SEPARADOR.ToString(), campos.Select(c =>
                c.IndexOfAny(new char[] { SEPARADOR, '"', '\r', '\n' }) >= 0 ? "\"" + c.Replace("\"", "\"\"") + "\"" : c));
        }
    }
}
