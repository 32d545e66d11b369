/*
 * Provides a Windows Forms screen for one person record that can be flagged as customer, employee
 * or supplier, and can also capture a photo from a webcam or from a file. The constructors build
 * the layout: they drop the optional tabs, fill the price-table list, and map the configured
 * subdivision names onto the subdivision checkboxes. Which record opens is set through the static
 * clsParametros.Stt and Codigo_pesquisado, which callers must set before the form is shown,
 * because frmCliente_Shown reads them to call Inicializar for a new record or Alteracao for an
 * existing one. setVisibilidade then decides which tabs return and whether saving is allowed,
 * based on the logged-in user's privileges. Webcam frames arrive on the capture thread, are handed
 * to the UI thread with BeginInvoke, and the source is stopped on exit and on close.
 */
using AcessoBD;
using AForge.Video;
using AForge.Video.DirectShow;
using BLL;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelasComuns;

namespace Telas
{
    public partial class frmCliente : FormCustom
    {
        #region Campos
        private bool ckb_funcionario;
        private bool ckb_fornecedor;
        /// <summary>
        /// Copied from clsParametros.Stt when the form is shown; 0 means a new record, any other
        /// value means an existing one is being changed.
        /// </summary>
        private int status;
        /// <summary>
        /// Set only by the point-of-sale constructor; it enables closing with Escape, the focus
        /// choice on show, and the reduced view for users without client-edit rights.
        /// </summary>
        private bool abertoPDV;
        /// <summary>
        /// Set by verificaDadosUsuario so that frmCliente_Shown shows the warning about the
        /// highlighted fields.
        /// </summary>
        private bool dadosUsuario;

        private FilterInfoCollection videoDevices;
        /// <summary>
        /// Holds the running camera between StartWebCam and CloseVideoSource; it is null when no
        /// capture is active.
        /// </summary>
        private VideoCaptureDevice videoSource;

        private ControlerBairrosEntrega objControlerBairros;
        /// <summary>
        /// Filled in frmCliente_Load with the delivery-district names and used as txtBairro's
        /// suggestion source.
        /// </summary>
        private AutoCompleteStringCollection objAutoComplete;

        /// <summary>
        /// Address tab to select when the form is opened from the point of sale; 0 keeps the
        /// default tab and puts the focus on the name.
        /// </summary>
        private int idxEndereco;
        private int unimed_contador;
        private int idxTabEndereco;
        #endregion

