/*
 * A Windows Forms dialog records payment of a receivable bill that the caller passes in, along
 * with a name that is handed on to the save call. On load it turns away bills that the bill object
 * reports as not alterable and warns about states already sent to the bank. It then fills the
 * currency and reserve combos and prefills the amount boxes from the bill. Calculos adds the five
 * amount boxes into the received label on every edit. The save button repeats that sum, checks it,
 * copies the values onto the bill and passes the bill to tituloDAO.SpPaga.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using BLL;
using System.Collections.Generic;
using AcessoBD;

namespace Telas
{
    public class frmTituloReceber : FormCustom
    {
        /// <summary>
        /// The bill being paid; btnGravar_Click writes the entered values onto it just before
        /// handing it to SpPaga.
        /// </summary>
        titulo objTitulo;
        /// <summary>
        /// Never read by the form itself; it is passed unchanged as the last argument of
        /// tituloDAO.SpPaga.
        /// </summary>
        string nome;
        private System.ComponentModel.IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGravar;
        private ToolStripLabel lblStt;
        private ToolStripLabel lblNTitulo;
        private TextBoxCustom txtDescricao;
        private Label label4;
        private TextBoxCustom txtBruto;
        private Label label3;
        private ComboBoxCustom cbMoeda;
        private DateTimePicker dtCredito;
        private Label label2;
        private Label label1;
        private TextBoxCustom txtDesconto;
        private Label label5;
        private TextBoxCustom txtMulta;
        private Label label6;
        private TextBoxCustom txtJuros;
        private Label label7;
        private Label label8;
        private TextBoxCustom txtTarifaExtra;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label;
        private Label label13;
        private Label label14;
        private ComboBoxCustom cbReserva;
        private Label label15;
        private Label lblRecebido;

        /// <summary>
        /// InitializeComponent must run first so the text boxes exist before handlers are attached.
        /// The bill is only stored here and is not read until Load.
        /// </summary>
        public frmTituloReceber(titulo objTitulo, string nome)
        {
            InitializeComponent();
            // Every amount box recalculates the total on each keystroke; setting the boxes in the
            // Load handler fires this too, before all of them are filled.
            txtBruto.TextChanged += new EventHandler(TextChange);
            txtDesconto.TextChanged += new EventHandler(TextChange);
            txtMulta.TextChanged += new EventHandler(TextChange);
            txtJuros.TextChanged += new EventHandler(TextChange);
            txtTarifaExtra.TextChanged += new EventHandler(TextChange);
            this.objTitulo = objTitulo;
            this.nome = nome;
        }

        /// <summary>
        /// Shared by all five amount boxes; sender and arguments are ignored, so any change
        /// recomputes the whole sum.
        /// </summary>
        private void TextChange(
            object sender, EventArgs e)
        {
            Calculos();
        }
        
        private void frmTituloReceber_Load(
            object sender, EventArgs e)
        {
            // A bill that is already paid or written off closes the form right away, and the
            // return keeps the combos and fields from being filled on a form that is closing.
            if (!objTitulo.podeAlterar())
            {
                MessageBox.Show("Título está pago ou baixado!\r\nNão é possível realizar o pagamento!",
                    "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            // These states only warn; the user may still record the payment.
            if (objTitulo.SitTitulo == titulo.situacaoTitulo.PDF)
                MessageBox.Show("Já foi gerado o PDF desse título!", "Atenção", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (objTitulo.SitTitulo == titulo.situacaoTitulo.Remessa)
                MessageBox.Show("Já foi gerado o arquivo REMESSA desse título!", "Atenção",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (objTitulo.SitTitulo == titulo.situacaoTitulo.Aguardando_Pagamento)
                MessageBox.Show("O banco já confirmou a entrada desse título!", "Atenção",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Neither combo is set from the bill's own data, so the save sends whichever currency
            // and reserve are selected when Gravar is pressed.
            cbMoeda.DataSource = AcessoBD.moedaDAO.getAll();
            cbMoeda.ValueMember = "cod_moeda";
            cbMoeda.DisplayMember = "desc_moeda";

            cbReserva.DataSource = AcessoBD.Reserva.getAll();
            cbReserva.ValueMember = "cod_reserva";
            cbReserva.DisplayMember = "desc_reserva";
            lblNTitulo.Text = "Nº Titulo " + objTitulo.Cod_t;
            txtBruto.Text = objTitulo.Vlr_bruto_t.ToString();
            // The box gets whatever obterDesconto returns. Because the total adds this value, it
            // lowers the total only when that value is negative.
            txtDesconto.Text = objTitulo.obterDesconto().ToString();
            // Fine and interest come out with two decimals, while bruto and discount keep the
            // default ToString format of the object's values.
            txtMulta.Text = objTitulo.getValorMulta(Configuracao.tituloMulta).ToString("N2");
            txtJuros.Text = objTitulo.getValorJuros(Configuracao.tituloJuros).ToString("N2");
            txtDescricao.Text = objTitulo.Descricao_t;
            // Runs once more after all boxes are set, so the total also reflects fields that had
            // no change event of their own.
            Calculos();
        }

        /// <summary>
        /// Display only: the label text is never read back, and btnGravar_Click recomputes the sum
        /// from the boxes itself. Example: bruto 50, multa typed as "abc", other boxes empty gives
        /// 50.
        /// </summary>
        private void Calculos()
        {
            decimal clcBruto, clcDesconto, clcMulta, clcJuros, clcTarifaExtra;
            // Each TryParse leaves zero on failure, so a blank or half-typed field never throws
            // while the user is editing; the label just shows the partial sum.
            decimal.TryParse(txtBruto.Text, out clcBruto);
            decimal.TryParse(txtDesconto.Text, out clcDesconto);
            decimal.TryParse(txtMulta.Text, out clcMulta);
            decimal.TryParse(txtJuros.Text, out clcJuros);
            decimal.TryParse(txtTarifaExtra.Text, out clcTarifaExtra);
            lblRecebido.Text = (clcBruto + clcDesconto + clcMulta + clcJuros + clcTarifaExtra).ToString();
        }

        /// <summary>
        /// Closes without saving; nothing typed into the boxes is copied onto the bill.
        /// </summary>
        private void btnSair_Click(
            object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnGravar_Click(
            object sender, EventArgs e)
        {
            decimal vlrBruto, vlrDesconto, vlrMulta, vlrJuros, vlrTarifaExtra;
            // A field that does not parse counts as zero instead of blocking the save, so a
            // mistyped fine or interest silently drops out of the received amount; only the bruto
            // and total checks below can catch it.
            decimal.TryParse(
                txtBruto.Text,
                out vlrBruto);
            decimal.TryParse(
                txtDesconto.Text,
                out vlrDesconto);
            decimal.TryParse(
                txtMulta.Text,
                out vlrMulta);
            decimal.TryParse(
                txtJuros.Text,
                out vlrJuros);
            decimal.TryParse(
                txtTarifaExtra.Text,
                out vlrTarifaExtra);
            // The discount field is added, not subtracted, so a discount must be typed as a
            // negative number to lower the total; the same sign rule holds in Calculos, so the
            // label matches what is saved. Example: 100 + (-10) + 2 + 1.5 + 0 = 93.5.
            decimal vlrRecebido = vlrBruto + vlrDesconto + vlrMulta + vlrJuros + vlrTarifaExtra;
            string erro = "";
            // Bruto is checked on its own because fine, interest or an extra fee could push the
            // total above zero even when bruto is zero.
            if(vlrBruto <= 0)
            {
                erro = "Valor Bruto Invalido\r\n";
            }
            // Both checks can fire at once; their messages build up in erro and are shown together
            // in one box.
            if(vlrRecebido <= 0)
            {
                erro += "Valor recebido Invalido\r\n";
            }
            if(string.IsNullOrEmpty(erro))
            {
                // The payment date is always today, no matter what the credit date picker holds.
                objTitulo.Dt_pagamento_t = DateTime.Now.Date;
                // The picker is never set from the bill in Load, so unless the user changes it, it
                // holds the date the form was created.
                objTitulo.Dt_credito_t = dtCredito.Value;
                objTitulo.Vlr_bruto_t = vlrBruto;
                objTitulo.Vlr_alteracao_t = vlrDesconto;
                // The altered value is bruto plus the signed discount, leaving out fine, interest
                // and the extra fee, which only enter the received total.
                objTitulo.Vlr_alterado_t = vlrBruto + vlrDesconto;
                objTitulo.Vlr_recebido_t = vlrRecebido;
                objTitulo.Descricao_t = txtDescricao.Text;
                // Convert.ToInt32 of a null SelectedValue gives zero, so an empty currency or
                // reserve list sends code zero.
                objTitulo.ObjMoeda.Cod_moeda = Convert.ToInt32(
                    cbMoeda.SelectedValue);
                // The payment type is always recorded as the name of the Dinheiro member, whatever
                // currency is picked.
                objTitulo.Tipo_pagamento_t = titulo.tipoPagamento.Dinheiro.ToString();
                try
                {
                    // The reserve code and nome go to the save call alongside the bill rather than
                    // being stored on it.
                    tituloDAO.SpPaga(
                        objTitulo,
                        Convert.ToInt32(
                            cbReserva.SelectedValue),
                        nome);
                    MessageBox.Show(
                        "Título pago com Sucesso!",
                        "Aviso",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    // The form closes only when the save succeeds; on an exception it stays open
                    // with the values kept so the user can try again.
                    Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(
                        ex.Message,
                        "Erro",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(
                    erro,
                    "Erro",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null here and only the base
        /// disposal does any work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. Tab order runs from the credit date through the five
        /// amount boxes left to right, then currency, reserve and description. The plus and equals
        /// labels between the boxes mirror the sum in Calculos. Only the two toolbar buttons and
        /// Load are wired here; the amount-box handlers are attached in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTituloReceber));
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnGravar = new ToolStripButton();
            this.lblStt = new ToolStripLabel();
            this.lblNTitulo = new ToolStripLabel();
            this.label4 = new Label();
            this.label3 = new Label();
            this.dtCredito = new DateTimePicker();
            this.label2 = new Label();
            this.label1 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.lblRecebido = new Label();
            this.cbReserva = new ComboBoxCustom();
            this.txtTarifaExtra = new TextBoxCustom();
            this.txtJuros = new TextBoxCustom();
            this.txtMulta = new TextBoxCustom();
            this.txtDesconto = new TextBoxCustom();
            this.txtDescricao = new TextBoxCustom();
            this.txtBruto = new TextBoxCustom();
            this.cbMoeda = new ComboBoxCustom();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlsMenu
            // 
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.ImeMode = ImeMode.NoControl;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] {
            this.btnSair,
            this.toolStripSeparator1,
            this.btnGravar,
            this.lblStt,
            this.lblNTitulo});
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(592, 68);
            this.tlsMenu.TabIndex = 5;
            // 
            // btnSair
            // 
            this.btnSair.Image = ((Image)(resources.GetObject("btnSair.Image")));
            this.btnSair.ImageScaling = ToolStripItemImageScaling.None;
            this.btnSair.ImageTransparentColor = Color.Magenta;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Size = new Size(52, 65);
            this.btnSair.Text = "&Sair";
            this.btnSair.TextAlign = ContentAlignment.BottomCenter;
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(this.btnSair_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            // 
            // btnGravar
            // 
            this.btnGravar.Image = ((Image)(resources.GetObject("btnGravar.Image")));
            this.btnGravar.ImageScaling = ToolStripItemImageScaling.None;
            this.btnGravar.ImageTransparentColor = Color.Magenta;
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new Size(52, 65);
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnGravar.Click += new EventHandler(this.btnGravar_Click);
            // 
            // lblStt
            // 
            this.lblStt.Alignment = ToolStripItemAlignment.Right;
            this.lblStt.Font = new Font("Segoe UI", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblStt.ForeColor = Color.Red;
            this.lblStt.Name = "lblStt";
            this.lblStt.Size = new Size(101, 65);
            this.lblStt.Text = "Recebimento";
            // 
            // lblNTitulo
            // 
            this.lblNTitulo.Font = new Font("Segoe UI", 14F);
            this.lblNTitulo.Name = "lblNTitulo";
            this.lblNTitulo.Size = new Size(87, 65);
            this.lblNTitulo.Text = "Titulo Nº";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(29, 318);
            this.label4.Name = "label4";
            this.label4.Size = new Size(58, 13);
            this.label4.TabIndex = 28;
            this.label4.Text = "Descrição:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(29, 142);
            this.label3.Name = "label3";
            this.label3.Size = new Size(35, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "Bruto:";
            // 
            // dtCredito
            // 
            this.dtCredito.Format = DateTimePickerFormat.Short;
            this.dtCredito.Location = new Point(104, 96);
            this.dtCredito.Name = "dtCredito";
            this.dtCredito.Size = new Size(88, 20);
            this.dtCredito.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(33, 218);
            this.label2.Name = "label2";
            this.label2.Size = new Size(43, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Moeda:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(29, 102);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Data Crédito:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(121, 142);
            this.label5.Name = "label5";
            this.label5.Size = new Size(52, 13);
            this.label5.TabIndex = 30;
            this.label5.Text = "Alteração";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(213, 142);
            this.label6.Name = "label6";
            this.label6.Size = new Size(36, 13);
            this.label6.TabIndex = 32;
            this.label6.Text = "Multa:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(305, 142);
            this.label7.Name = "label7";
            this.label7.Size = new Size(35, 13);
            this.label7.TabIndex = 34;
            this.label7.Text = "Juros:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(493, 142);
            this.label8.Name = "label8";
            this.label8.Size = new Size(56, 13);
            this.label8.TabIndex = 36;
            this.label8.Text = "Recebido:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(397, 142);
            this.label9.Name = "label9";
            this.label9.Size = new Size(64, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = "Tarifa Extra:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Microsoft Sans Serif", 20F);
            this.label10.Location = new Point(98, 152);
            this.label10.Name = "label10";
            this.label10.Size = new Size(30, 31);
            this.label10.TabIndex = 39;
            this.label10.Text = "+";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Microsoft Sans Serif", 20F);
            this.label11.Location = new Point(280, 152);
            this.label11.Name = "label11";
            this.label11.Size = new Size(30, 31);
            this.label11.TabIndex = 40;
            this.label11.Text = "+";
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Font = new Font("Microsoft Sans Serif", 20F);
            this.label.Location = new Point(189, 152);
            this.label.Name = "label";
            this.label.Size = new Size(30, 31);
            this.label.TabIndex = 41;
            this.label.Text = "+";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new Font("Microsoft Sans Serif", 20F);
            this.label13.Location = new Point(371, 152);
            this.label13.Name = "label13";
            this.label13.Size = new Size(30, 31);
            this.label13.TabIndex = 42;
            this.label13.Text = "+";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new Font("Microsoft Sans Serif", 20F);
            this.label14.Location = new Point(466, 152);
            this.label14.Name = "label14";
            this.label14.Size = new Size(30, 31);
            this.label14.TabIndex = 43;
            this.label14.Text = "=";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(33, 273);
            this.label15.Name = "label15";
            this.label15.Size = new Size(50, 13);
            this.label15.TabIndex = 44;
            this.label15.Text = "Reserva:";
            // 
            // lblRecebido
            // 
            this.lblRecebido.BorderStyle = BorderStyle.FixedSingle;
            this.lblRecebido.Location = new Point(496, 158);
            this.lblRecebido.Name = "lblRecebido";
            this.lblRecebido.Size = new Size(66, 20);
            this.lblRecebido.TabIndex = 45;
            this.lblRecebido.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbReserva
            // 
            this.cbReserva.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbReserva.FormattingEnabled = true;
            this.cbReserva.Location = new Point(89, 270);
            this.cbReserva.Name = "cbReserva";
            this.cbReserva.Size = new Size(108, 21);
            this.cbReserva.TabIndex = 8;
            // 
            // txtTarifaExtra
            // 
            this.txtTarifaExtra.Location = new Point(400, 158);
            this.txtTarifaExtra.Name = "txtTarifaExtra";
            this.txtTarifaExtra.Size = new Size(66, 20);
            this.txtTarifaExtra.TabIndex = 5;
            // 
            // txtJuros
            // 
            this.txtJuros.Location = new Point(308, 158);
            this.txtJuros.Name = "txtJuros";
            this.txtJuros.Size = new Size(66, 20);
            this.txtJuros.TabIndex = 4;
            // 
            // txtMulta
            // 
            this.txtMulta.Location = new Point(216, 158);
            this.txtMulta.Name = "txtMulta";
            this.txtMulta.Size = new Size(66, 20);
            this.txtMulta.TabIndex = 3;
            // 
            // txtDesconto
            // 
            this.txtDesconto.Location = new Point(124, 158);
            this.txtDesconto.Name = "txtDesconto";
            this.txtDesconto.Size = new Size(66, 20);
            this.txtDesconto.TabIndex = 2;
            // 
            // txtDescricao
            // 
            this.txtDescricao.Location = new Point(32, 334);
            this.txtDescricao.Multiline = true;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new Size(526, 110);
            this.txtDescricao.TabIndex = 9;
            // 
            // txtBruto
            // 
            this.txtBruto.Location = new Point(32, 158);
            this.txtBruto.Name = "txtBruto";
            this.txtBruto.Size = new Size(66, 20);
            this.txtBruto.TabIndex = 1;
            // 
            // cbMoeda
            // 
            this.cbMoeda.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMoeda.FormattingEnabled = true;
            this.cbMoeda.Location = new Point(82, 215);
            this.cbMoeda.Name = "cbMoeda";
            this.cbMoeda.Size = new Size(108, 21);
            this.cbMoeda.TabIndex = 7;
            // 
            // frmTituloReceber
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(592, 468);
            this.Controls.Add(this.lblRecebido);
            this.Controls.Add(this.cbReserva);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.txtTarifaExtra);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtJuros);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtMulta);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtDesconto);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtDescricao);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtBruto);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbMoeda);
            this.Controls.Add(this.dtCredito);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Name = "frmTituloReceber";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Receber Título - Weltalor";
            this.Load += new EventHandler(this.frmTituloReceber_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
