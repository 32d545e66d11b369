/*
 * Edits the recipe of one product, held in objReceita, which stays null until a product is chosen
 * and which every handler checks first. Loading, either on open or on leaving the product box,
 * replaces objReceita with the recipe read through receitaDAO. exibe and refreshItens then copy it
 * into the boxes, the ingredient grid and the cost labels. Ingredient changes alter objReceita in
 * memory and rebuild the grid, and nothing is stored until Gravar calls receitaDAO.Salvar.
 * Printing, assembling and disassembling all work from the same object.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Recipe of a product: its yield, how to make it, whether a sale deducts the ingredients,
    /// and the ingredients with the quantity used per batch, whose costs give the product's cost
    /// price. The Receitas list of frmRetaguarda lists products, so Codigo_pesquisado is the
    /// product code: Stt 1 opens that product's recipe (a new one when it has none), any other
    /// value asks for the product. The recipe can be printed for a given yield, and assembled or
    /// disassembled in the back office (stock of the product and of its ingredients).
    /// </summary>
    public class frmReceita : FormCustom
    {
        /// <summary>
        /// Null means no product is chosen; each grid row holds one item of its ObjItens in its
        /// Tag.
        /// </summary>
        private receita objReceita;

        private IContainer components = null;

        private ToolStrip tlsMenu;

        private ToolStripButton btnSair;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripButton btnGravar;

        private ToolStripButton btnImprimir;

        private ToolStripSeparator toolStripSeparator2;

        private ToolStripButton btnMontar;

        private ToolStripButton btnDesmontar;

        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        private Label label5;

        private TextBoxCustom txtProduto;

        private Label lblProduto;

        private TextBoxCustom txtRendimento;

        private Label lblUnidade;

        private CheckBox ckbBaixaVenda;

        private TextBox txtModoFazer;

        private TextBoxCustom txtItemProduto;

        private TextBoxCustom txtItemQtd;

        private Button btnAdicionar;

        private Button btnRemover;

        private DataGridView dtgItens;

        private Label lblCustoTotal;

        private Label lblCustoUnitario;

        private Label lblMaxProducao;

        public frmReceita()
        {
            InitializeComponent();
        }

        private void frmReceita_Load(object sender, EventArgs e)
        {
            try
            {
                // With Stt 1 the product comes from the caller and the product box is locked,
                // which makes txtProduto_Leave return at once; otherwise exibe runs with
                // objReceita still null and clears the form until a product is typed.
                if (clsParametros.Stt == 1)
                {
                    carregaReceita(clsParametros.Codigo_pesquisado);
                    txtProduto.ReadOnly = true;
                }
                else
                    exibe();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Loads the recipe of the product (code or auxiliary code); a product without one gets
        /// a new recipe.
        /// </summary>
        private void carregaReceita(string codigo)
        {
            // The lookup takes whatever was typed, but the recipe is then fetched by the product's
            // own Cod_prod, so every code that finds the product leads to the same recipe.
            produto objProd = produtoDAO.retornaProduto(codigo);
            if (objProd == null)
                throw new Exception("Produto " + codigo + " não encontrado!");
            objReceita = receitaDAO.retornaReceita(objProd.Cod_prod.ToString());
            exibe();
        }

        private void exibe()
        {
            // Every box is filled or cleared from this one flag, so nothing of a previous product
            // stays on screen once objReceita becomes null.
            bool possui = objReceita != null;
            txtProduto.Text = possui ? objReceita.ObjProd.Cod_prod.ToString() : string.Empty;
            lblProduto.Text = possui ? objReceita.ObjProd.Desc_final_prod + (objReceita.possuiReceita() ? string.Empty : " (nova receita)") : string.Empty;
            // A recipe without a yield counts as yielding 1 (calculaCustoUnitario).
            txtRendimento.Text = possui ? (objReceita.Qtd_receita > 0 ? objReceita.Qtd_receita : 1).ToString("0.####") : string.Empty;
            lblUnidade.Text = possui ? objReceita.Unidade : string.Empty;
            ckbBaixaVenda.Checked = possui && objReceita.Baixa_venda;
            txtModoFazer.Text = possui ? objReceita.Modo_fazer : string.Empty;
            refreshItens();
        }

        private void refreshItens()
        {
            // Rows are rebuilt from scratch on each call, so the grid always mirrors ObjItens,
            // with values in the order of the seven columns set in InitializeComponent.
            dtgItens.Rows.Clear();
            if (objReceita == null)
            {
                lblCustoTotal.Text = lblCustoUnitario.Text = lblMaxProducao.Text = string.Empty;
                return;
            }
            foreach (receita item in objReceita.ObjItens)
            {
                int i = dtgItens.Rows.Add(new object[] { item.Codigo_produto(), item.Descricao(), item.Qtd_prod_receita, item.Unidade, item.getCustoUnitario(), item.Total(), item.Porcentagem });
                // The item itself rides in the row, so removal and quantity edits reach it without
                // searching by code.
                dtgItens.Rows[i].Tag = item;
            }
            lblCustoTotal.Text = "Custo total: " + objReceita.Custo_total.ToString("0.00##");
            lblCustoUnitario.Text = "Custo unitário: " + objReceita.ObjProd.Preco_cst_prod.ToString("0.00##");
            // A DivideByZeroException from getMaxProducao only blanks this label; the cost labels
            // above are already filled.
            try
            {
                lblMaxProducao.Text = "Produção máxima com o estoque: " + objReceita.getMaxProducao().ToString("0.##");
            }
            catch (DivideByZeroException)
            {
                lblMaxProducao.Text = string.Empty;
            }
        }

        private void txtProduto_Leave(object sender, EventArgs e)
        {
            if (txtProduto.ReadOnly)
                return;
            string codigo = txtProduto.Text.Trim();
            // Leaving the box with the loaded product unchanged does nothing, since carregaReceita
            // would replace objReceita and drop unsaved ingredient changes.
            if (codigo == string.Empty || (objReceita != null && objReceita.ObjProd.Cod_prod.ToString() == codigo))
                return;
            try
            {
                carregaReceita(codigo);
            }
            catch (Exception ex)
            {
                // On failure the previous recipe is dropped as well, so the form is cleared and
                // later actions stop at their null checks.
                objReceita = null;
                exibe();
                MessageBoxHelper.Show(ex);
            }
        }

        private void txtRendimento_Leave(object sender, EventArgs e)
        {
            if (objReceita == null)
                return;
            decimal qtd;
            // The recipe ignores a yield of zero or less.
            if (decimal.TryParse(txtRendimento.Text, out qtd))
                objReceita.Qtd_receita = qtd;
            // The box is rewritten from the stored value, so unreadable text reverts to the yield
            // the recipe keeps.
            txtRendimento.Text = objReceita.Qtd_receita.ToString("0.####");
            refreshItens();
        }

        /// <summary>
        /// True when the product is the recipe's own product or appears among the ingredients of
        /// its recipe at any depth: such an ingredient would make the recipe contain itself.
        /// </summary>
        private bool contemProduto(receita item, long cod_prod)
        {
            // Example: for a recipe of product 10, an ingredient 20 whose recipe lists 30, whose
            // own recipe lists 10, is found at the third level and returns true.
            if (item.ObjProd.Cod_prod == cod_prod)
                return true;
            return item.ObjItens.Any(i => contemProduto(i, cod_prod));
        }

        /// <summary>
        /// Adds the ingredient typed in the item boxes (product code and quantity per batch).
        /// Throws when there is no recipe, the product does not exist or would make a cycle, or
        /// the quantity is not positive.
        /// </summary>
        private void AdicionarItem()
        {
            if (objReceita == null)
                throw new Exception("Informe o produto da receita!");
            string codigo = txtItemProduto.Text.Trim();
            decimal qtd;
            // The quantity is checked before the product lookup, so an empty or zero quantity
            // fails without searching for the product.
            if (!decimal.TryParse(txtItemQtd.Text.Trim(), out qtd) || qtd <= 0)
                throw new Exception("Quantidade inválida!");
            produto objProd = produtoDAO.retornaProduto(codigo);
            if (objProd == null)
                throw new Exception("Produto " + codigo + " não encontrado!");
            // The ingredient is loaded as a recipe, not as a bare product, so its own ingredients
            // are there for contemProduto to walk.
            receita item = receitaDAO.retornaReceita(objProd.Cod_prod.ToString());
            if (contemProduto(item, objReceita.ObjProd.Cod_prod))
                throw new Exception("O produto não pode ser ingrediente da própria receita!");
            item.Qtd_prod_receita = qtd;
            objReceita.addItem(item);
            // The boxes are cleared only after addItem, so a rejected entry stays visible for
            // correction.
            txtItemProduto.Clear();
            txtItemQtd.Clear();
            refreshItens();
        }

        private void btnAdicionar_Click(object sender, EventArgs e)
        {
            try
            {
                AdicionarItem();
                // Focus returns to the code box only on success, ready for the next ingredient.
                txtItemProduto.Focus();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnRemover_Click(object sender, EventArgs e)
        {
            if (objReceita == null || dtgItens.SelectedRows.Count == 0)
                return;
            // The grid selects whole rows, so several items can go at once; each Tag is the item
            // placed there by refreshItens.
            foreach (DataGridViewRow row in dtgItens.SelectedRows)
                objReceita.removeItem((receita)row.Tag);
            refreshItens();
        }

        private void dtgItens_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Column 2 is the quantity, the only column that is not read-only; edits in header
            // cells and other columns are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != 2)
                return;
            DataGridViewRow row = dtgItens.Rows[e.RowIndex];
            receita item = (receita)row.Tag;
            decimal qtd;
            // A quantity that is unreadable, zero or negative leaves the item unchanged, and the
            // deferred refresh puts its old value back in the cell.
            if (decimal.TryParse(Convert.ToString(row.Cells[2].Value), out qtd) && qtd > 0)
            {
                item.Qtd_prod_receita = qtd;
                objReceita.calculaCustoUnitario();
            }
            // Refreshed after the edit has ended, not inside it.
            BeginInvoke(new Action(refreshItens));
        }

        /// <summary>
        /// Saves the recipe and its ingredients through receitaDAO.Salvar, which also writes the
        /// product's new cost price. Throws with the reason when the recipe is incomplete.
        /// </summary>
        public void Gravar()
        {
            if (objReceita == null)
                throw new Exception("Informe o produto da receita!");
            decimal qtd;
            // The yield is read from the box again, so a value typed without leaving the box is
            // still validated and saved.
            if (!decimal.TryParse(txtRendimento.Text.Trim(), out qtd) || qtd <= 0)
                throw new Exception("Rendimento inválido!");
            if (objReceita.ObjItens.Count == 0)
                throw new Exception("Informe ao menos um ingrediente!");

            objReceita.Qtd_receita = qtd;
            objReceita.Baixa_venda = ckbBaixaVenda.Checked;
            objReceita.Modo_fazer = txtModoFazer.Text;
            receitaDAO.Salvar(objReceita);
            // Redisplayed after saving, so the product line and the grid show the recipe as
            // stored.
            exibe();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits a quantity still being edited in the grid, so CellEndEdit updates the
                // item before Gravar reads ObjItens.
                dtgItens.EndEdit();
                Gravar();
                MessageBox.Show("Receita gravada com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            if (objReceita == null || objReceita.ObjItens.Count == 0)
                return;
            // The ingredient quantities are scaled to the yield asked for.
            frmCapturaInfo frm = new frmCapturaInfo("Rendimento", frmCapturaInfo.InfoTipo.Decimal);
            frm.ShowDialog();
            if (!frm.Confirma || frm.Numero <= 0)
                return;
            try
            {
                objReceita.setRendimento(frm.Numero);
                new frmRelatorio(objReceita).ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnMontar_Click(object sender, EventArgs e)
        {
            baixaReceita(false);
        }

        private void btnDesmontar_Click(object sender, EventArgs e)
        {
            baixaReceita(true);
        }

        /// <summary>
        /// Assembles (or disassembles) a quantity of the product in the back office: the product's
        /// stock goes up (down) and its ingredients' stock down (up), by the saved recipe.
        /// </summary>
        private void baixaReceita(bool desmontar)
        {
            // Only a recipe that possuiReceita reports is used; one held just in memory is refused
            // with a warning.
            if (objReceita == null || !objReceita.possuiReceita())
            {
                MessageBoxHelper.ShowAviso("Grave a receita antes de " + (desmontar ? "desmontar" : "montar") + " o produto!");
                return;
            }
            frmCapturaInfo frm = new frmCapturaInfo(desmontar ? "Quantidade a desmontar" : "Quantidade a montar", frmCapturaInfo.InfoTipo.Decimal);
            frm.ShowDialog();
            if (!frm.Confirma || frm.Numero <= 0)
                return;
            // The quantity is asked for first and the stock privilege checked afterwards; a
            // refused privilege ends here with no stock change.
            if (!frmLogin.verificarPrivilegio(privilegios.privilegiosIndex.Estoque))
                return;
            try
            {
                // The quantity travels in Qtd_min_prod of a copy, so the shown product is kept.
                produto objProd = (produto)objReceita.ObjProd.Clone();
                objProd.Qtd_min_prod = frm.Numero;
                receitaDAO.baixaReceitaRetaguarda(objProd, desmontar, frmLogin.ObjUltimoCliente);
                MessageBoxHelper.ShowAviso("Estoque atualizado com sucesso!");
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
            // Only the designer container is disposed here; base.Dispose takes care of the form
            // and its controls.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order and read-only flags set here are relied on by refreshItens, which adds
        /// values in this order, and by dtgItens_CellEndEdit, which accepts edits only in column 2.
        /// Users cannot add rows, so every row carries an item in its Tag.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnGravar = new ToolStripButton();
            this.btnImprimir = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnMontar = new ToolStripButton();
            this.btnDesmontar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.txtProduto = new TextBoxCustom();
            this.lblProduto = new Label();
            this.txtRendimento = new TextBoxCustom();
            this.lblUnidade = new Label();
            this.ckbBaixaVenda = new CheckBox();
            this.txtModoFazer = new TextBox();
            this.txtItemProduto = new TextBoxCustom();
            this.txtItemQtd = new TextBoxCustom();
            this.btnAdicionar = new Button();
            this.btnRemover = new Button();
            this.dtgItens = new DataGridView();
            this.lblCustoTotal = new Label();
            this.lblCustoUnitario = new Label();
            this.lblMaxProducao = new Label();
            this.tlsMenu.SuspendLayout();
            ((ISupportInitialize)this.dtgItens).BeginInit();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[7]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnGravar,
                this.btnImprimir,
                this.toolStripSeparator2,
                this.btnMontar,
                this.btnDesmontar
            });
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.Size = new Size(760, 40);
            this.tlsMenu.TabIndex = 20;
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
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new Size(60, 37);
            this.btnImprimir.Text = "&Imprimir";
            this.btnImprimir.Click += new EventHandler(btnImprimir_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 40);
            this.btnMontar.Name = "btnMontar";
            this.btnMontar.Size = new Size(60, 37);
            this.btnMontar.Text = "&Montar";
            this.btnMontar.Click += new EventHandler(btnMontar_Click);
            this.btnDesmontar.Name = "btnDesmontar";
            this.btnDesmontar.Size = new Size(70, 37);
            this.btnDesmontar.Text = "&Desmontar";
            this.btnDesmontar.Click += new EventHandler(btnDesmontar_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 58);
            this.label1.Name = "label1";
            this.label1.Text = "Produto:";
            this.txtProduto.Location = new Point(100, 55);
            this.txtProduto.Name = "txtProduto";
            this.txtProduto.Size = new Size(90, 20);
            this.txtProduto.TabIndex = 0;
            this.txtProduto.Leave += new EventHandler(txtProduto_Leave);
            this.lblProduto.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.lblProduto.Location = new Point(195, 57);
            this.lblProduto.Name = "lblProduto";
            this.lblProduto.Size = new Size(550, 18);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 88);
            this.label2.Name = "label2";
            this.label2.Text = "Rendimento:";
            this.txtRendimento.Location = new Point(100, 85);
            this.txtRendimento.Name = "txtRendimento";
            this.txtRendimento.Size = new Size(90, 20);
            this.txtRendimento.TabIndex = 1;
            this.txtRendimento.TextAlign = HorizontalAlignment.Right;
            this.txtRendimento.Leave += new EventHandler(txtRendimento_Leave);
            this.lblUnidade.Location = new Point(195, 88);
            this.lblUnidade.Name = "lblUnidade";
            this.lblUnidade.Size = new Size(80, 18);
            this.ckbBaixaVenda.AutoSize = true;
            this.ckbBaixaVenda.Location = new Point(290, 87);
            this.ckbBaixaVenda.Name = "ckbBaixaVenda";
            this.ckbBaixaVenda.TabIndex = 2;
            this.ckbBaixaVenda.Text = "Baixa os ingredientes na venda";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 118);
            this.label3.Name = "label3";
            this.label3.Text = "Modo de fazer:";
            this.txtModoFazer.Location = new Point(100, 115);
            this.txtModoFazer.Multiline = true;
            this.txtModoFazer.Name = "txtModoFazer";
            this.txtModoFazer.ScrollBars = ScrollBars.Vertical;
            this.txtModoFazer.Size = new Size(645, 80);
            this.txtModoFazer.TabIndex = 3;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 211);
            this.label4.Name = "label4";
            this.label4.Text = "Ingrediente:";
            this.txtItemProduto.Location = new Point(100, 208);
            this.txtItemProduto.Name = "txtItemProduto";
            this.txtItemProduto.Size = new Size(90, 20);
            this.txtItemProduto.TabIndex = 4;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(200, 211);
            this.label5.Name = "label5";
            this.label5.Text = "Quantidade:";
            this.txtItemQtd.Location = new Point(270, 208);
            this.txtItemQtd.Name = "txtItemQtd";
            this.txtItemQtd.Size = new Size(80, 20);
            this.txtItemQtd.TabIndex = 5;
            this.txtItemQtd.TextAlign = HorizontalAlignment.Right;
            this.btnAdicionar.Location = new Point(360, 206);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new Size(80, 23);
            this.btnAdicionar.TabIndex = 6;
            this.btnAdicionar.Text = "Adicionar";
            this.btnAdicionar.Click += new EventHandler(btnAdicionar_Click);
            this.btnRemover.Location = new Point(445, 206);
            this.btnRemover.Name = "btnRemover";
            this.btnRemover.Size = new Size(80, 23);
            this.btnRemover.TabIndex = 7;
            this.btnRemover.Text = "Remover";
            this.btnRemover.Click += new EventHandler(btnRemover_Click);
            this.dtgItens.AllowUserToAddRows = false;
            this.dtgItens.AllowUserToDeleteRows = false;
            this.dtgItens.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgItens.ColumnCount = 7;
            this.dtgItens.Columns[0].HeaderText = "Código";
            this.dtgItens.Columns[0].ReadOnly = true;
            this.dtgItens.Columns[0].Width = 70;
            this.dtgItens.Columns[1].HeaderText = "Descrição";
            this.dtgItens.Columns[1].ReadOnly = true;
            this.dtgItens.Columns[1].Width = 250;
            this.dtgItens.Columns[2].HeaderText = "Quantidade";
            this.dtgItens.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dtgItens.Columns[2].DefaultCellStyle.Format = "0.####";
            this.dtgItens.Columns[2].Width = 80;
            this.dtgItens.Columns[3].HeaderText = "Unidade";
            this.dtgItens.Columns[3].ReadOnly = true;
            this.dtgItens.Columns[3].Width = 60;
            this.dtgItens.Columns[4].HeaderText = "Custo unit.";
            this.dtgItens.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dtgItens.Columns[4].DefaultCellStyle.Format = "0.00##";
            this.dtgItens.Columns[4].ReadOnly = true;
            this.dtgItens.Columns[4].Width = 80;
            this.dtgItens.Columns[5].HeaderText = "Total";
            this.dtgItens.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dtgItens.Columns[5].DefaultCellStyle.Format = "0.00##";
            this.dtgItens.Columns[5].ReadOnly = true;
            this.dtgItens.Columns[5].Width = 80;
            this.dtgItens.Columns[6].HeaderText = "%";
            this.dtgItens.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dtgItens.Columns[6].DefaultCellStyle.Format = "0.00";
            this.dtgItens.Columns[6].ReadOnly = true;
            this.dtgItens.Columns[6].Width = 60;
            this.dtgItens.Location = new Point(12, 238);
            this.dtgItens.Name = "dtgItens";
            this.dtgItens.RowHeadersWidth = 25;
            this.dtgItens.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgItens.Size = new Size(733, 220);
            this.dtgItens.TabIndex = 8;
            this.dtgItens.CellEndEdit += new DataGridViewCellEventHandler(dtgItens_CellEndEdit);
            this.lblCustoTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblCustoTotal.Location = new Point(12, 466);
            this.lblCustoTotal.Name = "lblCustoTotal";
            this.lblCustoTotal.Size = new Size(200, 18);
            this.lblCustoUnitario.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblCustoUnitario.Location = new Point(220, 466);
            this.lblCustoUnitario.Name = "lblCustoUnitario";
            this.lblCustoUnitario.Size = new Size(200, 18);
            this.lblMaxProducao.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblMaxProducao.Location = new Point(430, 466);
            this.lblMaxProducao.Name = "lblMaxProducao";
            this.lblMaxProducao.Size = new Size(315, 18);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(760, 495);
            this.Controls.Add(this.lblMaxProducao);
            this.Controls.Add(this.lblCustoUnitario);
            this.Controls.Add(this.lblCustoTotal);
            this.Controls.Add(this.dtgItens);
            this.Controls.Add(this.btnRemover);
            this.Controls.Add(this.btnAdicionar);
            this.Controls.Add(this.txtItemQtd);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtItemProduto);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtModoFazer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ckbBaixaVenda);
            this.Controls.Add(this.lblUnidade);
            this.Controls.Add(this.txtRendimento);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblProduto);
            this.Controls.Add(this.txtProduto);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmReceita";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Receita - Weltalor";
            this.Load += new EventHandler(frmReceita_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            ((ISupportInitialize)this.dtgItens).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
