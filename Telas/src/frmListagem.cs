/*
 * Builds one of six fixed listings from clsPesquisaPadrao into a read-only grid, with a record
 * count under it and an export of the grid to a spreadsheet. The position chosen in cbListagem is
 * cast to the Listagem enum, so the item strings and the enum must keep the same order. Changing
 * the listing shows or hides the period pickers and empties the grid and count. Pesquisar then
 * runs the chosen query and fills them again.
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
    /// Ready-made listings of clsPesquisaPadrao shown in a grid that can be exported: account
    /// holders with a balance (customers, employees, negative only, all), the accounts paid in a
    /// period and the last title of each customer. Only "Contas pagas" uses the period.
    /// </summary>
    public class frmListagem : FormCustom
    {
        /// <summary>
        /// Positions of cbListagem, read by Pesquisar.
        /// </summary>
        private enum Listagem { ClientesDevedores, FuncionariosDevedores, TodosNegativos, TodosDevedores, ContasPagas, UltimosTitulos }

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnPesquisar;
        private ToolStripButton btnExportar;
        private Panel pnlFiltro;
        private Label label1;
        private Label lblInicial;
        private Label lblFinal;
        private ComboBoxCustom cbListagem;
        private DateTimePickerCustom dtInicial;
        private DateTimePickerCustom dtFinal;
        private DataGridViewCustom dtgListagem;
        private Label lblRegistros;

        public frmListagem()
        {
            InitializeComponent();
            // The strings follow the order of the Listagem enum; moving or inserting one without
            // changing the enum would run a different query than the one named on screen.
            cbListagem.Items.AddRange(new object[] { "Clientes devedores", "Funcionários devedores", "Todos negativos", "Todos devedores", "Contas pagas", "Últimos títulos" });
            // The current month up to today.
            dtInicial.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dtFinal.Value = DateTime.Today;
            // Setting the index raises cbListagem_SelectedIndexChanged, already wired by
            // InitializeComponent, which hides the period controls for the first listing.
            cbListagem.SelectedIndex = 0;
        }

        public void Pesquisar()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                clsPesquisaPadrao pesquisa = new clsPesquisaPadrao();
                DataTable dt;
                // An index of -1 or any value outside the enum falls to the default branch, which
                // also serves the ClientesDevedores position.
                switch ((Listagem)cbListagem.SelectedIndex)
                {
                    case Listagem.FuncionariosDevedores:
                        dt = pesquisa.FuncionariosDevedores();
                        break;
                    case Listagem.TodosNegativos:
                        dt = pesquisa.TodosNegativos();
                        break;
                    case Listagem.TodosDevedores:
                        dt = pesquisa.TodosDevedores();
                        break;
                    case Listagem.ContasPagas:
                        // No classification filter: every paid account of the period, with the
                        // rollup total in the last row.
                        dt = pesquisa.ContasPagas(string.Empty, dtInicial.Value, dtFinal.Value);
                        break;
                    case Listagem.UltimosTitulos:
                        dt = pesquisa.UltimosTitulos();
                        break;
                    default:
                        dt = pesquisa.ClientesDevedores();
                        break;
                }
                dtgListagem.DataSource = dt;
                // The alignment runs after binding so that it works on the columns generated from
                // the new table.
                dtgListagem.setColumnsAlign();
                // For Contas pagas the count includes the total row, so five paid accounts show 6.
                lblRegistros.Text = "Nº de Registros: " + dt.Rows.Count;
            }
            catch (Exception ex)
            {
                // A failing query leaves the grid and count as they were; the finally block
                // restores the cursor either way.
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void cbListagem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the Contas pagas position shows the dates, since the other queries take no
            // period.
            bool periodo = cbListagem.SelectedIndex == (int)Listagem.ContasPagas;
            lblInicial.Visible = dtInicial.Visible = lblFinal.Visible = dtFinal.Visible = periodo;
            // Emptying the grid on every change keeps Exportar from saving rows of the listing
            // that was chosen before.
            dtgListagem.DataSource = null;
            lblRegistros.Text = string.Empty;
        }

        private void btnPesquisar_Click(object sender, EventArgs e)
        {
            Pesquisar();
        }

        private void btnExportar_Click(object sender, EventArgs e)
        {
            // Exports whatever the grid holds, which is nothing after a change of listing until
            // Pesquisar runs again.
            ExportToExcel.saveExcel(dtgListagem);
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
            this.btnPesquisar = new ToolStripButton();
            this.btnExportar = new ToolStripButton();
            this.pnlFiltro = new Panel();
            this.label1 = new Label();
            this.lblInicial = new Label();
            this.lblFinal = new Label();
            this.cbListagem = new ComboBoxCustom();
            this.dtInicial = new DateTimePickerCustom();
            this.dtFinal = new DateTimePickerCustom();
            this.dtgListagem = new DataGridViewCustom();
            this.lblRegistros = new Label();
            ((ISupportInitialize)this.dtgListagem).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.pnlFiltro.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnPesquisar,
                this.btnExportar
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(884, 68);
            this.tlsMenu.TabIndex = 0;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Text = "&Sair";
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnPesquisar.Name = "btnPesquisar";
            this.btnPesquisar.Text = "&Pesquisar";
            this.btnPesquisar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnPesquisar.Click += new EventHandler(btnPesquisar_Click);
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Text = "&Exportar";
            this.btnExportar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnExportar.Click += new EventHandler(btnExportar_Click);
            this.pnlFiltro.Controls.Add(this.label1);
            this.pnlFiltro.Controls.Add(this.cbListagem);
            this.pnlFiltro.Controls.Add(this.lblInicial);
            this.pnlFiltro.Controls.Add(this.dtInicial);
            this.pnlFiltro.Controls.Add(this.lblFinal);
            this.pnlFiltro.Controls.Add(this.dtFinal);
            this.pnlFiltro.Dock = DockStyle.Top;
            this.pnlFiltro.Location = new Point(0, 68);
            this.pnlFiltro.Name = "pnlFiltro";
            this.pnlFiltro.Size = new Size(884, 40);
            this.pnlFiltro.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "Listagem:";
            this.cbListagem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbListagem.Location = new Point(75, 8);
            this.cbListagem.Name = "cbListagem";
            this.cbListagem.Size = new Size(200, 21);
            this.cbListagem.TabIndex = 0;
            this.cbListagem.SelectedIndexChanged += new EventHandler(cbListagem_SelectedIndexChanged);
            this.lblInicial.AutoSize = true;
            this.lblInicial.Location = new Point(295, 12);
            this.lblInicial.Name = "lblInicial";
            this.lblInicial.Text = "Pagas de:";
            this.dtInicial.Format = DateTimePickerFormat.Short;
            this.dtInicial.Location = new Point(355, 8);
            this.dtInicial.Name = "dtInicial";
            this.dtInicial.Size = new Size(110, 20);
            this.dtInicial.TabIndex = 1;
            this.lblFinal.AutoSize = true;
            this.lblFinal.Location = new Point(475, 12);
            this.lblFinal.Name = "lblFinal";
            this.lblFinal.Text = "Até:";
            this.dtFinal.Format = DateTimePickerFormat.Short;
            this.dtFinal.Location = new Point(505, 8);
            this.dtFinal.Name = "dtFinal";
            this.dtFinal.Size = new Size(110, 20);
            this.dtFinal.TabIndex = 2;
            this.dtgListagem.AllowUserToAddRows = false;
            this.dtgListagem.AllowUserToDeleteRows = false;
            this.dtgListagem.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dtgListagem.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgListagem.Dock = DockStyle.Fill;
            this.dtgListagem.Name = "dtgListagem";
            this.dtgListagem.ReadOnly = true;
            this.dtgListagem.RowHeadersVisible = false;
            this.dtgListagem.TabIndex = 2;
            this.lblRegistros.Dock = DockStyle.Bottom;
            this.lblRegistros.Name = "lblRegistros";
            this.lblRegistros.Size = new Size(884, 23);
            this.lblRegistros.TabIndex = 3;
            this.lblRegistros.TextAlign = ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(884, 561);
            this.Controls.Add(this.dtgListagem);
            this.Controls.Add(this.lblRegistros);
            this.Controls.Add(this.pnlFiltro);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmListagem";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Listagem - Weltalor";
            ((ISupportInitialize)this.dtgListagem).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.pnlFiltro.ResumeLayout(false);
            this.pnlFiltro.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
