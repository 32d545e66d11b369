/*
 * Shows one titulo in editable boxes and writes the edited values back into that same object
 * before tituloDAO.Update saves it. The constructor fills the classification list, wires the two
 * value boxes and calls exibe. The altered value is only previewed on screen until Gravar
 * recomputes and stores it.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Edits an open customer title: due date, gross value, the signed change (negative for a
    /// discount), classification and description. tituloDAO.Update saves it and puts the title
    /// back to PENDENTE, so a slip already issued has to be issued again.
    /// </summary>
    public class frmTituloAlterar : FormCustom
    {
        /// <summary>
        /// This is the caller's own object, which Gravar changes in place.
        /// </summary>
        private titulo objTitulo;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGravar;
        private ToolStripLabel lblNTitulo;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private DateTimePickerCustom dtVencimento;
        private TextBoxCustom txtBruto;
        private TextBoxCustom txtAlteracao;
        private Label lblAlterado;
        private ComboBoxCustom cbClassificacao;
        private TextBoxCustom txtDescricao;

        public frmTituloAlterar(titulo objTitulo)
        {
            InitializeComponent();
            this.objTitulo = objTitulo;
            List<conta_classificacao> classificacoes = contaDAO.retornaClassificacoes();
            // First entry "no classification".
            classificacoes.Insert(0, new conta_classificacao("0", string.Empty));
            cbClassificacao.DataSource = classificacoes;
            cbClassificacao.DisplayMember = "Desc_cc";
            cbClassificacao.ValueMember = "Cod_cc";
            // Wired before exibe, so filling the value boxes there also fills lblAlterado.
            txtBruto.TextChanged += new EventHandler(valores_TextChanged);
            txtAlteracao.TextChanged += new EventHandler(valores_TextChanged);
            exibe();
        }

        private void exibe()
        {
            lblNTitulo.Text = "Nº Título " + objTitulo.Cod_t;
            // A title with no due date (DateTime.MinValue) opens on today's date.
            dtVencimento.Value = objTitulo.Dt_vencimento_t == DateTime.MinValue ? DateTime.Today : objTitulo.Dt_vencimento_t;
            txtBruto.Text = objTitulo.Vlr_bruto_t.ToString("0.00");
            txtAlteracao.Text = objTitulo.Vlr_alteracao_t.ToString("0.00");
            txtDescricao.Text = objTitulo.Descricao_t;
            cbClassificacao.SelectedValue = objTitulo.ObjContaClassificacao == null ? 0 : objTitulo.ObjContaClassificacao.Cod_cc;
        }

        private void valores_TextChanged(object sender, EventArgs e)
        {
            // This is a preview only: for example, gross 100.00 with change -15.00 shows 85.00.
            // Gravar recomputes the value from the boxes.
            lblAlterado.Text = (txtBruto.DecimalValue + txtAlteracao.DecimalValue).ToString("0.00");
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            // The form closes only after a successful save; on error it stays open with the typed
            // values intact.
            try
            {
                Gravar();
                MessageBox.Show("Título alterado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// The altered value is gross plus the change and must stay positive.
        /// </summary>
        public void Gravar()
        {
            decimal bruto = txtBruto.DecimalValue;
            decimal alteracao = txtAlteracao.DecimalValue;
            if (bruto <= 0)
                throw new Exception("Valor bruto inválido!");
            // Example: gross 100.00 with change -100.00 gives 0 and is refused; with -99.99 it is
            // saved as 0.01.
            if (bruto + alteracao <= 0)
                throw new Exception("Valor alterado inválido!");
            objTitulo.Dt_vencimento_t = dtVencimento.Value.Date;
            objTitulo.Vlr_bruto_t = bruto;
            objTitulo.Vlr_alteracao_t = alteracao;
            objTitulo.Vlr_alterado_t = bruto + alteracao;
            objTitulo.Descricao_t = txtDescricao.Text;
            conta_classificacao classificacao = cbClassificacao.SelectedItem as conta_classificacao;
            // The blank first entry and an empty selection both store no classification.
            objTitulo.ObjContaClassificacao = classificacao == null || classificacao.Cod_cc == 0 ? null : classificacao;
            tituloDAO.Update(objTitulo);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; base.Dispose takes care of the form
            // and its controls.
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
            this.lblNTitulo = new ToolStripLabel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.dtVencimento = new DateTimePickerCustom();
            this.txtBruto = new TextBoxCustom();
            this.txtAlteracao = new TextBoxCustom();
            this.lblAlterado = new Label();
            this.cbClassificacao = new ComboBoxCustom();
            this.txtDescricao = new TextBoxCustom();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnGravar, this.lblNTitulo });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(404, 40);
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.lblNTitulo.Alignment = ToolStripItemAlignment.Right;
            this.lblNTitulo.Name = "lblNTitulo";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 58);
            this.label1.Text = "Vencimento:";
            this.dtVencimento.Format = DateTimePickerFormat.Short;
            this.dtVencimento.Location = new Point(130, 54);
            this.dtVencimento.Name = "dtVencimento";
            this.dtVencimento.Size = new Size(110, 20);
            this.dtVencimento.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 88);
            this.label2.Text = "Valor bruto:";
            this.txtBruto.DecimalConverte = true;
            this.txtBruto.DecimalFormat = "0.00";
            this.txtBruto.Location = new Point(130, 84);
            this.txtBruto.Name = "txtBruto";
            this.txtBruto.Size = new Size(110, 20);
            this.txtBruto.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 118);
            this.label3.Text = "Alteração (+/-):";
            this.txtAlteracao.DecimalConverte = true;
            this.txtAlteracao.DecimalFormat = "0.00";
            this.txtAlteracao.Location = new Point(130, 114);
            this.txtAlteracao.Name = "txtAlteracao";
            this.txtAlteracao.Size = new Size(110, 20);
            this.txtAlteracao.TabIndex = 2;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 148);
            this.label4.Text = "Valor alterado:";
            this.lblAlterado.BorderStyle = BorderStyle.FixedSingle;
            this.lblAlterado.Location = new Point(130, 144);
            this.lblAlterado.Name = "lblAlterado";
            this.lblAlterado.Size = new Size(110, 20);
            this.lblAlterado.TextAlign = ContentAlignment.MiddleRight;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 178);
            this.label5.Text = "Classificação:";
            this.cbClassificacao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbClassificacao.Location = new Point(130, 174);
            this.cbClassificacao.Name = "cbClassificacao";
            this.cbClassificacao.Size = new Size(260, 21);
            this.cbClassificacao.TabIndex = 3;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 208);
            this.label6.Text = "Descrição:";
            this.txtDescricao.Location = new Point(130, 204);
            this.txtDescricao.MaxLength = 255;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new Size(260, 20);
            this.txtDescricao.TabIndex = 4;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 240);
            this.Controls.AddRange(new Control[] { this.txtDescricao, this.label6, this.cbClassificacao, this.label5, this.lblAlterado, this.label4,
                this.txtAlteracao, this.label3, this.txtBruto, this.label2, this.dtVencimento, this.label1, this.tlsMenu });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmTituloAlterar";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Alterar Título - Weltalor";
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
