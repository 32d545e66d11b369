/*
 * A cash-count check screen for one register opening, comparing the amount counted for each
 * payment method with the amount the system expects. The Shown handler loads the session into
 * objCaixa using the shared selection condition and fills one grid row per item in list order.
 * Editing the informed column writes the value into objCaixa and refreshes the colours and the
 * total labels through atualizaTotais. gravar copies the justification into the model, saves it
 * through caixaDAO and can also print a receipt; the report and e-mail buttons work from the same
 * selection condition.
 */
using AcessoBD;
using BLL;
using CustomControls;
using CustomControls.Classes;
using Perifericos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    public class frmConferenciaCaixa : FormCustom
    {
        /// <summary>
        /// Set in the Shown handler and then changed in place by cell edits and by gravar; the
        /// edit, totals and save paths all read it.
        /// </summary>
        private caixa objCaixa;
 
        private IContainer components;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGravar;
        private DataGridViewCustom dataGrid;
        private DataGridViewTextBoxColumn colCodMoeda;
        private DataGridViewTextBoxColumn colMoeda;
        private DataGridViewTextBoxColumn colInformado;
        private DataGridViewTextBoxColumn colSistema;
        private DataGridViewTextBoxColumn colDiferenca;
        private Label lblDiferenca;
        private Label lblSistema;
        private Label lblInformado;
        private TextBoxCustom txtJustificativa;
        private Label label1;
        private Label lblDados;
        private ToolStripButton btnImprimir;
        private ToolStripButton btnFechamentoCaixa;
        private ToolStripButton btnEmail;
        private ToolStripButton btnFechamentoCompleto;

        public frmConferenciaCaixa()
        {
            InitializeComponent();
            // Sorting is turned off because row indexes are used as indexes into
            // ObjValoresInformados; a user sort would send edits to the wrong item.
            foreach (DataGridViewColumn coluna in dataGrid.Columns)
                coluna.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        #region Events


        private void frmConferenciaCaixa_Load(object sender, EventArgs e)
        {
            // Closes before anything is loaded when Stt is 0, so Shown never queries caixaDAO in
            // that case.
            if (clsParametros.Stt == 0)
                Close();
        }

        private void frmConferenciaCaixa_Shown(object sender, EventArgs e)
        {
            // Loaded in Shown rather than Load so the form is already visible when the "not
            // closed" warning appears.
            objCaixa = caixaDAO.getCaixas(clsParametros.Condicao_selecionados);
            // An unset end date marks a session still open: saving and printing are disabled, and
            // the closing report button is relabelled to show the current position instead.
            if (objCaixa.Dt_fim_cx == DateTime.MinValue)
            {
                MessageBox.Show("O caixa: " + objCaixa.Num_cx.ToString() + " abertura: " + objCaixa.Num_abt_cx +
                                " ainda não foi fechado!\r\n" +
                                "Aguarde até que o operador do caixa realize o fechamento!",
                                "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                btnGravar.Enabled = false;
                btnImprimir.Enabled = false;
                btnFechamentoCaixa.Text = "Posição atual";
            }

            // Fields are separated by blank lines to spread them down the tall label; for an open
            // session Dt_fim_cx is DateTime.MinValue, so Data Fim shows that minimum date.
            lblDados.Text =
                "Caixa: " + objCaixa.Num_cx.ToString() + "\r\n\r\n\r\n" +
                "Abertura: " + objCaixa.Num_abt_cx + "\r\n\r\n\r\n" +
                "Data Inicio: " + objCaixa.Dt_ini_cx.ToString() + "\r\n\r\n\r\n" +
                "Data Fim: " + objCaixa.Dt_fim_cx.ToString() + "\r\n\r\n\r\n" +
                "Funcionario: " + objCaixa.ObjFunc.Nome_cli;
            // The text box shows the stored justification, and edits to it reach the model only
            // when gravar runs.
            txtJustificativa.Text = objCaixa.Obs_cx;

            // Values go in column order 0 to 4 (code, description, informed, system, difference),
            // which fixes the indexes 2 and 4 used by the edit handler and atualizaTotais.
            foreach (caixaInfo aux in objCaixa.ObjValoresInformados)
                dataGrid.Rows.Add(aux.ObjMoeda.Cod_moeda, aux.ObjMoeda.Desc_moeda,
                    aux.ValorInformado, aux.ValorSistema, aux.Diferenca);
            // Runs after all rows exist, because atualizaTotais indexes grid rows by list
            // position.
            atualizaTotais();
        }

        private void dtgValoresRestantes_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only column 2 (R$ Informado) is editable; the other columns are read-only, so edits
            // elsewhere need no recalculation here.
            if (e.ColumnIndex == 2)
            {
                Decimal valor;
                // A value that fails to parse leaves valor at 0, so clearing or mistyping the cell
                // records zero for that payment method instead of keeping the old amount.
                Decimal.TryParse(dataGrid[e.ColumnIndex, e.RowIndex].Value.ToString(), out valor);
                // Grid rows were added in the same order as ObjValoresInformados, so the row index
                // maps straight to the list item; sorting or inserting rows would break this
                // mapping.
                objCaixa.ObjValoresInformados[e.RowIndex].ValorInformado = valor;
                // The cell gets back a formatted string; for example, 12.5 is shown as 12.50 with
                // the current culture's decimal separator.
                dataGrid[e.ColumnIndex, e.RowIndex].Value = valor.ToString("0.00");

                // Difference is read back from the model after the informed value changes, so
                // column 4 shows whatever Diferenca computes rather than a value worked out here.
                dataGrid[4, e.RowIndex].Value = objCaixa.ObjValoresInformados[e.RowIndex].Diferenca;
                // The footer totals come from objCaixa, so they change only after the model has
                // been updated above.
                atualizaTotais();
            }
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            // Saves without printing, even when a printer is attached.
            gravar(false);
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            // Saves first, then prints if a printer is present.
            gravar(true);
        }

        private void btnFechamentoCompleto_Click(object sender, EventArgs e)
        {
            // Show rather than ShowDialog, so the report opens beside this form and each click
            // opens another window.
            new frmRelatorio(9).Show();
        }

        private void btnFechamentoCaixa_Click(object sender, EventArgs e)
        {
            new frmRelatorio(47).Show();
        }

        private void btnEmail_Click(object sender, EventArgs e)
        {
            // Passes the selection condition rather than the in-memory objCaixa.
            frmRelatorio.CaixaFechamentoAcoes(clsParametros.Condicao_selecionados, false);
        }

        #endregion


        #region Metodos
        private void atualizaTotais()
        {
            Decimal total;

            // Assumes one grid row per item in ObjValoresInformados, as filled in the Shown
            // handler; fewer rows would throw on Rows[i].
            for (int i = 0; i < objCaixa.ObjValoresInformados.Count; i++)
                dataGrid.Rows[i].Cells[4].Style.ForeColor = getColor(objCaixa.ObjValoresInformados[i].Diferenca);

            // Totals come from objCaixa's own methods, not from summing the grid cells.
            lblInformado.Text = "Informado: " + objCaixa.getTotalInformado().ToString("0.00");
            lblSistema.Text = "Sistema: " + objCaixa.getTotalSistema().ToString("0.00");
            // Kept in a local so the same value sets both the label text and its colour.
            total = objCaixa.getTotalDiferenca();
            lblDiferenca.Text = "Diferença: " + total.ToString("0.00");
            lblDiferenca.ForeColor = getColor(total);
        }

        /// <summary>
        /// Zero counts as no shortfall and is shown in blue; only negative differences turn red,
        /// e.g. 0.00 is blue and -0.01 is red.
        /// </summary>
        private Color getColor(Decimal d)
        {
            if (d >= 0)
                return Color.Blue;
            else
                return Color.Red;
        }

        private void gravar(Boolean imprimir)
        {
            // Covers both the save and the printing; any exception becomes an error box and the
            // form stays open with its edits.
            try
            {
                // When Instancia is false (several openings selected), nothing is saved or printed
                // and only a warning is shown.
                if (objCaixa.Instancia == true)
                {
                    // Justification is copied into the model before setConferencia so it is saved
                    // together with the informed values.
                    objCaixa.Obs_cx = txtJustificativa.Text;
                    // If this throws, nothing is printed and the success message is skipped.
                    caixaDAO.setConferencia(objCaixa);

                    // Save happens first; with no printer attached the check is still saved and
                    // the success message still appears, only the receipt is skipped.
                    if (imprimir && Impressora.possuiImpressora())
                    {
                        Impressora impressora = Impressora.getImpressora();
                        Comprovante relatorio = new Comprovante(impressora, 1);

                        relatorio.relatDiferenca(objCaixa);
                        // The receipt content is built from objCaixa only after the save call has
                        // returned.
                        impressora.imprimirCupom(relatorio);
                    }

                    MessageBox.Show("Conferência de Caixa realizada com sucesso!", "Aviso",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBoxHelper.ShowAviso("Multiplas aberturas de caixa foram selecionadas. " +
                                               "Não é possível realizar a conferência. " +
                                               "Selecione apenas uma abertura e refaça a operação.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                // Releases designer components; base.Dispose still runs when components is null.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only colInformado is left without ReadOnly, which makes it the only editable column;
        /// colCodMoeda is hidden but keeps index 0, so the visible columns keep the indexes used in
        /// code.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConferenciaCaixa));
            var cellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            var cellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            var cellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            var cellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            tlsMenu = new System.Windows.Forms.ToolStrip();
            btnSair = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            btnGravar = new System.Windows.Forms.ToolStripButton();
            btnImprimir = new System.Windows.Forms.ToolStripButton();
            btnFechamentoCaixa = new System.Windows.Forms.ToolStripButton();
            btnEmail = new System.Windows.Forms.ToolStripButton();
            dataGrid = new CustomControls.DataGridViewCustom();
            colCodMoeda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colMoeda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colInformado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colSistema = new System.Windows.Forms.DataGridViewTextBoxColumn();
            colDiferenca = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lblDiferenca = new System.Windows.Forms.Label();
            lblSistema = new System.Windows.Forms.Label();
            lblInformado = new System.Windows.Forms.Label();
            txtJustificativa = new CustomControls.TextBoxCustom();
            label1 = new System.Windows.Forms.Label();
            lblDados = new System.Windows.Forms.Label();
            btnFechamentoCompleto = new System.Windows.Forms.ToolStripButton();
            tlsMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGrid)).BeginInit();
            SuspendLayout();
            // 
            // tlsMenu
            // 
            tlsMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            tlsMenu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            tlsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { btnSair, toolStripSeparator1, btnGravar, btnImprimir, btnFechamentoCompleto, btnFechamentoCaixa, btnEmail });
            tlsMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            tlsMenu.Location = new System.Drawing.Point(0, 0);
            tlsMenu.Name = "tlsMenu";
            tlsMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            tlsMenu.Size = new System.Drawing.Size(1022, 70);
            tlsMenu.TabIndex = 6;
            // 
            // btnSair
            // 
            btnSair.Image = (System.Drawing.Image)resources.GetObject("btnSair.Image");
            btnSair.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            btnSair.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnSair.Name = "btnSair";
            btnSair.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            btnSair.Size = new System.Drawing.Size(52, 67);
            btnSair.Text = "&Sair";
            btnSair.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            btnSair.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 70);
            // 
            // btnGravar
            // 
            btnGravar.Image = (System.Drawing.Image)resources.GetObject("btnGravar.Image");
            btnGravar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            btnGravar.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnGravar.Name = "btnGravar";
            btnGravar.Size = new System.Drawing.Size(52, 67);
            btnGravar.Text = "&Gravar";
            btnGravar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnGravar.Click += new System.EventHandler(this.btnGravar_Click);
            // 
            // btnImprimir
            // 
            btnImprimir.Image = (System.Drawing.Image)resources.GetObject("btnImprimir.Image");
            btnImprimir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            btnImprimir.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnImprimir.Name = "btnImprimir";
            btnImprimir.Size = new System.Drawing.Size(103, 67);
            btnImprimir.Text = "Gravar e &imprimir";
            btnImprimir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
            // 
            // btnFechamentoCaixa
            // 
            btnFechamentoCaixa.Image = (System.Drawing.Image)resources.GetObject("btnFechamentoCaixa.Image");
            btnFechamentoCaixa.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            btnFechamentoCaixa.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnFechamentoCaixa.Name = "btnFechamentoCaixa";
            btnFechamentoCaixa.Size = new System.Drawing.Size(77, 67);
            btnFechamentoCaixa.Text = "&Fechamento";
            btnFechamentoCaixa.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnFechamentoCaixa.Click += new System.EventHandler(this.btnFechamentoCaixa_Click);
            // 
            // btnEmail
            // 
            btnEmail.Image = (System.Drawing.Image)resources.GetObject("btnEmail.Image");
            btnEmail.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            btnEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnEmail.Name = "btnEmail";
            btnEmail.Size = new System.Drawing.Size(80, 67);
            btnEmail.Text = "&Enviar e-mail";
            btnEmail.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // dataGrid
            // 
            dataGrid.AllowUserToAddRows = false;
            dataGrid.AllowUserToDeleteRows = false;
            cellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            cellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cellStyle1.Format = "N2";
            cellStyle1.NullValue = "0,00";
            dataGrid.AlternatingRowsDefaultCellStyle = cellStyle1;
            dataGrid.BackgroundColor = System.Drawing.Color.White;
            dataGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            cellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            cellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            cellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            cellStyle2.Format = "N2";
            cellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            cellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGrid.ColumnHeadersDefaultCellStyle = cellStyle2;
            dataGrid.ColumnHeadersHeight = 30;
            dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { colCodMoeda, colMoeda, colInformado, colSistema, colDiferenca });
            dataGrid.GridColor = System.Drawing.Color.Silver;
            dataGrid.Location = new System.Drawing.Point(335, 73);
            dataGrid.Name = "dataGrid";
            cellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            cellStyle3.BackColor = System.Drawing.Color.White;
            cellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            cellStyle3.Format = "N2";
            cellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            cellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGrid.RowHeadersDefaultCellStyle = cellStyle3;
            dataGrid.RowHeadersVisible = false;
            cellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            dataGrid.RowsDefaultCellStyle = cellStyle4;
            dataGrid.RowTemplate.Height = 30;
            dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGrid.Size = new System.Drawing.Size(675, 316);
            dataGrid.TabIndex = 7;
            dataGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(dtgValoresRestantes_CellEndEdit);
            // 
            // colCodMoeda
            // 
            colCodMoeda.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            colCodMoeda.Frozen = true;
            colCodMoeda.HeaderText = "Cod Moeda";
            colCodMoeda.Name = "colCodMoeda";
            colCodMoeda.ReadOnly = true;
            colCodMoeda.Visible = false;
            colCodMoeda.Width = 104;
            // 
            // colMoeda
            // 
            colMoeda.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            colMoeda.DefaultCellStyle = dataGridViewCellStyle1;
            colMoeda.Frozen = true;
            colMoeda.HeaderText = "Moeda";
            colMoeda.Name = "colMoeda";
            colMoeda.ReadOnly = true;
            colMoeda.Width = 76;
            // 
            // colInformado
            // 
            colInformado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = "0,00";
            colInformado.DefaultCellStyle = dataGridViewCellStyle2;
            colInformado.HeaderText = "R$ Informado";
            colInformado.Name = "colInformado";
            // 
            // colSistema
            // 
            colSistema.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            colSistema.DefaultCellStyle = dataGridViewCellStyle3;
            colSistema.HeaderText = "R$ Sistema";
            colSistema.Name = "colSistema";
            colSistema.ReadOnly = true;
            // 
            // colDiferenca
            // 
            colDiferenca.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "N2";
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            colDiferenca.DefaultCellStyle = dataGridViewCellStyle4;
            colDiferenca.HeaderText = "Diferença";
            colDiferenca.Name = "colDiferenca";
            colDiferenca.ReadOnly = true;
            // 
            // lblDiferenca
            // 
            lblDiferenca.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
            lblDiferenca.Location = new System.Drawing.Point(777, 392);
            lblDiferenca.Name = "lblDiferenca";
            lblDiferenca.Size = new System.Drawing.Size(233, 34);
            lblDiferenca.TabIndex = 8;
            lblDiferenca.Text = "Diferença: 0,00";
            lblDiferenca.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSistema
            // 
            lblSistema.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
            lblSistema.Location = new System.Drawing.Point(561, 392);
            lblSistema.Name = "lblSistema";
            lblSistema.Size = new System.Drawing.Size(216, 34);
            lblSistema.TabIndex = 9;
            lblSistema.Text = "Sistema: 0,00";
            lblSistema.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblInformado
            // 
            lblInformado.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
            lblInformado.Location = new System.Drawing.Point(323, 392);
            lblInformado.Name = "lblInformado";
            lblInformado.Size = new System.Drawing.Size(238, 34);
            lblInformado.TabIndex = 10;
            lblInformado.Text = "Informado: 0,00";
            lblInformado.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtJustificativa
            // 
            txtJustificativa.Cor = true;
            txtJustificativa.DecimalConverte = false;
            txtJustificativa.DecimalFormat = null;
            txtJustificativa.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            txtJustificativa.Location = new System.Drawing.Point(335, 511);
            txtJustificativa.Multiline = true;
            txtJustificativa.Name = "txtJustificativa";
            txtJustificativa.Size = new System.Drawing.Size(675, 79);
            txtJustificativa.TabIndex = 11;
            txtJustificativa.TabSend = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            label1.Location = new System.Drawing.Point(331, 488);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(95, 20);
            label1.TabIndex = 12;
            label1.Text = "Justificativa:";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDados
            // 
            lblDados.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            lblDados.Location = new System.Drawing.Point(12, 94);
            lblDados.Name = "lblDados";
            lblDados.Size = new System.Drawing.Size(305, 496);
            lblDados.TabIndex = 13;
            lblDados.Text = "Dados do Caixa";
            // 
            // btnFechamentoCompleto
            // 
            btnFechamentoCompleto.Image = (System.Drawing.Image)resources.GetObject("btnFechamentoCompleto.Image");
            btnFechamentoCompleto.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            btnFechamentoCompleto.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnFechamentoCompleto.Name = "btnFechamentoCompleto";
            btnFechamentoCompleto.Size = new System.Drawing.Size(131, 67);
            btnFechamentoCompleto.Text = "&Fechamento completo";
            btnFechamentoCompleto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnFechamentoCompleto.Click += new System.EventHandler(btnFechamentoCompleto_Click);
            // 
            // frmConferenciaCaixa
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1022, 609);
            Controls.Add(dataGrid);
            Controls.Add(label1);
            Controls.Add(txtJustificativa);
            Controls.Add(lblInformado);
            Controls.Add(lblSistema);
            Controls.Add(lblDiferenca);
            Controls.Add(tlsMenu);
            Controls.Add(lblDados);
            Name = "frmConferenciaCaixa";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Conferência Caixa - Weltalor";
            Load += new System.EventHandler(this.frmConferenciaCaixa_Load);
            Shown += new System.EventHandler(frmConferenciaCaixa_Shown);
            tlsMenu.ResumeLayout(false);
            tlsMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGrid)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
