/*
 * Edits the two ICMS rates of one state record. Load fetches the record for the searched code into
 * objEstado and fills the boxes through exibe. Gravar parses both boxes, writes the values into
 * that same object, redisplays it and saves it through the DAO. All handlers share objEstado, so
 * exibe and btnGravar_Click depend on Load having fetched it first. The UF box is only ever
 * written, never read back.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    public class frmEstado : FormCustom
    {
        /// <summary>
        /// Loaded in Load and changed in place by btnGravar_Click. This same instance is what gets
        /// saved.
        /// </summary>
        private BLL.estado objEstado;

        private IContainer components = null;

        private ToolStrip tlsMenu;

        private ToolStripButton btnSair;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripButton btnGravar;

        private Label label1;

        private Label label2;

        private Label label3;

        private TextBoxCustom txtIntra;

        private TextBoxCustom txtInter;

        private TextBoxCustom txtUF;

        private Label lblInter;

        private Label lblIntra;

        public frmEstado()
        {
            InitializeComponent();
        }

        private void frmEstado_Load(object sender, EventArgs e)
        {
            // Only Stt 1 opens the form, for the state whose code is Codigo_pesquisado. Any other
            // value closes the form during Load, before it is shown.
            if (clsParametros.Stt == 1)
            {
                objEstado = AcessoBD.estadoDAO.retornaEstadoID(clsParametros.Codigo_pesquisado);
                exibe();
            }
            else
                Close();
        }

        private void exibe()
        {
            txtUF.Text = objEstado.Uf;
            // Two decimals, e.g. 12 shows as 12.00 with the current culture's separator, so the
            // text parses back with the same culture on save.
            txtInter.Text = objEstado.Icms_interestadual.ToString("0.00");
            // The origin state is the logged-in user's Estado_cli, replacing the placeholder text
            // set in InitializeComponent.
            lblInter.Text = "Alíquota do ICMS aplicado de " + Configuracao.objUser.Estado_cli + " para " + objEstado.Uf;
            txtIntra.Text = objEstado.Icms_interno.ToString("0.00");
            lblIntra.Text = "Alíquota do ICMS aplicado dentro de " + objEstado.Uf;
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            decimal vl;
            // Text that does not parse, including an empty box, is refused with a warning and nothing is saved.
            // Parsing follows the current culture.
            if (!decimal.TryParse(txtInter.Text, out vl))
            {
                MessageBox.Show("Alíquota interestadual inválida.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // This is set before the internal rate is checked. If that check then fails, objEstado
            // holds the new interstate value in memory unsaved.
            objEstado.Icms_interestadual = vl;

            if (!decimal.TryParse(txtIntra.Text, out vl))
            {
                MessageBox.Show("Alíquota interna inválida.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            objEstado.Icms_interno = vl;
            // Redisplays the parsed values before the save is attempted.
            exibe();

            try
            {
                AcessoBD.estadoDAO.Save(objEstado);
                MessageBox.Show("Estado alterado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The form closes only after a successful save. On error it stays open with the
                // entered values.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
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

        /// <summary>
        /// Tab order starts at txtIntra (0), then txtInter (1), even though txtInter sits above it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmEstado));
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnGravar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtIntra = new TextBoxCustom();
            this.txtInter = new TextBoxCustom();
            this.txtUF = new TextBoxCustom();
            this.lblInter = new Label();
            this.lblIntra = new Label();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.ImeMode = ImeMode.NoControl;
            this.tlsMenu.Items.AddRange(new ToolStripItem[3]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnGravar
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(433, 68);
            this.tlsMenu.TabIndex = 7;
            this.btnSair.Image = (Image)componentResourceManager.GetObject("btnSair.Image");
            this.btnSair.ImageScaling = ToolStripItemImageScaling.None;
            this.btnSair.ImageTransparentColor = Color.Magenta;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Size = new Size(52, 65);
            this.btnSair.Text = "&Sair";
            this.btnSair.TextAlign = ContentAlignment.BottomCenter;
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnGravar.Image = (Image)componentResourceManager.GetObject("btnGravar.Image");
            this.btnGravar.ImageScaling = ToolStripItemImageScaling.None;
            this.btnGravar.ImageTransparentColor = Color.Magenta;
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new Size(52, 65);
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(152, 96);
            this.label1.Name = "label1";
            this.label1.Size = new Size(40, 24);
            this.label1.TabIndex = 8;
            this.label1.Text = "UF:";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(119, 238);
            this.label2.Name = "label2";
            this.label2.Size = new Size(73, 24);
            this.label2.TabIndex = 9;
            this.label2.Text = "Interno:";
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.Location = new Point(71, 158);
            this.label3.Name = "label3";
            this.label3.Size = new Size(121, 24);
            this.label3.TabIndex = 10;
            this.label3.Text = "Interestadual:";
            this.txtIntra.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtIntra.Location = new Point(198, 235);
            this.txtIntra.Name = "txtIntra";
            this.txtIntra.Size = new Size(100, 29);
            this.txtIntra.TabIndex = 0;
            this.txtInter.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtInter.Location = new Point(198, 155);
            this.txtInter.Name = "txtInter";
            this.txtInter.Size = new Size(100, 29);
            this.txtInter.TabIndex = 1;
            this.txtUF.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtUF.Location = new Point(198, 93);
            this.txtUF.Name = "txtUF";
            this.txtUF.Size = new Size(100, 29);
            this.txtUF.TabIndex = 13;
            this.txtUF.TabStop = false;
            this.lblInter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblInter.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInter.Location = new Point(75, 187);
            this.lblInter.Name = "lblInter";
            this.lblInter.Size = new Size(223, 18);
            this.lblInter.TabIndex = 14;
            this.lblInter.Text = "Alíquota do ICMS aplicada de SC para MG";
            this.lblInter.TextAlign = ContentAlignment.MiddleRight;
            this.lblIntra.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblIntra.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblIntra.Location = new Point(75, 267);
            this.lblIntra.Name = "lblIntra";
            this.lblIntra.Size = new Size(223, 18);
            this.lblIntra.TabIndex = 15;
            this.lblIntra.Text = "Alíquota do ICMS aplicado dentro de MG";
            this.lblIntra.TextAlign = ContentAlignment.MiddleRight;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(433, 310);
            this.Controls.Add(this.lblIntra);
            this.Controls.Add(this.lblInter);
            this.Controls.Add(this.txtUF);
            this.Controls.Add(this.txtInter);
            this.Controls.Add(this.txtIntra);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmEstado";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Estado - Weltalor";
            this.Load += new EventHandler(frmEstado_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