        #region Controles
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnGravar;
        private ToolStripLabel lblStt;
        private Panel panel1;
        private Label lblNome;
        private Label label6;
        private Label lblDataNascimento;
        private Label lblTelefone2;
        private Label lblCPF;
        private Label lblRG;
        private PictureBox pictureFoto;
        private Label lblObservacao;
        private Label label8;
        private Label label7;
        private GroupBox gbCredito;
        private GroupBox groupBox3;
        private Button btnCancela;
        private Button btnFoto;
        private Button btnCam;
        private ErrorProvider errorProvider;
        private Label lblEmail1;
        private Label lblCodigo;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnProxCli;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label20;
        private Label label19;
        private TextBoxCustom txtNome;
        private MaskedTextBoxCustom txtCpf;
        private ComboBoxCustom cbStt;
        private TextBoxCustom txtLimite;
        private MaskedTextBoxCustom txtDataNascimento;
        private MaskedTextBoxCustom txtTel2;
        private TextBoxCustom txtRg;
        private TextBoxCustom txtObs;
        private MaskedTextBoxCustom txtDiaPgto;
        private TextBoxCustom txtEmail;
        private MaskedTextBoxCustom txtCod;
        private TextBoxCustom txtUf;
        private TextBoxCustom txtCid;
        private TextBoxCustom txtBairro;
        private TextBoxCustom txtEnde;
        private TextBoxCustom txtComplemento;
        private MaskedTextBoxCustom txtNumero;
        private MaskedTextBoxCustom txtCep;
        private ComboBoxCustom cbTipoAlt;
        private MaskedTextBoxCustom txtValorAlt;
        private Label lblTelefone3;
        private MaskedTextBoxCustom txtTel3;
        private Label lblTelefone4;
        private MaskedTextBoxCustom txtTel4;
        private Label lblTelefone1;
        private MaskedTextBoxCustom txtTel1;
        private Button btnConsultaCEP;
        private TextBoxCustom txtCodMunicipio;
        private Label label24;
        private TabControl tabControl1;
        private TabPage tabPageDados;
        private Label lblNomeResponsavel;
        private TextBoxCustom txtNomeResponsavel;
        private Label lblIM;
        private TextBoxCustom txtIM;
        private Label lblRazaoSocial;
        private MaskedTextBoxCustom txtCNAE;
        private TextBoxCustom txtRazaoSocial;
        private Label lblCNAE;
        private TextBoxCustom txtEmail2;
        private Label lblEmail2;
        private CheckBoxCustom ckbCadastroAtivo;
        private CheckBoxCustom ckbFuncionario;
        private CheckBoxCustom ckbFornecedor;
        private CheckBoxCustom ckbCliente;
        private RadioButtonCustom rdBtnPessoaJuridica;
        private RadioButtonCustom rdBtnPessoaFisica;
        private SplitContainer splitContainer1;
        private Label lblNomeTopo;
        private Label lblDataAlteracao;
        private Label label17;
        private Label label1;
        private Label lblDataCadastro;
        private TabPage tabPageFuncionario;
        private TabPage tabPageFinanceiro;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer3;
        private Label label2;
        private DateTimePicker dtFinal;
        private DateTimePicker dtInicial;
        private CheckBoxCustom ckbFiltrar;
        private Button btnGerarTitulos;
        private ListView lstTitulos;
        private ColumnHeader colTitulo;
        private ColumnHeader colTituloVinc;
        private ColumnHeader colClassificao;
        private ColumnHeader colVlrBruto;
        private ColumnHeader colDesconto;
        private ColumnHeader colValorAlt;
        private ColumnHeader colValorRec;
        private ColumnHeader colDataPag;
        private ColumnHeader colDataCred;
        private ColumnHeader colFormaPag;
        private ColumnHeader colDataEmiss;
        private ColumnHeader colEmitidoPara;
        private ColumnHeader colDataBaixa;
        private ColumnHeader colMotivoBaixa;
        private ColumnHeader colDataVenc;
        private ColumnHeader colDescricao;
        private Button btnEditarTitulos;
        private Button btnExcluirTitulo;
        private Button btnCancelarBaixa;
        private Button btnBaixar;
        private Button btnCancelaEmissao;
        private Button btnEmitir;
        private Button btnReceber;
        private ColumnHeader colSituacao;
        private ToolStripButton btnInadimplente;
        private ToolStripButton btnAdimplente;
        private Button btnCancelarRecebimento;
        private CheckBoxCustom ckbEnviaTitulosEmail;
        private GroupBox groupBox4;
        private MaskedTextBoxCustom txtFuncUsuario;
        private TextBoxCustom txtFuncConfSenha;
        private Label label21;
        private Label label3;
        private TextBoxCustom txtFuncSenha;
        private Label label4;
        private GroupBox groupBox10;
        private GroupBox groupBox9;
        private CheckBox ckbRealizaBackup;
        private CheckBox ckbOrcamento;
        private GroupBox groupBox8;
        private CheckBox ckbEntradaNotaFiscal;
        private GroupBox groupBox7;
        private CheckBox ckbOperarCaixa;
        private GroupBox groupBox6;
        private GroupBox groupBox5;
        private CheckBox ckbAlteracaoEstoque;
        private CheckBox ckbMoeda;
        private CheckBox ckbComanda;
        private CheckBox ckbParametros;
        private CheckBox ckbClienteVer;
        private CheckBox ckbProd;
        private CheckBox ckbForn;
        private CheckBox ckbFunc;
        private CheckBox ckbOperaCofreInterno;
        private CheckBox ckbOperaOutrarReservas;
        private CheckBox ckbListagem;
        private CheckBox ckbRelatCliente;
        private CheckBox ckbRelatCaixa;
        private CheckBox ckbGerarNFe;
        private CheckBox ckbCedente;
        private CheckBox ckbReceita;
        private CheckBox ckbOperarBoletos;
        private ColumnHeader colTipoDoc;
        private ColumnHeader colDocumento;
        private Label label5;
        private ComboBoxCustom cbTabelaPreco;
        private ColumnHeader colTipoPag;
        private ColumnHeader colPagamento;
        private TabPage tabPageNFe;
        private CheckBoxCustom ckbEmissorNFe;
        private Label label22;
        private ComboBoxCustom cbRegimeTrib;
        private Label label88;
        private ComboBoxCustom cbCertfDigital;
        private Button btnConsultarCNPJ;
        private TabPage tabPageMaisInfo;
        private Label label23;
        private TextBoxCustom txtValorMensalidade;
        private CheckBoxCustom ckbBool3;
        private CheckBoxCustom ckbBool2;
        private CheckBoxCustom ckbBool1;
        private CheckBoxCustom ckbBool0;
        private GroupBox gbSubdivisao;
        private Label label25;
        private TextBoxCustom txtNumeroCarteira;
        private Button btnUnimedProximo;
        private Button btnUnimedAnterior;
        private CheckBox ckbLimiteUtrapassado;
        private CheckBox ckbMov12;
        private CheckBox ckbMov11;
        private CheckBox ckbMov10;
        private CheckBox ckbMov9;
        private CheckBox ckbMov8;
        private CheckBox ckbMov7;
        private CheckBox ckbMov6;
        private CheckBox ckbMov5;
        private CheckBox ckbMov4;
        private CheckBox ckbMov3;
        private CheckBox ckbMov2;
        private CheckBox ckbMov1;
        private CheckBox ckbCancelarCompra;
        private Label lblEstadoCivil;
        private ComboBoxCustom cbEstadoCivil;
        private GroupBox gbPessoa;
        private GroupBox gbSexo;
        private RadioButtonCustom rdMasculino;
        private RadioButtonCustom rdFeminino;
        private Label label29;
        private TextBoxCustom txtNomeMae;
        private Label label28;
        private TextBoxCustom txtNomePai;
        private ComboBoxCustom cbGrauParentesco;
        private Label label27;
        private ComboBoxCustom cbTermo;
        private Label label26;
        private MaskedTextBoxCustom txtSuframa;
        private Label lblSuframa;
        private CheckBox ckbFiscal;
        private CheckBox ckbResultados;
        private CheckBox ckbMov13;
        private CheckBox ckbContas;
        private CheckBox ckbTitulos;
        private CheckBox ckbCalendario;
        private CheckBox ckbEstatisticas;
        private DataGridView dtgDependentes;
        private DataGridView dtgUnimedConsultas;
        private Button btnDependenteDel;
        private Button btnDependenteAdd;
        private Label lblUnimed;
        private Label label30;
        private TabControl tabControl2;
        private TabPage tabPage1;
        private TextBoxCustom txtFuncComissao;
        private Label label31;
        private TabPage tabPagePrivilegios;
        private TextBoxCustom txtFuncDesconto;
        private Label label32;
        private ColumnHeader colStatus;
        private ColumnHeader colNossoNumero;
        private Button btnGerarPDF;
        private CheckBox ckbAlterarPreco;
        private CheckBox ckbTransferir;
        private CheckBox ckbDeletar;
        private CheckBox ckbDescontoTotal;
        private CheckBox ckbMudaTabela;
        private CheckBox ckbDescontoItem;
        private CheckBox ckbOperarCaixaApp;
        private TextBoxCustom txtObservacaoFinanceira;
        private Label label18;
        private TabPage tabPageObservacao;
        private TextBoxCustom txtObservacao2;
        private Label label34;
        private TextBoxCustom txtObservacao1;
        private Label label33;
        private CheckBox ckbMovimentos;
        private CheckBox ckbFinanceiroEditar;
        private CheckBox ckbFinanceiroVer;
        private CheckBox ckbClienteEditar;
        private Button btnPrivTeste;
        private Button btnFotoArq;
        private Button btnObservacao;
        private Button btnRecibo;
        private TabControl tabEnd;
        private TabPage tabPage2;
        private CheckBox ckbAbrirGaveta;
        private CheckBox ckbOperarContas;
        private TabPage tabPage4;
        private Button btnPrivMarcarTodos;
        private Label label35;
        private TextBoxCustom txtLimiteDia;
        private CheckBox ckbBloqPedidosPagos;
        private ToolStripButton btnCep;
        private ToolStripButton btnVerCampos;
        private CheckBox ckbEtiqueta;
        private CheckBox ckbServicoGarcom;
        #endregion

