/*
 * Loads a spreadsheet (.xls/.xlsx through ExportToExcel, any other file as semicolon-separated
 * text) into a grid, puts a row 0 of combo cells that maps each grid column to a field name from
 * campos, and appends an "Erro" column. Subclasses pass the field list and column presets to the
 * constructor, flag existing records through verificaUpdate and setUpdate, and store each row in
 * cadastrar. On save, btnGravar_Click resolves each field name to a grid column index in
 * campos[i,1], which getValueFromModel and updateValueFromModel then read. Saved rows leave the
 * grid; failed rows stay with their error text in the last column.
 */
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Telas
{
    public abstract partial class frmFromExcel : FormCustom
    {
        /// <summary>
        /// Two-column table: [i,0] is a field name, [i,1] the grid column chosen for it, set by
        /// btnGravar_Click to -1 when no header matches.
        /// </summary>
        protected object[,] campos;
        /// <summary>
        /// Number of fields, taking the array as N rows by 2 columns: a 6x2 array has Length 12,
        /// giving 6.
        /// </summary>
        protected int camposLength;

        /// <summary>
        /// tipo 0 opens the client import and 1 the product import, each modal and disposed on
        /// close; any other value does nothing.
        /// </summary>
        public static void Show(int tipo)
        {
            switch (tipo)
            {
                case 0: using (var f = new frmFromExcelCliente()) f.ShowDialog(); break;
                case 1: using (var f = new frmFromExcelProduto()) f.ShowDialog(); break;
            }
        }

        /// <summary>
        /// The config strings become the combo entries, and the selected entry's index is what
        /// configuraColunas receives.
        /// </summary>
        protected frmFromExcel(Object[,] campos, String[] config)
        {
            InitializeComponent();
            this.campos = campos;
            this.camposLength = campos.Length / 2;
            cbConfig.Items.AddRange(config);
        }

        //*******************************************************
        // TEM QUE implementar esse metodo 
        //*******************************************************
        protected abstract void verificaUpdate();
        /// <summary>
        /// Hook that runs after the column mapping is resolved and before any row is saved, so an
        /// override can already use getValueFromModel.
        /// </summary>
        protected virtual void before_gravar() { }
        /// <summary>
        /// l is the grid row; update is true when setUpdate painted the row green. An exception
        /// thrown here marks the row as an error instead of removing it.
        /// </summary>
        protected abstract void cadastrar(int l, bool update);
        protected abstract String[] configuraColunas(int tipo); // retorna o nome de campo de acordo com o sistema para focar em um determinado campo no excel


        protected void btnGravar_Click(object sender, EventArgs e)
        {
            // Commits a pending cell edit so a header choice still being typed is taken into the
            // mapping.
            dtgCSV.EndEdit();
            //procura a coluna que tem o valor igual ao nome da coluna

            for (int i = 0; i < camposLength; i++)
            {
                // Reset first so an unmatched field keeps -1, which getValue turns into an empty
                // string.
                campos[i, 1] = -1;
                // Columns.Count - 1 leaves out the trailing Erro column; headers go through
                // getValue, so they are compared trimmed.
                for (int c = 0; c < dtgCSV.Columns.Count - 1; c++)
                {
                    if (getValue(c, 0) == (String)campos[i, 0])
                    {
                        campos[i, 1] = c;
                        break;
                    }
                }
            }

            before_gravar();
            // grava os dados
            int l;
            int erros = 0;
            // the grid's blank row for typing a new line is no record
            for (l = 1; l < dtgCSV.Rows.Count && !dtgCSV.Rows[l].IsNewRow; l++)
            {
                try
                {
                    cadastrar(l, dtgCSV.Rows[l].DefaultCellStyle.BackColor == System.Drawing.Color.LightGreen);
                    // Removing row l shifts the next row into index l, so l-- stops the loop from
                    // skipping it: with rows 1,2,3, saving row 1 moves old row 2 to index 1 and l
                    // returns to 1.
                    dtgCSV.Rows.RemoveAt(l);
                    l--;
                }
                catch (Exception ex)
                {
                    erros++;
                    // The message goes to the last column and the row stays, so pressing save
                    // again retries only the failed rows.
                    dtgCSV[dtgCSV.Columns.Count - 1, l].Value = ex.Message;
                }
            }

            MessageBox.Show("Processamento Concluido!\r\nErros: " + erros.ToString(), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnBuscarArquivo_Click(object sender, EventArgs e)
        {
            buscarArquivo();
        }

        /// <summary>
        /// Cancelling the file dialog closes the form; because Shown calls this, cancelling the
        /// first pick closes the form straight away.
        /// </summary>
        private void buscarArquivo()
        {
            OpenFileDialog file = new OpenFileDialog();

            file.InitialDirectory = "c:\\";
            file.Filter = "Planilhas|*.xls;*.xlsx;*.csv|Todos arquivos|*.*";
            file.FilterIndex = 1;
            file.RestoreDirectory = true;
            if (file.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    dtgCSV.Rows.Clear();
                    dtgCSV.Columns.Clear();
                    String ext = Path.GetExtension(file.FileName);
                    if (ext == ".xls" || ext == ".xlsx")
                    {
                        var dt = ExportToExcel.ConvertExcelToDataTable(file.FileName);

                        int oldCount = dtgCSV.Columns.Count;
                        // The grid is cleared before each load, so columns are added up to the
                        // width of the new file.
                        for (int i = 0; i < dt.Columns.Count - oldCount; i++)
                        {
                            dtgCSV.Columns.Add(dtgCSV.Columns.Count.ToString(), dtgCSV.Columns.Count.ToString());
                        }
                        // preenche as colunas
                        var nomes = dt.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
                        // The DataTable's column names are added as the first grid row, ahead of
                        // the data rows.
                        dtgCSV.Rows.Add(nomes);

                        foreach (DataRow dr in dt.Rows)
                        {
                            dtgCSV.Rows.Add(dr.ItemArray);
                        }
                    }
                    else
                    {
                        // Each line is split on ';' and the grid is widened whenever a line has
                        // more fields than there are columns.
                        StreamReader sr = new StreamReader(file.OpenFile(), Encoding.Default);
                        string line;
                        //ADD a row e preenche as colunas
                        while ((line = sr.ReadLine()) != null)
                        {

                            var a = line.Split(';');
                            if (a.Length > dtgCSV.Columns.Count)
                            {
                                for (var i = dtgCSV.Columns.Count; i < a.Length; i++)
                                {
                                    dtgCSV.Columns.Add(i.ToString(), i.ToString());
                                }
                            }
                            dtgCSV.Rows.Add(a);
                        }
                    }
                    // Inserts a blank row at index 0 for the mapping combos, so data always starts
                    // at row 1.
                    dtgCSV.Rows.Insert(0, 1);
                    // One-column table listing the field names as the choices of every header
                    // combo.
                    DataTable dtc = new DataTable();
                    dtc.Columns.Add(new DataColumn("Value", typeof(System.String)));
                    for (var i = 0; i < camposLength; i++)
                        dtc.Rows.Add(campos[i, 0]);

                    for (var i = 0; i < dtgCSV.Columns.Count; i++)
                    {
                        var cb = new DataGridViewComboBoxCell
                        {
                            ValueMember = "Value",
                            DisplayMember = "Value",
                            DataSource = dtc
                        };

                        dtgCSV[i, 0] = cb;

                        // Default mapping is by position: column i gets field i, and columns past
                        // the field count keep an empty combo.
                        if (i < camposLength)
                            dtgCSV[i, 0].Value = campos[i, 0].ToString();
                    }
                    // Added after the combos so it has none in row 0; the Columns.Count - 1 bounds
                    // elsewhere depend on it being last.
                    dtgCSV.Columns.Add("Erro", "Erro");
                    // Called once the grid is complete so the subclass can read codes with
                    // getCodigos and flag rows with setUpdate.
                    verificaUpdate();

                    // Strips emoji from every non-null cell, header combos included.
                    foreach (DataGridViewRow rows in dtgCSV.Rows)
                        foreach (DataGridViewCell cell in rows.Cells)
                        {
                            if (cell.Value != null)
                                cell.Value = util.getStringNoEmoj(cell.Value.ToString());
                        }
                    dtgCSV.Columns[dtgCSV.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

                        
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
                Close();
        }

        /// <summary>
        /// Returns empty for an unmapped column (c &lt; 0), a null cell or the literal "NULL"; a
        /// value that parses as decimal and contains '.' has '.' replaced by ',', so "12.50"
        /// becomes "12,50", otherwise the value is trimmed.
        /// </summary>
        protected String getValue(int c, int l)
        {
            // caso nao tenha selecionado
            if (c < 0 || dtgCSV[c, l].Value == null)
                return String.Empty;
            String e = dtgCSV[c, l].Value.ToString();
            // comparação * diferente de null caso a coluna nao existe
            if (e == "NULL")
                return String.Empty;

            // ajusta os numeros se tiver ponto '.'
            decimal n;
            if (decimal.TryParse(e, out n) && e.Contains("."))
            {
                return e.Replace(".", ",");
            }

            return e.Trim();
        }

        /// <summary>
        /// c is a field index, translated to a grid column through campos[c,1], which holds an int
        /// only once btnGravar_Click has mapped the columns.
        /// </summary>
        protected String getValueFromModel(int c, int l)
        {
            c = (int)campos[c, 1];
            return getValue(c, l);
        }

        /// <summary>
        /// Writes to the grid cell of the mapped column, using the same campos[c,1] translation as
        /// getValueFromModel.
        /// </summary>
        protected void updateValueFromModel(int c, int l, Object value)
        {
            c = (int)campos[c, 1];
            dtgCSV[c, l].Value = value;
        }

        protected String getCodigos()
        {
            StringBuilder s = new StringBuilder();
            // Builds a list such as "(10, 25)" from column 0 of the data rows. Values that do not
            // parse as Int64 are skipped. The last two characters are removed to drop the final ",
            // ". When no code was appended, the list holds NULL so that it still parses.
            s.Append("(");
            long numCod;
            // Starts at row 1 to skip the mapping row; the grid's blank new row gives an empty
            // value and is skipped by the parse.
            for (int i = 1; i < dtgCSV.Rows.Count; i++)
            {
                if (Int64.TryParse(getValue(0, i), out numCod))
                    s.Append(numCod.ToString() + ", ");
            }

            if (s.Length > 1)
                s = s.Remove(s.Length - 2, 2);
            else
                s.Append("NULL");
            s = s.Append(")");
            return s.ToString();
        }

        /// <summary>
        /// Paints only the first data row whose column 0 equals codigo; btnGravar_Click reads that
        /// LightGreen colour as the update flag.
        /// </summary>
        protected void setUpdate(String codigo)
        {
            for (int i = 1; i < dtgCSV.Rows.Count; i++)
            {
                if (getValue(0, i) == codigo)
                {
                    dtgCSV.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.LightGreen;
                    break;
                }
            }

        }

        private void cbConfig_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that case is ignored.
            if(cbConfig.SelectedIndex >= 0)
            {
                setConfiColunas(configuraColunas(cbConfig.SelectedIndex));
            }
        }

        /// <summary>
        /// null restores the default field names in order, otherwise the given names fill the
        /// header combos left to right; both stop before the Erro column, and an empty grid returns
        /// at once.
        /// </summary>
        private void setConfiColunas(string[] colunas)
        {
            if (dtgCSV.Rows.Count == 0)
                return;

            if (colunas == null)
            {
                //seta os nomes originais para qualquer coisa que estava, organiza
                for (int i = 0; i < camposLength && i < dtgCSV.Columns.Count - 1; i++)
                {
                    dtgCSV[i, 0].Value = campos[i, 0];
                }
            }
            else
            {
                for (int i = 0; i < colunas.Length && i < dtgCSV.Columns.Count - 1; i++)
                {
                    dtgCSV[i, 0].Value = colunas[i];
                }
            }
            dtgCSV.Invalidate();
        }

        /// <summary>
        /// Opens the file picker as soon as the form becomes visible.
        /// </summary>
        private void frmFromExcel_Shown(object sender, EventArgs e)
        {
            buscarArquivo();
        }

        private void btnExportaExcel_Click(object sender, EventArgs e)
        {
            ExportToExcel.saveExcel(dtgCSV);
        }

        /// <summary>
        /// Copies the edited cell's value into every selected cell, so one edit fills a whole
        /// selection.
        /// </summary>
        private void dtgCSV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            foreach(DataGridViewCell cell in dtgCSV.SelectedCells)
            {
                dtgCSV[cell.ColumnIndex, cell.RowIndex].Value = dtgCSV[e.ColumnIndex, e.RowIndex].Value;
            }
        }
    }
}
