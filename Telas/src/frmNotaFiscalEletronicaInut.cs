/*
 * Collects a series, a number range, a date and a justification, and sends them to the tax
 * authority once the user confirms. The constructor presets the series and today's date.
 * btnInutilizar_Click runs Inutiliza under a wait cursor and closes the form only on success. Any
 * validation or controller exception is shown, and the form stays open so the user can correct it.
 */
using AcessoBD;
using CTRL;
using CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Voids (inutiliza) a range of invoice numbers that will never be used, with the tax
    /// authority (ControlerNF.InutilizaNFe), for NF-e (model 55) or, with nfce, NFC-e (model 65).
    /// The voided range is recorded by the controller in the list this form is opened from.
    /// </summary>
    public class frmNotaFiscalEletronicaInut : FormCustom
    {
        private bool nfce;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnInutilizar;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBoxCustom txtSerie;
        private TextBoxCustom txtNumeroInicial;
        private TextBoxCustom txtNumeroFinal;
        private DateTimePickerCustom dtData;
        private TextBoxCustom txtJustificativa;
        private Label lblStatus;

        public frmNotaFiscalEletronicaInut(bool nfce)
        {
            // Must run first: the lines below overwrite the designer's title and fill controls
            // that it creates.
            InitializeComponent();
            this.nfce = nfce;
            Text = nfce ? "Inutilização NFCe - Weltalor" : "Inutilização NFe - Weltalor";
            // NFC-e takes the series from Configuracao.num_cx and NF-e from nfeDAO.Serie(), and
            // the user may edit either.
            txtSerie.Text = nfce ? Configuracao.num_cx.ToString() : nfeDAO.Serie();
            dtData.Value = DateTime.Today;
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnInutilizar_Click(object sender, EventArgs e)
        {
            try
            {
                // The prompt shows the raw text before any validation, so invalid values are
                // confirmed first and rejected afterwards.
                if (MessageBox.Show("Inutilizar os números " + txtNumeroInicial.Text + " a " + txtNumeroFinal.Text + " da série " + txtSerie.Text + "?",
                    "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                Cursor = Cursors.WaitCursor;
                Inutiliza();
                // lblStatus already holds the authority's answer, set in Inutiliza's finally
                // block.
                MessageBox.Show("Numeração inutilizada com sucesso!\r\n" + lblStatus.Text, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Checks the range (positive numbers, start not after the end, justification of 15 to
        /// 255 characters as the authority requires) and sends it; the authority's answer is
        /// shown in lblStatus.
        /// </summary>
        public void Inutiliza()
        {
            int serie = txtSerie.IntegerValue, inicial = txtNumeroInicial.IntegerValue, final = txtNumeroFinal.IntegerValue;
            string justificativa = txtJustificativa.Text.Trim();
            if (serie <= 0)
                throw new Exception("Série inválida!");
            // With start 10 and end 5 the range is rejected, while start 7 and end 7 voids a
            // single number.
            if (inicial <= 0 || final <= 0 || inicial > final)
                throw new Exception("Numeração inválida!");
            // The text is trimmed before measuring, so 14 characters plus spaces still fails.
            if (justificativa.Length < 15 || justificativa.Length > 255)
                throw new Exception("A justificativa deve ter entre 15 e 255 caracteres!");

            ControlerNF ctrl;
            if (nfce)
                ctrl = Configuracao.caixa_nfce_nuvem ? new ControlerNFCeNuvem(serie) : new ControlerNFCe(serie);
            else
                ctrl = new ControlerNFe();
            try
            {
                // The model comes from the controller, and the numbers are sent as strings.
                ctrl.InutilizaNFe(ctrl.getModelo(), serie.ToString(), dtData.Value, inicial.ToString(), final.ToString(), justificativa, null);
            }
            finally
            {
                // This runs in finally so that a rejection message is also shown before the
                // exception reaches the click handler's catch block.
                lblStatus.Text = ctrl.MensagemStatus;
            }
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
            this.btnInutilizar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.txtSerie = new TextBoxCustom();
            this.txtNumeroInicial = new TextBoxCustom();
            this.txtNumeroFinal = new TextBoxCustom();
            this.dtData = new DateTimePickerCustom();
            this.txtJustificativa = new TextBoxCustom();
            this.lblStatus = new Label();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnInutilizar });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnInutilizar.Name = "btnInutilizar";
            this.btnInutilizar.Text = "&Inutilizar";
            this.btnInutilizar.Click += new EventHandler(btnInutilizar_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 58);
            this.label1.Text = "Série:";
            this.txtSerie.Location = new Point(120, 54);
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Size = new Size(60, 20);
            this.txtSerie.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 88);
            this.label2.Text = "Número inicial:";
            this.txtNumeroInicial.Location = new Point(120, 84);
            this.txtNumeroInicial.Name = "txtNumeroInicial";
            this.txtNumeroInicial.Size = new Size(100, 20);
            this.txtNumeroInicial.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 118);
            this.label3.Text = "Número final:";
            this.txtNumeroFinal.Location = new Point(120, 114);
            this.txtNumeroFinal.Name = "txtNumeroFinal";
            this.txtNumeroFinal.Size = new Size(100, 20);
            this.txtNumeroFinal.TabIndex = 2;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 148);
            this.label4.Text = "Data (ano):";
            this.dtData.Format = DateTimePickerFormat.Short;
            this.dtData.Location = new Point(120, 144);
            this.dtData.Name = "dtData";
            this.dtData.Size = new Size(100, 20);
            this.dtData.TabIndex = 3;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 178);
            this.label5.Text = "Justificativa:";
            this.txtJustificativa.Location = new Point(120, 174);
            this.txtJustificativa.MaxLength = 255;
            this.txtJustificativa.Multiline = true;
            this.txtJustificativa.Name = "txtJustificativa";
            this.txtJustificativa.Size = new Size(330, 60);
            this.txtJustificativa.TabIndex = 4;
            this.lblStatus.Location = new Point(12, 244);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(438, 32);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(464, 284);
            this.Controls.AddRange(new Control[] { this.lblStatus, this.txtJustificativa, this.label5, this.dtData, this.label4, this.txtNumeroFinal,
                this.label3, this.txtNumeroInicial, this.label2, this.txtSerie, this.label1, this.tlsMenu });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmNotaFiscalEletronicaInut";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Inutilização - Weltalor";
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