        #region Delegate

        private bool ckb_cliente  = true;

        #endregion

        /// <summary>
        /// Starts as an empty record; frmCliente_Shown treats a nonzero Cod_cli as proof that a
        /// record is already loaded when it returns from a dependents search.
        /// </summary>
        private cliente objCliente = new cliente();
        /// <summary>
        /// Phone number passed in by the point of sale for a new record; in this code it is only
        /// stored.
        /// </summary>
        private string pdvTelefone;

        /// <summary>
        /// Checks the logged-in user's own record and, if any required field equals string.Empty,
        /// opens this form modally on record code "1" so the user can complete it. Razão social
        /// counts as required only when the record is flagged as a legal entity (Juridica_cli).
        /// </summary>
        public static void verificaDadosUsuario()
        {
            cliente UserLogado = Configuracao.objUser;
            if(UserLogado.Nome_cli == string.Empty ||
               (UserLogado.Juridica_cli && UserLogado.Razao_social_cli == string.Empty) ||
                UserLogado.Rg_cli == string.Empty ||
                UserLogado.Cep_cli == string.Empty ||
                UserLogado.Cod_municipio_cli == string.Empty ||
                UserLogado.Endereco_cli == string.Empty ||
                UserLogado.Num_end_cli == string.Empty ||
                UserLogado.Bairro_cli == string.Empty ||
                UserLogado.Cidade_cli == string.Empty ||
                UserLogado.Estado_cli == string.Empty)
            {
                frmCliente objFrm_Cliente = new frmCliente();

                // These static values must be set before ShowDialog, because frmCliente_Shown
                // reads them to open record "1" in edit mode.
                clsParametros.Stt = 1;
                clsParametros.Codigo_pesquisado = "1";
                objFrm_Cliente.dadosUsuario = true;

                // The chained assignment gives all ten required fields the same colour, which
                // matches the "orange fields" named in the warning shown later.
                objFrm_Cliente.txtNome.BackColor =
                    objFrm_Cliente.txtRazaoSocial.BackColor =
                    objFrm_Cliente.txtRg.BackColor =
                    objFrm_Cliente.txtCep.BackColor =
                    objFrm_Cliente.txtCodMunicipio.BackColor =
                    objFrm_Cliente.txtEnde.BackColor =
                    objFrm_Cliente.txtNumero.BackColor =
                    objFrm_Cliente.txtBairro.BackColor =
                    objFrm_Cliente.txtCid.BackColor =
                    objFrm_Cliente.txtUf.BackColor = Color.LightSalmon;

                objFrm_Cliente.ShowDialog();
            }
        }
        /// <summary>
        /// Holds the title number given to the (int, int) constructor.
        /// </summary>
        private int codTitulo;
        public frmCliente()
        {

            // InitializeComponent must run first, because every statement below uses
            // designer-created controls.
            this.InitializeComponent();
            btnPrivTeste.Visible = Configuracao.DESENVOLVIMENTO;

            // These three tabs start hidden; setVisibilidade adds them back through showTabPage
            // when the checkboxes and privileges allow it.
            tabControl1.TabPages.Remove(this.tabPageFinanceiro);
            tabControl1.TabPages.Remove(this.tabPageFuncionario);
            tabControl1.TabPages.Remove(this.tabPageNFe);

            // In PALLAS_FACIL mode these two tabs are removed for good, because showTabPage never
            // adds them back.
            if (Configuracao.PALLAS_FACIL)
            {
                tabControl1.TabPages.Remove(this.tabPageMaisInfo);
                tabControl1.TabPages.Remove(this.tabPageObservacao);
            }

            // The four tables are added in a fixed order, so combo index 0 to 3 matches tables 1
            // to 4.
            this.cbTabelaPreco.Items.Add(Configuracao.tabela1);
            this.cbTabelaPreco.Items.Add(Configuracao.tabela2);
            this.cbTabelaPreco.Items.Add(Configuracao.tabela3);
            this.cbTabelaPreco.Items.Add(Configuracao.tabela4);


            txtBairro.AutoCompleteMode = AutoCompleteMode.Suggest;
            txtBairro.AutoCompleteSource = AutoCompleteSource.CustomSource;

            // Each entry of clienteSubdivisao maps by position to gbSubdivisao.Controls[i], so the
            // group must hold at least as many controls as the array has entries. An empty name
            // hides its control, and any other name becomes its caption.
            if (Configuracao.clienteSubdivisao == null)
                gbSubdivisao.Visible = false;
            else
            {
                for (int i = 0; i < Configuracao.clienteSubdivisao.Length; i++)
                {
                    if (string.IsNullOrEmpty(Configuracao.clienteSubdivisao[i]))
                        gbSubdivisao.Controls[i].Visible = false;
                    else
                    {
                        gbSubdivisao.Controls[i].Visible = true;
                        gbSubdivisao.Controls[i].Text = Configuracao.clienteSubdivisao[i];
                        // A subdivision named exactly "Unimed" also shows the consultation grid
                        // and its previous/next buttons.
                        if (Configuracao.clienteSubdivisao[i] == "Unimed")
                            lblUnimed.Visible = dtgUnimedConsultas.Visible = btnUnimedAnterior.Visible = btnUnimedProximo.Visible = true;
                    }
                }
            }
            
            // Editing the number or the complement recalculates how long the street name may be;
            // see TxtEndereco_TextChanged.
            this.txtNumero.TextChanged += TxtEndereco_TextChanged;
            this.txtComplemento.TextChanged += TxtEndereco_TextChanged;
            this.rdBtnPessoaJuridica.Checked = true;
        }

