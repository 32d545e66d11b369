/*
 * A form for picking a month and year, ticking CFOP, ICMS and Moedas options, and then either
 * emailing the accounting export or saving it to a chosen file. Both buttons go through
 * geraArquivo, which passes everything to EnviaArquivoContador.Envia. The email address is loaded
 * from local configuration when the form is shown, and saved back when it changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using Retaguarda;

namespace Telas
{
    public class frmEnviarContabilidade : FormCustom
    {
        /// <summary>
        /// Address read from configuration on Shown, so geraArquivo can tell whether the typed one
        /// changed.
        /// </summary>
        string ultimoEmail;
        private IContainer components = null;
        private Label label1;
        private ComboBoxCustom cbMes;
        private TextBoxCustom txtEmail;
        private Label label2;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnSalvar;
        private ToolStripButton btnEnviarEmail;
        private ComboBoxCustom cbAno;
        private Label label3;
        private CheckBox ckbCFOP;
        private CheckBox ckbICMS;
        private CheckBox ckbMoedas;
        private Label lblUltimo;

        public frmEnviarContabilidade()
        {
            this.InitializeComponent();
            // Items read like "03 - " followed by the month name in the current culture.
            // geraArquivo relies on the first two characters being the month number.
            for (int i = 1; i < 13; i++)
                this.cbMes.Items.Add(i.ToString("00") + " - " + new DateTime(2000, i, 1).ToString("MMMM"));

            // Only the previous and current years are offered, at indexes 0 and 1.
            cbAno.Items.Add(DateTime.Now.Year - 1);
            cbAno.Items.Add(DateTime.Now.Year);

            // Defaults to the previous month. In January 2024, data is December 2023, so the month
            // index is 11 and the year index is 0 (2023).
            DateTime data = DateTime.Now.AddMonths(-1);
            cbMes.SelectedIndex =  data.Month - 1;

            if (data.Month == 12)
                cbAno.SelectedIndex = 0;
            else
                cbAno.SelectedIndex = 1;
        }

        private void frmEnviarContabilidade_Shown(object sender, EventArgs e)
        {
            ultimoEmail = Configuracao.getConfigLocal(Configuracao.Local.email_fiscal);
            txtEmail.Text = ultimoEmail;
            lblUltimo.Text = "Ultimo envio: " + Configuracao.contadorUltimoEnvio.ToString();
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnEnviarEmail_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty address blocks only emailing; saving to a file does not check it.
                if (txtEmail.Text != string.Empty)
                    geraArquivo(true, "");
                else
                    MessageBox.Show("Preencha o email!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = ".zip";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    geraArquivo(false, saveFileDialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Email sends pass true and an empty path; saves pass false and the chosen file name.
        /// </summary>
        private void geraArquivo(bool sendEmail, string pathCopy)
        {
            //grava o ultimo email digitado
            if (txtEmail.Text != string.Empty && txtEmail.Text != ultimoEmail)
            {
                Configuracao.setConfigLocal(Configuracao.Local.email_fiscal, txtEmail.Text);
            }

            // The year comes from the combo text and the month from the two-digit prefix, always
            // on day 1.
            DateTime dtData = new DateTime(Convert.ToInt32(cbAno.Text), Convert.ToInt32(cbMes.Text.Substring(0, 2)), 1);

            EnviaArquivoContador.Envia(ckbCFOP.Checked, ckbICMS.Checked, ckbMoedas.Checked, sendEmail, txtEmail.Text, pathCopy, dtData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmEnviarContabilidade));
            label1 = new Label();
            label2 = new Label();
            tlsMenu = new ToolStrip();
            btnSair = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btnEnviarEmail = new ToolStripButton();
            btnSalvar = new ToolStripButton();
            txtEmail = new TextBoxCustom();
            cbMes = new ComboBoxCustom();
            cbAno = new ComboBoxCustom();
            label3 = new Label();
            ckbCFOP = new CheckBox();
            ckbICMS = new CheckBox();
            ckbMoedas = new CheckBox();
            lblUltimo = new Label();
            tlsMenu.SuspendLayout();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(60, 110);
            label1.Name = "label1";
            label1.Size = new Size(73, 31);
            label1.TabIndex = 0;
            label1.Text = "Mês:";
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(44, 266);
            label2.Name = "label2";
            label2.Size = new Size(89, 31);
            label2.TabIndex = 3;
            label2.Text = "Email:";
            tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            tlsMenu.ImeMode = ImeMode.NoControl;
            tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                btnSair,
                toolStripSeparator1,
                btnEnviarEmail,
                btnSalvar
            });
            tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            tlsMenu.Location = new Point(0, 0);
            tlsMenu.Name = "tlsMenu";
            tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            tlsMenu.Size = new Size(640, 70);
            tlsMenu.TabIndex = 11;
            btnSair.Image = (Image)resources.GetObject("btnSair.Image");
            btnSair.ImageScaling = ToolStripItemImageScaling.None;
            btnSair.ImageTransparentColor = Color.Magenta;
            btnSair.Name = "btnSair";
            btnSair.Overflow = ToolStripItemOverflow.Never;
            btnSair.Size = new Size(52, 67);
            btnSair.Text = "&Sair";
            btnSair.TextAlign = ContentAlignment.BottomCenter;
            btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            btnSair.Click += btnSair_Click;
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 70);
            btnEnviarEmail.Image = (Image)resources.GetObject("btnEnviarEmail.Image");
            btnEnviarEmail.ImageScaling = ToolStripItemImageScaling.None;
            btnEnviarEmail.ImageTransparentColor = Color.Magenta;
            btnEnviarEmail.Name = "btnEnviarEmail";
            btnEnviarEmail.Size = new Size(75, 67);
            btnEnviarEmail.Text = "&Enviar email";
            btnEnviarEmail.TextImageRelation = TextImageRelation.ImageAboveText;
            btnEnviarEmail.Click += btnEnviarEmail_Click;
            btnSalvar.Image = (Image)resources.GetObject("btnSalvar.Image");
            btnSalvar.ImageScaling = ToolStripItemImageScaling.None;
            btnSalvar.ImageTransparentColor = Color.Magenta;
            btnSalvar.Name = "btnSalvar";
            btnSalvar.Size = new Size(87, 67);
            btnSalvar.Text = "&Salvar Arquivo";
            btnSalvar.TextImageRelation = TextImageRelation.ImageAboveText;
            btnSalvar.Click += btnSalvar_Click;
            txtEmail.Cor = true;
            txtEmail.DecimalConverte = false;
            txtEmail.DecimalFormat = null;
            txtEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtEmail.Location = new Point(139, 263);
            txtEmail.Name = "txtEmail";
            txtEmail.Size = new Size(462, 38);
            txtEmail.TabIndex = 0;
            txtEmail.TabSend = true;
            cbMes.DropDownStyle = ComboBoxStyle.DropDownList;
            cbMes.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            cbMes.FormattingEnabled = true;
            cbMes.ItemsFromFile = false;
            cbMes.Location = new Point(139, 107);
            cbMes.Name = "cbMes";
            cbMes.Size = new Size(462, 39);
            cbMes.TabIndex = 4;
            cbAno.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAno.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            cbAno.FormattingEnabled = true;
            cbAno.ItemsFromFile = false;
            cbAno.Location = new Point(139, 188);
            cbAno.Name = "cbAno";
            cbAno.Size = new Size(462, 39);
            cbAno.TabIndex = 5;
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label3.Location = new Point(60, 188);
            label3.Name = "label3";
            label3.Size = new Size(70, 31);
            label3.TabIndex = 12;
            label3.Text = "Ano:";
            ckbCFOP.AutoSize = true;
            ckbCFOP.Checked = true;
            ckbCFOP.CheckState = CheckState.Checked;
            ckbCFOP.Font = new Font("Microsoft Sans Serif", 20.25f);
            ckbCFOP.Location = new Point(50, 348);
            ckbCFOP.Name = "ckbCFOP";
            ckbCFOP.Size = new Size(109, 35);
            ckbCFOP.TabIndex = 1;
            ckbCFOP.Text = "CFOP";
            ckbCFOP.UseVisualStyleBackColor = true;
            ckbICMS.AutoSize = true;
            ckbICMS.Font = new Font("Microsoft Sans Serif", 20.25f);
            ckbICMS.Location = new Point(256, 348);
            ckbICMS.Name = "ckbICMS";
            ckbICMS.Size = new Size(101, 35);
            ckbICMS.TabIndex = 2;
            ckbICMS.Text = "ICMS";
            ckbICMS.UseVisualStyleBackColor = true;
            ckbMoedas.AutoSize = true;
            ckbMoedas.Font = new Font("Microsoft Sans Serif", 20.25f);
            ckbMoedas.Location = new Point(472, 348);
            ckbMoedas.Name = "ckbMoedas";
            ckbMoedas.Size = new Size(129, 35);
            ckbMoedas.TabIndex = 3;
            ckbMoedas.Text = "Moedas";
            ckbMoedas.UseVisualStyleBackColor = true;
            lblUltimo.AutoSize = true;
            lblUltimo.Font = new Font("Microsoft Sans Serif", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblUltimo.Location = new Point(44, 425);
            lblUltimo.Name = "lblUltimo";
            lblUltimo.Size = new Size(178, 31);
            lblUltimo.TabIndex = 13;
            lblUltimo.Text = "Ultimo envio: ";
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(640, 491);
            Controls.Add(lblUltimo);
            Controls.Add(ckbMoedas);
            Controls.Add(ckbICMS);
            Controls.Add(ckbCFOP);
            Controls.Add(cbAno);
            Controls.Add(label3);
            Controls.Add(tlsMenu);
            Controls.Add(label2);
            Controls.Add(txtEmail);
            Controls.Add(cbMes);
            Controls.Add(label1);
            Name = "frmEnviarContabilidade";
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Enviar Fechamento Fiscal - Weltalor";
            Shown += frmEnviarContabilidade_Shown;
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
