/*
 * Asks for a delivery fee for a district that is not yet registered, and registers the district
 * when the user confirms. The fee box starts with ControlerBairrosEntrega's default fee. Confirmar
 * runs Gravar and closes the dialog only if Gravar does not throw. Cancelar or Escape closes the
 * dialog without registering anything.
 */
using CTRL;
using CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Asked by the customer form when delivery is charged per district and the typed district is
    /// not known: confirming registers the district with its delivery fee (through
    /// ControlerBairrosEntrega, which keeps it for the rest of the session); Confirma tells the
    /// caller whether it was registered.
    /// </summary>
    public class frmClienteBairroNovo : FormCustom
    {
        private string bairro;

        /// <summary>
        /// Stays false until Gravar succeeds, so any other way of closing leaves Confirma false.
        /// </summary>
        private bool confirma;

        private IContainer components = null;

        private Label lblBairro;

        private Label label1;

        private TextBoxCustom txtTaxa;

        private Button btnConfirmar;

        private Button btnCancelar;

        public bool Confirma
        {
            get { return confirma; }
        }

        public frmClienteBairroNovo(string bairro)
        {
            InitializeComponent();
            this.bairro = bairro;
            lblBairro.Text = "O bairro \"" + bairro + "\" não está cadastrado.\r\nInforme a taxa de entrega para cadastrá-lo.";
            // Formats the default with two decimals in the current culture (a default of 5 shows
            // as "5.00"), which is the same culture that decimal.TryParse in Gravar reads back.
            txtTaxa.Text = ControlerBairrosEntrega.getControlerBairros().ValorPadrao.ToString("0.00");
            objControlFocus = txtTaxa;
        }

        /// <summary>
        /// Registers the district with the typed delivery fee. Throws when the fee is not a
        /// number of zero or more.
        /// </summary>
        public void Gravar()
        {
            decimal taxa;
            // Surrounding spaces are ignored and zero is accepted; text that is not a number, or a
            // negative number, is rejected.
            if (!decimal.TryParse(txtTaxa.Text.Trim(), out taxa) || taxa < 0)
                throw new Exception("Taxa de entrega inválida!");
            ControlerBairrosEntrega.getControlerBairros().addBairro(bairro, taxa);
            // Set after addBairro, so if registration throws, Confirma stays false.
            confirma = true;
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                // Reached only when Gravar did not throw; after an error the dialog stays open
                // with the typed fee so it can be corrected.
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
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
            this.lblBairro = new Label();
            this.label1 = new Label();
            this.txtTaxa = new TextBoxCustom();
            this.btnConfirmar = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            this.lblBairro.Font = new Font("Microsoft Sans Serif", 9.75f);
            this.lblBairro.Location = new Point(12, 12);
            this.lblBairro.Name = "lblBairro";
            this.lblBairro.Size = new Size(376, 40);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 67);
            this.label1.Name = "label1";
            this.label1.Text = "Taxa de entrega:";
            this.txtTaxa.DecimalConverte = true;
            this.txtTaxa.DecimalFormat = "0.00";
            this.txtTaxa.Location = new Point(110, 64);
            this.txtTaxa.Name = "txtTaxa";
            this.txtTaxa.Size = new Size(90, 20);
            this.txtTaxa.TabIndex = 0;
            this.txtTaxa.TextAlign = HorizontalAlignment.Right;
            this.btnConfirmar.Location = new Point(212, 100);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new Size(85, 25);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.Text = "Confirmar";
            this.btnConfirmar.Click += new EventHandler(btnConfirmar_Click);
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(303, 100);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(85, 25);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.Click += new EventHandler(btnCancelar_Click);
            this.AcceptButton = this.btnConfirmar;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(400, 137);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnConfirmar);
            this.Controls.Add(this.txtTaxa);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblBairro);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClienteBairroNovo";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Novo bairro - Weltalor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
