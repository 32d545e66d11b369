/*
 * Shows one customer title and writes it off with a typed reason. The constructor fills the
 * heading and any stored reason. btnGravar_Click calls Gravar, which checks the reason, puts it
 * trimmed on the title object and hands the title to tituloDAO.Baixar, then confirms and closes
 * the form. Any exception from the check or from Baixar is shown by MessageBoxHelper, and the form
 * stays open with the text as typed.
 */
using BLL;
using CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Writes off (baixa) a customer title that will not be received, with the reason typed by
    /// the user; tituloDAO.Baixar stores today's date and the reason.
    /// </summary>
    public class frmTituloBaixar : FormCustom
    {
        /// <summary>
        /// The caller's title object. Gravar writes the reason onto it before calling Baixar, so
        /// the caller's object carries the new reason even when Baixar throws.
        /// </summary>
        private titulo objTitulo;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGravar;
        private Label lblTitulo;
        private Label label1;
        private TextBoxCustom txtMotivo;

        public frmTituloBaixar(titulo objTitulo)
        {
            InitializeComponent();
            this.objTitulo = objTitulo;
            // Example: title 15 "Mensalidade" with Vlr_alterado_t 150.5 shows "Título 15 -
            // Mensalidade" on the first line and its due date and "Valor: 150.50" on a second
            // line.
            lblTitulo.Text = "Título " + objTitulo.Cod_t + " - " + objTitulo.Descricao_t + "\r\nVencimento: " + util.FormtaDataTela(objTitulo.Dt_vencimento_t) +
                "    Valor: " + objTitulo.Vlr_alterado_t.ToString("0.00");
            // A reason already stored is prefilled, and saving again replaces it.
            txtMotivo.Text = objTitulo.Motivo_baixa_t;
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                MessageBox.Show("Título baixado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// The reason is required: an empty one is what tells an open title from a written-off one.
        /// </summary>
        public void Gravar()
        {
            // Text made only of whitespace counts as empty, so the trimmed reason stored below is
            // never blank.
            if (string.IsNullOrWhiteSpace(txtMotivo.Text))
                throw new Exception("Informe o motivo da baixa!");
            objTitulo.Motivo_baixa_t = txtMotivo.Text.Trim();
            AcessoBD.tituloDAO.Baixar(objTitulo);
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
            this.btnGravar = new ToolStripButton();
            this.lblTitulo = new Label();
            this.label1 = new Label();
            this.txtMotivo = new TextBoxCustom();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnGravar });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(484, 40);
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Text = "&Baixar";
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.lblTitulo.Location = new Point(12, 52);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(460, 36);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 98);
            this.label1.Name = "label1";
            this.label1.Text = "Motivo da baixa:";
            this.txtMotivo.Location = new Point(12, 116);
            this.txtMotivo.MaxLength = 100;
            this.txtMotivo.Name = "txtMotivo";
            this.txtMotivo.Size = new Size(460, 20);
            this.txtMotivo.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(484, 152);
            this.Controls.Add(this.txtMotivo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmTituloBaixar";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Baixar Título - Weltalor";
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
