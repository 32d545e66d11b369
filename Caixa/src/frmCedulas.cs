/*
 * At construction the form builds one caption and box per note value from CedulaMoeda.getAll. It
 * adds a box for each other currency and a float box only when a currency list is given. Each note
 * box writes its parsed count onto the CedulaMoeda in its Tag, so TotalCedulas and the total label
 * both read from that one shared list. The caller shows the form as a dialog and then reads
 * Confirma, followed by TotalCedulas, Troco and Valores.
 */
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Caixa
{
    /// <summary>
    /// Counting of the cash drawer in notes and coins (CedulaMoeda): the quantity of each one,
    /// TotalCedulas their sum. Opening the register takes only the count (the opening float).
    /// Closing it also asks the amount of every other currency of the register and the float left
    /// for the next opening (Troco); Valores then holds each currency's informed amount, the cash
    /// currency with the count less the float, as ControlerCaixa.setCaixaFecha takes them.
    /// </summary>
    public class frmCedulas : FormCustom
    {
        private bool confirma;
        /// <summary>
        /// Loaded once per form; the counts typed are stored on these objects, not read back from
        /// the boxes.
        /// </summary>
        private readonly List<CedulaMoeda> cedulas = CedulaMoeda.getAll();
        private readonly List<TextBoxCustom> txtCedulas = new List<TextBoxCustom>();
        /// <summary>
        /// Boxes of the currencies other than cash, each with its moeda in Tag so that Valores can
        /// take the currency code from it.
        /// </summary>
        private readonly List<TextBoxCustom> txtMoedas = new List<TextBoxCustom>();
        private readonly moeda objDinheiro;
        /// <summary>
        /// Stays null when the form opens a register, which makes Troco read 0.
        /// </summary>
        private TextBoxCustom txtTroco;

        private Label lblTitulo;
        private Panel panelValores;
        private Label lblTotal;
        private ButtonPDVTouch btnOk;
        private ButtonPDVTouch btnCancelar;

        public bool Confirma { get => confirma; }

        public decimal TotalCedulas
        {
            // Example: 3 notes of R$ 50,00 and 2 of R$ 10,00 give 170,00.
            get { return cedulas.Sum(c => c.Valor * c.Quantidade); }
        }

        public decimal Troco
        {
            get { return txtTroco == null ? 0 : txtTroco.DecimalValue; }
        }

        public List<Tuple<int, decimal>> Valores
        {
            get
            {
                // Example: a count of 170,00 with a float of 50,00 records 120,00 for the cash
                // currency; the other currencies follow in the order their boxes were built.
                var l = new List<Tuple<int, decimal>>();
                // The float stays in the drawer: the cash taken out is the count less it.
                if (objDinheiro != null)
                    l.Add(new Tuple<int, decimal>(objDinheiro.Cod_moeda, TotalCedulas - Troco));
                foreach (TextBoxCustom t in txtMoedas)
                    l.Add(new Tuple<int, decimal>(((moeda)t.Tag).Cod_moeda, t.DecimalValue));
                return l;
            }
        }

        /// <param name="moedas">currencies of the register when closing it; null when opening</param>
        /// <param name="objDinheiro">the cash currency, counted in notes (closing)</param>
        public frmCedulas(string titulo, List<moeda> moedas, moeda objDinheiro)
        {
            InitializeComponent();
            RoundedBorder();
            setDegradeConfig();
            lblTitulo.Text = titulo;
            this.objDinheiro = objDinheiro;

            // Rows are stacked 44 pixels apart inside the scrolling panel, with 20 more between
            // groups.
            int y = 10;
            foreach (CedulaMoeda c in cedulas)
            {
                TextBoxCustom t = adicionaLinha("R$ " + c.Valor.ToString("#,##0.00") + " x", y, string.Empty);
                t.Tag = c;
                t.TextChanged += new EventHandler(txtCedula_TextChanged);
                txtCedulas.Add(t);
                y += 44;
            }
            if (moedas != null)
            {
                y += 20;
                // The cash currency is skipped because it is already counted in notes; with no
                // cash currency given, every currency gets a box.
                foreach (moeda m in moedas.Where(m => objDinheiro == null || m.Cod_moeda != objDinheiro.Cod_moeda))
                {
                    TextBoxCustom t = adicionaLinha(m.Desc_moeda + ":", y, "0,00");
                    // The currency boxes are read back through DecimalValue, with two decimal
                    // places.
                    t.DecimalConverte = true;
                    t.DecimalFormat = "0.00";
                    t.Tag = m;
                    txtMoedas.Add(t);
                    y += 44;
                }
                y += 20;
                txtTroco = adicionaLinha("Troco próximo caixa:", y, "0,00");
                txtTroco.DecimalConverte = true;
                txtTroco.DecimalFormat = "0.00";
            }
            // At least one note value is needed, since typing starts on the first note box.
            objControlFocus = txtCedulas[0];
            // Shows the starting total before anything is typed.
            atualizaTotal();
        }

        /// <summary>
        /// Adds a right-aligned caption at x 10 and a box at x 270 on row y, with the on-screen
        /// numeric keypad, and returns the box so the caller can set Tag, events and format.
        /// </summary>
        private TextBoxCustom adicionaLinha(string texto, int y, string valor)
        {
            Label l = new Label();
            l.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            l.Location = new Point(10, y);
            l.Size = new Size(250, 36);
            l.Text = texto;
            l.TextAlign = ContentAlignment.MiddleRight;
            l.BackColor = Color.Transparent;

            TextBoxCustom t = new TextBoxCustom();
            t.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            t.Location = new Point(270, y);
            t.Size = new Size(130, 36);
            t.TextAlign = HorizontalAlignment.Right;
            t.Cor = true;
            t.TabSend = true;
            t.Text = valor;
            t.setTecladoNumerico();
            t.setTecladoDireita();

            panelValores.Controls.Add(l);
            panelValores.Controls.Add(t);
            return t;
        }

        private void txtCedula_TextChanged(object sender, EventArgs e)
        {
            // Blank, non-numeric, zero or negative text all count as zero notes of that value.
            TextBoxCustom t = (TextBoxCustom)sender;
            int qtd;
            ((CedulaMoeda)t.Tag).Quantidade = int.TryParse(t.Text.Trim(), out qtd) && qtd > 0 ? qtd : 0;
            atualizaTotal();
        }

        private void atualizaTotal()
        {
            lblTotal.Text = "Dinheiro: R$ " + TotalCedulas.ToString("#,##0.00");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Leaving the focused box first rewrites its decimal text, so its value counts.
            btnOk.Focus();
            // Confirma stays false on every other way out, Cancelar and Esc included, which the
            // caller reads as giving up.
            confirma = true;
            Close();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Esc and F5 press the buttons, so they run the same handlers as a click.
                btnCancelar.PerformClick();
                return true;
            }
            else if (keyData == Keys.F5)
            {
                btnOk.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void InitializeComponent()
        {
            lblTitulo = new Label();
            panelValores = new Panel();
            lblTotal = new Label();
            btnOk = new ButtonPDVTouch();
            btnCancelar = new ButtonPDVTouch();
            SuspendLayout();

            lblTitulo.BackColor = Color.Transparent;
            lblTitulo.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitulo.Location = new Point(10, 10);
            lblTitulo.Size = new Size(680, 40);
            lblTitulo.TextAlign = ContentAlignment.MiddleCenter;

            panelValores.AutoScroll = true;
            panelValores.BackColor = Color.Transparent;
            panelValores.Location = new Point(10, 55);
            panelValores.Size = new Size(420, 520);

            lblTotal.BackColor = Color.Transparent;
            lblTotal.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTotal.Location = new Point(10, 580);
            lblTotal.Size = new Size(680, 40);
            lblTotal.TextAlign = ContentAlignment.MiddleCenter;

            btnCancelar.BackColor = btnOk.BackColor = Color.FromArgb(51, 51, 51);
            btnCancelar.ForeColor = btnOk.ForeColor = Color.White;
            btnCancelar.FlatStyle = btnOk.FlatStyle = FlatStyle.Flat;
            btnCancelar.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnOk.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancelar.Location = new Point(170, 630);
            btnOk.Location = new Point(360, 630);
            btnCancelar.Size = btnOk.Size = new Size(170, 60);
            btnCancelar.Text = "Cancelar";
            btnCancelar.Atalho = "ESC";
            btnOk.Text = "Ok";
            btnOk.Atalho = "F5";
            btnCancelar.Click += new EventHandler(btnCancelar_Click);
            btnOk.Click += new EventHandler(btnOk_Click);

            ClientSize = new Size(700, 705);
            Controls.Add(lblTitulo);
            Controls.Add(panelValores);
            Controls.Add(lblTotal);
            Controls.Add(btnCancelar);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "frmCedulas";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