        /// <summary>
        /// Returns a point 6 pixels past the control's right edge and 3 pixels above its top. For
        /// example, a control at (10, 20) that is 100 wide gives (116, 17).
        /// </summary>
        public Point ControlPointRef(Control c)
        {
        { return new Point(c.Location.X + c.Width + 6, c.Location.Y - 3); }
    }
        /// <summary>
        /// Point-of-sale entry. The code "0" opens a blank record and keeps the phone number. Any
        /// other code opens that record for editing and remembers which address tab to show. this()
        /// runs first, so the layout is already built.
        /// </summary>
        public frmCliente(string codigo, string telefone, int idxEndereco):this()
        {
            abertoPDV = true;
            if (codigo == "0")
            {
                clsParametros.Stt = 0;
                pdvTelefone = telefone;
            }
            else
            {
                clsParametros.Stt = 1;
                clsParametros.Codigo_pesquisado = codigo;
                this.idxEndereco = idxEndereco;
            }
            // When the point of sale is not set to use the full client screen, verCampos is called
            // with false.
            if (!Configuracao.pdvTelaClienteCompleta)
                verCampos(false);
        }
        /// <summary>
        /// Opens record codigo in edit mode and remembers titulo in codTitulo.
        /// </summary>
        public frmCliente(int codigo, int titulo) : this()
        {
            clsParametros.Stt = 1;
            clsParametros.Codigo_pesquisado = codigo.ToString();
            codTitulo = titulo;
        }

