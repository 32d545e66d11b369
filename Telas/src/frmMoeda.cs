/*
 * Loads, edits and saves a payment method record through moedaDAO. The Load handler reads
 * clsParametros.Stt and Codigo_pesquisado to choose between editing and a new record. exibe copies
 * the record into the fields. Gravar validates the fields, copies them back into the same object
 * or a new one and inserts or updates by whether the code is still zero.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Payment method register, opened from the Moedas list of frmRetaguarda: Stt 1 edits the
    /// method whose code is Codigo_pesquisado, any other value starts a new one.
    /// </summary>
    public class frmMoeda : FormCustom
    {
        /// <summary>
        /// Null for a new method until the first save; Gravar then keeps the saved object, so
        /// saving again updates instead of inserting a second record.
        /// </summary>
        private moeda objMoeda;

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

        private Label lblCodigo;

        private Label lblAlteracao;

        private TextBoxCustom txtDescricao;

        private ComboBoxCustom cbSAT;

        private ComboBox cbFuncao;

        private TextBoxCustom txtAlteracao;

        private CheckBox ckbAtivo;

        public frmMoeda()
        {
            InitializeComponent();
            // New methods start active; exibe overwrites this when editing.
            ckbAtivo.Checked = true;
        }

        private void frmMoeda_Load(object sender, EventArgs e)
        {
            try
            {
                if (clsParametros.Stt == 1)
                {
                    // Parsing to int and back drops leading zeros and spaces, e.g. "007" becomes
                    // "7"; a non-numeric code throws and the catch shows it.
                    objMoeda = moedaDAO.retornaMoeda(int.Parse(clsParametros.Codigo_pesquisado).ToString());
                    if (objMoeda == null)
                    {
                        // When the code is not found the form closes before it is shown.
                        MessageBox.Show("Moeda não encontrada!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            lblCodigo.Text = objMoeda.Cod_moeda.ToString();
            txtDescricao.Text = objMoeda.Desc_moeda;
            cbSAT.setItemSubstring(objMoeda.Cod_sat);
            cbFuncao.Text = objMoeda.SitefFuncao;
            // Always two decimals, e.g. 5 shows as 5.00 with the decimal separator of the current
            // culture.
            txtAlteracao.Text = objMoeda.Alteracao.ToString("0.00");
            ckbAtivo.Checked = objMoeda.Ativo;
        }

        /// <summary>
        /// Saves the payment method from the fields, inserting it when new (its code is then set)
        /// or updating it. Throws with the reason when a field is invalid.
        /// </summary>
        public void Gravar()
        {
            string descricao = txtDescricao.Text.Trim();
            if (descricao == string.Empty)
                throw new Exception("Informe a descrição da moeda!");
            if (cbSAT.SelectedIndex < 0)
                throw new Exception("Informe o código SAT/NFC-e da moeda!");
            decimal alteracao = 0;
            // A blank field means zero; text that does not parse in the current culture, such as
            // "abc", throws.
            if (txtAlteracao.Text.Trim() != string.Empty && !decimal.TryParse(txtAlteracao.Text.Trim(), out alteracao))
                throw new Exception("Alteração inválida!");

            moeda m = objMoeda ?? new moeda();
            m.Desc_moeda = descricao;
            // Every cbSAT item starts with a two-digit code, the length passed here.
            m.Cod_sat = cbSAT.getTextSubstring(2);
            // The TEF function is a SiTEF function number or one of the integration names.
            m.SitefFuncao = cbFuncao.Text.Trim();
            m.Alteracao = alteracao;
            m.Ativo = ckbAtivo.Checked;

            // A code of zero marks a record not yet stored.
            if (m.Cod_moeda == 0)
                moedaDAO.Insert(m);
            else
                moedaDAO.Update(m);

            objMoeda = m;
            lblCodigo.Text = m.Cod_moeda.ToString();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                // Reached only when Gravar did not throw; on a validation error the form stays
                // open with the typed values.
                MessageBox.Show("Moeda gravada com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            this.lblCodigo = new Label();
            this.lblAlteracao = new Label();
            this.txtDescricao = new TextBoxCustom();
            this.cbSAT = new ComboBoxCustom();
            this.cbFuncao = new ComboBox();
            this.txtAlteracao = new TextBoxCustom();
            this.ckbAtivo = new CheckBox();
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
            this.tlsMenu.Size = new Size(430, 40);
            this.tlsMenu.TabIndex = 10;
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
            this.label2.Text = "Descrição:";
            this.txtDescricao.Location = new Point(130, 85);
            this.txtDescricao.MaxLength = 50;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new Size(280, 20);
            this.txtDescricao.TabIndex = 0;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 118);
            this.label3.Name = "label3";
            this.label3.Text = "Código SAT/NFC-e:";
            // The fiscal payment codes of the SAT and NFC-e layouts.
            this.cbSAT.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSAT.Items.AddRange(new object[]
            {
                "01 - Dinheiro",
                "02 - Cheque",
                "03 - Cartão de Crédito",
                "04 - Cartão de Débito",
                "05 - Crédito Loja",
                "10 - Vale Alimentação",
                "11 - Vale Refeição",
                "12 - Vale Presente",
                "13 - Vale Combustível",
                "15 - Boleto Bancário",
                "16 - Depósito Bancário",
                "17 - PIX",
                "18 - Transferência",
                "19 - Fidelidade",
                "90 - Sem pagamento",
                "99 - Outros"
            });
            this.cbSAT.Location = new Point(130, 115);
            this.cbSAT.Name = "cbSAT";
            this.cbSAT.Size = new Size(280, 21);
            this.cbSAT.TabIndex = 1;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 148);
            this.label4.Name = "label4";
            this.label4.Text = "Função TEF:";
            // Empty: not paid through TEF. A number is the SiTEF function (2 debit, 3 credit, 122
            // PIX); CARTDIGI the digital wallet; PIX and SmartTEF the integrated payments.
            this.cbFuncao.Items.AddRange(new object[]
            {
                "",
                "2",
                "3",
                "122",
                "CARTDIGI",
                "PIX",
                "SmartTEF"
            });
            this.cbFuncao.Location = new Point(130, 145);
            this.cbFuncao.MaxLength = 10;
            this.cbFuncao.Name = "cbFuncao";
            this.cbFuncao.Size = new Size(120, 21);
            this.cbFuncao.TabIndex = 2;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 178);
            this.label5.Name = "label5";
            this.label5.Text = "Alteração %:";
            this.txtAlteracao.DecimalConverte = true;
            this.txtAlteracao.DecimalFormat = "0.00";
            this.txtAlteracao.Location = new Point(130, 175);
            this.txtAlteracao.Name = "txtAlteracao";
            this.txtAlteracao.Size = new Size(80, 20);
            this.txtAlteracao.TabIndex = 3;
            this.txtAlteracao.TextAlign = HorizontalAlignment.Right;
            this.lblAlteracao.Location = new Point(215, 172);
            this.lblAlteracao.Name = "lblAlteracao";
            this.lblAlteracao.Size = new Size(200, 30);
            this.lblAlteracao.Text = "Acréscimo (+) ou desconto (-) nos pagamentos à vista";
            this.ckbAtivo.AutoSize = true;
            this.ckbAtivo.Location = new Point(130, 208);
            this.ckbAtivo.Name = "ckbAtivo";
            this.ckbAtivo.TabIndex = 4;
            this.ckbAtivo.Text = "Ativo";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(430, 245);
            this.Controls.Add(this.ckbAtivo);
            this.Controls.Add(this.lblAlteracao);
            this.Controls.Add(this.txtAlteracao);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbFuncao);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbSAT);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDescricao);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMoeda";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Moeda - Weltalor";
            this.Load += new EventHandler(frmMoeda_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
