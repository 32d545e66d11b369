/*
 * Builds a run of equal titles for one customer and saves them in one call. The constructor looks
 * up the customer for the heading and the default due day, parses the fee passed in, proposes next
 * month as the first due date, and loads the classifications with a blank first entry.
 * btnGerar_Click asks for confirmation; Gerar then checks the value, turns the chosen
 * classification into a code (empty for none) and passes value, quantity, first date and day to
 * tituloDAO.InsereNTitulos as a ficha financeira. Errors are shown and leave the form open.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Generates a customer's monthly titles (ficha financeira): a number of titles of one value,
    /// labelled "1/n" to "n/n", the first due on the chosen date and the next ones on the chosen
    /// day of the following months (tituloDAO.InsereNTitulos).
    /// </summary>
    public class frmTitulos : FormCustom
    {
        /// <summary>
        /// Customer code from the caller, used for the lookup and for every title generated.
        /// </summary>
        private int cod_cli;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGerar;
        private Label lblCliente;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBoxCustom txtValor;
        private NumericUpDown nudQuantidade;
        private DateTimePickerCustom dtVencimento;
        private NumericUpDown nudDia;
        private ComboBoxCustom cbClassificacao;

        /// <summary>
        /// valor is the customer's monthly fee as typed on the customer form; it fills the value
        /// box.
        /// </summary>
        public frmTitulos(int cod_cli, string valor)
        {
            InitializeComponent();
            this.cod_cli = cod_cli;
            cliente objCliente = clienteDAO.retornaCliente(cod_cli.ToString());
            lblCliente.Text = objCliente == null ? "Cliente " + cod_cli : cod_cli + " - " + objCliente.Nome_cli;
            decimal v;
            // A value that does not parse leaves v at 0, so the box shows 0.00, and Gerar refuses
            // it until a value is typed.
            decimal.TryParse(valor, out v);
            txtValor.Text = v.ToString("0.00");

            // The due day follows the customer's payment day when set, else today's day.
            int dia = objCliente != null && objCliente.Dia_pgt_cli > 0 ? Math.Min(objCliente.Dia_pgt_cli, 31) : DateTime.Today.Day;
            nudDia.Value = dia;
            DateTime primeiro = DateTime.Today.AddMonths(1);
            // Next month on the chosen day, clamped to that month's length. Example: with day 31
            // and today 15 January in a non-leap year, the first due date is 28 February, while
            // nudDia keeps 31 for the following titles.
            dtVencimento.Value = new DateTime(primeiro.Year, primeiro.Month, Math.Min(dia, DateTime.DaysInMonth(primeiro.Year, primeiro.Month)));

            List<conta_classificacao> classificacoes = contaDAO.retornaClassificacoes();
            // A blank entry with code 0 heads the list so that no classification can be chosen.
            // Gerar turns code 0, or no selection at all, into an empty code.
            classificacoes.Insert(0, new conta_classificacao("0", string.Empty));
            cbClassificacao.DataSource = classificacoes;
            cbClassificacao.DisplayMember = "Desc_cc";
            cbClassificacao.ValueMember = "Cod_cc";
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnGerar_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Gerar " + nudQuantidade.Value + " título(s) de " + txtValor.DecimalValue.ToString("0.00") + "?", "Confirma",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                Gerar();
                MessageBox.Show("Títulos gerados com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        public void Gerar()
        {
            decimal valor = txtValor.DecimalValue;
            if (valor <= 0)
                throw new Exception("Valor inválido!");
            conta_classificacao classificacao = cbClassificacao.SelectedItem as conta_classificacao;
            string cod_cc = classificacao == null || classificacao.Cod_cc == 0 ? string.Empty : classificacao.Cod_cc.ToString();
            // The date is passed without its time part. Quantity and day come from the spinners,
            // which InitializeComponent holds to 1–120 and 1–31.
            tituloDAO.InsereNTitulos(cod_cli, cod_cc, dtVencimento.Value.Date, valor, (int)nudQuantidade.Value, (int)nudDia.Value,
                titulo.tipoDocumento.FichaFinanceira, 0);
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
            this.btnGerar = new ToolStripButton();
            this.lblCliente = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.txtValor = new TextBoxCustom();
            this.nudQuantidade = new NumericUpDown();
            this.dtVencimento = new DateTimePickerCustom();
            this.nudDia = new NumericUpDown();
            this.cbClassificacao = new ComboBoxCustom();
            ((ISupportInitialize)this.nudQuantidade).BeginInit();
            ((ISupportInitialize)this.nudDia).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnGerar });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(404, 40);
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnGerar.Name = "btnGerar";
            this.btnGerar.Text = "&Gerar";
            this.btnGerar.Click += new EventHandler(btnGerar_Click);
            this.lblCliente.Location = new Point(12, 50);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new Size(380, 18);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 82);
            this.label1.Text = "Valor de cada título:";
            this.txtValor.DecimalConverte = true;
            this.txtValor.DecimalFormat = "0.00";
            this.txtValor.Location = new Point(150, 78);
            this.txtValor.Name = "txtValor";
            this.txtValor.Size = new Size(100, 20);
            this.txtValor.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 112);
            this.label2.Text = "Quantidade:";
            this.nudQuantidade.Location = new Point(150, 108);
            this.nudQuantidade.Maximum = 120;
            this.nudQuantidade.Minimum = 1;
            this.nudQuantidade.Name = "nudQuantidade";
            this.nudQuantidade.Size = new Size(60, 20);
            this.nudQuantidade.TabIndex = 1;
            this.nudQuantidade.Value = 12;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 142);
            this.label3.Text = "Primeiro vencimento:";
            this.dtVencimento.Format = DateTimePickerFormat.Short;
            this.dtVencimento.Location = new Point(150, 138);
            this.dtVencimento.Name = "dtVencimento";
            this.dtVencimento.Size = new Size(100, 20);
            this.dtVencimento.TabIndex = 2;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 172);
            this.label4.Text = "Dia dos vencimentos:";
            this.nudDia.Location = new Point(150, 168);
            this.nudDia.Maximum = 31;
            this.nudDia.Minimum = 1;
            this.nudDia.Name = "nudDia";
            this.nudDia.Size = new Size(60, 20);
            this.nudDia.TabIndex = 3;
            this.nudDia.Value = 1;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 202);
            this.label5.Text = "Classificação:";
            this.cbClassificacao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbClassificacao.Location = new Point(150, 198);
            this.cbClassificacao.Name = "cbClassificacao";
            this.cbClassificacao.Size = new Size(240, 21);
            this.cbClassificacao.TabIndex = 4;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 236);
            this.Controls.AddRange(new Control[] { this.cbClassificacao, this.label5, this.nudDia, this.label4, this.dtVencimento, this.label3,
                this.nudQuantidade, this.label2, this.txtValor, this.label1, this.lblCliente, this.tlsMenu });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmTitulos";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Gerar Títulos - Weltalor";
            ((ISupportInitialize)this.nudQuantidade).EndInit();
            ((ISupportInitialize)this.nudDia).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
