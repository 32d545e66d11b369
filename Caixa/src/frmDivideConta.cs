/*
 * A small modal prompt for a whole number. The caller builds it with a title, shows it as a
 * dialog, and then reads Confirma and Numero. Ok, F5 and Enter all end in btnOk_Click, which
 * parses the box; Cancelar and Esc close the form with Confirma left false.
 */
using CustomControls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Caixa
{
    /// <summary>
    /// Asks a whole number under the given title: in how many ways the bill is split, how many
    /// labels are printed, how many instalments. Confirma tells whether the user confirmed (F5 /
    /// Enter / Ok) or gave up (Esc / Cancelar); Numero is the number typed, 0 when it was not a
    /// whole number.
    /// </summary>
    public class frmDivideConta : FormCustom
    {
        private bool confirma;
        private int numero;

        private Label lblTitulo;
        private TextBoxCustom txtNumero;
        private ButtonPDVTouch btnOk;
        private ButtonPDVTouch btnCancelar;

        public bool Confirma { get => confirma; }
        public int Numero { get => numero; }

        public frmDivideConta(string titulo)
        {
            InitializeComponent();
            RoundedBorder();
            setDegradeConfig();
            lblTitulo.Text = titulo;
            txtNumero.setTecladoNumerico();
            objControlFocus = txtNumero;
            if (Configuracao.touchScreen)
            {
                // Room under the box for the on-screen keypad.
                btnOk.Top = btnCancelar.Top = 400;
                // The form grows to 480 pixels high so the buttons, moved down, stay inside it.
                ClientSize = new Size(ClientSize.Width, 480);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The parse result is not checked: "abc" or an empty box leaves Numero at 0 with
            // Confirma true, so callers also test Numero <= 0.
            int.TryParse(txtNumero.Text.Trim(), out numero);
            confirma = true;
            Close();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        // The on-screen keypad's OK arrives as the box's Enter.
        private void txtNumero_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // SuppressKeyPress keeps the Enter from reaching the box as a character.
                e.Handled = e.SuppressKeyPress = true;
                btnOk.PerformClick();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                btnCancelar.PerformClick();
                return true;
            }
            else if (keyData == Keys.F5 || keyData == Keys.Enter)
            {
                // Enter confirms here just as F5 does.
                btnOk.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void InitializeComponent()
        {
            lblTitulo = new Label();
            txtNumero = new TextBoxCustom();
            btnOk = new ButtonPDVTouch();
            btnCancelar = new ButtonPDVTouch();
            SuspendLayout();

            lblTitulo.BackColor = Color.Transparent;
            lblTitulo.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTitulo.Location = new Point(20, 20);
            lblTitulo.Size = new Size(360, 40);
            lblTitulo.TextAlign = ContentAlignment.MiddleCenter;

            txtNumero.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtNumero.Location = new Point(120, 70);
            txtNumero.Size = new Size(160, 38);
            txtNumero.TextAlign = HorizontalAlignment.Center;
            txtNumero.MaxLength = 6;
            txtNumero.Cor = true;
            txtNumero.KeyDown += new KeyEventHandler(txtNumero_KeyDown);

            btnOk.BackColor = Color.FromArgb(51, 51, 51);
            btnOk.ForeColor = Color.White;
            btnOk.FlatStyle = FlatStyle.Flat;
            btnOk.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnOk.Location = new Point(210, 130);
            btnOk.Size = new Size(170, 60);
            btnOk.Text = "Ok";
            btnOk.Atalho = "F5";
            btnOk.Click += new EventHandler(btnOk_Click);

            btnCancelar.BackColor = Color.FromArgb(51, 51, 51);
            btnCancelar.ForeColor = Color.White;
            btnCancelar.FlatStyle = FlatStyle.Flat;
            btnCancelar.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancelar.Location = new Point(20, 130);
            btnCancelar.Size = new Size(170, 60);
            btnCancelar.Text = "Cancelar";
            btnCancelar.Atalho = "ESC";
            btnCancelar.Click += new EventHandler(btnCancelar_Click);

            ClientSize = new Size(400, 210);
            Controls.Add(lblTitulo);
            Controls.Add(txtNumero);
            Controls.Add(btnOk);
            Controls.Add(btnCancelar);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "frmDivideConta";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
