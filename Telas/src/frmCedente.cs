/*
 * Edits one boleto assignor record. The constructor fills the bank list, and Load fills the
 * payment method and reserve lists; in edit mode Load then fetches the record and copies it into
 * the controls through exibe. Every list item is written as "code - description", and codigoItem
 * reads the code back from the selection. Gravar checks the fields and copies them into the loaded
 * object or a new one. It inserts or updates depending on Cod_c, then keeps the result in
 * objCedente so that a later save updates the same record.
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
    /// Boleto assignor register: the bank account the boletos are issued on (bank, agency,
    /// account, assignor code, wallet, operation, remittance layout), the payment method and
    /// reserve their receipts go to, the fee charged per boleto and the extra text printed on
    /// them. Opened from the Cedente list of frmRetaguarda: Stt 1 edits the assignor whose code is
    /// Codigo_pesquisado, any other value starts a new one.
    /// </summary>
    public class frmCedente : FormCustom
    {
        /// <summary>
        /// Null while the form holds an unsaved assignor. Load sets it in edit mode and Gravar sets
        /// it after each save; Gravar treats null as the signal to require and assign a payment
        /// method.
        /// </summary>
        private cedente objCedente;

        private IContainer components = null;

        private ToolStrip tlsMenu;

        private ToolStripButton btnSair;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripButton btnGravar;

        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        private Label label5;

        private Label label6;

        private Label label7;

        private Label label8;

        private Label label9;

        private Label label10;

        private Label label11;

        private Label label12;

        private Label label13;

        private Label label14;

        private Label lblCodigo;

        private TextBoxCustom txtNome;

        private ComboBoxCustom cbBanco;

        private TextBoxCustom txtAgencia;

        private TextBoxCustom txtConta;

        private TextBoxCustom txtCodCedente;

        private TextBoxCustom txtCarteira;

        private TextBoxCustom txtOperacao;

        private ComboBox cbModeloRemessa;

        private ComboBoxCustom cbMoeda;

        private ComboBoxCustom cbReserva;

        private TextBoxCustom txtTarifa;

        private TextBoxCustom txtNumDias;

        private TextBox txtDescricaoAdd;

        public frmCedente()
        {
            InitializeComponent();
            // An enum member whose value is 1 becomes the item "1 - Name", so codigoItem reads 1
            // back from it and exibe can find it by the text "1".
            foreach (cedente.Bancos banco in Enum.GetValues(typeof(cedente.Bancos)))
                cbBanco.Items.Add(((int)banco).ToString() + " - " + banco.ToString());
        }

        private void frmCedente_Load(object sender, EventArgs e)
        {
            try
            {
                // Null entries in the returned list are skipped rather than added as items.
                foreach (moeda m in moedaDAO.retornaMoedas())
                    if (m != null)
                        cbMoeda.Items.Add(m.Cod_moeda.ToString() + " - " + m.Desc_moeda);
                foreach (DataRow row in Reserva.getAll().Rows)
                    cbReserva.Items.Add(row["cod_reserva"].ToString() + " - " + row["desc_reserva"].ToString());

                // The lists are filled first because exibe selects items in them by code.
                if (clsParametros.Stt == 1)
                {
                    objCedente = cedenteDAO.retornaUm(clsParametros.Codigo_pesquisado);
                    if (objCedente == null)
                    {
                        MessageBox.Show("Cedente não encontrado!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Returning right after Close keeps exibe from running with a null
                        // objCedente.
                        Close();
                        return;
                    }
                    exibe();
                }
                else
                    lblCodigo.Text = "Novo";
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void exibe()
        {
            lblCodigo.Text = objCedente.Cod_c.ToString();
            txtNome.Text = objCedente.Nome_c;
            cbBanco.setItemSubstring(((int)objCedente.Banco).ToString());
            txtAgencia.Text = objCedente.Agencia_c;
            txtConta.Text = objCedente.Conta_corrente_c;
            txtCodCedente.Text = objCedente.Cod_cedente_c;
            txtCarteira.Text = objCedente.Carteira;
            txtOperacao.Text = objCedente.Operacao;
            cbModeloRemessa.Text = objCedente.Modelo_remessa_c;
            if (objCedente.ObjMoeda != null)
                cbMoeda.setItemSubstring(objCedente.ObjMoeda.Cod_moeda.ToString());
            // The update of an assignor keeps its payment method, so it is only chosen for a new one.
            cbMoeda.Enabled = false;
            cbReserva.setItemSubstring(objCedente.Cod_reserva.ToString());
            // A fee of 2.5 is shown as "2.50", using the current culture's decimal separator.
            txtTarifa.Text = objCedente.Tarifa_titulo_c.ToString("0.00");
            txtNumDias.Text = objCedente.Num_dias_c.ToString();
            txtDescricaoAdd.Text = objCedente.Descricao_add_c;
        }

        /// <summary>
        /// The code in front of " - " of the selected item, 0 when nothing is selected.
        /// </summary>
        private static int codigoItem(ComboBox combo)
        {
            // When TryParse fails it leaves codigo at 0, so a malformed item counts the same as no
            // selection. For example, "12 - Caixa" gives 12 and "x - y" gives 0.
            int codigo = 0;
            if (combo.SelectedItem != null)
                int.TryParse(combo.SelectedItem.ToString().Split(' ')[0], out codigo);
            return codigo;
        }

        /// <summary>
        /// Saves the assignor from the fields (insert when new, update otherwise). Throws with the
        /// reason when a field is invalid.
        /// </summary>
        public void Gravar()
        {
            // The checks run in this order and the first failure throws, so the message names only
            // the first bad field. Nothing is written to the record until every check passes.
            if (txtNome.Text.Trim() == string.Empty)
                throw new Exception("Informe o nome do cedente!");
            if (cbBanco.SelectedIndex < 0)
                throw new Exception("Informe o banco!");
            if (txtAgencia.Text.Trim() == string.Empty || txtConta.Text.Trim() == string.Empty)
                throw new Exception("Informe a agência e a conta corrente!");
            long convenio;
            // The assignor code is also the agreement number of the boletos, a number.
            if (!long.TryParse(txtCodCedente.Text.Trim(), out convenio))
                throw new Exception("Código do cedente inválido!");
            if (cbModeloRemessa.Text.Trim() == string.Empty)
                throw new Exception("Informe o modelo da remessa!");
            int cod_moeda = codigoItem(cbMoeda);
            // The payment method is required only for a new assignor; on an update cbMoeda is
            // disabled and its value is not used.
            if (objCedente == null && cod_moeda == 0)
                throw new Exception("Informe a moeda!");
            int cod_reserva = codigoItem(cbReserva);
            if (cod_reserva == 0)
                throw new Exception("Informe a reserva!");
            decimal tarifa = 0;
            // An empty fee means 0, but text that is present must parse in the current culture;
            // "abc", for example, throws.
            if (txtTarifa.Text.Trim() != string.Empty && !decimal.TryParse(txtTarifa.Text.Trim(), out tarifa))
                throw new Exception("Tarifa inválida!");
            int numDias = 0;
            if (txtNumDias.Text.Trim() != string.Empty && !int.TryParse(txtNumDias.Text.Trim(), out numDias))
                throw new Exception("Número de dias inválido!");

            // Reusing the loaded object keeps Cod_c and the payment method, which this form does
            // not change on an update.
            cedente c = objCedente ?? new cedente();
            c.Nome_c = txtNome.Text.Trim();
            c.Banco = EnumHelper.FromInt<cedente.Bancos>(codigoItem(cbBanco));
            c.Agencia_c = txtAgencia.Text.Trim();
            c.Conta_corrente_c = txtConta.Text.Trim();
            c.Cod_cedente_c = txtCodCedente.Text.Trim();
            c.Carteira = txtCarteira.Text.Trim();
            c.Operacao = txtOperacao.Text.Trim();
            c.Modelo_remessa_c = cbModeloRemessa.Text.Trim();
            if (objCedente == null)
                c.ObjMoeda = moedaDAO.retornaMoeda(cod_moeda.ToString());
            c.Cod_reserva = cod_reserva;
            c.Tarifa_titulo_c = tarifa;
            c.Num_dias_c = numDias;
            c.Descricao_add_c = txtDescricaoAdd.Text;

            // Cod_c of 0 marks a record that was never stored. After the insert, the new code from
            // LastId is written back so that a second save of this form updates instead of
            // inserting again.
            if (c.Cod_c == 0)
            {
                cedenteDAO.Insert(c);
                c.Cod_c = clsAcessoDados.LastId();
                cbMoeda.Enabled = false;
            }
            else
                cedenteDAO.Update(c);

            // Keeping c sends later saves to Update and skips the payment method.
            objCedente = c;
            lblCodigo.Text = c.Cod_c.ToString();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                MessageBox.Show("Cedente gravado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The form closes only after a successful save; when Gravar throws, the form stays
                // open with the entered values and the message is shown.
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
            // During finalization (disposing false) only the base class disposes.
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.lblCodigo = new Label();
            this.txtNome = new TextBoxCustom();
            this.cbBanco = new ComboBoxCustom();
            this.txtAgencia = new TextBoxCustom();
            this.txtConta = new TextBoxCustom();
            this.txtCodCedente = new TextBoxCustom();
            this.txtCarteira = new TextBoxCustom();
            this.txtOperacao = new TextBoxCustom();
            this.cbModeloRemessa = new ComboBox();
            this.cbMoeda = new ComboBoxCustom();
            this.cbReserva = new ComboBoxCustom();
            this.txtTarifa = new TextBoxCustom();
            this.txtNumDias = new TextBoxCustom();
            this.txtDescricaoAdd = new TextBox();
            this.tlsMenu.SuspendLayout();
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
            this.tlsMenu.Size = new Size(560, 40);
            this.tlsMenu.TabIndex = 20;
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
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 58);
            this.label1.Name = "label1";
            this.label1.Text = "Código:";
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.lblCodigo.Location = new Point(130, 57);
            this.lblCodigo.Name = "lblCodigo";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 88);
            this.label2.Name = "label2";
            this.label2.Text = "Nome:";
            this.txtNome.Location = new Point(130, 85);
            this.txtNome.MaxLength = 100;
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new Size(410, 20);
            this.txtNome.TabIndex = 0;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 118);
            this.label3.Name = "label3";
            this.label3.Text = "Banco:";
            this.cbBanco.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBanco.Location = new Point(130, 115);
            this.cbBanco.Name = "cbBanco";
            this.cbBanco.Size = new Size(180, 21);
            this.cbBanco.TabIndex = 1;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 148);
            this.label4.Name = "label4";
            this.label4.Text = "Agência (com dígito):";
            this.txtAgencia.Location = new Point(130, 145);
            this.txtAgencia.MaxLength = 10;
            this.txtAgencia.Name = "txtAgencia";
            this.txtAgencia.Size = new Size(100, 20);
            this.txtAgencia.TabIndex = 2;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(250, 148);
            this.label5.Name = "label5";
            this.label5.Text = "Conta corrente:";
            this.txtConta.Location = new Point(340, 145);
            this.txtConta.MaxLength = 20;
            this.txtConta.Name = "txtConta";
            this.txtConta.Size = new Size(120, 20);
            this.txtConta.TabIndex = 3;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 178);
            this.label6.Name = "label6";
            this.label6.Text = "Código cedente:";
            this.txtCodCedente.Location = new Point(130, 175);
            this.txtCodCedente.MaxLength = 20;
            this.txtCodCedente.Name = "txtCodCedente";
            this.txtCodCedente.Size = new Size(120, 20);
            this.txtCodCedente.TabIndex = 4;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 208);
            this.label7.Name = "label7";
            this.label7.Text = "Carteira:";
            this.txtCarteira.Location = new Point(130, 205);
            this.txtCarteira.MaxLength = 5;
            this.txtCarteira.Name = "txtCarteira";
            this.txtCarteira.Size = new Size(60, 20);
            this.txtCarteira.TabIndex = 5;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(210, 208);
            this.label8.Name = "label8";
            this.label8.Text = "Operação:";
            this.txtOperacao.Location = new Point(275, 205);
            this.txtOperacao.MaxLength = 5;
            this.txtOperacao.Name = "txtOperacao";
            this.txtOperacao.Size = new Size(60, 20);
            this.txtOperacao.TabIndex = 6;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(12, 238);
            this.label9.Name = "label9";
            this.label9.Text = "Modelo remessa:";
            // A layout name containing 240 gives CNAB240 remittances, any other CNAB400.
            this.cbModeloRemessa.Items.AddRange(new object[]
            {
                "CNAB240",
                "CNAB400"
            });
            this.cbModeloRemessa.Location = new Point(130, 235);
            this.cbModeloRemessa.MaxLength = 20;
            this.cbModeloRemessa.Name = "cbModeloRemessa";
            this.cbModeloRemessa.Size = new Size(120, 21);
            this.cbModeloRemessa.TabIndex = 7;
            this.label10.AutoSize = true;
            this.label10.Location = new Point(12, 268);
            this.label10.Name = "label10";
            this.label10.Text = "Moeda:";
            this.cbMoeda.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMoeda.Location = new Point(130, 265);
            this.cbMoeda.Name = "cbMoeda";
            this.cbMoeda.Size = new Size(180, 21);
            this.cbMoeda.TabIndex = 8;
            this.label11.AutoSize = true;
            this.label11.Location = new Point(12, 298);
            this.label11.Name = "label11";
            this.label11.Text = "Reserva:";
            this.cbReserva.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbReserva.Location = new Point(130, 295);
            this.cbReserva.Name = "cbReserva";
            this.cbReserva.Size = new Size(180, 21);
            this.cbReserva.TabIndex = 9;
            this.label12.AutoSize = true;
            this.label12.Location = new Point(12, 328);
            this.label12.Name = "label12";
            this.label12.Text = "Tarifa por título:";
            this.txtTarifa.DecimalConverte = true;
            this.txtTarifa.DecimalFormat = "0.00";
            this.txtTarifa.Location = new Point(130, 325);
            this.txtTarifa.Name = "txtTarifa";
            this.txtTarifa.Size = new Size(80, 20);
            this.txtTarifa.TabIndex = 10;
            this.txtTarifa.TextAlign = HorizontalAlignment.Right;
            this.label13.AutoSize = true;
            this.label13.Location = new Point(230, 328);
            this.label13.Name = "label13";
            this.label13.Text = "Número de dias:";
            this.txtNumDias.Location = new Point(330, 325);
            this.txtNumDias.Name = "txtNumDias";
            this.txtNumDias.Size = new Size(50, 20);
            this.txtNumDias.TabIndex = 11;
            this.txtNumDias.TextAlign = HorizontalAlignment.Right;
            this.txtDescricaoAdd.Location = new Point(130, 355);
            this.txtDescricaoAdd.MaxLength = 255;
            this.txtDescricaoAdd.Multiline = true;
            this.txtDescricaoAdd.Name = "txtDescricaoAdd";
            this.txtDescricaoAdd.Size = new Size(410, 60);
            this.txtDescricaoAdd.TabIndex = 12;
            this.label14.AutoSize = true;
            this.label14.Location = new Point(12, 358);
            this.label14.Name = "label14";
            this.label14.Text = "Descrição adicional:";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(560, 430);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtDescricaoAdd);
            this.Controls.Add(this.txtNumDias);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtTarifa);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cbReserva);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.cbMoeda);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cbModeloRemessa);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtOperacao);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtCarteira);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtCodCedente);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtConta);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtAgencia);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbBanco);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtNome);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmCedente";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cedente - Weltalor";
            this.Load += new EventHandler(frmCedente_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
