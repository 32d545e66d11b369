/*
 * Lists the quotes of a date range, filtered by whether a customer contact was recorded, and lets
 * the user record a contact, cancel one or open a quote's report. Pesquisar picks one of three
 * orcamentoDAO queries by the situation list's index and rebinds the grid. Every action that
 * changes data calls Pesquisar again, so the grid and the count label match the database. Actions
 * find their quote through getSelecionado: the "Mov." column identifies it and the hidden "id"
 * column tells whether a contact exists. Selecting a row copies its stored observation into the
 * text box, which RegistrarContato then saves.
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
    /// Quotes (movement type 14) of a period and the follow-up contact made with each customer.
    /// Pending quotes are those with no contact yet. Registering a contact stores the observation
    /// and the logged-in employee in orcamento_contato, so the quote leaves the pending list.
    /// </summary>
    public class frmOrcamentosPendentes : FormCustom
    {
        /// <summary>
        /// Designer container; Dispose releases it together with the form.
        /// </summary>
        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnPesquisar;
        private ToolStripButton btnContato;
        private ToolStripButton btnCancelarContato;
        private ToolStripButton btnExportar;
        private Panel pnlFiltro;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private DateTimePickerCustom dtInicial;
        private DateTimePickerCustom dtFinal;
        private ComboBoxCustom cbSituacao;
        private TextBoxCustom txtObservacao;
        private DataGridViewCustom dtgOrcamentos;
        private Label lblRegistros;

        public frmOrcamentosPendentes()
        {
            InitializeComponent();
            // The order of these items is the index Pesquisar switches on: 0 pending, 1 contacted,
            // 2 all.
            cbSituacao.Items.AddRange(new object[] { "Contato não realizado", "Contato realizado", "Todos" });
            cbSituacao.SelectedIndex = 0;
            // The last 30 days, today included.
            dtFinal.Value = DateTime.Today;
            dtInicial.Value = DateTime.Today.AddDays(-30);
        }

        /// <summary>
        /// The first search runs once the form is shown, with the controls created and the default
        /// filter and dates already set by the constructor.
        /// </summary>
        private void frmOrcamentosPendentes_Shown(object sender, EventArgs e)
        {
            Pesquisar();
        }

        public void Pesquisar()
        {
            try
            {
                DataTable dt;
                // Any index other than 1 or 2, including -1 when nothing is selected, falls to the
                // pending query.
                switch (cbSituacao.SelectedIndex)
                {
                    case 1:
                        dt = orcamentoDAO.contatoRealizado(dtInicial.Value, dtFinal.Value);
                        break;
                    case 2:
                        dt = orcamentoDAO.todos(dtInicial.Value, dtFinal.Value);
                        break;
                    default:
                        dt = orcamentoDAO.contatoNaoRealizado(dtInicial.Value, dtFinal.Value);
                        break;
                }
                // Rebinding replaces the whole row set, so the current row moves to the new rows
                // after every search.
                dtgOrcamentos.DataSource = dt;
                // The contact id is only needed to tell whether a contact exists.
                if (dtgOrcamentos.Columns.Contains("id"))
                {
                    dtgOrcamentos.Columns["id"].Visible = false;
                }
                // The count is taken from the returned table, so it includes every row the query
                // brought back.
                lblRegistros.Text = "Orçamentos: " + dt.Rows.Count;
            }
            catch (Exception ex)
            {
                // The table is bound only after the query returns, so a failing query is shown and
                // leaves the previous rows in the grid.
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// The row of the selected quote, or null when no row is selected.
        /// </summary>
        private DataRowView getSelecionado()
        {
            if (dtgOrcamentos.CurrentRow == null)
            {
                return null;
            }
            // Also null when the row is not backed by a DataRowView, so callers treat both cases
            // as no selection.
            return dtgOrcamentos.CurrentRow.DataBoundItem as DataRowView;
        }

        /// <summary>
        /// Records the contact for the selected quote with the typed observation, replacing an
        /// earlier contact of the same quote.
        /// </summary>
        public void RegistrarContato()
        {
            DataRowView row = getSelecionado();
            if (row == null)
            {
                MessageBoxHelper.ShowAviso("Selecione um orçamento!");
                return;
            }
            try
            {
                // The quote goes by its "Mov." value as text, with the typed observation and
                // frmLogin.ObjCliente as the one recording the contact.
                orcamentoDAO.orcamentoContato(row["Mov."].ToString(), txtObservacao.Text, frmLogin.ObjCliente);
                txtObservacao.Clear();
                // With the pending filter on, the new search no longer returns this quote, since
                // it now has a contact.
                Pesquisar();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        public void CancelarContato()
        {
            DataRowView row = getSelecionado();
            // A DBNull id means the quote has no contact row, so there is nothing to cancel; the
            // reference comparison works because DBNull.Value is a single shared instance.
            if (row == null || row["id"] == DBNull.Value)
            {
                MessageBoxHelper.ShowAviso("Selecione um orçamento com contato realizado!");
                return;
            }
            if (MessageBoxHelper.ShowYesNo("Cancelar o contato do movimento " + row["Mov."] + "?") != DialogResult.Yes)
            {
                return;
            }
            try
            {
                // Only the movement number is passed; the refresh afterwards brings the quote back
                // into the pending list.
                orcamentoDAO.orcamentoContatoCancela(row["Mov."].ToString());
                Pesquisar();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void dtgOrcamentos_SelectionChanged(object sender, EventArgs e)
        {
            // Shows the observation already recorded, so it can be completed and saved again.
            DataRowView row = getSelecionado();
            // The column name "Oberservacao" has to match the one the queries return; the
            // DataRowView indexer throws for a column the table lacks.
            txtObservacao.Text = row == null ? string.Empty : row["Oberservacao"].ToString();
        }

        /// <summary>
        /// The selected quote in its report (print, e-mail, control receipt on the register's
        /// printer when one is set up), as a reprint.
        /// </summary>
        private void dtgOrcamentos_DoubleClick(object sender, EventArgs e)
        {
            DataRowView row = getSelecionado();
            if (row == null)
                return;
            try
            {
                // The movement is loaded again by its number so the report gets its order and
                // customer objects.
                BLL.movimento objMov = caixaDAO.getMovimento(2, row["Mov."]);
                // The printer is looked up only when possuiImpressora reports one, otherwise null
                // goes in; the using block disposes the report form once its dialog closes.
                using (frmRelatorio frm = new frmRelatorio(objMov, objMov.ObjPedido, objMov.ObjCliente, Perifericos.Impressora.possuiImpressora() ? Perifericos.Impressora.getImpressora() : null, true))
                    frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnPesquisar_Click(object sender, EventArgs e)
        {
            Pesquisar();
        }

        private void btnContato_Click(object sender, EventArgs e)
        {
            RegistrarContato();
        }

        private void btnCancelarContato_Click(object sender, EventArgs e)
        {
            CancelarContato();
        }

        private void btnExportar_Click(object sender, EventArgs e)
        {
            // Exports the grid as it is bound now, so the current filter and date range apply.
            ExportToExcel.saveExcel(dtgOrcamentos);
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

        /// <summary>
        /// The grid is added to Controls first and the toolbar last; docking lays out the
        /// last-added controls first, so toolbar and filter panel take the top, the count label the
        /// bottom, and the Fill grid the space left.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnPesquisar = new ToolStripButton();
            this.btnContato = new ToolStripButton();
            this.btnCancelarContato = new ToolStripButton();
            this.btnExportar = new ToolStripButton();
            this.pnlFiltro = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.dtInicial = new DateTimePickerCustom();
            this.dtFinal = new DateTimePickerCustom();
            this.cbSituacao = new ComboBoxCustom();
            this.txtObservacao = new TextBoxCustom();
            this.dtgOrcamentos = new DataGridViewCustom();
            this.lblRegistros = new Label();
            ((ISupportInitialize)this.dtgOrcamentos).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.pnlFiltro.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnPesquisar,
                this.btnContato,
                this.btnCancelarContato,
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
            this.btnPesquisar.Name = "btnPesquisar";
            this.btnPesquisar.Text = "&Pesquisar";
            this.btnPesquisar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnPesquisar.Click += new EventHandler(btnPesquisar_Click);
            this.btnContato.Name = "btnContato";
            this.btnContato.Text = "&Registrar contato";
            this.btnContato.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnContato.Click += new EventHandler(btnContato_Click);
            this.btnCancelarContato.Name = "btnCancelarContato";
            this.btnCancelarContato.Text = "&Cancelar contato";
            this.btnCancelarContato.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnCancelarContato.Click += new EventHandler(btnCancelarContato_Click);
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Text = "&Exportar";
            this.btnExportar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnExportar.Click += new EventHandler(btnExportar_Click);
            this.pnlFiltro.Controls.Add(this.label1);
            this.pnlFiltro.Controls.Add(this.dtInicial);
            this.pnlFiltro.Controls.Add(this.label2);
            this.pnlFiltro.Controls.Add(this.dtFinal);
            this.pnlFiltro.Controls.Add(this.label3);
            this.pnlFiltro.Controls.Add(this.cbSituacao);
            this.pnlFiltro.Controls.Add(this.label4);
            this.pnlFiltro.Controls.Add(this.txtObservacao);
            this.pnlFiltro.Dock = DockStyle.Top;
            this.pnlFiltro.Location = new Point(0, 68);
            this.pnlFiltro.Name = "pnlFiltro";
            this.pnlFiltro.Size = new Size(984, 70);
            this.pnlFiltro.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "De:";
            this.dtInicial.Format = DateTimePickerFormat.Short;
            this.dtInicial.Location = new Point(50, 8);
            this.dtInicial.Name = "dtInicial";
            this.dtInicial.Size = new Size(110, 20);
            this.dtInicial.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(172, 12);
            this.label2.Name = "label2";
            this.label2.Text = "Até:";
            this.dtFinal.Format = DateTimePickerFormat.Short;
            this.dtFinal.Location = new Point(210, 8);
            this.dtFinal.Name = "dtFinal";
            this.dtFinal.Size = new Size(110, 20);
            this.dtFinal.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(340, 12);
            this.label3.Name = "label3";
            this.label3.Text = "Situação:";
            this.cbSituacao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSituacao.Location = new Point(400, 8);
            this.cbSituacao.Name = "cbSituacao";
            this.cbSituacao.Size = new Size(180, 21);
            this.cbSituacao.TabIndex = 2;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 43);
            this.label4.Name = "label4";
            this.label4.Text = "Observação do contato:";
            this.txtObservacao.Location = new Point(140, 40);
            this.txtObservacao.MaxLength = 255;
            this.txtObservacao.Name = "txtObservacao";
            this.txtObservacao.Size = new Size(600, 20);
            this.txtObservacao.TabIndex = 3;
            this.dtgOrcamentos.AllowUserToAddRows = false;
            this.dtgOrcamentos.AllowUserToDeleteRows = false;
            this.dtgOrcamentos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dtgOrcamentos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgOrcamentos.Dock = DockStyle.Fill;
            this.dtgOrcamentos.MultiSelect = false;
            this.dtgOrcamentos.Name = "dtgOrcamentos";
            this.dtgOrcamentos.ReadOnly = true;
            this.dtgOrcamentos.RowHeadersVisible = false;
            this.dtgOrcamentos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgOrcamentos.TabIndex = 2;
            this.dtgOrcamentos.SelectionChanged += new EventHandler(dtgOrcamentos_SelectionChanged);
            this.dtgOrcamentos.DoubleClick += new EventHandler(dtgOrcamentos_DoubleClick);
            this.lblRegistros.Dock = DockStyle.Bottom;
            this.lblRegistros.Name = "lblRegistros";
            this.lblRegistros.Size = new Size(984, 23);
            this.lblRegistros.TabIndex = 3;
            this.lblRegistros.TextAlign = ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 561);
            this.Controls.Add(this.dtgOrcamentos);
            this.Controls.Add(this.lblRegistros);
            this.Controls.Add(this.pnlFiltro);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmOrcamentosPendentes";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Orçamentos - Weltalor";
            this.Shown += new EventHandler(frmOrcamentosPendentes_Shown);
            ((ISupportInitialize)this.dtgOrcamentos).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.pnlFiltro.ResumeLayout(false);
            this.pnlFiltro.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
