/*
 * Creates ranges of tabs, or shows one existing tab, in a single form with two panels at the same
 * position. On Load, clsParametros.Stt picks the mode. With Stt 1, the row for Codigo_pesquisado
 * is read and exibe fills objComanda and shows pnlComanda. Gravar uses objComanda to choose what
 * to save. With objComanda set, it saves the blocked flag through pdvDAO. Otherwise it validates
 * the typed numbers and passes the range to comandaDAO.inserirIntervalo. The Gravar button shows a
 * success message and closes the form, and on an error it shows the message and keeps the form
 * open.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Tab (comanda) register, opened from the Comandas list of frmRetaguarda. A new entry (any
    /// Stt but 1) creates the tabs of a number range, prepaid or not; Stt 1 shows the tab whose
    /// number is Codigo_pesquisado and blocks or unblocks it.
    /// </summary>
    public class frmComandas : FormCustom
    {
        /// <summary>
        /// Null in range mode, because only exibe assigns it; whether it is null decides which
        /// branch Gravar takes.
        /// </summary>
        private comanda objComanda;

        private IContainer components = null;

        private ToolStrip tlsMenu;

        private ToolStripButton btnSair;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripButton btnGravar;

        private Panel pnlIntervalo;

        private Label label1;

        private Label label2;

        private TextBoxCustom txtInicial;

        private TextBoxCustom txtFinal;

        private CheckBox ckbPrepaga;

        private Panel pnlComanda;

        private Label lblComanda;

        private Label lblSituacao;

        private CheckBox ckbBloqueada;

        public frmComandas()
        {
            InitializeComponent();
        }

        private void frmComandas_Load(object sender, EventArgs e)
        {
            try
            {
                // Any other Stt leaves the designer default in place: pnlIntervalo visible and
                // objComanda null.
                if (clsParametros.Stt == 1)
                {
                    DataTable dt = new comandaDAO().RetornaUm(clsParametros.Codigo_pesquisado);
                    if (dt.Rows.Count == 0)
                    {
                        MessageBox.Show("Comanda não encontrada!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Close();
                        // Without this return, exibe would read Rows[0] of an empty table.
                        return;
                    }
                    exibe(dt.Rows[0]);
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void exibe(DataRow row)
        {
            // The code is passed as text; the blocked and prepaid flags are copied from the row
            // right after.
            objComanda = new comanda(row["cod_cmd"].ToString());
            objComanda.Bloqueada = util.Boolean(row["bloqueada"]);
            objComanda.Prepaga = util.Boolean(row["prepaga"]);

            pnlIntervalo.Visible = false;
            pnlComanda.Visible = true;
            lblComanda.Text = "Comanda " + objComanda.Cod_cmd.ToString() + (objComanda.Prepaga ? " (pré-paga)" : string.Empty);
            // An empty num_seq_ped shows "Livre", otherwise "Pedido " and the number; an
            // identifier is appended after " - ", so 42 with "Mesa 3" gives "Pedido 42 - Mesa 3".
            string situacao = row["num_seq_ped"].ToString() == string.Empty ? "Livre" : "Pedido " + row["num_seq_ped"].ToString();
            if (row["identificador_cmd"].ToString() != string.Empty)
                situacao += " - " + row["identificador_cmd"].ToString();
            lblSituacao.Text = situacao;
            ckbBloqueada.Checked = objComanda.Bloqueada;
        }

        /// <summary>
        /// New entry: creates every tab from Inicial to Final (a single number when Final is
        /// empty). Shown tab: saves its blocked flag. Throws with the reason when the numbers are
        /// invalid or a tab of the range already exists.
        /// </summary>
        public void Gravar()
        {
            // Shown-tab mode never reads the range boxes, since pnlIntervalo is hidden.
            if (objComanda != null)
            {
                objComanda.Bloqueada = ckbBloqueada.Checked;
                pdvDAO.comandaBloqueia(objComanda);
                return;
            }

            int inicial, final;
            // Inicial must be a positive integer; "0", "-3" or "abc" all throw.
            if (!int.TryParse(txtInicial.Text.Trim(), out inicial) || inicial <= 0)
                throw new Exception("Comanda inicial inválida!");
            // Inicial 10 with Final empty creates only tab 10; Inicial 10 with Final 15 creates 10
            // through 15; Final equal to Inicial is accepted and Final below it throws.
            if (txtFinal.Text.Trim() == string.Empty)
                final = inicial;
            else if (!int.TryParse(txtFinal.Text.Trim(), out final) || final < inicial)
                throw new Exception("Comanda final inválida!");

            new comandaDAO().inserirIntervalo(inicial, final, ckbPrepaga.Checked);
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                // The same plural message is used for both modes, including a block-flag save.
                MessageBox.Show("Comanda(s) gravada(s) com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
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

        /// <summary>
        /// Both panels share location (0,45) and size (330,110); pnlComanda starts hidden, so range
        /// mode is what shows unless exibe swaps the panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnGravar = new ToolStripButton();
            this.pnlIntervalo = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtInicial = new TextBoxCustom();
            this.txtFinal = new TextBoxCustom();
            this.ckbPrepaga = new CheckBox();
            this.pnlComanda = new Panel();
            this.lblComanda = new Label();
            this.lblSituacao = new Label();
            this.ckbBloqueada = new CheckBox();
            this.tlsMenu.SuspendLayout();
            this.pnlIntervalo.SuspendLayout();
            this.pnlComanda.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[3]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnGravar
            });
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.Size = new Size(330, 40);
            this.tlsMenu.TabIndex = 5;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Size = new Size(52, 37);
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 40);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new Size(52, 37);
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.pnlIntervalo.Controls.Add(this.ckbPrepaga);
            this.pnlIntervalo.Controls.Add(this.txtFinal);
            this.pnlIntervalo.Controls.Add(this.txtInicial);
            this.pnlIntervalo.Controls.Add(this.label2);
            this.pnlIntervalo.Controls.Add(this.label1);
            this.pnlIntervalo.Location = new Point(0, 45);
            this.pnlIntervalo.Name = "pnlIntervalo";
            this.pnlIntervalo.Size = new Size(330, 110);
            this.pnlIntervalo.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Text = "Comanda inicial:";
            this.txtInicial.Location = new Point(120, 10);
            this.txtInicial.Name = "txtInicial";
            this.txtInicial.Size = new Size(90, 20);
            this.txtInicial.TabIndex = 0;
            this.txtInicial.TextAlign = HorizontalAlignment.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 43);
            this.label2.Name = "label2";
            this.label2.Text = "Comanda final:";
            this.txtFinal.Location = new Point(120, 40);
            this.txtFinal.Name = "txtFinal";
            this.txtFinal.Size = new Size(90, 20);
            this.txtFinal.TabIndex = 1;
            this.txtFinal.TextAlign = HorizontalAlignment.Right;
            this.ckbPrepaga.AutoSize = true;
            this.ckbPrepaga.Location = new Point(120, 72);
            this.ckbPrepaga.Name = "ckbPrepaga";
            this.ckbPrepaga.TabIndex = 2;
            this.ckbPrepaga.Text = "Pré-paga";
            this.pnlComanda.Controls.Add(this.ckbBloqueada);
            this.pnlComanda.Controls.Add(this.lblSituacao);
            this.pnlComanda.Controls.Add(this.lblComanda);
            this.pnlComanda.Location = new Point(0, 45);
            this.pnlComanda.Name = "pnlComanda";
            this.pnlComanda.Size = new Size(330, 110);
            this.pnlComanda.TabIndex = 1;
            this.pnlComanda.Visible = false;
            this.lblComanda.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
            this.lblComanda.Location = new Point(12, 8);
            this.lblComanda.Name = "lblComanda";
            this.lblComanda.Size = new Size(310, 24);
            this.lblSituacao.Location = new Point(12, 40);
            this.lblSituacao.Name = "lblSituacao";
            this.lblSituacao.Size = new Size(310, 20);
            this.ckbBloqueada.AutoSize = true;
            this.ckbBloqueada.Location = new Point(15, 72);
            this.ckbBloqueada.Name = "ckbBloqueada";
            this.ckbBloqueada.TabIndex = 0;
            this.ckbBloqueada.Text = "Bloqueada";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(330, 160);
            this.Controls.Add(this.pnlComanda);
            this.Controls.Add(this.pnlIntervalo);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmComandas";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Comandas - Weltalor";
            this.Load += new EventHandler(frmComandas_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.pnlIntervalo.ResumeLayout(false);
            this.pnlIntervalo.PerformLayout();
            this.pnlComanda.ResumeLayout(false);
            this.pnlComanda.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
