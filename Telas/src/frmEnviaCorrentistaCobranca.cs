/*
 * Lists the account holders whose balance is negative, lets the user check which to bill, and
 * e-mails the checked ones a statement PDF for the chosen period, plus a title and its slip when
 * an issuer is picked. Carrega fills objCorrentistas and the list view in the same order, so an
 * item's Index is the position of its customer; getMarcados, exibeTotal and Envia all depend on
 * that alignment. Envia prepares each customer separately, records the outcome in the Situação
 * column, and hands every prepared customer to one ControlerEmail batch whose Resultado the send
 * button then shows.
 */
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Billing of the account holders (correntistas) who owe: for each one chosen, the statement
    /// of the period is written to PDF and, when an issuer is chosen, a title of the debt
    /// (CobrancaCorrentista, documented by the last account movement, so the same debt is not
    /// billed twice) is created with its slip; both files are e-mailed to the customer. Paying
    /// that title credits the customer's account (titulo.BaixaCorrentista).
    /// </summary>
    public class frmEnviaCorrentistaCobranca : FormCustom
    {
        /// <summary>
        /// Kept parallel to lstCorrentistas.Items; it starts empty so getMarcados works before any
        /// load.
        /// </summary>
        private List<cliente> objCorrentistas = new List<cliente>();
        /// <summary>
        /// Combo entry i maps to objCedentes[i - 1], because entry 0 is the statement-only choice.
        /// </summary>
        private List<cedente> objCedentes;
        /// <summary>
        /// Assigned only once Envia reaches sending; btnEnviar_Click reads Resultado right after
        /// Envia returns.
        /// </summary>
        private ControlerEmail objEmail;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnEnviar;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private DateTimePickerCustom dtInicial;
        private DateTimePickerCustom dtFinal;
        private Button btnCarregar;
        private DateTimePickerCustom dtVencimento;
        private ComboBoxCustom cbCedente;
        private TextBoxCustom txtAssunto;
        private TextBoxCustom txtCorpoEmail;
        private ListView lstCorrentistas;
        private CheckBox ckbTodos;
        private Label lblTotal;

        public frmEnviaCorrentistaCobranca()
        {
            InitializeComponent();
            // The defaults cover the whole previous calendar month: the first day of this month
            // minus one month, up to the first day of this month minus one day.
            dtInicial.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            dtFinal.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(-1);
            dtVencimento.Value = DateTime.Today.AddDays(10);
            objCedentes = cedenteDAO.getAllList();
            // First entry: statement only, no title and no slip.
            cbCedente.Items.Add("(somente extrato)");
            foreach (cedente c in objCedentes)
                cbCedente.Items.Add(c.Nome_c);
            cbCedente.SelectedIndex = 0;
            txtAssunto.Text = "Extrato correntista";
            txtCorpoEmail.Text = Configuracao.getConfigLocal(Configuracao.Local.EMAIL_BOLETO);
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCarregar_Click(object sender, EventArgs e)
        {
            try
            {
                Carrega();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Account holders whose balance is negative, all checked.
        /// </summary>
        public void Carrega()
        {
            // A negative Saldo is a debt, so it is shown negated; a Saldo of -150.5 is listed as
            // 150.50.
            objCorrentistas = clienteDAO.CorrentistaSaldo().Where(c => c.Saldo < 0).ToList();
            lstCorrentistas.Items.Clear();
            foreach (cliente c in objCorrentistas)
            {
                ListViewItem item = new ListViewItem(new string[]
                {
                    c.Cod_cli.ToString(),
                    c.Nome_cli,
                    c.getEmails(),
                    (-c.Saldo).ToString("0.00"),
                    c.Ultimo_pagamento == DateTime.MinValue ? string.Empty : util.FormtaDataTela(c.Ultimo_pagamento),
                    string.Empty
                });
                // Only customers with an e-mail start checked, since Envia would reject the others
                // anyway.
                item.Checked = !string.IsNullOrEmpty(c.getEmails());
                lstCorrentistas.Items.Add(item);
            }
            exibeTotal();
        }

        private void exibeTotal()
        {
            List<cliente> marcados = getMarcados();
            // Adds the debts of the checked rows as positive amounts.
            lblTotal.Text = "Correntistas: " + marcados.Count + "    Total: " + marcados.Sum(c => -c.Saldo).ToString("0.00");
        }

        private List<cliente> getMarcados()
        {
            List<cliente> lista = new List<cliente>();
            foreach (ListViewItem item in lstCorrentistas.Items)
            {
                if (item.Checked)
                    lista.Add(objCorrentistas[item.Index]);
            }
            return lista;
        }

        private void ckbTodos_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstCorrentistas.Items)
                item.Checked = ckbTodos.Checked;
        }

        private void lstCorrentistas_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            exibeTotal();
        }

        private void btnEnviar_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Enviar a cobrança para " + getMarcados().Count + " correntista(s)?", "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // The body is saved before sending so the constructor can prefill it the next time
                // the form opens.
                Configuracao.setConfigLocal(Configuracao.Local.EMAIL_BOLETO, txtCorpoEmail.Text);
                Cursor = Cursors.WaitCursor;
                Envia();
                MessageBoxHelper.ShowAviso(objEmail.Resultado);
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
        /// Prepares the attachments of each checked account holder (statement, and title with slip
        /// when an issuer is chosen) and e-mails them. A customer whose preparation fails gets the
        /// error on its line and is not e-mailed.
        /// </summary>
        public void Envia()
        {
            List<cliente> marcados = getMarcados();
            if (marcados.Count == 0)
                throw new Exception("Nenhum correntista selecionado!");
            // Combo index 2 selects objCedentes[1]; index 0 gives null, meaning statement only.
            cedente objCedente = cbCedente.SelectedIndex > 0 ? objCedentes[cbCedente.SelectedIndex - 1] : null;
            string pasta = Path.Combine(Configuracao.pathData, "Correntista");
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(pasta);

            List<cliente> enviar = new List<cliente>();
            foreach (cliente c in marcados)
            {
                // IndexOf matches by reference, which finds the row built from this same customer
                // object.
                ListViewItem item = lstCorrentistas.Items[objCorrentistas.IndexOf(c)];
                try
                {
                    if (string.IsNullOrEmpty(c.getEmails()))
                        throw new Exception("Email não preenchido");
                    // Named from the customer code and both period ends as yyyyMMdd, so sending
                    // the same period again overwrites the file.
                    string extrato = Path.Combine(pasta, c.Cod_cli + " " + dtInicial.Value.ToString("yyyyMMdd") + "-" + dtFinal.Value.ToString("yyyyMMdd") + ".pdf");
                    using (frmRelatorio relatorio = new frmRelatorio(8, dtInicial.Value, dtFinal.Value))
                        relatorio.setCorrentistaExtrato(clienteDAO.CorrentistaExtrato(dtInicial.Value, dtFinal.Value, "(" + c.Cod_cli + ")"), extrato);
                    string anexos = extrato;
                    if (objCedente != null)
                        anexos += ";" + geraBoleto(c, objCedente);
                    c.Anexos = anexos;
                    enviar.Add(c);
                    item.SubItems[5].Text = "Preparado";
                }
                catch (Exception ex)
                {
                    // The failure stays on the row, coloured, and this customer is left out of the
                    // batch.
                    item.SubItems[5].Text = ex.Message;
                    item.BackColor = Color.LightSalmon;
                }
            }
            // The send proceeds while at least one customer was prepared; it stops only if all of
            // them failed.
            if (enviar.Count == 0)
                throw new Exception("Nenhum correntista pôde ser preparado!\r\nVerifique a coluna Situação.");
            objEmail = new ControlerEmail(true);
            objEmail.Enviar(enviar, txtAssunto.Text, txtCorpoEmail.Text);
        }

        /// <summary>
        /// The title of the debt (created once per last movement) and its slip PDF; returns the
        /// slip file.
        /// </summary>
        private string geraBoleto(cliente c, cedente objCedente)
        {
            // A title is matched by its document (the last movement code) and by customer, so a
            // new movement on the account leads to a new title.
            titulo objTitulo = tituloDAO.titulosDocumento(titulo.tipoDocumento.CobrancaCorrentista, c.Codigo_ultimo_movimento.ToString())
                .FirstOrDefault(t => t.Cod_cli == c.Cod_cli);
            if (objTitulo == null)
            {
                // The amount is the current debt and the due date is the picker's; a title found
                // above is reused unchanged even if the picker differs.
                objTitulo = new titulo(c.Cod_cli, dtVencimento.Value.Date, -c.Saldo,
                    "Cobrança correntista " + util.FormtaDataTela(dtInicial.Value) + " a " + util.FormtaDataTela(dtFinal.Value),
                    titulo.tipoDocumento.CobrancaCorrentista, c.Codigo_ultimo_movimento);
                tituloDAO.InsereTitulo(objTitulo);
            }
            ControlerBoletoNet objBoleto = new ControlerBoletoNet(objCedente);
            // The title list is replaced with only this title, so the slip covers only this debt.
            c.ObjTitulos = new List<titulo>() { objTitulo };
            // The slip goes by e-mail whatever the customer's own setting.
            c.Enviar_titulos_email = true;
            objBoleto.addCliente(c);
            objBoleto.SavePDF(false, ControlerBoletoNet.ModoEmissao.Email.ToString(), string.Empty);
            // Returns c.Anexos as read after SavePDF; Envia then overwrites Anexos with the joined
            // statement and slip list.
            return c.Anexos;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container before the base form disposes.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list columns must keep the order of the sub-item array built in Carrega, because
        /// Envia writes the status into sub-item 5 (Situação).
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnEnviar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.dtInicial = new DateTimePickerCustom();
            this.dtFinal = new DateTimePickerCustom();
            this.btnCarregar = new Button();
            this.dtVencimento = new DateTimePickerCustom();
            this.cbCedente = new ComboBoxCustom();
            this.txtAssunto = new TextBoxCustom();
            this.txtCorpoEmail = new TextBoxCustom();
            this.lstCorrentistas = new ListView();
            this.ckbTodos = new CheckBox();
            this.lblTotal = new Label();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnEnviar });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnEnviar.Name = "btnEnviar";
            this.btnEnviar.Text = "&Enviar cobrança";
            this.btnEnviar.Click += new EventHandler(btnEnviar_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 56);
            this.label1.Text = "Extrato de:";
            this.dtInicial.Format = DateTimePickerFormat.Short;
            this.dtInicial.Location = new Point(90, 52);
            this.dtInicial.Name = "dtInicial";
            this.dtInicial.Size = new Size(96, 20);
            this.dtInicial.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(192, 56);
            this.label2.Text = "até";
            this.dtFinal.Format = DateTimePickerFormat.Short;
            this.dtFinal.Location = new Point(218, 52);
            this.dtFinal.Name = "dtFinal";
            this.dtFinal.Size = new Size(96, 20);
            this.dtFinal.TabIndex = 1;
            this.btnCarregar.Location = new Point(324, 51);
            this.btnCarregar.Name = "btnCarregar";
            this.btnCarregar.Size = new Size(120, 23);
            this.btnCarregar.TabIndex = 2;
            this.btnCarregar.Text = "Carregar devedores";
            this.btnCarregar.Click += new EventHandler(btnCarregar_Click);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 86);
            this.label3.Text = "Cedente:";
            this.cbCedente.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCedente.Location = new Point(90, 82);
            this.cbCedente.Name = "cbCedente";
            this.cbCedente.Size = new Size(224, 21);
            this.cbCedente.TabIndex = 3;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(324, 86);
            this.label4.Text = "Vencimento:";
            this.dtVencimento.Format = DateTimePickerFormat.Short;
            this.dtVencimento.Location = new Point(400, 82);
            this.dtVencimento.Name = "dtVencimento";
            this.dtVencimento.Size = new Size(96, 20);
            this.dtVencimento.TabIndex = 4;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 116);
            this.label5.Text = "Assunto:";
            this.txtAssunto.Location = new Point(90, 112);
            this.txtAssunto.Name = "txtAssunto";
            this.txtAssunto.Size = new Size(406, 20);
            this.txtAssunto.TabIndex = 5;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(520, 56);
            this.label6.Text = "Corpo do email:";
            this.txtCorpoEmail.Location = new Point(520, 72);
            this.txtCorpoEmail.Multiline = true;
            this.txtCorpoEmail.Name = "txtCorpoEmail";
            this.txtCorpoEmail.Size = new Size(354, 60);
            this.txtCorpoEmail.TabIndex = 6;
            this.ckbTodos.AutoSize = true;
            this.ckbTodos.Checked = true;
            this.ckbTodos.Location = new Point(12, 142);
            this.ckbTodos.Name = "ckbTodos";
            this.ckbTodos.Text = "Marcar todos";
            this.ckbTodos.CheckedChanged += new EventHandler(ckbTodos_CheckedChanged);
            this.lstCorrentistas.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstCorrentistas.CheckBoxes = true;
            this.lstCorrentistas.Columns.Add("Código", 60);
            this.lstCorrentistas.Columns.Add("Nome", 200);
            this.lstCorrentistas.Columns.Add("E-mail", 200);
            this.lstCorrentistas.Columns.Add("Débito", 80, HorizontalAlignment.Right);
            this.lstCorrentistas.Columns.Add("Último pag.", 80);
            this.lstCorrentistas.Columns.Add("Situação", 220);
            this.lstCorrentistas.FullRowSelect = true;
            this.lstCorrentistas.Location = new Point(12, 164);
            this.lstCorrentistas.Name = "lstCorrentistas";
            this.lstCorrentistas.Size = new Size(862, 270);
            this.lstCorrentistas.View = View.Details;
            this.lstCorrentistas.ItemChecked += new ItemCheckedEventHandler(lstCorrentistas_ItemChecked);
            this.lblTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblTotal.Location = new Point(12, 440);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(400, 18);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(886, 464);
            this.Controls.AddRange(new Control[] { this.lblTotal, this.lstCorrentistas, this.ckbTodos, this.txtCorpoEmail, this.label6, this.txtAssunto,
                this.label5, this.dtVencimento, this.label4, this.cbCedente, this.label3, this.btnCarregar, this.dtFinal, this.label2, this.dtInicial,
                this.label1, this.tlsMenu });
            this.Name = "frmEnviaCorrentistaCobranca";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cobrança de Correntistas - Weltalor";
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
