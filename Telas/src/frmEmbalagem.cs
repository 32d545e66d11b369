/*
 * Edits or creates one packaging record. The load handler picks the mode from clsParametros: it
 * fetches the record into objEmbalagem, or leaves that field null to mark a new one. Gravar uses
 * the same null test to choose between insert and update, so that field is the form's only state.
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
    /// Packaging register (code and description), opened from the Embalagens list of
    /// frmRetaguarda: Stt 1 edits the packaging whose code is Codigo_pesquisado, any other value
    /// starts a new one.
    /// </summary>
    public class frmEmbalagem : FormCustom
    {
        /// <summary>
        /// Null means the packaging is not stored yet. The load handler sets it when editing, and
        /// Gravar sets it after the first insert.
        /// </summary>
        private embalagem objEmbalagem;

        private IContainer components = null;

        private ToolStrip tlsMenu;

        private ToolStripButton btnSair;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripButton btnGravar;

        private Label label1;

        private Label label2;

        private Label lblCodigo;

        private TextBoxCustom txtDescricao;

        public frmEmbalagem()
        {
            InitializeComponent();
        }

        private void frmEmbalagem_Load(object sender, EventArgs e)
        {
            try
            {
                if (clsParametros.Stt == 1)
                {
                    // A code with no record returns null, which closes the form before it is
                    // shown.
                    objEmbalagem = embalagemDAO.retornaEmbalagem(clsParametros.Codigo_pesquisado);
                    if (objEmbalagem == null)
                    {
                        MessageBox.Show("Embalagem não encontrada!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Close();
                        return;
                    }
                    lblCodigo.Text = objEmbalagem.Cod_emb.ToString();
                    txtDescricao.Text = objEmbalagem.Descricao;
                }
                else
                    lblCodigo.Text = "Novo";
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Saves the description: a new packaging is inserted, an existing one updated. Throws
        /// when the description is empty.
        /// </summary>
        public void Gravar()
        {
            // The text is trimmed, so a description of spaces alone counts as empty and is
            // refused.
            string descricao = txtDescricao.Text.Trim();
            if (descricao == string.Empty)
                throw new Exception("Informe a descrição da embalagem!");

            embalagemDAO dao = new embalagemDAO();
            if (objEmbalagem == null)
            {
                dao.Insert(descricao);
                // LastId is read right after Insert to learn the new code. Keeping the object
                // makes a later Gravar update this record instead of inserting a second one.
                objEmbalagem = new embalagem(clsAcessoDados.LastId().ToString(), descricao);
                lblCodigo.Text = objEmbalagem.Cod_emb.ToString();
            }
            else
            {
                dao.Update(objEmbalagem.Cod_emb, descricao);
                // Keeps the in-memory copy matching what was written.
                objEmbalagem.Descricao = descricao;
            }
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                MessageBox.Show("Embalagem gravada com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The form closes only on success; an exception leaves it open with the typed
                // text.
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

        /// <summary>
        /// The description box allows 50 characters and has the first tab stop.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnGravar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.lblCodigo = new Label();
            this.txtDescricao = new TextBoxCustom();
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
            this.tlsMenu.Size = new Size(400, 40);
            this.tlsMenu.TabIndex = 5;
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
            this.lblCodigo.Location = new Point(90, 57);
            this.lblCodigo.Name = "lblCodigo";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 88);
            this.label2.Name = "label2";
            this.label2.Text = "Descrição:";
            this.txtDescricao.Location = new Point(90, 85);
            this.txtDescricao.MaxLength = 50;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new Size(290, 20);
            this.txtDescricao.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 125);
            this.Controls.Add(this.txtDescricao);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmEmbalagem";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Embalagem - Weltalor";
            this.Load += new EventHandler(frmEmbalagem_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