        #region Inicialização de Form

        private void frmCliente_Load(object sender, EventArgs e)
        {
            // The district controller is fetched when the form loads, not when it is built, and
            // its list feeds the autocomplete for the district box.
            objControlerBairros = ControlerBairrosEntrega.getControlerBairros();

            objAutoComplete = new AutoCompleteStringCollection();
            objAutoComplete.AddRange(ControlerBairrosEntrega.getControlerBairros().getBairros());

            this.txtBairro.AutoCompleteCustomSource = objAutoComplete;

            // When delivery fees are charged per district, typed districts are forced to upper
            // case.
            if (objControlerBairros.TaxaPorBairro)
                txtBairro.CharacterCasing = CharacterCasing.Upper;
        }

        private void frmCliente_Shown(object sender, EventArgs e)
        {
            // This branch handles a return from a client search made for the dependents grid. It
            // links the searched code to the current record, reloads the grid, and resets the
            // search state to Nada so a later show follows the normal path.
            if (clsParametros.Efetuando_psq == clsParametros.Pesquisando.Cliente && objCliente != null && objCliente.Cod_cli != 0)
            {
                clienteDAO.dependentesUpdate(clsParametros.Codigo_pesquisado, objCliente.Cod_cli.ToString());
                carregaDependentes();
                clsParametros.Efetuando_psq = clsParametros.Pesquisando.Nada;
            }
            else
            {
                // The mode is read from the static parameters at this moment, so they must already
                // be set; changing them later does not affect this form.
                status = clsParametros.Stt;

                if (status == 0) //NOVO
                {
                    Inicializar(true, true);
                }
                else //ALTERAR
                {
                    Alteracao(clsParametros.Codigo_pesquisado);
                }

                if (abertoPDV)
                {
                    // An index above 0 selects that address tab and puts the focus on the CEP
                    // field. Index 0 puts the focus on the name instead.
                    if (idxEndereco > 0)
                    {
                        this.tabEnd.SelectedIndex = idxEndereco;
                        txtCep.Focus();
                    }
                    else
                        txtNome.Focus();
                }
                if (dadosUsuario)
                {
                    MessageBoxHelper.ShowAviso("Preencha os campos em laranja com os dados do usuário do sistema!\r\nNome\r\nRazão Social\r\nIE\r\nEndereço completo.\r\nCaso o regime tributário seja diferente de Simples Nacional mude na aba NFe.");
                }
            }
        }

