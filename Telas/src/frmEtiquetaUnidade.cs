/*
 * Builds a grid of product labels from one of three origins picked in cbOrigem and prints the
 * checked rows with the template chosen in lstModelo. Carregar keeps objItens and the grid rows in
 * step through adiciona, so Imprimir finds each row's product or stock entry by index. Changing
 * cbOrigem reloads the grid, and the constructor sets the origin last, so the first load happens
 * after the templates are in place. Printing stock entries records each one through
 * produtoDAO.EtiquetaEstoque and then reloads that origin.
 */
using AcessoBD;
using BLL;
using CustomControls;
using Perifericos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Product labels by unit, printed by Perifericos.ImpressoraEtiqueta with the chosen
    /// back-office template. The rows come from the products selected in the list of
    /// frmRetaguarda, from the stock entries not yet labelled (one label per unit entered; the
    /// entry is then marked as labelled) or from the current stock of the products sold by unit
    /// (one label per unit in stock). The quantity of each row can be changed before printing.
    /// </summary>
    public class frmEtiquetaUnidade : FormCustom
    {
        /// <summary>
        /// Positions of cbOrigem.
        /// </summary>
        private enum Origem { Selecionados, Entradas, Estoque }

        /// <summary>
        /// Stays null when its construction fails. lstModelo is then empty, so Imprimir stops at
        /// the template check before using it.
        /// </summary>
        private ImpressoraEtiqueta objImpEtq;
        /// <summary>
        /// One item per grid row: a produto, or an estoque_ajustes for the stock entries.
        /// </summary>
        private List<object> objItens = new List<object>();

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnImprimir;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox cbOrigem;
        private Label label1;
        private ListBox lstModelo;
        private DataGridViewCustom dtgProdutos;
        private DataGridViewCheckBoxColumn colImprimir;
        private DataGridViewTextBoxColumn colCodigo;
        private DataGridViewTextBoxColumn colDescricao;
        private DataGridViewTextBoxColumn colPreco;
        private DataGridViewTextBoxColumn colValidade;
        private DataGridViewTextBoxColumn colQtd;

        public frmEtiquetaUnidade()
        {
            InitializeComponent();
            // The texts are added in the order of Origem, so casting SelectedIndex maps each text
            // to its enum value. With no products selected in frmRetaguarda the screen opens on
            // the stock entries.
            cbOrigem.Items.AddRange(new object[] { "Produtos selecionados", "Entradas no estoque", "Estoque atual" });
            try
            {
                objImpEtq = new ImpressoraEtiqueta(true);
                lstModelo.Items.AddRange(objImpEtq.getEtiquetas());
                if (lstModelo.Items.Count > 0)
                {
                    lstModelo.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            // Setting the index loads the rows.
            cbOrigem.SelectedIndex = string.IsNullOrEmpty(clsParametros.Condicao_selecionados) ? (int)Origem.Entradas : (int)Origem.Selecionados;
        }

        private void cbOrigem_SelectedIndexChanged(object sender, EventArgs e)
        {
            Carregar();
        }

        /// <summary>
        /// Fills the grid from the chosen origin. Every row starts checked with its quantity: 1 for
        /// a selected product, the units entered for a stock entry, the units in stock otherwise
        /// (fractions dropped).
        /// </summary>
        public void Carregar()
        {
            // Both lists are cleared together so that row i and objItens[i] stay paired. An
            // exception halfway through leaves the rows added so far, still paired.
            dtgProdutos.Rows.Clear();
            objItens.Clear();
            try
            {
                switch ((Origem)cbOrigem.SelectedIndex)
                {
                    case Origem.Selecionados:
                        // A blank condition leaves the grid empty for this origin.
                        if (!string.IsNullOrEmpty(clsParametros.Condicao_selecionados))
                        {
                            foreach (produto objProd in produtoDAO.retornaProdutosCodigo(clsParametros.Condicao_selecionados))
                            {
                                // Validity counts the product's days from the moment of loading.
                                adiciona(objProd, objProd, 1, DateTime.Now.AddDays(objProd.Dias_vld_prod));
                            }
                        }
                        break;
                    case Origem.Entradas:
                        foreach (estoque_ajustes objAjuste in produtoDAO.retornaEstoqueAjustes())
                        {
                            // The entry itself is kept as the item, so Imprimir can print with its
                            // dates and mark it.
                            adiciona(objAjuste, objAjuste.ObjProd, objAjuste.Qtd_ea, getValidade(objAjuste));
                        }
                        break;
                    case Origem.Estoque:
                        foreach (produto objProd in produtoDAO.retornaProdutosEstoque())
                        {
                            adiciona(objProd, objProd, objProd.Estoque_prod, DateTime.Now.AddDays(objProd.Dias_vld_prod));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void adiciona(object item, produto objProd, decimal qtd, DateTime validade)
        {
            objItens.Add(item);
            // The fraction of the quantity is dropped: 2.7 units give 2 labels, and 0.5 gives 0,
            // which Imprimir then skips.
            dtgProdutos.Rows.Add(true, objProd.Cod_prod, objProd.Desc_final_prod, objProd.Preco_vnd_prod.ToString("0.00"), validade.ToString("dd/MM/yyyy"), (int)Math.Truncate(qtd));
        }

        /// <summary>
        /// A stock entry made with a batch expiry date keeps it; otherwise the product's days of
        /// validity count from the entry.
        /// </summary>
        private static DateTime getValidade(estoque_ajustes objAjuste)
        {
            // A date equal to DateTime.MinValue counts as no batch date.
            if (objAjuste.Data_vencimento > DateTime.MinValue)
            {
                return objAjuste.Data_vencimento;
            }
            // An entry made on day D for a product with 30 days of validity expires on D + 30.
            return objAjuste.Data_ea.AddDays(objAjuste.ObjProd.Dias_vld_prod);
        }

        /// <summary>
        /// Sends, for each checked row with a quantity above zero, the labels of the selected
        /// template (the quantity goes to the template's +QTD field, as in the PDV label screen).
        /// A printed stock entry is marked as labelled and leaves the list. Returns the number of
        /// labels sent.
        /// </summary>
        public int Imprimir()
        {
            if (lstModelo.SelectedIndex < 0)
            {
                throw new Exception("Selecione o modelo da etiqueta!");
            }
            // Commits a quantity or checkbox still in edit before the cells are read.
            dtgProdutos.EndEdit();
            objImpEtq.setEtiqueta(lstModelo.Text);
            int etiquetas = 0;
            for (int i = 0; i < objItens.Count; i++)
            {
                int qtd;
                // Skips unchecked rows and quantities that are blank, not whole numbers or not
                // above zero. For example, "3" prints 3 labels, while "2.5", "" and "-1" print
                // none.
                if (!Convert.ToBoolean(dtgProdutos[colImprimir.Index, i].Value)
                    || !int.TryParse(Convert.ToString(dtgProdutos[colQtd.Index, i].Value), out qtd) || qtd <= 0)
                {
                    continue;
                }
                // The cast gives null for a produto item, which sends it to the else branch.
                estoque_ajustes objAjuste = objItens[i] as estoque_ajustes;
                if (objAjuste != null)
                {
                    // The entry is marked only after its labels are sent. If printing throws, that
                    // entry stays unmarked, while earlier rows remain printed and marked and no
                    // count is returned.
                    objImpEtq.imprimir(objAjuste.ObjProd, qtd, objAjuste.Data_ea, getValidade(objAjuste), 0, 0);
                    produtoDAO.EtiquetaEstoque(objAjuste);
                }
                else
                {
                    objImpEtq.imprimir((produto)objItens[i], qtd);
                }
                // Counts labels, not rows: two rows with 3 and 2 give 5.
                etiquetas += qtd;
            }
            // Reloads only for stock entries; the other origins keep the checks and quantities the
            // user set.
            if (cbOrigem.SelectedIndex == (int)Origem.Entradas)
            {
                Carregar();
            }
            return etiquetas;
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                MessageBoxHelper.ShowAviso(Imprimir() + " etiqueta(s) enviada(s) para a impressora.");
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
            this.btnImprimir = new ToolStripButton();
            this.toolStripLabel1 = new ToolStripLabel();
            this.cbOrigem = new ToolStripComboBox();
            this.label1 = new Label();
            this.lstModelo = new ListBox();
            this.dtgProdutos = new DataGridViewCustom();
            this.colImprimir = new DataGridViewCheckBoxColumn();
            this.colCodigo = new DataGridViewTextBoxColumn();
            this.colDescricao = new DataGridViewTextBoxColumn();
            this.colPreco = new DataGridViewTextBoxColumn();
            this.colValidade = new DataGridViewTextBoxColumn();
            this.colQtd = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dtgProdutos).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnImprimir,
                this.toolStripLabel1,
                this.cbOrigem
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(884, 68);
            this.tlsMenu.TabIndex = 2;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Text = "&Sair";
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Text = "&Imprimir";
            this.btnImprimir.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnImprimir.Click += new EventHandler(btnImprimir_Click);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "Produtos:";
            this.cbOrigem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOrigem.Name = "cbOrigem";
            this.cbOrigem.Size = new Size(180, 23);
            this.cbOrigem.SelectedIndexChanged += new EventHandler(cbOrigem_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 78);
            this.label1.Name = "label1";
            this.label1.Text = "Modelo:";
            this.lstModelo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lstModelo.IntegralHeight = false;
            this.lstModelo.Location = new Point(12, 96);
            this.lstModelo.Name = "lstModelo";
            this.lstModelo.Size = new Size(200, 450);
            this.lstModelo.TabIndex = 0;
            this.dtgProdutos.AllowUserToAddRows = false;
            this.dtgProdutos.AllowUserToDeleteRows = false;
            this.dtgProdutos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgProdutos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgProdutos.Columns.AddRange(new DataGridViewColumn[]
            {
                this.colImprimir,
                this.colCodigo,
                this.colDescricao,
                this.colPreco,
                this.colValidade,
                this.colQtd
            });
            this.dtgProdutos.Location = new Point(224, 78);
            this.dtgProdutos.Name = "dtgProdutos";
            this.dtgProdutos.RowHeadersVisible = false;
            this.dtgProdutos.Size = new Size(648, 468);
            this.dtgProdutos.TabIndex = 1;
            this.colImprimir.HeaderText = "Imprimir";
            this.colImprimir.Name = "colImprimir";
            this.colImprimir.Width = 60;
            this.colCodigo.HeaderText = "Código";
            this.colCodigo.Name = "colCodigo";
            this.colCodigo.ReadOnly = true;
            this.colCodigo.Width = 80;
            this.colDescricao.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDescricao.HeaderText = "Descrição";
            this.colDescricao.Name = "colDescricao";
            this.colDescricao.ReadOnly = true;
            this.colPreco.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colPreco.HeaderText = "Preço R$";
            this.colPreco.Name = "colPreco";
            this.colPreco.ReadOnly = true;
            this.colPreco.Width = 80;
            this.colValidade.HeaderText = "Validade";
            this.colValidade.Name = "colValidade";
            this.colValidade.ReadOnly = true;
            this.colValidade.Width = 80;
            this.colQtd.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colQtd.HeaderText = "Quantidade";
            this.colQtd.Name = "colQtd";
            this.colQtd.Width = 80;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(884, 561);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lstModelo);
            this.Controls.Add(this.dtgProdutos);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmEtiquetaUnidade";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Etiquetas - Weltalor";
            ((ISupportInitialize)this.dtgProdutos).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
