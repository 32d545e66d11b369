/*
 * Composes an e-mail and sends it through ControlerEmail in one of two modes, chosen by the
 * constructor. The parameterless constructor loads the customers for
 * clsParametros.Condicao_selecionados, shows them read-only in Para and sends each his own
 * message. The other constructor leaves objClientes null and sends one message to the addresses in
 * Para. Enviar tells the modes apart only by that null, and the Shown handler closes the list mode
 * when nobody was loaded. Attachments are the file paths listed in lstAnexos, joined with
 * semicolons.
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
    /// E-mail sent through CTRL.ControlerEmail. Opened from the customer lists it goes to every
    /// customer selected there (clsParametros.Condicao_selecionados), each to his own addresses.
    /// Opened from a report it goes to the report's customer with the report PDF attached; the
    /// addresses can then be typed, for a report without customer.
    /// </summary>
    public class frmMalaDireta : FormCustom
    {
        /// <summary>
        /// Recipients of the customer lists; null when the form was opened for a single message.
        /// </summary>
        private List<cliente> objClientes;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnEnviar;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBoxCustom txtPara;
        private TextBoxCustom txtAssunto;
        private TextBoxCustom txtMensagem;
        private ListBox lstAnexos;
        private Button btnAnexar;
        private Button btnRemoverAnexo;

        public frmMalaDireta()
        {
            InitializeComponent();
            // Starts as an empty list, not null, so a skipped or failed lookup still selects the
            // list mode and the Shown handler then closes the form.
            objClientes = new List<cliente>();
            try
            {
                if (!string.IsNullOrEmpty(clsParametros.Condicao_selecionados))
                {
                    // If the lookup throws, the error is shown and the list stays empty.
                    objClientes = clienteDAO.retornaClientes(clsParametros.Condicao_selecionados);
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            txtPara.ReadOnly = true;
            // Each customer becomes "Name <addresses>", joined by "; "; the box is read-only
            // because Enviar ignores its text in this mode.
            txtPara.Text = string.Join("; ", objClientes.Select(c => c.Nome_cli + " <" + c.getEmails() + ">"));
            // The label carries the number of recipients, e.g. "Para (3):" for three customers.
            label1.Text = "Para (" + objClientes.Count + "):";
        }

        public frmMalaDireta(cliente objCli, string anexo)
        {
            InitializeComponent();
            if (objCli != null)
            {
                // Without a customer the box stays empty and editable, so the addresses can be
                // typed.
                txtPara.Text = objCli.getEmails();
            }
            if (!string.IsNullOrEmpty(anexo))
            {
                lstAnexos.Items.Add(anexo);
                // The subject is the file name without extension plus the user's name, e.g.
                // "Relatorio.pdf" gives "Relatorio - " followed by that name.
                txtAssunto.Text = Path.GetFileNameWithoutExtension(anexo) + " - " + Configuracao.objUser.Nome_cli;
                // The greeting line is added only when there is a customer.
                txtMensagem.Text = (objCli == null ? string.Empty : "Prezado(a) " + objCli.Nome_cli + ",\r\n\r\n") +
                    "Segue em anexo " + Path.GetFileNameWithoutExtension(anexo) + ".\r\n\r\n" + Configuracao.objUser.Nome_cli;
            }
        }

        private void frmMalaDireta_Shown(object sender, EventArgs e)
        {
            // objClientes is null only in the single-message mode, so only the list mode can be
            // closed here.
            if (objClientes != null && objClientes.Count == 0)
            {
                MessageBoxHelper.ShowAviso("Selecione na lista os clientes que vão receber o email!");
                Close();
            }
        }

        /// <summary>
        /// Sends the message and returns ControlerEmail's result text. Each customer of the list
        /// gets his own message; one customer's failure does not stop the others and is reported
        /// in the result.
        /// </summary>
        public string Enviar()
        {
            // Checked before anything is sent, so a blank subject stops both modes.
            if (txtAssunto.Text.Trim() == string.Empty)
            {
                throw new Exception("Preencha o assunto!");
            }
            // Each item is a file path; two files give "a.pdf;b.pdf" and no files give an empty
            // string.
            string anexos = string.Join(";", lstAnexos.Items.Cast<object>().Select(a => a.ToString()));
            // A missing attachment is an error here, rather than a message sent without it.
            ControlerEmail objEmail = new ControlerEmail(true);
            if (objClientes == null)
            {
                // Here a sending failure throws out of Enviar, and btnEnviar_Click shows it and
                // keeps the form open.
                objEmail.Enviar(txtPara.Text, txtAssunto.Text, txtMensagem.Text, anexos);
                return "Email enviado com sucesso!";
            }
            foreach (cliente objCli in objClientes)
            {
                // The list overload takes no attachment argument, so the same attachment string is
                // placed on every customer before sending.
                objCli.Anexos = anexos;
            }
            objEmail.Enviar(objClientes, txtAssunto.Text, txtMensagem.Text);
            return objEmail.Resultado;
        }

        private void btnEnviar_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                string resultado = Enviar();
                // The cursor is restored before the message box, and the form closes only after a
                // send that did not throw.
                Cursor = Cursors.Default;
                MessageBoxHelper.ShowAviso(resultado);
                Close();
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnAnexar_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog file = new OpenFileDialog())
            {
                file.Multiselect = true;
                if (file.ShowDialog() == DialogResult.OK)
                {
                    // The chosen paths are added as they are, so a file picked twice is listed
                    // twice.
                    lstAnexos.Items.AddRange(file.FileNames);
                }
            }
        }

        private void btnRemoverAnexo_Click(object sender, EventArgs e)
        {
            // With nothing selected the index is -1 and the click does nothing.
            if (lstAnexos.SelectedIndex >= 0)
            {
                lstAnexos.Items.RemoveAt(lstAnexos.SelectedIndex);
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
            this.btnEnviar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.txtPara = new TextBoxCustom();
            this.txtAssunto = new TextBoxCustom();
            this.txtMensagem = new TextBoxCustom();
            this.lstAnexos = new ListBox();
            this.btnAnexar = new Button();
            this.btnRemoverAnexo = new Button();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnEnviar
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(684, 68);
            this.tlsMenu.TabIndex = 6;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Text = "&Sair";
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnEnviar.Name = "btnEnviar";
            this.btnEnviar.Text = "&Enviar";
            this.btnEnviar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnEnviar.Click += new EventHandler(btnEnviar_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 84);
            this.label1.Name = "label1";
            this.label1.Text = "Para:";
            this.txtPara.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPara.Location = new Point(90, 80);
            this.txtPara.Name = "txtPara";
            this.txtPara.Size = new Size(582, 20);
            this.txtPara.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 114);
            this.label2.Name = "label2";
            this.label2.Text = "Assunto:";
            this.txtAssunto.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtAssunto.Location = new Point(90, 110);
            this.txtAssunto.Name = "txtAssunto";
            this.txtAssunto.Size = new Size(582, 20);
            this.txtAssunto.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 144);
            this.label3.Name = "label3";
            this.label3.Text = "Mensagem:";
            this.txtMensagem.AcceptsReturn = true;
            this.txtMensagem.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMensagem.Location = new Point(90, 140);
            this.txtMensagem.Multiline = true;
            this.txtMensagem.Name = "txtMensagem";
            this.txtMensagem.ScrollBars = ScrollBars.Vertical;
            this.txtMensagem.Size = new Size(582, 250);
            this.txtMensagem.TabIndex = 2;
            this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 404);
            this.label4.Name = "label4";
            this.label4.Text = "Anexos:";
            this.lstAnexos.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstAnexos.IntegralHeight = false;
            this.lstAnexos.Location = new Point(90, 400);
            this.lstAnexos.Name = "lstAnexos";
            this.lstAnexos.Size = new Size(472, 80);
            this.lstAnexos.TabIndex = 3;
            this.btnAnexar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAnexar.Location = new Point(572, 400);
            this.btnAnexar.Name = "btnAnexar";
            this.btnAnexar.Size = new Size(100, 25);
            this.btnAnexar.TabIndex = 4;
            this.btnAnexar.Text = "Anexar...";
            this.btnAnexar.Click += new EventHandler(btnAnexar_Click);
            this.btnRemoverAnexo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRemoverAnexo.Location = new Point(572, 431);
            this.btnRemoverAnexo.Name = "btnRemoverAnexo";
            this.btnRemoverAnexo.Size = new Size(100, 25);
            this.btnRemoverAnexo.TabIndex = 5;
            this.btnRemoverAnexo.Text = "Remover";
            this.btnRemoverAnexo.Click += new EventHandler(btnRemoverAnexo_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(684, 492);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPara);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtAssunto);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtMensagem);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lstAnexos);
            this.Controls.Add(this.btnAnexar);
            this.Controls.Add(this.btnRemoverAnexo);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmMalaDireta";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Enviar Email - Weltalor";
            this.Shown += new EventHandler(frmMalaDireta_Shown);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
