using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Bulk product editor: one row per product, one column per member of BLL.produtoAltMassa.
    /// A value typed in a cell is copied to every other selected cell of the same column, so
    /// several products change at once.
    /// Opened from the product list it edits the products selected there (all products when none
    /// is selected) and Gravar saves the changed ones with produtoDAO.Update, plus a stock
    /// adjustment for a non-zero "Estoque Alteracao". Opened with a list (the products being
    /// registered from a purchase invoice) it only edits those objects: they are not in the
    /// database yet and the caller saves them.
    /// </summary>
    public class frmProdutoAltMassa : FormCustom
    {
        private const string MOTIVO_ESTOQUE = "Alteração em massa";

        /// <summary>
        /// The setters of these members ignore the value, so their columns are read-only.
        /// </summary>
        private static readonly string[] SOMENTE_LEITURA = { "pam_Fornecedor", "pam_Grupo" };

        private readonly bool gravaBanco;
        private List<produto> objProdutos;
        private readonly HashSet<produto> alterados = new HashSet<produto>();
        private bool copiando;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGravar;
        private DataGridViewCustom dtgProdutos;
        private Label lblRegistros;

        public frmProdutoAltMassa()
        {
            InitializeComponent();
            gravaBanco = true;
            try
            {
                objProdutos = string.IsNullOrEmpty(clsParametros.Condicao_selecionados)
                    ? produtoDAO.retornaProdutos()
                    : produtoDAO.retornaProdutosCodigo(clsParametros.Condicao_selecionados);
            }
            catch (Exception ex)
            {
                objProdutos = new List<produto>();
                MessageBoxHelper.Show(ex);
            }
            carregaGrade();
        }

        public frmProdutoAltMassa(List<produto> produtos)
        {
            InitializeComponent();
            gravaBanco = false;
            objProdutos = produtos;
            carregaGrade();
        }

        private void carregaGrade()
        {
            foreach (PropertyInfo pam in typeof(produtoAltMassa).GetProperties())
            {
                PropertyInfo prop = typeof(produto).GetProperty(pam.Name);
                DataGridViewColumn col = pam.PropertyType == typeof(bool)
                    ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                    : new DataGridViewTextBoxColumn();
                col.Name = pam.Name;
                col.DataPropertyName = pam.Name;
                // "pam_Preco_Venda1" is shown as "Preco Venda1".
                col.HeaderText = pam.Name.Substring(4).Replace('_', ' ');
                col.ReadOnly = prop == null || !prop.CanWrite || SOMENTE_LEITURA.Contains(pam.Name);
                if (col.ReadOnly)
                {
                    col.DefaultCellStyle.BackColor = SystemColors.Control;
                }
                if (pam.PropertyType == typeof(decimal))
                {
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                dtgProdutos.Columns.Add(col);
            }
            dtgProdutos.Columns["pam_Codigo"].Frozen = true;
            dtgProdutos.Columns["pam_Descricao_Final"].Frozen = true;
            // The draft products of an invoice have no stock of their own yet.
            dtgProdutos.Columns["pam_Estoque_Atual"].Visible = dtgProdutos.Columns["pam_Estoque_Alteracao"].Visible = gravaBanco;
            dtgProdutos.DataSource = new BindingList<produto>(objProdutos);
            lblRegistros.Text = "Produtos: " + objProdutos.Count;
        }

        private void dtgProdutos_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= objProdutos.Count)
            {
                return;
            }
            alterados.Add(objProdutos[e.RowIndex]);
            // The margin sets the sale price and the description sets the final description, so
            // the whole row is redrawn.
            dtgProdutos.InvalidateRow(e.RowIndex);
            if (copiando)
            {
                return;
            }
            copiando = true;
            try
            {
                // Copies the value into the other selected cells of the same column.
                object valor = dtgProdutos[e.ColumnIndex, e.RowIndex].Value;
                foreach (DataGridViewCell cell in dtgProdutos.SelectedCells)
                {
                    if (cell.ColumnIndex == e.ColumnIndex && cell.RowIndex != e.RowIndex && !cell.ReadOnly)
                    {
                        cell.Value = valor;
                    }
                }
            }
            finally
            {
                copiando = false;
            }
        }

        private void dtgProdutos_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box changes its value only when the cell is left; committing at once lets
            // the copy to the selected cells happen on the click.
            if (dtgProdutos.CurrentCell is DataGridViewCheckBoxCell && dtgProdutos.IsCurrentCellDirty)
            {
                dtgProdutos.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dtgProdutos_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBoxHelper.ShowAviso("Valor inválido para " + dtgProdutos.Columns[e.ColumnIndex].HeaderText + ":\r\n" + e.Exception.Message);
            e.Cancel = true;
        }

        /// <summary>
        /// Saves the changed products (nothing to save in the list mode, whose caller saves them)
        /// and returns how many were saved. A product that fails to save stays in the changed
        /// set and the error is raised after the others were tried.
        /// </summary>
        public int Gravar()
        {
            dtgProdutos.EndEdit();
            if (!gravaBanco)
            {
                return 0;
            }
            int gravados = 0;
            List<string> erros = new List<string>();
            foreach (produto objProd in alterados.ToList())
            {
                try
                {
                    if (!objProd.getCadastroValido())
                    {
                        throw new Exception(objProd.getMensagemCadastroInvalido());
                    }
                    produtoDAO.Update(objProd);
                    if (objProd.Estoque_alt != 0)
                    {
                        estoque_ajustes objAjuste = new estoque_ajustes(objProd, objProd.Estoque_alt.ToString(), MOTIVO_ESTOQUE, string.Empty, string.Empty);
                        produtoDAO.InsertHistoricoEstoque(objAjuste, frmLogin.ObjCliente);
                        // The adjustment is done: the new position shows as the current stock
                        // and a second Gravar does not repeat it.
                        objProd.Estoque_prod = objAjuste.Posicao_atual;
                        objProd.Estoque_alt = 0;
                    }
                    alterados.Remove(objProd);
                    gravados++;
                }
                catch (Exception ex)
                {
                    erros.Add(objProd.Cod_prod + " - " + objProd.Desc_final_prod + ": " + ex.Message);
                }
            }
            dtgProdutos.Refresh();
            if (erros.Count > 0)
            {
                throw new Exception(gravados + " produto(s) gravado(s).\r\nNão gravados:\r\n" + string.Join("\r\n", erros));
            }
            return gravados;
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                int gravados = Gravar();
                if (gravaBanco)
                {
                    MessageBoxHelper.ShowAviso(gravados + " produto(s) gravado(s)!");
                }
                else
                {
                    Close();
                }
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
            this.dtgProdutos = new DataGridViewCustom();
            this.lblRegistros = new Label();
            ((ISupportInitialize)this.dtgProdutos).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnGravar
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(1084, 68);
            this.tlsMenu.TabIndex = 1;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Text = "&Sair";
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.dtgProdutos.AllowUserToAddRows = false;
            this.dtgProdutos.AllowUserToDeleteRows = false;
            this.dtgProdutos.AutoGenerateColumns = false;
            this.dtgProdutos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgProdutos.Dock = DockStyle.Fill;
            this.dtgProdutos.Name = "dtgProdutos";
            this.dtgProdutos.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dtgProdutos.TabIndex = 0;
            this.dtgProdutos.CellValueChanged += new DataGridViewCellEventHandler(dtgProdutos_CellValueChanged);
            this.dtgProdutos.CurrentCellDirtyStateChanged += new EventHandler(dtgProdutos_CurrentCellDirtyStateChanged);
            this.dtgProdutos.DataError += new DataGridViewDataErrorEventHandler(dtgProdutos_DataError);
            this.lblRegistros.Dock = DockStyle.Bottom;
            this.lblRegistros.Name = "lblRegistros";
            this.lblRegistros.Size = new Size(1084, 23);
            this.lblRegistros.TabIndex = 2;
            this.lblRegistros.TextAlign = ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1084, 600);
            this.Controls.Add(this.dtgProdutos);
            this.Controls.Add(this.lblRegistros);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmProdutoAltMassa";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Alterações em Massa - Weltalor";
            ((ISupportInitialize)this.dtgProdutos).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
