/*
 * Loads a bank return file for one issuer, shows its occurrences and then applies them. The
 * constructor binds the issuer list. LeArquivo checks the selection and the file, builds a
 * ControlerBoletoNet for that issuer and keeps its parsed list in retornos. exibe draws that list,
 * and Processar later walks it with the same objBoleto, so processing depends on a successful
 * read; the Processar button stays disabled until then. Processar records each failure on its
 * occurrence, copies the file into the Retorno folder under the slips path and redraws the list
 * with the results.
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
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Bank return file of the slips: the file of an issuer (cedente) is read, each occurrence is
    /// listed with its title, and Processar applies them (entry confirmed or rejected, titles
    /// paid by the bank) through ControlerBoletoNet.
    /// </summary>
    public class frmTitulosRetorno : FormCustom
    {
        /// <summary>
        /// Same list and same order as the combo box, so the selected index picks the issuer
        /// object.
        /// </summary>
        private List<cedente> objCedentes;
        /// <summary>
        /// Set by LeArquivo and reused by Processar; it is null until a file has been read.
        /// </summary>
        private ControlerBoletoNet objBoleto;
        /// <summary>
        /// Starts empty, so exibe and Processar have nothing to do before a read. Each read
        /// replaces the list.
        /// </summary>
        private List<ControlerBoletoNet.TituloRetorno> retornos = new List<ControlerBoletoNet.TituloRetorno>();

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnProcessar;
        private ToolStripButton btnAbrirPasta;
        private Label label1;
        private Label label2;
        private ComboBoxCustom cbCedente;
        private TextBoxCustom txtArquivo;
        private Button btnArquivo;
        private Button btnLer;
        private ListView lstRetorno;
        private Label lblTotal;

        public frmTitulosRetorno()
        {
            InitializeComponent();
            objCedentes = cedenteDAO.getAllList();
            cbCedente.DataSource = objCedentes;
            cbCedente.DisplayMember = "Nome_c";
            btnProcessar.Enabled = false;
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnArquivo_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Arquivo retorno (*.ret;*.txt;*.crt)|*.ret;*.txt;*.crt|Todos os arquivos|*.*";
                if (dlg.ShowDialog() == DialogResult.OK)
                    txtArquivo.Text = dlg.FileName;
            }
        }

        private void btnLer_Click(object sender, EventArgs e)
        {
            try
            {
                LeArquivo();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Reads txtArquivo in the layout of the selected issuer and lists the occurrences.
        /// </summary>
        public void LeArquivo()
        {
            if (cbCedente.SelectedIndex < 0)
                throw new Exception("Selecione o cedente!");
            if (!File.Exists(txtArquivo.Text))
                throw new Exception("Arquivo não encontrado!");
            objBoleto = new ControlerBoletoNet(objCedentes[cbCedente.SelectedIndex]);
            retornos = objBoleto.LeArquivoRetorno(txtArquivo.Text);
            exibe();
            // An empty file leaves processing off. A file with occurrences turns it on again, even
            // after an earlier run.
            btnProcessar.Enabled = retornos.Count > 0;
        }

        private void exibe()
        {
            lstRetorno.Items.Clear();
            decimal total = 0;
            foreach (ControlerBoletoNet.TituloRetorno r in retornos)
            {
                ListViewItem item = new ListViewItem(new string[]
                {
                    r.NossoNumero,
                    r.getDescricaoOcorrencia(),
                    r.Titulo == null ? string.Empty : r.Titulo.Cod_t.ToString(),
                    r.Cliente == null ? string.Empty : r.Cliente.Nome_cli,
                    r.Titulo == null ? string.Empty : util.FormtaDataTela(r.Titulo.Dt_vencimento_t),
                    r.DataOcorrencia == DateTime.MinValue ? string.Empty : util.FormtaDataTela(r.DataOcorrencia),
                    r.DataCredito == DateTime.MinValue ? string.Empty : util.FormtaDataTela(r.DataCredito),
                    r.ValorPago.ToString("0.00"),
                    r.Resultado
                });
                // Occurrences whose title was not found are tinted so they stand out before
                // processing.
                if (r.Titulo == null)
                    item.BackColor = Color.LightSalmon;
                lstRetorno.Items.Add(item);
                // Only occurrences with code 06 or 17 add their paid value to the total. Example:
                // 06 with 100.00, 17 with 50.00 and 02 with 0.00 give "Ocorrências: 3    Total
                // liquidado: 150.00".
                if (r.Ocorrencia == "06" || r.Ocorrencia == "17")
                    total += r.ValorPago;
            }
            lblTotal.Text = "Ocorrências: " + retornos.Count + "    Total liquidado: " + total.ToString("0.00");
        }

        private void btnProcessar_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Processar o arquivo retorno?", "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Processar();
            MessageBoxHelper.ShowAviso("Arquivo retorno processado!\r\nVerifique o resultado de cada título.");
        }

        /// <summary>
        /// Applies every occurrence; a failure is written on its line and the others go on. The
        /// file is then kept under the slips folder (Retorno).
        /// </summary>
        public void Processar()
        {
            foreach (ControlerBoletoNet.TituloRetorno r in retornos)
            {
                try
                {
                    objBoleto.ProcessaRetorno(r);
                }
                catch (Exception ex)
                {
                    r.Resultado = "Erro: " + ex.Message;
                }
            }
            string pasta = Path.Combine(ControlerBoletoNet.getPath(), "Retorno");
            // CreateDirectory does nothing when the folder already exists, so repeated runs reuse
            // it.
            Directory.CreateDirectory(pasta);
            string copia = Path.Combine(pasta, Path.GetFileName(txtArquivo.Text));
            // The copy is skipped when the file was opened from the Retorno folder itself, because
            // copying a file onto itself throws. Otherwise, a file of the same name already there
            // is overwritten.
            if (Path.GetFullPath(copia) != Path.GetFullPath(txtArquivo.Text))
                File.Copy(txtArquivo.Text, copia, true);
            // Disabled after one run so the same occurrences are not applied twice from this form;
            // reading the file again enables it.
            btnProcessar.Enabled = false;
            exibe();
        }

        private void btnAbrirPasta_Click(object sender, EventArgs e)
        {
            CustomControls.Util.Abre(ControlerBoletoNet.getPath());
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
            this.btnProcessar = new ToolStripButton();
            this.btnAbrirPasta = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.cbCedente = new ComboBoxCustom();
            this.txtArquivo = new TextBoxCustom();
            this.btnArquivo = new Button();
            this.btnLer = new Button();
            this.lstRetorno = new ListView();
            this.lblTotal = new Label();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnProcessar, this.btnAbrirPasta });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnProcessar.Name = "btnProcessar";
            this.btnProcessar.Text = "&Processar";
            this.btnProcessar.Click += new EventHandler(btnProcessar_Click);
            this.btnAbrirPasta.Name = "btnAbrirPasta";
            this.btnAbrirPasta.Text = "&Abrir Pasta";
            this.btnAbrirPasta.Click += new EventHandler(btnAbrirPasta_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 56);
            this.label1.Text = "Cedente:";
            this.cbCedente.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCedente.Location = new Point(70, 52);
            this.cbCedente.Name = "cbCedente";
            this.cbCedente.Size = new Size(200, 21);
            this.cbCedente.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(290, 56);
            this.label2.Text = "Arquivo:";
            this.txtArquivo.Location = new Point(344, 52);
            this.txtArquivo.Name = "txtArquivo";
            this.txtArquivo.Size = new Size(400, 20);
            this.txtArquivo.TabIndex = 1;
            this.btnArquivo.Location = new Point(748, 51);
            this.btnArquivo.Name = "btnArquivo";
            this.btnArquivo.Size = new Size(28, 22);
            this.btnArquivo.Text = "...";
            this.btnArquivo.Click += new EventHandler(btnArquivo_Click);
            this.btnLer.Location = new Point(784, 51);
            this.btnLer.Name = "btnLer";
            this.btnLer.Size = new Size(90, 23);
            this.btnLer.TabIndex = 2;
            this.btnLer.Text = "Ler arquivo";
            this.btnLer.Click += new EventHandler(btnLer_Click);
            this.lstRetorno.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstRetorno.Columns.Add("Nosso Número", 100);
            this.lstRetorno.Columns.Add("Ocorrência", 130);
            this.lstRetorno.Columns.Add("Título", 60);
            this.lstRetorno.Columns.Add("Cliente", 180);
            this.lstRetorno.Columns.Add("Vencimento", 80);
            this.lstRetorno.Columns.Add("Data", 80);
            this.lstRetorno.Columns.Add("Crédito", 80);
            this.lstRetorno.Columns.Add("Valor Pago", 80, HorizontalAlignment.Right);
            this.lstRetorno.Columns.Add("Resultado", 200);
            this.lstRetorno.FullRowSelect = true;
            this.lstRetorno.Location = new Point(12, 84);
            this.lstRetorno.Name = "lstRetorno";
            this.lstRetorno.Size = new Size(862, 330);
            this.lstRetorno.View = View.Details;
            this.lblTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblTotal.Location = new Point(12, 420);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(500, 18);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(886, 444);
            this.Controls.AddRange(new Control[] { this.lblTotal, this.lstRetorno, this.btnLer, this.btnArquivo, this.txtArquivo, this.label2,
                this.cbCedente, this.label1, this.tlsMenu });
            this.Name = "frmTitulosRetorno";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Retorno Bancário - Weltalor";
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
