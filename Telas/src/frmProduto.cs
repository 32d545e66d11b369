/*
 * Windows Forms screen for entering and editing a product. The constructor builds the controls,
 * binds the ICMS CST list, tells the group tree how to expand, attaches shared handlers to the
 * numeric, lookup and description fields, and hides tabs that do not apply. Load fills the four
 * price-table tabs and loads the group tree, printer, sales-unit and packaging-unit lists, each
 * guarded so it is filled only once. inicializa puts the form back into inclusion mode with
 * default values. The Cadastro property switches between inclusion and alteration, and Salvou is
 * read by whoever opened the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CustomControls;
using AcessoBD;
using BrightIdeasSoftware;

namespace Telas
{
    public partial class frmProduto : FormCustom
    {
        #region Constantes        

        /// <summary>
        /// Standard numeric format: two decimals with group separators, so 1234.5 shows as 1.234,50
        /// under a pt-BR culture.
        /// </summary>
        private const string N2 = "N2";
        /// <summary>
        /// Custom format with up to three decimals, trailing zeros dropped and no grouping, so
        /// 2.500 shows as 2,5 and 2.0 as 2.
        /// </summary>
        private const string NE = "0.###";

        #endregion

        #region Variaveis Globais
        
        /// <summary>
        /// Product loaded for alteration. inicializa sets it to null, so null also marks a product
        /// not yet saved.
        /// </summary>
        private BLL.produto objProduto = null;
        /// <summary>
        /// Supplier shown in txtFornecedor. inicializa fills it with Configuracao.objUser only
        /// while it is null, so a supplier chosen earlier carries over to the next inclusion.
        /// </summary>
        private BLL.cliente objFornecedor = null;
        /// <summary>
        /// Packaging shown in txtEmbalagem. Like the supplier, it is fetched from
        /// produtoDAO.embalagemPadrao only when null and then kept across resets.
        /// </summary>
        private BLL.embalagem objEmbalagem = null;
        private BLL.ncm objNCM = null;
        private BLL.grupo objGrupo = null;
        /// <summary>
        /// Backing field for the Cadastro property. Set it through the property so txtCodigo and
        /// the status label stay in step.
        /// </summary>
        private bool cadastro = false;
        /// <summary>
        /// Set to true only by the constructor that receives a product code.
        /// </summary>
        private bool abaImposto = false;

        //Utilizado para se alterar os impostos de produtos já lançados
        private bool alteraImpostoNFe = false;

        //Utilizado para o callback para quem instanciou o frmProduto
        private bool salvou = false;

        //Guarda a gradeC para varrer os outros produto para inclui-los na gradeFG
        private List<BLL.produto> objGrade = null;

        #endregion

        #region Controles

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGravar;
        private ToolStripLabel lblStt;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnProxProd;
        private SplitContainer splitContainer1;
        private Label lblDataUltimaVenda;
        private Label label26;
        private Label lblDescFinal;
        private Label lblDataAlteracaoPreco;
        private Label label17;
        private Label label27;
        private Label lblDataCadastro;
        private TabPage tabProduto;
        private TabPage tabP1;
        private TextBoxCustom txtVenda1;
        private Label label35;
        private TextBoxCustom txtMargem1;
        private Label label36;
        private TextBoxCustom txtCusto;
        private Label label37;
        private TabPage tabP2;
        private TabPage tabP3;
        private TabPage tabP4;
        private CheckBoxCustom ckbAdicional;
        private CheckBoxCustom ckbPagaServicoGarcon;
        private CheckBoxCustom ckbStt;
        private CheckBoxCustom ckbEnviaBlanca;
        private Label label8;
        private ComboBoxCustom cbUnidadeVenda;
        private ComboBoxCustom cbImpressoraProducao;
        private Label label1;
        private TextBoxCustom txtDescricao;
        private Label label3;
        private Label label11;
        private TabPage tabMaisInfo;
        private SplitContainer splitContainer2;
        private TextBoxCustom txtEstoqueMin;
        private Label label18;
        private TextBoxCustom txtDescontoMax;
        private Label label21;
        private TabPage tabOutros;
        private TextBoxCustom txtIngredientes;
        private TabPage tabImposto;
        private Label label20;
        private Label lblNcmDesc;
        private TextBoxCustom txtNCM;
        private Label lblNCMFederal;
        private ComboBoxCustom cbSituacaoTribECF;
        private Label label19;
        private TabPage tabGrade;
        private TabPage tabEstoque;
        private TabPage tabPage1;
        private TabPage tabIPI;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private Label lblIcmsAlq;
        private TextBoxCustom txtIcmsAlq;
        private ComboBoxCustom cbIcmsCST;
        private Label label4;
        private Label lblIpiAlq;
        private TextBoxCustom txtIpiAlq;
        private ComboBoxCustom cbIpiCST;
        private Label label10;
        private Label lblPisAlq;
        private TextBoxCustom txtPisAlq;
        private ComboBoxCustom cbPisCst;
        private Label label13;
        private Label lblCofinsAlq;
        private TextBoxCustom txtCofinsAlq;
        private ComboBoxCustom cbCofinsCST;
        private Label label15;
        private Label label24;
        private TextBoxCustom txtCfopNacional;
        private Label label23;
        private TextBoxCustom txtCfopEstadual;
        private ComboBoxCustom cbOrigem;
        private Label label25;
        private Button btnGravarGrade;
        private TextBoxCustom txtGradeDescricao;
        private Label label38;
        private TextBoxCustom txtCodigo;
        private GroupBox groupBox2;
        private TextBoxCustom txtCodigoAux;
        private Label label39;
        private ComboBoxCustom cbClassSped;
        private Label label40;
        private Label label41;
        private TextBoxCustom txtEmbalagem;
        private Button btnEmbalagem;
        private Label label9;
        private NumericUpDownCustom numTam;
        private ComboBoxCustom cbUnidadeEmb;
        private Label label22;
        private Label label2;
        private TextBoxCustom txtFornecedor;
        private Button btnFornecedor;
        private GroupBox groupBox3;
        private CheckBoxCustom ckbEmbalagemDescricao;
        private TextBoxCustom txtVenda2;
        private Label label7;
        private TextBoxCustom txtMargem2;
        private Label label28;
        private TextBoxCustom txtVenda3;
        private Label label42;
        private TextBoxCustom txtMargem3;
        private Label label43;
        private TextBoxCustom txtVenda4;
        private Label label44;
        private TextBoxCustom txtMargem4;
        private Label label45;
        private TabPage tabNCM;
        private Label lblNCMTipo;
        private Label lblNCMEx;
        private Label lblNCMMunicipal;
        private Label lblNCMEstadual;
        private Label lblNCMImportacao;
        private Label lblCustoTab2;
        private Label label16;
        private Label lblCustoTab3;
        private Label label48;
        private Label lblCustoTab4;
        private Label label50;
        private TextBoxCustom txtValidade;
        private TabControlCustom tabControl1;
        private TabControlCustom tabValores;
        private TabControlCustom tabImpostoDetalhado;
        private Button btnExcluirGrade;
        private CheckBoxCustom ckbGrade;
        private TabPage tabHistorico;
        private Button btnEstoqueAlterar;
        private DataGridView dtgEstoque;
        private TextBoxCustom txtEstoqueMotivo;
        private Label lblEstoqueDesc;
        private Label lblEstoqueEstoque;
        private Label lblEstoqueQuantidade;
        private TextBoxCustom txtEstoqueQuantidade;
        private Label lblEstoqueMotivo;
        private DataGridView dtgHistorico;
        private Button btnHistoricoBuscar;
        private Label label51;
        private DateTimePicker dtHistoricoInicio;
        private CheckBoxCustom ckbHistoricoSaidas;
        private CheckBoxCustom ckbHistoricoEntradas;
        private Panel panelEstoqueRaiz;
        private CheckBoxCustom ckbHistoricoAlteracao;
        private DataGridView dtgGradeTamanho;
        private GroupBox grpEstoque;
        private TextBoxCustom txtEstoqueInicial;
        private TextBoxCustom txtCodigoANP;
        private Label label29;
        private ToolStripButton btnExcluir;
        private Label lblIcmsCEST;
        private TextBoxCustom txtIcmsCEST;
        private CheckBoxCustom ckbGrupoUsaAncora;
        private TreeListView tlvGrupo;
        private OLVColumn olvColNome;
        private OLVColumn olvColCodProd;
        private OLVColumn olvColDescProd;
        private CheckBoxCustom ckbGrupoUpdateAncora;
        private CheckBoxCustom ckbImpostosUpdate;
        private DateTimePicker dtEstoqueValidade;
        private Label label30;
        private TextBoxCustom txtEstoqueLote;
        private Label label5;
        private Panel panelEstoqueMotivo;
        private DataGridViewTextBoxColumn colTamanho;
        private DataGridViewCheckBoxColumn colTamanhoCheck;
        private DataGridViewTextBoxColumn colEstoque;
        private DataGridViewTextBoxColumn colEstoqueCodigo;
        private DataGridViewTextBoxColumn colEstoqueDesc;
        private DataGridViewTextBoxColumn colEstoqueEstoque;
        private DataGridViewTextBoxColumn colEstoqueQuantidade;
        private DataGridView dtgGrade;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Label lblIcmsStMVA;
        private TextBoxCustom txtIcmsStMVA;
        private TextBoxCustom txtComissao;
        private Label label31;
        private DataGridView dtgNCM;
        private Label label32;
        private TextBoxCustom txtNCMPsq;
        private Label label53;
        private Label label52;
        private Label label33;
        private TextBoxCustom txtQtdMinTab2;
        private Label label54;
        private Label lblVendaAtual;
        private Label lblMargemAtual;
        private Label lblCustoAtual;
        private TextBoxCustom txtQtdMinTab3;
        private Label label58;
        private TextBoxCustom txtQtdMinTab4;
        private Label label59;
        private TabPage tabPage6;
        private TextBoxCustom txtPromocaoDesconto;
        private DateTimePicker dtPromocaoDe;
        private Label label14;
        private Label label6;
        private DateTimePicker dtPromocaoAte;
        private Label label12;
        private CheckBoxCustom ckbDiaDomingo;
        private CheckBoxCustom ckbDiaSabado;
        private CheckBoxCustom ckbDiaSexta;
        private CheckBoxCustom ckbDiaQuinta;
        private CheckBoxCustom ckbDiaQuarta;
        private CheckBoxCustom ckbDiaTerca;
        private CheckBoxCustom ckbDiaSegunda;
        private TextBoxCustom txtOrdem;
        private Label label46;
        private Label label47;
        private DateTimePicker dtHistorioFim;
        private TabPage tabPage7;
        private PictureBox pictureFoto;
        private Label label34;
        private Button btnFotoArq;
        private Button btnCancela;
        private Label label49;
        private DataGridView dtgPerguntas;
        private Button btnPerguntaAdd;
        private Button btnPerguntaPesquisa;
        private Button btnANP;
        private CheckBoxCustom ckbMateriaPrima;
        private TabPage tabComboPergunta;
        private Button btnPsqProd;
        private DataGridView dtgCombo;
        private Label lblComboTotal;
        private Label lblListaCombo;
        private CheckBoxCustom ckbCombo;
        private CheckBoxCustom ckbPromocaoCombinar;
        private TabPage tabPage2;
        private ComboBoxCustom cbIndEscala;
        private Label label57;
        private TextBoxCustom txtCNPJFab;
        private Label label56;
        private Label label55;
        private TextBoxCustom txtCBenef;
        private DataGridViewTextBoxColumn colPergunta;
        private DataGridViewTextBoxColumn colPreco;
        private Label lblComissao;
        private Label lblIcmsRedBc;
        private TextBoxCustom txtIcmsRedBc;
        private Label lblCor;
        private Label lblDescANP;
        private TextBoxCustom txtGradeEstoque;
        private Label lblGradeEstoque;
        private Label lblAlqEfetiva;

        #endregion

        #region Propriedades

        /// <summary>
        /// Lets the caller learn, after the form closes, whether the product was saved.
        /// </summary>
        public bool Salvou
        {
            get { return salvou; }
            set { salvou = value; }
        }

        /// <summary>
        /// The setter makes one value drive three things: the mode flag, whether the code field can
        /// be edited, and the status text.
        /// </summary>
        public bool Cadastro
        {
            //Define se esta em modo de cadastramento
            set
            {
                // The chained assignment enables txtCodigo only in inclusion mode, so a loaded
                // product's key cannot be edited.
                cadastro = txtCodigo.Enabled = value;
                lblStt.Text = (value ? "Inclusão" : "Alteração");
            }
            get { return cadastro; }
        }

        #endregion

        #region Construtor

        /// <summary>
        /// Runs the parameterless constructor first, so controls and handlers exist before these
        /// assignments.
        /// </summary>
        public frmProduto(long codigo, bool alteraImpostoLancados)
            : this()
        {
            // Writes the status 1 and the requested code into the static clsParametros, where code
            // that shares that class can read them.
            clsParametros.Stt = 1;
            clsParametros.Codigo_pesquisado = codigo.ToString();
            abaImposto = true;
            // Copies the caller's flag. inicializa resets it to false.
            alteraImpostoNFe = alteraImpostoLancados;
        }

        #endregion

        #region Metodos

        public frmProduto()
        {
            // Must run before any line below, because every control referenced afterwards is
            // created here.
            InitializeComponent();
            
            // Any change to lblCor's background, including the default color set in inicializa,
            // runs this handler.
            lblCor.BackColorChanged += LblCor_BackColorChanged;

            // The ICMS CST list comes from Configuracao. Its value member is getFormatado, the
            // member that the CST combos' setItemSubstring calls in inicializa match against.
            cbIcmsCST.DataSource = Configuracao.getICMS_CST();
            cbIcmsCST.ValueMember = "getFormatado";

            // TreeListView needs both delegates. A group shows an expand arrow only if ObjFilhos
            // is non-null and non-empty, so a null list and an empty list both count as a leaf.
            tlvGrupo.CanExpandGetter = delegate (object x) {
                BLL.grupo grp = (BLL.grupo)x;
                return grp.ObjFilhos != null && grp.ObjFilhos.Count > 0;
            };
            // Returns the child list as is. CanExpandGetter above ensures this is asked only of
            // groups that have children.
            tlvGrupo.ChildrenGetter = delegate (object x) {
                return ((BLL.grupo)x).ObjFilhos;
            };

            //Eventos
            txtCusto.Enter += Txt_Enter;
            // Cost, the four margins and the four sale prices share one Enter handler.
            txtMargem1.Enter += Txt_Enter;
            txtMargem2.Enter += Txt_Enter;
            txtMargem3.Enter += Txt_Enter;
            txtMargem4.Enter += Txt_Enter;
            txtVenda1.Enter += Txt_Enter;
            txtVenda2.Enter += Txt_Enter;
            txtVenda3.Enter += Txt_Enter;
            txtVenda4.Enter += Txt_Enter;

            // Price, margin, minimum-quantity, promotion, commission, stock and tax-rate fields
            // all share txtDecimal_Leave, so a change to that handler affects every one of them.
            txtCusto.Leave += txtDecimal_Leave;
            txtMargem1.Leave += txtDecimal_Leave;
            txtMargem2.Leave += txtDecimal_Leave;
            txtMargem3.Leave += txtDecimal_Leave;
            txtMargem4.Leave += txtDecimal_Leave;
            txtVenda1.Leave += txtDecimal_Leave;
            txtVenda2.Leave += txtDecimal_Leave;
            txtVenda3.Leave += txtDecimal_Leave;
            txtVenda4.Leave += txtDecimal_Leave;
            txtQtdMinTab2.Leave += txtDecimal_Leave;
            txtQtdMinTab3.Leave += txtDecimal_Leave;
            txtQtdMinTab4.Leave += txtDecimal_Leave;
            txtPromocaoDesconto.Leave += txtDecimal_Leave;
            txtComissao.Leave += txtDecimal_Leave;

            txtEstoqueInicial.Leave += txtDecimal_Leave;
            txtEstoqueMin.Leave += txtDecimal_Leave;
            txtDescontoMax.Leave += txtDecimal_Leave;
            txtIcmsAlq.Leave += txtDecimal_Leave;
            txtIcmsStMVA.Leave += txtDecimal_Leave;
            txtIpiAlq.Leave += txtDecimal_Leave;
            txtPisAlq.Leave += txtDecimal_Leave;
            txtCofinsAlq.Leave += txtDecimal_Leave;


            // Lookup and code fields share txtCadastro_Leave. The handler gets the control as
            // sender, so one method serves all six.
            txtFornecedor.Leave += txtCadastro_Leave;
            txtEmbalagem.Leave += txtCadastro_Leave;
            txtNCM.Leave += txtCadastro_Leave;

            txtValidade.Leave += txtCadastro_Leave;
            txtCodigo.Leave += txtCadastro_Leave;
            txtCodigoAux.Leave += txtCadastro_Leave;

            // The same handler runs whenever any of these five inputs change: description,
            // packaging flag, packaging text, size or packaging unit.
            txtDescricao.TextChanged += descricaoFinal_Changed;
            ckbEmbalagemDescricao.CheckedChanged += descricaoFinal_Changed;
            txtEmbalagem.TextChanged += descricaoFinal_Changed;
            numTam.ValueChanged += descricaoFinal_Changed;
            cbUnidadeEmb.SelectedIndexChanged += descricaoFinal_Changed;

            #region Gerenciamento das Telas
            // The grade tab is taken out of tabControl1 as soon as the form is built.
            tabControl1.TabPages.Remove(tabGrade);

            // When this configuration flag is set, four more tabs are removed at construction:
            // others, taxes, history and stock.
            if (Configuracao.WELTALOR_FACIL)
            {
                tabControl1.TabPages.Remove(tabOutros);
                tabControl1.TabPages.Remove(tabImposto);
                tabControl1.TabPages.Remove(tabHistorico);
                tabControl1.TabPages.Remove(tabEstoque);
            }
            #endregion
        }

        private void Txt_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Apaga os campo do formulario
        /// </summary>
        protected void inicializa()
        {
            // Resets the base form's fields first. The settings below then overwrite those
            // defaults with this screen's own values.
            base.inicializaForm();
            alteraImpostoNFe = false;
            dtgCombo.Rows.Clear();
            dtgPerguntas.Rows.Clear();

            // Goes through the property, not the field, so the code field is enabled and the
            // status shows Inclusão.
            Cadastro = true;
            objProduto = null;            
            ckbStt.Checked = true;

            grpEstoque.Visible = true;

            // Index 0 of the packaging-unit list, which frmProduto_Load binds from
            // produtoDAO.unidadeEmbalagem.
            cbUnidadeEmb.SelectedIndex = 0;
            // Selects the last printer entry. With an empty list this becomes -1, which clears the
            // selection.
            cbImpressoraProducao.SelectedIndex = cbImpressoraProducao.Items.Count - 1;
            numTam.Value = 0;


            // Clears the derived description label and the three date labels in one chained
            // assignment.
            lblDescFinal.Text = lblDataUltimaVenda.Text = lblDataAlteracaoPreco.Text = lblDataCadastro.Text = string.Empty;

            // Default maximum discount is 100 and default commission is -1, both written as text
            // into the fields.
            txtDescontoMax.Text = "100";
            txtComissao.Text = "-1";
            // Every listed price, margin, stock-minimum and tax-rate field gets 0,00, written with
            // a comma as the decimal separator.
            txtCusto.Text = txtMargem1.Text = txtMargem2.Text = txtMargem3.Text = txtMargem4.Text = txtVenda1.Text = txtVenda2.Text = txtVenda3.Text = txtVenda4.Text
                = txtEstoqueMin.Text = txtIcmsAlq.Text = txtIpiAlq.Text = txtPisAlq.Text = txtCofinsAlq.Text = "0,00";
            txtValidade.Text = "0";

            lblCustoAtual.Text = lblMargemAtual.Text = lblVendaAtual.Text = string.Empty;

            // Presets the four CST combos from the NF-e defaults in Configuracao through
            // setItemSubstring.
            cbIcmsCST.setItemSubstring(Configuracao.nfeIcmsCST);
            cbIpiCST.setItemSubstring(Configuracao.nfeIpiCST);
            cbPisCst.setItemSubstring(Configuracao.nfePisCST);
            cbCofinsCST.setItemSubstring(Configuracao.nfeCofinsCST);

            // The state CFOP starts from the configured NF-e default. The national CFOP field is
            // not touched here.
            txtCfopEstadual.Text = Configuracao.nfeCFOP;

            // Selects the first group only when none is selected, so a group chosen for the last
            // product stays for the next one. This needs the tree to be already filled.
            if (tlvGrupo.SelectedObject == null)
            {
                tlvGrupo.SelectedIndex = 0;
            }

            // Supplier and packaging are fetched only when still null. The following lines read
            // their Nome_cli and Descricao without a null check.
            if (objFornecedor == null)
            {
                objFornecedor = Configuracao.objUser;
            }
            if (objEmbalagem == null)
            {
                objEmbalagem = produtoDAO.embalagemPadrao();
            }
            txtFornecedor.Text = objFornecedor.Nome_cli;

            txtEmbalagem.Text = objEmbalagem.Descricao;

            // Called with null for a new product.
            exibeNCM(null);
            // Setting the default color also fires LblCor_BackColorChanged, which was attached in
            // the constructor.
            lblCor.BackColor = BLL.util.getColorDefault();

            // A product not yet saved has no history, combo/questions or stock data, so those tabs
            // are removed.
            tabControl1.TabPages.Remove(tabHistorico);
            tabControl1.TabPages.Remove(tabComboPergunta);
            tabControl1.TabPages.Remove(tabEstoque);
            // Kept last so focus lands on the code field after all the resets.
            setFocus();
        }

        /// <summary>
        /// Move o foco para o campo codigo_prod
        /// </summary>
        private void setFocus()
        {
            // Selects the product tab first. A control on a hidden tab page cannot take focus, so
            // Focus would do nothing otherwise.
            tabControl1.SelectedTab = tabProduto;
            txtCodigo.Focus();
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmProduto_Load(object sender, EventArgs e)
        {
            // Builds each of the four price-table tabs from its matching Configuracao table
            // setting.
            montaTabPageValor(tabP1, Configuracao.tabela1);
            montaTabPageValor(tabP2, Configuracao.tabela2);
            montaTabPageValor(tabP3, Configuracao.tabela3);
            montaTabPageValor(tabP4, Configuracao.tabela4);

            // Loads the group tree only while it is empty, so a second Load does not add duplicate
            // groups. ExpandAll then opens every branch that CanExpandGetter allows.
            if (tlvGrupo.Items.Count == 0)
            {
                tlvGrupo.AddObjects(AcessoBD.grupoDAO.getTree());
                tlvGrupo.ExpandAll();
            }

            // Each list is bound only while its DataSource is null, so it is loaded from the
            // database once per form instance.
            if (cbImpressoraProducao.DataSource == null)
            {
                DataTable impDatatable = produtoDAO.impressorasProducao();
                for(int i = 0; i < impDatatable.Rows.Count; i++)
                {
                    // Each printer row's desc_param is passed through BLL.config.setParam and
                    // replaced by getString(0). The combo then shows only that extracted part.
                    BLL.config.setParam(impDatatable.Rows[i]["desc_param"].ToString());
                   impDatatable.Rows[i]["desc_param"] = BLL.config.getString(0);
                }
                // Display and value members are set before DataSource so the binding uses these
                // columns from the start. The printer's value is its number column.
                cbImpressoraProducao.DisplayMember = "desc_param";
                cbImpressoraProducao.ValueMember = "numero";
                cbImpressoraProducao.DataSource = impDatatable;
            }

            if (cbUnidadeVenda.DataSource == null)
            {
                // Sales units show desc_uv and use cod_uv as the selected value.
                cbUnidadeVenda.DisplayMember = "desc_uv";
                cbUnidadeVenda.ValueMember = "cod_uv";
                cbUnidadeVenda.DataSource = produtoDAO.unidadeVenda();
            }
            if (cbUnidadeEmb.DataSource == null)
            {
                // Packaging units show desc_uni and use cod_uni. inicializa selects index 0 of
                // this list.
                cbUnidadeEmb.DisplayMember = "desc_uni";
                cbUnidadeEmb.ValueMember = "cod_uni";
                cbUnidadeEmb.DataSource = produtoDAO.unidadeEmbalagem();
            }
        }

        #endregion
    }
}
