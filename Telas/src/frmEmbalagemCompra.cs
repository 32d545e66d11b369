/*
 * Creates or edits a purchase package link: the text or EAN a supplier uses, the product it stands
 * for, the quantity per package and the linking mode. objEmb holds the stored link and is null
 * while the link is new; objProd holds the product last resolved from the product box.
 * buscaProduto fills objProd both when that box loses focus and at the start of Gravar. Gravar
 * then copies every field into the link, checks it with valida and saves it, after which the EAN
 * box is locked as in edit mode.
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
    /// Purchase packaging register: a supplier's description or EAN linked to a product and the
    /// quantity that enters per package. Opened from the Embalagem Compra list of frmRetaguarda:
    /// Stt 1 edits the link whose code is Codigo_pesquisado, any other value starts a new one.
    /// </summary>
    public class frmEmbalagemCompra : FormCustom
    {
        /// <summary>
        /// Null until the link is stored. Gravar reuses it, so a second save updates the link
        /// rather than inserting it again.
        /// </summary>
        private embalagem_compra objEmb;

        /// <summary>
        /// The product resolved from txtProduto; null when the box is empty or its code was not
        /// found.
        /// </summary>
        private produto objProd;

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

        private Label lblCodigo;

        private Label lblProduto;

        private TextBoxCustom txtDescricao;

        private TextBoxCustom txtEan;

        private TextBoxCustom txtProduto;

        private TextBoxCustom txtQtd;

        private ComboBoxCustom cbModo;

        public frmEmbalagemCompra()
        {
            InitializeComponent();
            // The list holds every ModoVinculacao value in declaration order, and the first one is
            // preselected, so a new link starts in that mode.
            foreach (embalagem_compra.ModoVinculacao modo in Enum.GetValues(typeof(embalagem_compra.ModoVinculacao)))
                cbModo.Items.Add(modo);
            cbModo.SelectedIndex = 0;
        }

        private void frmEmbalagemCompra_Load(object sender, EventArgs e)
        {
            try
            {
                if (clsParametros.Stt == 1)
                {
                    objEmb = embalagemCompraDAO.retornaUm(clsParametros.Codigo_pesquisado);
                    if (objEmb == null)
                    {
                        MessageBox.Show("Embalagem de compra não encontrada!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            lblCodigo.Text = objEmb.Cod_emb_comp.ToString();
            txtDescricao.Text = objEmb.Desc_emb_comp;
            txtEan.Text = objEmb.Ean_emb_comp;
            // The update of a link does not rewrite its EAN, so it is only typed for a new one.
            txtEan.ReadOnly = true;
            setProduto(objEmb.ObjProd);
            // Shows up to four decimals without trailing zeros, e.g. 12.5000 appears as 12.5.
            txtQtd.Text = objEmb.Qtd_entrada_emb_comp.ToString("0.####");
            cbModo.SelectedItem = objEmb.ModoVincula;
        }

        private void setProduto(produto objProduto)
        {
            objProd = objProduto;
            // A null product clears both the code box and the description label.
            txtProduto.Text = objProduto == null ? string.Empty : objProduto.Cod_prod.ToString();
            lblProduto.Text = objProduto == null ? string.Empty : objProduto.Desc_final_prod;
        }

        private void txtProduto_Leave(object sender, EventArgs e)
        {
            try
            {
                buscaProduto();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Reads the product typed in its box (code or auxiliary code).
        /// </summary>
        private void buscaProduto()
        {
            string codigo = txtProduto.Text.Trim();
            if (codigo == string.Empty)
            {
                setProduto(null);
                return;
            }
            // Skips the query when the box still holds the code of the loaded product. An
            // auxiliary code of that same product does not match this text and is looked up again.
            if (objProd != null && objProd.Cod_prod.ToString() == codigo)
                return;
            produto objProduto = produtoDAO.retornaProduto(codigo);
            if (objProduto == null)
            {
                // The typed text is kept so it can be corrected, but the product is cleared so no
                // earlier product stays linked.
                objProd = null;
                lblProduto.Text = string.Empty;
                throw new Exception("Produto " + codigo + " não encontrado!");
            }
            setProduto(objProduto);
        }

        /// <summary>
        /// Saves the link from the fields through embalagemCompraDAO.save (insert when new,
        /// update otherwise). Throws with the reasons when the product or the quantity is invalid.
        /// </summary>
        public void Gravar()
        {
            // Resolves the product again in case the typed code was not yet read, since the box
            // can still have focus. An unknown code throws here, before anything is saved.
            buscaProduto();
            decimal qtd;
            // Text that is not a number leaves qtd at 0; whether that is accepted is left to
            // valida.
            decimal.TryParse(txtQtd.Text.Trim(), out qtd);

            // The EAN is passed only when the link is created, so for an existing link the box
            // value is not used.
            embalagem_compra emb = objEmb ?? new embalagem_compra(txtEan.Text.Trim());
            emb.Desc_emb_comp = txtDescricao.Text.Trim();
            emb.ObjProd = objProd;
            emb.Qtd_entrada_emb_comp = qtd;
            emb.ModoVincula = cbModo.SelectedItem == null ? embalagem_compra.ModoVinculacao.Multiplica : (embalagem_compra.ModoVinculacao)cbModo.SelectedItem;
            if (!emb.valida())
                throw new Exception(emb.msgInvalido());

            embalagemCompraDAO.save(emb);
            // A code still at 0 after the save means the link was inserted. The new code is read
            // from LastId straight away, and the EAN box is locked as in edit mode.
            if (emb.Cod_emb_comp == 0)
            {
                emb.Cod_emb_comp = clsAcessoDados.LastId();
                lblCodigo.Text = emb.Cod_emb_comp.ToString();
                txtEan.ReadOnly = true;
            }
            objEmb = emb;
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                MessageBox.Show("Embalagem de compra gravada com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            this.label6 = new Label();
            this.lblCodigo = new Label();
            this.lblProduto = new Label();
            this.txtDescricao = new TextBoxCustom();
            this.txtEan = new TextBoxCustom();
            this.txtProduto = new TextBoxCustom();
            this.txtQtd = new TextBoxCustom();
            this.cbModo = new ComboBoxCustom();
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
            this.lblCodigo.Location = new Point(140, 57);
            this.lblCodigo.Name = "lblCodigo";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 88);
            this.label2.Name = "label2";
            this.label2.Text = "Descrição fornecedor:";
            this.txtDescricao.Location = new Point(140, 85);
            this.txtDescricao.MaxLength = 200;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new Size(400, 20);
            this.txtDescricao.TabIndex = 0;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 118);
            this.label3.Name = "label3";
            this.label3.Text = "EAN embalagem:";
            this.txtEan.Location = new Point(140, 115);
            this.txtEan.MaxLength = 20;
            this.txtEan.Name = "txtEan";
            this.txtEan.Size = new Size(160, 20);
            this.txtEan.TabIndex = 1;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 148);
            this.label4.Name = "label4";
            this.label4.Text = "Produto:";
            this.txtProduto.Location = new Point(140, 145);
            this.txtProduto.Name = "txtProduto";
            this.txtProduto.Size = new Size(90, 20);
            this.txtProduto.TabIndex = 2;
            this.txtProduto.Leave += new EventHandler(txtProduto_Leave);
            this.lblProduto.Location = new Point(235, 148);
            this.lblProduto.Name = "lblProduto";
            this.lblProduto.Size = new Size(310, 18);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 178);
            this.label5.Name = "label5";
            this.label5.Text = "Quantidade entrada:";
            this.txtQtd.DecimalConverte = true;
            this.txtQtd.DecimalFormat = "0.####";
            this.txtQtd.Location = new Point(140, 175);
            this.txtQtd.Name = "txtQtd";
            this.txtQtd.Size = new Size(90, 20);
            this.txtQtd.TabIndex = 3;
            this.txtQtd.TextAlign = HorizontalAlignment.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 208);
            this.label6.Name = "label6";
            this.label6.Text = "Modo de vinculação:";
            this.cbModo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbModo.Location = new Point(140, 205);
            this.cbModo.Name = "cbModo";
            this.cbModo.Size = new Size(160, 21);
            this.cbModo.TabIndex = 4;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(560, 245);
            this.Controls.Add(this.cbModo);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtQtd);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblProduto);
            this.Controls.Add(this.txtProduto);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtEan);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDescricao);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmEmbalagemCompra";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Embalagem de Compra - Weltalor";
            this.Load += new EventHandler(frmEmbalagemCompra_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
