/*
 * When the form is shown, it runs the analysis once. Analisar then keeps the fetched table in
 * dtAnalise and binds it to the grid. The toolbar update buttons ask for confirmation, call
 * Atualizar, which reads the check state from that same table, and then run Analisar again.
 * Atualizar does nothing until an analysis has loaded a table.
 */
using AcessoBD;
using CustomControls;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Recipe cost analysis. receitaDAO.analiseReceitas recalculates the cost of every recipe
    /// product from its ingredients and lists the products whose cost changed. The checked rows
    /// take the new cost, or the new cost and the new sale price (the one that keeps the old
    /// margin).
    /// </summary>
    public class frmAnaliseReceita : FormCustom
    {
        /// <summary>
        /// Check column added in front of the analysis columns. Every row starts checked.
        /// </summary>
        private const string ATUALIZAR = "Atualizar";

        /// <summary>
        /// This is null until the first analysis. Grid edits reach its rows through data binding,
        /// which is what Atualizar reads.
        /// </summary>
        private DataTable dtAnalise;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnAnalisar;
        private ToolStripButton btnAtualizarCusto;
        private ToolStripButton btnAtualizarVenda;
        private ToolStripButton btnExportar;
        private DataGridViewCustom dtgAnalise;
        private Label lblRegistros;

        public frmAnaliseReceita()
        {
            InitializeComponent();
        }

        private void frmAnaliseReceita_Shown(object sender, EventArgs e)
        {
            Analisar();
        }

        /// <summary>
        /// Runs the analysis again and shows its result. Products already updated drop out of the
        /// list, because only a cost difference of at least 0.01 is listed.
        /// </summary>
        public void Analisar()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                dtAnalise = receitaDAO.analiseReceitas();
                // SetOrdinal(0) makes the check column the leftmost grid column. A fresh table is
                // fetched each time, so the column is added only once per table.
                dtAnalise.Columns.Add(ATUALIZAR, typeof(bool)).SetOrdinal(0);
                foreach (DataRow row in dtAnalise.Rows)
                {
                    // Because every row starts checked, Atualizar writes every listed product
                    // unless the user unchecks some.
                    row[ATUALIZAR] = true;
                }
                dtgAnalise.DataSource = dtAnalise;
                foreach (DataGridViewColumn col in dtgAnalise.Columns)
                {
                    // The grid regenerates its columns on each rebind, so this must run after the
                    // DataSource is set. It leaves only the check column editable.
                    col.ReadOnly = col.Name != ATUALIZAR;
                }
                lblRegistros.Text = "Produtos com custo alterado: " + dtAnalise.Rows.Count;
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                // The cursor is restored even when the analysis throws.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the new cost of every checked product and, with venda, also the new sale price.
        /// A product with zero old cost has no new sale price (the margin cannot be kept), so only
        /// its cost is written. Returns the number of products written.
        /// </summary>
        public int Atualizar(bool venda)
        {
            // This commits a check box still in edit, so the last click reaches the DataRow before
            // the rows are read.
            dtgAnalise.EndEdit();
            int atualizados = 0;
            if (dtAnalise == null)
            {
                return atualizados;
            }
            foreach (DataRow row in dtAnalise.Rows)
            {
                // Rows holding DBNull or false are skipped.
                if (!(row[ATUALIZAR] is bool) || !(bool)row[ATUALIZAR])
                {
                    continue;
                }
                string codigo = row["Codigo Produto"].ToString();
                decimal custo = Convert.ToDecimal(row["Custo Novo R$"]);
                // A row without a new sale price uses the cost-only overload even when venda is
                // true, and it still counts as updated.
                if (venda && row["Venda Nova R$"] != DBNull.Value)
                {
                    receitaDAO.atualizarPrecos(codigo, custo, Convert.ToDecimal(row["Venda Nova R$"]));
                }
                else
                {
                    // Products already passed to atualizarPrecos before an exception are not
                    // undone here; the exception goes to the caller.
                    receitaDAO.atualizarPrecos(codigo, custo);
                }
                atualizados++;
            }
            return atualizados;
        }

        private void atualizar(bool venda)
        {
            string pergunta = venda ? "Atualizar o custo e o preço de venda dos produtos marcados?" : "Atualizar o custo dos produtos marcados?";
            // Any answer other than Yes cancels before anything is written.
            if (MessageBoxHelper.ShowYesNo(pergunta) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                int atualizados = Atualizar(venda);
                MessageBoxHelper.ShowAviso(atualizados + " produto(s) atualizado(s)!");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            // This runs after success or failure, so the grid shows the state after any partial
            // write.
            Analisar();
        }

        private void btnAnalisar_Click(object sender, EventArgs e)
        {
            Analisar();
        }

        private void btnAtualizarCusto_Click(object sender, EventArgs e)
        {
            atualizar(false);
        }

        private void btnAtualizarVenda_Click(object sender, EventArgs e)
        {
            atualizar(true);
        }

        private void btnExportar_Click(object sender, EventArgs e)
        {
            // The export takes the grid as shown, including the check column.
            ExportToExcel.saveExcel(dtgAnalise);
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
            this.btnAnalisar = new ToolStripButton();
            this.btnAtualizarCusto = new ToolStripButton();
            this.btnAtualizarVenda = new ToolStripButton();
            this.btnExportar = new ToolStripButton();
            this.dtgAnalise = new DataGridViewCustom();
            this.lblRegistros = new Label();
            ((ISupportInitialize)this.dtgAnalise).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnAnalisar,
                this.btnAtualizarCusto,
                this.btnAtualizarVenda,
                this.btnExportar
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(984, 68);
            this.tlsMenu.TabIndex = 0;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Text = "&Sair";
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnAnalisar.Name = "btnAnalisar";
            this.btnAnalisar.Text = "&Analisar";
            this.btnAnalisar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnAnalisar.Click += new EventHandler(btnAnalisar_Click);
            this.btnAtualizarCusto.Name = "btnAtualizarCusto";
            this.btnAtualizarCusto.Text = "Atualizar &custo";
            this.btnAtualizarCusto.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnAtualizarCusto.Click += new EventHandler(btnAtualizarCusto_Click);
            this.btnAtualizarVenda.Name = "btnAtualizarVenda";
            this.btnAtualizarVenda.Text = "Atualizar custo e &venda";
            this.btnAtualizarVenda.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnAtualizarVenda.Click += new EventHandler(btnAtualizarVenda_Click);
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Text = "&Exportar";
            this.btnExportar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnExportar.Click += new EventHandler(btnExportar_Click);
            this.dtgAnalise.AllowUserToAddRows = false;
            this.dtgAnalise.AllowUserToDeleteRows = false;
            this.dtgAnalise.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dtgAnalise.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgAnalise.Dock = DockStyle.Fill;
            this.dtgAnalise.Location = new Point(0, 68);
            this.dtgAnalise.Name = "dtgAnalise";
            this.dtgAnalise.RowHeadersVisible = false;
            this.dtgAnalise.Size = new Size(984, 470);
            this.dtgAnalise.TabIndex = 1;
            this.lblRegistros.Dock = DockStyle.Bottom;
            this.lblRegistros.Location = new Point(0, 538);
            this.lblRegistros.Name = "lblRegistros";
            this.lblRegistros.Size = new Size(984, 23);
            this.lblRegistros.TabIndex = 2;
            this.lblRegistros.TextAlign = ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 561);
            this.Controls.Add(this.dtgAnalise);
            this.Controls.Add(this.lblRegistros);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmAnaliseReceita";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Análise de Custo das Receitas - Weltalor";
            this.Shown += new EventHandler(frmAnaliseReceita_Shown);
            ((ISupportInitialize)this.dtgAnalise).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