        #endregion

        #region Métodos

        private void TxtEndereco_TextChanged(object sender, EventArgs e)
        {
            // Limits street + " " + number + " " + complement to 40 characters. For example,
            // number "123" and complement "AP 4" give " 123 AP 4" (9 chars), so the street is
            // capped at 31.
            int max_length = 40;

            //verifica quanto precisa para o numero e complemento
            if (Configuracao.usuarioCodigo != "20110")
                return;

            string numcompl = txtNumero.Text.Trim() + " " + txtComplemento.Text;
            // The Trim removes the extra space when the number or the complement is empty, and
            // then exactly one separator space is put in front. Number "123" with no complement
            // gives " 123" (4 chars), so the limit is 36.
            numcompl = " " + numcompl.Trim();
            int lim = max_length - numcompl.Length;
            // Text already longer than the new limit is cut first, and MaxLength then stops
            // further typing beyond it.
            if (txtEnde.Text.Length > lim)
                txtEnde.Text = txtEnde.Text.Substring(0, lim);
            txtEnde.MaxLength = lim;
        }

        /// <summary>
        /// Any change to the role checkboxes recalculates which tabs are shown and whether saving
        /// is allowed.
        /// </summary>
        private void ckbTipos_CheckedChanged(object sender, EventArgs e)
        {
            setVisibilidade();

        }
        private void setVisibilidade()
        {
            // Privileges are read from frmLogin.ObjUltimoCliente, the logged-in user, not from the
            // record being edited.
            cliente UserLogado = frmLogin.ObjUltimoCliente;

            // The employee and NFe tabs need both the matching role checkbox and the matching
            // privilege. The financial tab depends only on the FINANCEIRO_ver privilege and
            // ignores the checkboxes; both the NFe and financial tabs stay hidden in PALLAS_FACIL
            // mode.
            showTabPage(tabPageFuncionario, ckbFuncionario.Checked && frmLogin.ObjUltimoCliente.getPrivilegio(privilegios.privilegiosIndex.Funcionario));
            showTabPage(tabPageNFe, !Configuracao.PALLAS_FACIL && ckbFornecedor.Checked && frmLogin.ObjUltimoCliente.getPrivilegio(privilegios.privilegiosIndex.Fornecedor));
            showTabPage(tabPageFinanceiro, !Configuracao.PALLAS_FACIL && UserLogado.getPrivilegio(privilegios.privilegiosIndex.FINANCEIRO_ver));
            
            // Without FINANCEIRO_editar, the right-hand panel of the financial tab stays visible
            // but disabled.
            splitContainer3.Panel2.Enabled = UserLogado.getPrivilegio(privilegios.privilegiosIndex.FINANCEIRO_editar);
            
            ckbCliente.Enabled = (UserLogado.getPrivilegio(privilegios.privilegiosIndex.CLIENTE_editar));
            ckbFuncionario.Enabled = (UserLogado.getPrivilegio(privilegios.privilegiosIndex.Funcionario));
            ckbFornecedor.Enabled = (UserLogado.getPrivilegio(privilegios.privilegiosIndex.Fornecedor));

            // Saving is allowed only if, for each role that is checked, the user holds that role's
            // privilege; unchecked roles add no condition. Example: with client and supplier
            // checked, a user who has CLIENTE_editar but not Fornecedor gets a disabled button.
            btnGravar.Enabled = (((ckbCliente.Checked && UserLogado.getPrivilegio(privilegios.privilegiosIndex.CLIENTE_editar)) ||
                                 !ckbCliente.Checked) &&
                                ((ckbFuncionario.Checked && UserLogado.getPrivilegio(privilegios.privilegiosIndex.Funcionario)) ||
                                 !ckbFuncionario.Checked) &&
                                ((ckbFornecedor.Checked && UserLogado.getPrivilegio(privilegios.privilegiosIndex.Fornecedor)) ||
                                 !ckbFornecedor.Checked));

            // A point-of-sale user without client-edit rights sees only the contact fields: code,
            // active flag, credit and roles are hidden, and saving is enabled again, overriding
            // the rule above.
            if (abertoPDV && !UserLogado.getPrivilegio(privilegios.privilegiosIndex.CLIENTE_editar))
            {
                ckbCadastroAtivo.Visible = lblCodigo.Visible = txtCod.Visible =
                gbCredito.Visible = ckbCliente.Visible =
                ckbFuncionario.Visible = ckbFornecedor.Visible = false;
                btnGravar.Enabled = true;
            }
        }

