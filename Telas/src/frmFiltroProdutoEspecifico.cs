using AcessoBD;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Filter of the product lists of frmRetaguarda. Filtrar leaves in frmRetaguarda.filtro_add a
    /// condition over the aliases of produtoDAO.Select (p = produto, es = estoque, g = grupo, c =
    /// supplier), which the list applies while "Filtrado" is checked. The same instance is
    /// reopened by the Filtro button, so the choices stay as they were left.
    /// </summary>
    public class frmFiltroProdutoEspecifico : FormCustom
    {
        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnLimpar;
        private ToolStripButton btnFiltrar;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBoxCustom cbGrupo;
        private ComboBoxCustom cbFornecedor;
        private ComboBoxCustom cbSituacao;
        private ComboBoxCustom cbEstoque;

        public frmFiltroProdutoEspecifico()
        {
            InitializeComponent();
            // getFiltro's switches test these indexes, so reordering the items means changing the
            // case numbers there too.
            cbSituacao.Items.AddRange(new object[] { "Todos", "Ativos", "Desativados" });
            cbEstoque.Items.AddRange(new object[] { "Todos", "Com estoque", "Sem estoque", "Estoque negativo", "Estoque <= Mínimo" });
            // Lists are loaded before Limpar so that index 0 can be selected.
            carregaListas();
            Limpar();
        }

        private void carregaListas()
        {
            try
            {
                List<KeyValuePair<int, string>> grupos = new List<KeyValuePair<int, string>>();
                // Key 0 at index 0 makes the first entry mean "no group", because getFiltro skips
                // codes that are not above 0.
                grupos.Add(new KeyValuePair<int, string>(0, "Todos"));
                foreach (BLL.grupo objGrupo in grupoDAO.retornaGrupos())
                {
                    grupos.Add(new KeyValuePair<int, string>(objGrupo.Id, objGrupo.Nome));
                }
                setLista(cbGrupo, grupos);

                List<KeyValuePair<int, string>> fornecedores = new List<KeyValuePair<int, string>>();
                fornecedores.Add(new KeyValuePair<int, string>(0, "Todos"));
                // Column 0 of each row becomes the integer key and column 1 the shown text.
                foreach (DataRow row in new clienteDAO().Select(" where fornecedor = 1 order by nome_cli", string.Empty, string.Empty).Rows)
                {
                    fornecedores.Add(new KeyValuePair<int, string>(Convert.ToInt32(row[0]), row[1].ToString()));
                }
                setLista(cbFornecedor, fornecedores);
            }
            catch (Exception ex)
            {
                // An exception here leaves every list not yet filled empty; if the group load
                // fails, the supplier combo also stays empty.
                MessageBoxHelper.Show(ex);
            }
        }

        private static void setLista(ComboBoxCustom cb, List<KeyValuePair<int, string>> lista)
        {
            // Binds to the Key and Value properties of KeyValuePair, so SelectedValue returns the
            // int code.
            cb.DisplayMember = "Value";
            cb.ValueMember = "Key";
            cb.DataSource = lista;
        }

        private static int getCodigo(ComboBoxCustom cb)
        {
            return cb.SelectedValue is int ? (int)cb.SelectedValue : 0;
        }

        /// <summary>
        /// Back to no filter: every group, supplier, state and stock position.
        /// </summary>
        public void Limpar()
        {
            // Group and supplier can be empty after a failed load, and setting SelectedIndex 0 on
            // an empty list would throw; the fixed lists always have items.
            if (cbGrupo.Items.Count > 0)
            {
                cbGrupo.SelectedIndex = 0;
            }
            if (cbFornecedor.Items.Count > 0)
            {
                cbFornecedor.SelectedIndex = 0;
            }
            cbSituacao.SelectedIndex = 0;
            cbEstoque.SelectedIndex = 0;
        }

        /// <summary>
        /// The condition of the choices made, the parts joined with AND; empty when nothing is
        /// chosen. A group also takes in its subgroups. Only parsed codes go into it.
        /// </summary>
        public string getFiltro()
        {
            List<string> condicoes = new List<string>();
            int grupo = getCodigo(cbGrupo);
            if (grupo > 0)
            {
                // The group code goes in as text, and getIdsLike's result is placed between the
                // parentheses of the IN list.
                condicoes.Add("p.id_grupo IN (" + grupoDAO.getIdsLike(grupo.ToString()) + ")");
            }
            int fornecedor = getCodigo(cbFornecedor);
            if (fornecedor > 0)
            {
                condicoes.Add("p.cod_forn = " + fornecedor);
            }
            switch (cbSituacao.SelectedIndex)
            {
                case 1:
                    condicoes.Add("p.stt_prod = 1");
                    break;
                case 2:
                    condicoes.Add("p.stt_prod = 0");
                    break;
            }
            switch (cbEstoque.SelectedIndex)
            {
                case 1:
                    condicoes.Add("es.estoque_prod > 0");
                    break;
                case 2:
                    condicoes.Add("es.estoque_prod = 0");
                    break;
                case 3:
                    condicoes.Add("es.estoque_prod < 0");
                    break;
                case 4:
                    // Same rule as the minimum stock report: only products with a minimum set.
                    condicoes.Add("p.qtd_min_prod > 0 AND es.estoque_prod <= p.qtd_min_prod");
                    break;
            }
            // For supplier 12 with "Ativos" this gives "p.cod_forn = 12 AND p.stt_prod = 1"; with
            // no choices the list is empty and Join returns an empty string.
            return string.Join(" AND ", condicoes);
        }

        public void Filtrar()
        {
            // The result is stored even when empty, which replaces any earlier filter with none.
            frmRetaguarda.filtro_add = getFiltro();
            Close();
        }

        private void btnFiltrar_Click(object sender, EventArgs e)
        {
            Filtrar();
        }

        private void btnLimpar_Click(object sender, EventArgs e)
        {
            Limpar();
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            // Leaves frmRetaguarda.filtro_add unchanged, so the previous filter stays in force.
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
            this.btnLimpar = new ToolStripButton();
            this.btnFiltrar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.cbGrupo = new ComboBoxCustom();
            this.cbFornecedor = new ComboBoxCustom();
            this.cbSituacao = new ComboBoxCustom();
            this.cbEstoque = new ComboBoxCustom();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnLimpar,
                this.btnFiltrar
            });
            this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(404, 68);
            this.tlsMenu.TabIndex = 4;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Text = "&Sair";
            this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 68);
            this.btnLimpar.Name = "btnLimpar";
            this.btnLimpar.Text = "&Limpar";
            this.btnLimpar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnLimpar.Click += new EventHandler(btnLimpar_Click);
            this.btnFiltrar.Name = "btnFiltrar";
            this.btnFiltrar.Text = "&Filtrar";
            this.btnFiltrar.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnFiltrar.Click += new EventHandler(btnFiltrar_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 92);
            this.label1.Name = "label1";
            this.label1.Text = "Grupo:";
            this.cbGrupo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGrupo.Location = new Point(110, 88);
            this.cbGrupo.Name = "cbGrupo";
            this.cbGrupo.Size = new Size(260, 21);
            this.cbGrupo.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(20, 127);
            this.label2.Name = "label2";
            this.label2.Text = "Fornecedor:";
            this.cbFornecedor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFornecedor.Location = new Point(110, 123);
            this.cbFornecedor.Name = "cbFornecedor";
            this.cbFornecedor.Size = new Size(260, 21);
            this.cbFornecedor.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(20, 162);
            this.label3.Name = "label3";
            this.label3.Text = "Situação:";
            this.cbSituacao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSituacao.Location = new Point(110, 158);
            this.cbSituacao.Name = "cbSituacao";
            this.cbSituacao.Size = new Size(160, 21);
            this.cbSituacao.TabIndex = 2;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(20, 197);
            this.label4.Name = "label4";
            this.label4.Text = "Estoque:";
            this.cbEstoque.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbEstoque.Location = new Point(110, 193);
            this.cbEstoque.Name = "cbEstoque";
            this.cbEstoque.Size = new Size(160, 21);
            this.cbEstoque.TabIndex = 3;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 240);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbGrupo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbFornecedor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSituacao);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbEstoque);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFiltroProdutoEspecifico";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Filtro Produtos - Weltalor";
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
