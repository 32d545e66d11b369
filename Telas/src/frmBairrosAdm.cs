/*
 * Works on the delivery fee per district. On load it reads the default fee and sets valorPadrao,
 * the offset between the fee shown and the fee stored: it is 0 with the cloud fee, otherwise the
 * default fee. carrega builds a two-column table of shown fees, and filtra narrows its view. A
 * finished edit of the fee is saved through salvaTaxa, which subtracts the offset again. Merging
 * renames the chosen districts, saves the kept fee under the new name and reloads the table.
 */
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Delivery fee per district ("Valor entrega X bairro" of the customer list): every
    /// registered district and every district typed in a customer, with its fee. Editing a fee
    /// saves it; several districts (e.g. the same one typed in different ways) can be merged into
    /// one name, which renames them in the customers too. Fees are shown and typed in full, as in
    /// frmClienteBairroNovo: the table keeps them relative to the delivery product's price
    /// (ControlerBairrosEntrega.ValorPadrao), the fee of a district without a row, or whole with
    /// the cloud fee.
    /// </summary>
    public class frmBairrosAdm : FormCustom
    {
        /// <summary>
        /// Grid columns generated from the table take these same names, which the lookups by name
        /// rely on.
        /// </summary>
        private const string COL_BAIRRO = "Bairro";

        private const string COL_TAXA = "Taxa";

        /// <summary>
        /// Added on display and subtracted on save. With a default of 5.00 and a stored 2.00, the
        /// grid shows 7.00; typing 8.00 stores 3.00.
        /// </summary>
        private decimal valorPadrao;

        /// <summary>
        /// This is null until carrega runs, and filtra checks for that.
        /// </summary>
        private DataTable tabela;

        private IContainer components = null;

        private ToolStrip tlsMenu;

        private ToolStripButton btnSair;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripButton btnUnificar;

        private Label label1;

        private Label lblPadrao;

        private TextBoxCustom txtFiltro;

        private DataGridView dtgBairros;

        public frmBairrosAdm()
        {
            InitializeComponent();
        }

        private void frmBairrosAdm_Load(object sender, EventArgs e)
        {
            try
            {
                decimal taxaPadrao = ControlerBairrosEntrega.getControlerBairros().ValorPadrao;
                // The label still shows taxaPadrao even when the offset is 0.
                valorPadrao = Configuracao.pdvTaxaEntregaNuvem ? 0M : taxaPadrao;
                lblPadrao.Text = "Taxa padrão (produto de entrega): " + taxaPadrao.ToString("0.00");
                // If anything above throws, tabela stays null and the grid stays empty.
                carrega();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void carrega()
        {
            // A new table is built on every load, so a merge shows up after the reload.
            tabela = new DataTable();
            tabela.Columns.Add(COL_BAIRRO, typeof(string));
            tabela.Columns.Add(COL_TAXA, typeof(decimal));
            // Column 0 of each row is taken as the name and column 1 as the stored relative fee.
            foreach (DataRow row in bairrosDAO.getBairrosTodos().Rows)
                tabela.Rows.Add(row[0].ToString(), Convert.ToDecimal(row[1]) + valorPadrao);
            // Making the name read-only in the table too blocks renames through any binding path.
            tabela.Columns[COL_BAIRRO].ReadOnly = true;
            // After this every row is Unchanged, so CellEndEdit sees only the user's own edits as
            // Modified.
            tabela.AcceptChanges();
            dtgBairros.DataSource = tabela;
            dtgBairros.Columns[COL_BAIRRO].ReadOnly = true;
            dtgBairros.Columns[COL_BAIRRO].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dtgBairros.Columns[COL_TAXA].Width = 90;
            // The format affects display only; the decimal keeps its full value.
            dtgBairros.Columns[COL_TAXA].DefaultCellStyle.Format = "0.00";
            dtgBairros.Columns[COL_TAXA].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // This reapplies the current filter text to the new table's view.
            filtra();
        }

        private void filtra()
        {
            if (tabela == null)
                return;
            // RowFilter literal: quotes doubled, the wildcard and bracket characters bracketed.
            string termo = txtFiltro.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            // For example, typing sa%o gives Bairro LIKE '%sa[%]o%'. Blank text clears the filter.
            tabela.DefaultView.RowFilter = termo == string.Empty ? string.Empty : COL_BAIRRO + " LIKE '%" + termo + "%'";
        }

        private void txtFiltro_TextChanged(object sender, EventArgs e)
        {
            filtra();
        }

        private void dtgBairros_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // This ignores the header row (index -1) and the name column.
            if (e.RowIndex < 0 || dtgBairros.Columns[e.ColumnIndex].Name != COL_TAXA)
                return;
            DataRowView drv = (DataRowView)dtgBairros.Rows[e.RowIndex].DataBoundItem;
            // EndEdit moves the proposed value into the row, so RowState and the Original version
            // can be compared.
            drv.EndEdit();
            DataRow row = drv.Row;
            // Retyping the same value is not written. Decimal equality compares values, so 7.0 and
            // 7.00 count as equal.
            if (row.RowState != DataRowState.Modified || row[COL_TAXA, DataRowVersion.Original].Equals(row[COL_TAXA]))
            {
                row.AcceptChanges();
                return;
            }
            try
            {
                salvaTaxa((string)row[COL_BAIRRO], (decimal)row[COL_TAXA]);
                row.AcceptChanges();
            }
            catch (Exception ex)
            {
                // This restores the original fee in the grid, for example after a negative entry.
                row.RejectChanges();
                MessageBoxHelper.Show(ex);
            }
        }

        private void dtgBairros_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // This fires when the typed text does not convert to decimal. Cancel keeps the cell in
            // edit mode.
            MessageBox.Show("Valor inválido!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            e.Cancel = true;
        }

        /// <summary>
        /// Stores the district's fee, as addBairro does: relative to the default fee.
        /// </summary>
        private void salvaTaxa(string bairro, decimal taxa)
        {
            // Only the shown fee must be non-negative; the stored value may be negative, for
            // example 3.00 shown with a default of 5.00 stores -2.00.
            if (taxa < 0)
                throw new Exception("Taxa de entrega inválida!");
            bairrosDAO.saveBairro(bairro, taxa - valorPadrao);
        }

        private void btnUnificar_Click(object sender, EventArgs e)
        {
            // Only bound rows count. Rows hidden by the filter are not in the grid, so they cannot
            // be selected.
            List<DataRow> selecionados = dtgBairros.SelectedRows.Cast<DataGridViewRow>()
                .Where(r => r.DataBoundItem != null)
                .Select(r => ((DataRowView)r.DataBoundItem).Row).ToList();
            if (selecionados.Count == 0)
            {
                MessageBox.Show("Nenhum bairro selecionado!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            frmCapturaInfo frm = new frmCapturaInfo("Nome do bairro");
            frm.ShowDialog();
            if (!frm.Confirma)
                return;
            // Written as the customer form compares districts: without accents, in upper case.
            string novo = util.getStringNoAccents(frm.Texto.Trim(), true, false, false).ToUpper();
            // A blank name cancels the merge.
            if (novo == string.Empty)
                return;
            if (MessageBoxHelper.ShowYesNo("Unificar " + selecionados.Count + " bairro(s) em \"" + novo + "\"? Os clientes destes bairros passarão a ter o bairro \"" + novo + "\".") != DialogResult.Yes)
                return;

            try
            {
                // The merged district keeps its own fee when it is already listed, otherwise the
                // fee of the first selected district.
                DataRow destino = tabela.AsEnumerable().FirstOrDefault(r => (string)r[COL_BAIRRO] == novo) ?? selecionados[0];
                // The fee is read before updateBairro and carrega, because carrega replaces tabela
                // and its rows.
                decimal taxa = (decimal)destino[COL_TAXA];
                // The selected names go through util.getIDs to updateBairro together with the new
                // name.
                bairrosDAO.updateBairro(util.getIDs(selecionados.Select(r => (string)r[COL_BAIRRO]).ToList()), novo);
                // The fee is saved after the rename and passes through salvaTaxa, so it is stored
                // relative to valorPadrao.
                salvaTaxa(novo, taxa);
                // The reload makes the merged names appear as the single new district.
                carrega();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnUnificar = new ToolStripButton();
            this.label1 = new Label();
            this.lblPadrao = new Label();
            this.txtFiltro = new TextBoxCustom();
            this.dtgBairros = new DataGridView();
            this.tlsMenu.SuspendLayout();
            ((ISupportInitialize)this.dtgBairros).BeginInit();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[3]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnUnificar
            });
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.Size = new Size(460, 40);
            this.tlsMenu.TabIndex = 5;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Size = new Size(52, 37);
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 40);
            this.btnUnificar.Name = "btnUnificar";
            this.btnUnificar.Size = new Size(110, 37);
            this.btnUnificar.Text = "&Unificar bairros";
            this.btnUnificar.Click += new EventHandler(btnUnificar_Click);
            this.lblPadrao.AutoSize = true;
            this.lblPadrao.Location = new Point(12, 50);
            this.lblPadrao.Name = "lblPadrao";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 78);
            this.label1.Name = "label1";
            this.label1.Text = "Filtro:";
            this.txtFiltro.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFiltro.Location = new Point(60, 75);
            this.txtFiltro.Name = "txtFiltro";
            this.txtFiltro.Size = new Size(388, 20);
            this.txtFiltro.TabIndex = 0;
            this.txtFiltro.TabSend = false;
            this.txtFiltro.TextChanged += new EventHandler(txtFiltro_TextChanged);
            this.dtgBairros.AllowUserToAddRows = false;
            this.dtgBairros.AllowUserToDeleteRows = false;
            this.dtgBairros.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgBairros.Location = new Point(12, 103);
            this.dtgBairros.Name = "dtgBairros";
            this.dtgBairros.RowHeadersWidth = 25;
            this.dtgBairros.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgBairros.Size = new Size(436, 400);
            this.dtgBairros.TabIndex = 1;
            this.dtgBairros.CellEndEdit += new DataGridViewCellEventHandler(dtgBairros_CellEndEdit);
            this.dtgBairros.DataError += new DataGridViewDataErrorEventHandler(dtgBairros_DataError);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(460, 515);
            this.Controls.Add(this.dtgBairros);
            this.Controls.Add(this.txtFiltro);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblPadrao);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmBairrosAdm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Valor entrega X bairro - Weltalor";
            this.Load += new EventHandler(frmBairrosAdm_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            ((ISupportInitialize)this.dtgBairros).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