        /// <summary>
        /// The call does nothing when the page is already in the requested state. A page added back
        /// is appended after the existing tabs, so the tab order follows the order of the calls.
        /// </summary>
        private void showTabPage(TabPage tab, bool show)
        {
            if (show && !tabControl1.TabPages.Contains(tab))
                tabControl1.TabPages.Add(tab);
            else if (!show && tabControl1.TabPages.Contains(tab))
            {
                // The focus leaves the page first: Mono moves it on while the page is being
                // removed, and fails when that page is the selected last one.
                if (tab.Contains(ActiveControl))
                    ActiveControl = tabControl1;
                tabControl1.TabPages.Remove(tab);
            }
        }

        #region KeyDown

        private void frmCliente_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form only when it was opened from the point of sale.
            if (abertoPDV && e.KeyCode == Keys.Escape)
                this.Close();
        }

        #region Leaves

        private void txtRg_Leave(object sender, EventArgs e)
        {
            // Only dots and commas are removed, so "12.345.678-9" becomes "12345678-9".
            this.txtRg.Text = this.txtRg.Text.Replace(".", string.Empty).Replace(",", string.Empty);
        }

        #endregion

        #endregion
        #endregion

        #region Imagem
        private void btnCam_Click(object sender, EventArgs e)
        {
            StartWebCam();
        }

