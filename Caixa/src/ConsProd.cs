using CustomControls;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Caixa
{
    /// <summary>
    /// Product lookup popup of a search box: Show lists the products found for the typed text
    /// (code, description and the price of the chosen table, as pdvDAO.retornaProdutosFiltro gives
    /// them) under the box, or at the corner set by setCantoSuperiorEsquerdo. The popup does not
    /// take the focus: Up/Down in the box move the selection and Esc closes it. With
    /// confirmaEnter, Enter in the box (or a click on a product) picks: CodigoSelecioando is then
    /// the selected product's code (empty when the list was not shown, so the caller takes the
    /// typed text) and Callback runs.
    /// </summary>
    public class ConsProd : Form
    {
        private readonly TextBoxDelay txtBusca;
        private readonly bool confirmaEnter;
        private readonly DataGridView dgvProdutos;
        private Action callback;
        private string codigoSelecionado = string.Empty;
        private Point? canto;

        public Action Callback { get => callback; set => callback = value; }

        /// <summary>
        /// Code of the product selected in the open popup, else of the one picked last; empty when
        /// none was.
        /// </summary>
        public string CodigoSelecioando
        {
            get { return Visible && dgvProdutos.CurrentRow != null ? dgvProdutos.CurrentRow.Cells[0].Value.ToString() : codigoSelecionado; }
        }

        public ConsProd(TextBoxDelay txtBusca, bool confirmaEnter, Action callback)
        {
            this.txtBusca = txtBusca;
            this.confirmaEnter = confirmaEnter;
            this.callback = callback;

            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(640, 360);

            dgvProdutos = new DataGridView();
            dgvProdutos.Dock = DockStyle.Fill;
            dgvProdutos.ReadOnly = true;
            dgvProdutos.AllowUserToAddRows = dgvProdutos.AllowUserToDeleteRows = dgvProdutos.AllowUserToResizeRows = false;
            dgvProdutos.MultiSelect = false;
            dgvProdutos.RowHeadersVisible = false;
            dgvProdutos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvProdutos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvProdutos.Font = new Font("Segoe UI", 12F);
            dgvProdutos.RowTemplate.Height = 32;
            dgvProdutos.BackgroundColor = Color.White;
            dgvProdutos.CellClick += new DataGridViewCellEventHandler(dgvProdutos_CellClick);
            Controls.Add(dgvProdutos);

            txtBusca.KeyDown += new KeyEventHandler(txtBusca_KeyDown);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Lists dt (the products found for filtro) in the popup of objCP, showing the price of table
        /// tabela (0 to 3), and shows it; an empty result hides it. A popup closed for good is made
        /// again for the same box, so callers keep the returned one.
        /// </summary>
        public static ConsProd Show(ConsProd objCP, DataTable dt, string filtro, int tabela)
        {
            if (objCP.IsDisposed)
            {
                ConsProd novo = new ConsProd(objCP.txtBusca, objCP.confirmaEnter, objCP.callback);
                novo.canto = objCP.canto;
                objCP = novo;
            }
            objCP.carrega(dt, filtro, tabela);
            return objCP;
        }

        /// <summary>
        /// Fixes the popup's top left corner on the screen at canto moved by deslocamento, instead of
        /// under the box.
        /// </summary>
        public void setCantoSuperiorEsquerdo(Point canto, Point deslocamento)
        {
            this.canto = new Point(canto.X + deslocamento.X, canto.Y + deslocamento.Y);
        }

        private void carrega(DataTable dt, string filtro, int tabela)
        {
            codigoSelecionado = string.Empty;
            if (dt == null || dt.Rows.Count == 0)
            {
                Hide();
                return;
            }

            string preco = tabela > 0 ? "Preco" + (tabela + 1).ToString() : "Preco";
            DataTable lista = new DataTable();
            lista.Columns.Add("Código");
            lista.Columns.Add("Descrição");
            lista.Columns.Add("Preço");
            foreach (DataRow r in dt.Rows)
                lista.Rows.Add(r["Codigo"], r["Descricao"], dt.Columns.Contains(preco) ? r[preco] : r["Preco"]);
            dgvProdutos.DataSource = lista;
            dgvProdutos.Columns[0].FillWeight = 20;
            dgvProdutos.Columns[1].FillWeight = 60;
            dgvProdutos.Columns[2].FillWeight = 20;
            dgvProdutos.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            Text = filtro;

            Location = canto ?? txtBusca.Parent.PointToScreen(new Point(txtBusca.Left, txtBusca.Bottom));
            if (!Visible)
            {
                Show();
                // A window manager may still hand the focus to the popup: the box takes it back.
                if (!txtBusca.Focused)
                {
                    txtBusca.FindForm().Activate();
                    txtBusca.Focus();
                    txtBusca.Select(txtBusca.TextLength, 0);
                }
            }
            seleciona(0);
        }

        private void seleciona(int linha)
        {
            if (dgvProdutos.Rows.Count == 0)
                return;
            linha = Math.Max(0, Math.Min(dgvProdutos.Rows.Count - 1, linha));
            dgvProdutos.ClearSelection();
            dgvProdutos.CurrentCell = dgvProdutos.Rows[linha].Cells[0];
            dgvProdutos.Rows[linha].Selected = true;
        }

        /// <summary>
        /// The selected product becomes CodigoSelecioando (empty with the popup hidden), the popup
        /// closes and Callback runs.
        /// </summary>
        private void confirma()
        {
            codigoSelecionado = Visible && dgvProdutos.CurrentRow != null ? dgvProdutos.CurrentRow.Cells[0].Value.ToString() : string.Empty;
            Hide();
            if (callback != null)
                callback();
        }

        private void txtBusca_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                    if (Visible && dgvProdutos.CurrentRow != null)
                    {
                        seleciona(dgvProdutos.CurrentRow.Index + (e.KeyCode == Keys.Up ? -1 : 1));
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.Escape:
                    if (Visible)
                    {
                        Hide();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.Enter:
                    if (confirmaEnter)
                    {
                        confirma();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
            }
        }

        private void dgvProdutos_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            seleciona(e.RowIndex);
            if (confirmaEnter)
                confirma();
            txtBusca.Focus();
        }
    }
}
