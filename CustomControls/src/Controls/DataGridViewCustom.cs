using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Grid of the back-office lists. Calculation mode (setModeCalculo) turns to cell selection and
    /// keeps count, sum and average of the selected cells, announced by CalculationsChange. The
    /// selection can be kept across a reload (SaveSelectedRows/LoadSelectedRows, rows matched by
    /// column 0, the record id), and after binding the description column takes the free width
    /// (setColumnDescW) and numeric columns are right-aligned (setColumnsAlign).
    /// </summary>
    public class DataGridViewCustom : DataGridView
    {
        private bool modoCalculo;
        private DataGridViewSelectionMode modoSelecaoAnterior;

        private List<KeyValuePair<string, int>> celulasSalvas;
        private string chaveAtualSalva;
        private int colunaAtualSalva = -1;
        private int primeiraLinhaSalva = -1;

        public event EventHandler CalculationsChange;

        /// <summary>
        /// true: cells are selected one by one and the figures follow the selection; false: the
        /// previous selection mode comes back and the figures are zero.
        /// </summary>
        public void setModeCalculo(bool b)
        {
            if (b != modoCalculo)
            {
                modoCalculo = b;
                if (b)
                {
                    modoSelecaoAnterior = SelectionMode;
                    SelectionMode = DataGridViewSelectionMode.CellSelect;
                }
                else
                {
                    SelectionMode = modoSelecaoAnterior;
                }
            }
            avisaCalculos();
        }

        /// <summary>
        /// Selected cells holding a value (0 outside calculation mode).
        /// </summary>
        public int getCount()
        {
            int quantidade, numericas;
            decimal soma;
            calcula(out quantidade, out numericas, out soma);
            return quantidade;
        }

        /// <summary>
        /// Sum of the selected numeric cells (0 outside calculation mode).
        /// </summary>
        public decimal getSum()
        {
            int quantidade, numericas;
            decimal soma;
            calcula(out quantidade, out numericas, out soma);
            return soma;
        }

        /// <summary>
        /// Average of the selected numeric cells (0 when there is none).
        /// </summary>
        public decimal getAVG()
        {
            int quantidade, numericas;
            decimal soma;
            calcula(out quantidade, out numericas, out soma);
            return numericas > 0 ? soma / numericas : 0M;
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (modoCalculo)
                avisaCalculos();
        }

        private void avisaCalculos()
        {
            EventHandler h = CalculationsChange;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        // The figures are read from the selection when asked, so they are right even when the
        // selection changed without a SelectionChanged.
        private void calcula(out int quantidade, out int numericas, out decimal soma)
        {
            quantidade = numericas = 0;
            soma = 0M;
            if (!modoCalculo)
                return;
            foreach (DataGridViewCell celula in SelectedCells)
            {
                object valor = celula.Value;
                if (valor == null || valor == DBNull.Value || valor.ToString().Length == 0)
                    continue;
                quantidade++;
                decimal numero;
                if (numeroDaCelula(valor, out numero))
                {
                    soma += numero;
                    numericas++;
                }
            }
        }

        private static bool numeroDaCelula(object valor, out decimal numero)
        {
            numero = 0M;
            if (ehNumerico(valor.GetType()))
            {
                try
                {
                    numero = Convert.ToDecimal(valor, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            string texto = valor as string;
            return texto != null && decimal.TryParse(texto, NumberStyles.Number, CultureInfo.CurrentCulture, out numero);
        }

        private static bool ehNumerico(Type t)
        {
            if (t == null)
                return false;
            t = Nullable.GetUnderlyingType(t) ?? t;
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Remembers the selected cells, the current cell and the scroll position by record id
        /// (column 0), before the DataSource is replaced.
        /// </summary>
        public void SaveSelectedRows()
        {
            celulasSalvas = new List<KeyValuePair<string, int>>();
            chaveAtualSalva = null;
            colunaAtualSalva = -1;
            primeiraLinhaSalva = FirstDisplayedScrollingRowIndex;
            if (Columns.Count == 0)
                return;
            foreach (DataGridViewCell celula in SelectedCells)
            {
                string chave = chaveDaLinha(celula.OwningRow);
                if (chave != null)
                    celulasSalvas.Add(new KeyValuePair<string, int>(chave, celula.ColumnIndex));
            }
            if (CurrentCell != null)
            {
                chaveAtualSalva = chaveDaLinha(CurrentCell.OwningRow);
                colunaAtualSalva = CurrentCell.ColumnIndex;
            }
        }

        /// <summary>
        /// After the reload, selects again the rows (or cells, in cell selection) whose id was
        /// saved, restores the current cell and scrolls back. Records gone from the new data are
        /// skipped.
        /// </summary>
        public void LoadSelectedRows()
        {
            if (celulasSalvas == null || Columns.Count == 0)
                return;

            Dictionary<string, DataGridViewRow> linhas = new Dictionary<string, DataGridViewRow>();
            foreach (DataGridViewRow linha in Rows)
            {
                string chave = chaveDaLinha(linha);
                if (chave != null && !linhas.ContainsKey(chave))
                    linhas.Add(chave, linha);
            }

            DataGridViewRow linhaAtual;
            if (chaveAtualSalva != null && linhas.TryGetValue(chaveAtualSalva, out linhaAtual)
                && colunaAtualSalva >= 0 && colunaAtualSalva < Columns.Count && Columns[colunaAtualSalva].Visible)
            {
                CurrentCell = linhaAtual.Cells[colunaAtualSalva];
            }

            ClearSelection();
            bool porLinha = SelectionMode == DataGridViewSelectionMode.FullRowSelect || SelectionMode == DataGridViewSelectionMode.RowHeaderSelect;
            foreach (KeyValuePair<string, int> salva in celulasSalvas)
            {
                DataGridViewRow linha;
                if (!linhas.TryGetValue(salva.Key, out linha))
                    continue;
                if (porLinha)
                    linha.Selected = true;
                else if (salva.Value < Columns.Count)
                    linha.Cells[salva.Value].Selected = true;
            }

            if (primeiraLinhaSalva >= 0 && RowCount > 0)
                FirstDisplayedScrollingRowIndex = Math.Min(primeiraLinhaSalva, RowCount - 1);
            celulasSalvas = null;
        }

        private static string chaveDaLinha(DataGridViewRow linha)
        {
            if (linha == null || linha.IsNewRow || linha.Cells.Count == 0)
                return null;
            object valor = linha.Cells[0].Value;
            return valor == null || valor == DBNull.Value ? null : valor.ToString();
        }

        /// <summary>
        /// Sizes the columns to their displayed contents, then widens the description column
        /// (the first named "Desc…", else column 1, the one the list is filtered by) over the
        /// width left free in the grid.
        /// </summary>
        public void setColumnDescW()
        {
            if (Columns.Count == 0)
                return;
            AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);

            DataGridViewColumn descricao = null;
            foreach (DataGridViewColumn coluna in Columns)
            {
                if (coluna.Visible && (coluna.Name.StartsWith("Desc", StringComparison.OrdinalIgnoreCase) || coluna.HeaderText.StartsWith("Desc", StringComparison.OrdinalIgnoreCase)))
                {
                    descricao = coluna;
                    break;
                }
            }
            if (descricao == null && Columns.Count > 1 && Columns[1].Visible)
                descricao = Columns[1];
            if (descricao == null)
                return;

            int ocupado = RowHeadersVisible ? RowHeadersWidth : 0;
            foreach (DataGridViewColumn coluna in Columns)
            {
                if (coluna.Visible && coluna != descricao)
                    ocupado += coluna.Width;
            }
            if (DisplayedRowCount(false) < RowCount)
                ocupado += SystemInformation.VerticalScrollBarWidth;
            int livre = ClientSize.Width - ocupado - 2;
            if (livre > descricao.Width)
                descricao.Width = livre;
        }

        /// <summary>
        /// Numeric columns (by their value type) are aligned right, cells and header.
        /// </summary>
        public void setColumnsAlign()
        {
            foreach (DataGridViewColumn coluna in Columns)
            {
                if (ehNumerico(coluna.ValueType))
                {
                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
        }
    }
}