        private void btnFoto_Click(object sender, EventArgs e)
        {
            // Stopping the capture leaves the last frame shown in pictureFoto in place as the
            // photo.
            CloseVideoSource();
        }

        private void btnCancela_Click(object sender, EventArgs e)
        {
            // Clears the photo, whether it came from the camera or from a file.
            this.pictureFoto.BackgroundImage = null;
        }
        private void StartWebCam()
        {
            try
            {
                // Video input devices are listed each time; only the first one found, at index 0,
                // is used.
                videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);

                if (videoDevices.Count == 0)
                {
                    MessageBox.Show("Nenhuma Web Cam foi encontrada!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Any camera already running is stopped before its reference is replaced, so two
                // captures never feed the picture box together.
                CloseVideoSource();
                videoSource = new VideoCaptureDevice(videoDevices[0].MonikerString);

                // NewFrame is raised on the capture thread, not on the UI thread.
                videoSource.NewFrame += new NewFrameEventHandler(video_NewFrame);

                CloseVideoSource();

                // Start returns right away and frames then arrive through video_NewFrame; any
                // failure up to this point is shown in a message box.
                videoSource.Start();
            }
            catch (Exception Exc)
            {
                MessageBox.Show(Exc.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void video_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            // A copy is taken because the picture is set later on the UI thread, after this
            // handler has returned.
            Bitmap Foto = (Bitmap)(eventArgs.Frame.Clone());
            try
            {
                // BeginInvoke queues the change on the UI thread without blocking capture. The
                // previous image is disposed only after it has been replaced, so the picture box
                // never draws a disposed bitmap and the old frames do not pile up.
                this.BeginInvoke((MethodInvoker)delegate
                {
                    Image anterior = pictureFoto.BackgroundImage;
                    pictureFoto.BackgroundImage = Foto;
                    if (anterior != null)
                        anterior.Dispose();
                });
            }
            catch (InvalidOperationException)
            {
                // A frame that arrives once the form has closed is dropped.
                Foto.Dispose();
            }
        }

        /// <summary>
        /// The camera is released with the form, however the form was closed.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopping here covers every way of closing, including Escape and the window's close
            // button, and not only btnSair.
            CloseVideoSource();
            base.OnFormClosed(e);
        }

        private void CloseVideoSource()
        {
            // SignalToStop asks the capture to end without waiting. Clearing the reference means a
            // later call does nothing, and any frame still in flight is handled by video_NewFrame.
            if (videoSource != null && videoSource.IsRunning)
            {
                videoSource.SignalToStop();
                videoSource = null;
            }
        }
        #endregion

        private void btnFotoArq_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // Only JPEG and PNG extensions are offered in the dialog.
            openFileDialog1.Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A file that cannot be read as an image is reported, and the current photo is
                // left unchanged.
                try //fotos nao correspondentes ao tipo de arquivo exigido
                {
                    this.pictureFoto.BackgroundImage = System.Drawing.Image.FromFile(openFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.Show(ex);
                }
            }
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            // Calling this before Close is harmless even though OnFormClosed calls it again,
            // because the reference is already null by then.
            CloseVideoSource();
            this.Close();
        }

        private void txtCod_Leave(object sender, EventArgs e)
        {
            // Leaving the code field loads whatever code was typed, through the same Alteracao
            // call that frmCliente_Shown uses for edit mode.
            Alteracao(this.txtCod.Text);
        }
    }
}
