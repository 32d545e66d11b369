// InitializeComponent of frmCliente, whose designer code was missing: it creates the controls
// declared in frmCliente.cs, lays them out on tabs (Dados, Funcionário with the privileges,
// Ficha Financeira, NFe, Mais Informações, Observações) and wires the handlers of frmCliente*.cs.
// The plain CheckBoxes on tabPagePrivilegios (and only they) carry as TabIndex their position in
// the privilege string, BLL.privilegios.privilegiosIndex 1 to 63: getCheckboxList orders them by
// it. gbSubdivisao holds ckbBool0..3 in that order, addressed by index from
// Configuracao.clienteSubdivisao. The address boxes start on tabEnd.TabPages[0].
namespace Telas
{
    partial class frmCliente
    {
        /// <summary>
        /// Mode of the form: a new record (Stt 0) or the one loaded for editing (Stt 1).
        /// </summary>
        private enum Status { ADICIONAR = 0, ALTERAR = 1 }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlsMenu = new System.Windows.Forms.ToolStrip();
            this.btnSair = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnGravar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnProxCli = new System.Windows.Forms.ToolStripButton();
            this.btnCep = new System.Windows.Forms.ToolStripButton();
            this.btnVerCampos = new System.Windows.Forms.ToolStripButton();
            this.lblStt = new System.Windows.Forms.ToolStripLabel();
            this.btnInadimplente = new System.Windows.Forms.ToolStripButton();
            this.btnAdimplente = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblNomeTopo = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lblDataCadastro = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDataAlteracao = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageDados = new System.Windows.Forms.TabPage();
            this.tabPageFuncionario = new System.Windows.Forms.TabPage();
            this.tabPageFinanceiro = new System.Windows.Forms.TabPage();
            this.tabPageNFe = new System.Windows.Forms.TabPage();
            this.tabPageMaisInfo = new System.Windows.Forms.TabPage();
            this.tabPageObservacao = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblCodigo = new System.Windows.Forms.Label();
            this.txtCod = new CustomControls.MaskedTextBoxCustom();
            this.ckbCadastroAtivo = new CustomControls.CheckBoxCustom();
            this.ckbCliente = new CustomControls.CheckBoxCustom();
            this.ckbFornecedor = new CustomControls.CheckBoxCustom();
            this.ckbFuncionario = new CustomControls.CheckBoxCustom();
            this.lblNome = new System.Windows.Forms.Label();
            this.txtNome = new CustomControls.TextBoxCustom();
            this.lblEmail1 = new System.Windows.Forms.Label();
            this.txtEmail = new CustomControls.TextBoxCustom();
            this.lblEmail2 = new System.Windows.Forms.Label();
            this.txtEmail2 = new CustomControls.TextBoxCustom();
            this.lblRazaoSocial = new System.Windows.Forms.Label();
            this.txtRazaoSocial = new CustomControls.TextBoxCustom();
            this.lblNomeResponsavel = new System.Windows.Forms.Label();
            this.txtNomeResponsavel = new CustomControls.TextBoxCustom();
            this.lblIM = new System.Windows.Forms.Label();
            this.txtIM = new CustomControls.TextBoxCustom();
            this.lblCNAE = new System.Windows.Forms.Label();
            this.txtCNAE = new CustomControls.MaskedTextBoxCustom();
            this.lblDataNascimento = new System.Windows.Forms.Label();
            this.txtDataNascimento = new CustomControls.MaskedTextBoxCustom();
            this.lblEstadoCivil = new System.Windows.Forms.Label();
            this.cbEstadoCivil = new CustomControls.ComboBoxCustom();
            this.gbSexo = new System.Windows.Forms.GroupBox();
            this.rdMasculino = new CustomControls.RadioButtonCustom();
            this.rdFeminino = new CustomControls.RadioButtonCustom();
            this.gbPessoa = new System.Windows.Forms.GroupBox();
            this.rdBtnPessoaFisica = new CustomControls.RadioButtonCustom();
            this.rdBtnPessoaJuridica = new CustomControls.RadioButtonCustom();
            this.lblCPF = new System.Windows.Forms.Label();
            this.txtCpf = new CustomControls.MaskedTextBoxCustom();
            this.btnConsultarCNPJ = new System.Windows.Forms.Button();
            this.lblRG = new System.Windows.Forms.Label();
            this.txtRg = new CustomControls.TextBoxCustom();
            this.lblSuframa = new System.Windows.Forms.Label();
            this.txtSuframa = new CustomControls.MaskedTextBoxCustom();
            this.lblTelefone1 = new System.Windows.Forms.Label();
            this.txtTel1 = new CustomControls.MaskedTextBoxCustom();
            this.lblTelefone2 = new System.Windows.Forms.Label();
            this.txtTel2 = new CustomControls.MaskedTextBoxCustom();
            this.lblTelefone3 = new System.Windows.Forms.Label();
            this.txtTel3 = new CustomControls.MaskedTextBoxCustom();
            this.lblTelefone4 = new System.Windows.Forms.Label();
            this.txtTel4 = new CustomControls.MaskedTextBoxCustom();
            this.tabEnd = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.txtCep = new CustomControls.MaskedTextBoxCustom();
            this.btnConsultaCEP = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.txtEnde = new CustomControls.TextBoxCustom();
            this.label12 = new System.Windows.Forms.Label();
            this.txtNumero = new CustomControls.MaskedTextBoxCustom();
            this.label13 = new System.Windows.Forms.Label();
            this.txtComplemento = new CustomControls.TextBoxCustom();
            this.label14 = new System.Windows.Forms.Label();
            this.txtBairro = new CustomControls.TextBoxCustom();
            this.label15 = new System.Windows.Forms.Label();
            this.txtCid = new CustomControls.TextBoxCustom();
            this.label16 = new System.Windows.Forms.Label();
            this.txtUf = new CustomControls.TextBoxCustom();
            this.label24 = new System.Windows.Forms.Label();
            this.txtCodMunicipio = new CustomControls.TextBoxCustom();
            this.lblObservacao = new System.Windows.Forms.Label();
            this.txtObs = new CustomControls.TextBoxCustom();
            this.gbCredito = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLimite = new CustomControls.TextBoxCustom();
            this.label35 = new System.Windows.Forms.Label();
            this.txtLimiteDia = new CustomControls.TextBoxCustom();
            this.label7 = new System.Windows.Forms.Label();
            this.cbStt = new CustomControls.ComboBoxCustom();
            this.label8 = new System.Windows.Forms.Label();
            this.txtDiaPgto = new CustomControls.MaskedTextBoxCustom();
            this.label19 = new System.Windows.Forms.Label();
            this.cbTipoAlt = new CustomControls.ComboBoxCustom();
            this.label20 = new System.Windows.Forms.Label();
            this.txtValorAlt = new CustomControls.MaskedTextBoxCustom();
            this.label5 = new System.Windows.Forms.Label();
            this.cbTabelaPreco = new CustomControls.ComboBoxCustom();
            this.ckbEnviaTitulosEmail = new CustomControls.CheckBoxCustom();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pictureFoto = new System.Windows.Forms.PictureBox();
            this.btnCam = new System.Windows.Forms.Button();
            this.btnFoto = new System.Windows.Forms.Button();
            this.btnFotoArq = new System.Windows.Forms.Button();
            this.btnCancela = new System.Windows.Forms.Button();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPagePrivilegios = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtFuncUsuario = new CustomControls.MaskedTextBoxCustom();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFuncSenha = new CustomControls.TextBoxCustom();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFuncConfSenha = new CustomControls.TextBoxCustom();
            this.label31 = new System.Windows.Forms.Label();
            this.txtFuncComissao = new CustomControls.TextBoxCustom();
            this.label32 = new System.Windows.Forms.Label();
            this.txtFuncDesconto = new CustomControls.TextBoxCustom();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ckbParametros = new System.Windows.Forms.CheckBox();
            this.ckbForn = new System.Windows.Forms.CheckBox();
            this.ckbProd = new System.Windows.Forms.CheckBox();
            this.ckbFunc = new System.Windows.Forms.CheckBox();
            this.ckbClienteVer = new System.Windows.Forms.CheckBox();
            this.ckbClienteEditar = new System.Windows.Forms.CheckBox();
            this.ckbComanda = new System.Windows.Forms.CheckBox();
            this.ckbMoeda = new System.Windows.Forms.CheckBox();
            this.ckbEtiqueta = new System.Windows.Forms.CheckBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.ckbAlteracaoEstoque = new System.Windows.Forms.CheckBox();
            this.ckbEntradaNotaFiscal = new System.Windows.Forms.CheckBox();
            this.ckbGerarNFe = new System.Windows.Forms.CheckBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.ckbReceita = new System.Windows.Forms.CheckBox();
            this.ckbCedente = new System.Windows.Forms.CheckBox();
            this.ckbOperarBoletos = new System.Windows.Forms.CheckBox();
            this.ckbOperarContas = new System.Windows.Forms.CheckBox();
            this.ckbFinanceiroVer = new System.Windows.Forms.CheckBox();
            this.ckbFinanceiroEditar = new System.Windows.Forms.CheckBox();
            this.ckbMovimentos = new System.Windows.Forms.CheckBox();
            this.ckbRealizaBackup = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.ckbOperarCaixa = new System.Windows.Forms.CheckBox();
            this.ckbOperarCaixaApp = new System.Windows.Forms.CheckBox();
            this.ckbOperaCofreInterno = new System.Windows.Forms.CheckBox();
            this.ckbOperaOutrarReservas = new System.Windows.Forms.CheckBox();
            this.ckbLimiteUtrapassado = new System.Windows.Forms.CheckBox();
            this.ckbCancelarCompra = new System.Windows.Forms.CheckBox();
            this.ckbAbrirGaveta = new System.Windows.Forms.CheckBox();
            this.ckbDescontoTotal = new System.Windows.Forms.CheckBox();
            this.ckbServicoGarcom = new System.Windows.Forms.CheckBox();
            this.ckbDeletar = new System.Windows.Forms.CheckBox();
            this.ckbTransferir = new System.Windows.Forms.CheckBox();
            this.ckbAlterarPreco = new System.Windows.Forms.CheckBox();
            this.ckbDescontoItem = new System.Windows.Forms.CheckBox();
            this.ckbMudaTabela = new System.Windows.Forms.CheckBox();
            this.ckbBloqPedidosPagos = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.ckbMov1 = new System.Windows.Forms.CheckBox();
            this.ckbMov2 = new System.Windows.Forms.CheckBox();
            this.ckbMov3 = new System.Windows.Forms.CheckBox();
            this.ckbMov4 = new System.Windows.Forms.CheckBox();
            this.ckbMov5 = new System.Windows.Forms.CheckBox();
            this.ckbMov6 = new System.Windows.Forms.CheckBox();
            this.ckbMov7 = new System.Windows.Forms.CheckBox();
            this.ckbMov8 = new System.Windows.Forms.CheckBox();
            this.ckbMov9 = new System.Windows.Forms.CheckBox();
            this.ckbMov10 = new System.Windows.Forms.CheckBox();
            this.ckbMov11 = new System.Windows.Forms.CheckBox();
            this.ckbMov12 = new System.Windows.Forms.CheckBox();
            this.ckbMov13 = new System.Windows.Forms.CheckBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.ckbRelatCaixa = new System.Windows.Forms.CheckBox();
            this.ckbRelatCliente = new System.Windows.Forms.CheckBox();
            this.ckbListagem = new System.Windows.Forms.CheckBox();
            this.ckbOrcamento = new System.Windows.Forms.CheckBox();
            this.ckbResultados = new System.Windows.Forms.CheckBox();
            this.ckbFiscal = new System.Windows.Forms.CheckBox();
            this.ckbTitulos = new System.Windows.Forms.CheckBox();
            this.ckbContas = new System.Windows.Forms.CheckBox();
            this.ckbEstatisticas = new System.Windows.Forms.CheckBox();
            this.ckbCalendario = new System.Windows.Forms.CheckBox();
            this.btnPrivMarcarTodos = new System.Windows.Forms.Button();
            this.btnPrivTeste = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.ckbFiltrar = new CustomControls.CheckBoxCustom();
            this.dtInicial = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dtFinal = new System.Windows.Forms.DateTimePicker();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.colDataVenc = new System.Windows.Forms.ColumnHeader();
            this.colTitulo = new System.Windows.Forms.ColumnHeader();
            this.colTituloVinc = new System.Windows.Forms.ColumnHeader();
            this.colClassificao = new System.Windows.Forms.ColumnHeader();
            this.colSituacao = new System.Windows.Forms.ColumnHeader();
            this.colVlrBruto = new System.Windows.Forms.ColumnHeader();
            this.colDesconto = new System.Windows.Forms.ColumnHeader();
            this.colValorAlt = new System.Windows.Forms.ColumnHeader();
            this.colValorRec = new System.Windows.Forms.ColumnHeader();
            this.colDataPag = new System.Windows.Forms.ColumnHeader();
            this.colDataCred = new System.Windows.Forms.ColumnHeader();
            this.colFormaPag = new System.Windows.Forms.ColumnHeader();
            this.colDataEmiss = new System.Windows.Forms.ColumnHeader();
            this.colEmitidoPara = new System.Windows.Forms.ColumnHeader();
            this.colDescricao = new System.Windows.Forms.ColumnHeader();
            this.colDataBaixa = new System.Windows.Forms.ColumnHeader();
            this.colMotivoBaixa = new System.Windows.Forms.ColumnHeader();
            this.colTipoDoc = new System.Windows.Forms.ColumnHeader();
            this.colDocumento = new System.Windows.Forms.ColumnHeader();
            this.colTipoPag = new System.Windows.Forms.ColumnHeader();
            this.colPagamento = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colNossoNumero = new System.Windows.Forms.ColumnHeader();
            this.lstTitulos = new System.Windows.Forms.ListView();
            this.btnGerarTitulos = new System.Windows.Forms.Button();
            this.btnEditarTitulos = new System.Windows.Forms.Button();
            this.btnExcluirTitulo = new System.Windows.Forms.Button();
            this.btnBaixar = new System.Windows.Forms.Button();
            this.btnCancelarBaixa = new System.Windows.Forms.Button();
            this.btnReceber = new System.Windows.Forms.Button();
            this.btnCancelarRecebimento = new System.Windows.Forms.Button();
            this.btnEmitir = new System.Windows.Forms.Button();
            this.btnCancelaEmissao = new System.Windows.Forms.Button();
            this.btnGerarPDF = new System.Windows.Forms.Button();
            this.btnRecibo = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.txtObservacaoFinanceira = new CustomControls.TextBoxCustom();
            this.ckbEmissorNFe = new CustomControls.CheckBoxCustom();
            this.label22 = new System.Windows.Forms.Label();
            this.cbRegimeTrib = new CustomControls.ComboBoxCustom();
            this.label88 = new System.Windows.Forms.Label();
            this.cbCertfDigital = new CustomControls.ComboBoxCustom();
            this.gbSubdivisao = new System.Windows.Forms.GroupBox();
            this.ckbBool0 = new CustomControls.CheckBoxCustom();
            this.ckbBool1 = new CustomControls.CheckBoxCustom();
            this.ckbBool2 = new CustomControls.CheckBoxCustom();
            this.ckbBool3 = new CustomControls.CheckBoxCustom();
            this.label23 = new System.Windows.Forms.Label();
            this.txtValorMensalidade = new CustomControls.TextBoxCustom();
            this.label25 = new System.Windows.Forms.Label();
            this.txtNumeroCarteira = new CustomControls.TextBoxCustom();
            this.label26 = new System.Windows.Forms.Label();
            this.cbTermo = new CustomControls.ComboBoxCustom();
            this.label27 = new System.Windows.Forms.Label();
            this.cbGrauParentesco = new CustomControls.ComboBoxCustom();
            this.label28 = new System.Windows.Forms.Label();
            this.txtNomePai = new CustomControls.TextBoxCustom();
            this.label29 = new System.Windows.Forms.Label();
            this.txtNomeMae = new CustomControls.TextBoxCustom();
            this.label30 = new System.Windows.Forms.Label();
            this.dtgDependentes = new System.Windows.Forms.DataGridView();
            this.btnDependenteAdd = new System.Windows.Forms.Button();
            this.btnDependenteDel = new System.Windows.Forms.Button();
            this.lblUnimed = new System.Windows.Forms.Label();
            this.dtgUnimedConsultas = new System.Windows.Forms.DataGridView();
            this.btnUnimedAnterior = new System.Windows.Forms.Button();
            this.btnUnimedProximo = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.txtObservacao1 = new CustomControls.TextBoxCustom();
            this.label34 = new System.Windows.Forms.Label();
            this.txtObservacao2 = new CustomControls.TextBoxCustom();
            this.btnObservacao = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tlsMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageDados.SuspendLayout();
            this.tabPageFuncionario.SuspendLayout();
            this.tabPageFinanceiro.SuspendLayout();
            this.tabPageNFe.SuspendLayout();
            this.tabPageMaisInfo.SuspendLayout();
            this.tabPageObservacao.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbSexo.SuspendLayout();
            this.gbPessoa.SuspendLayout();
            this.tabEnd.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.gbCredito.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPagePrivilegios.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.gbSubdivisao.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureFoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgDependentes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgUnimedConsultas)).BeginInit();
            this.SuspendLayout();
            // 
            // tlsMenu
            // 
            this.tlsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSair,
            this.toolStripSeparator1,
            this.btnGravar,
            this.toolStripSeparator2,
            this.btnProxCli,
            this.btnCep,
            this.btnVerCampos,
            this.lblStt,
            this.btnInadimplente,
            this.btnAdimplente});
            this.tlsMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlsMenu.Location = new System.Drawing.Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.Size = new System.Drawing.Size(900, 25);
            this.tlsMenu.TabIndex = 0;
            // 
            // btnSair
            // 
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // btnGravar
            // 
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Text = "&Gravar";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // btnProxCli
            // 
            this.btnProxCli.Name = "btnProxCli";
            this.btnProxCli.Text = "&Próximo código";
            this.btnProxCli.ToolTipText = "Próximo código livre (na aba Funcionário, próximo usuário)";
            // 
            // btnCep
            // 
            this.btnCep.Name = "btnCep";
            this.btnCep.Text = "&CEP";
            this.btnCep.ToolTipText = "Vai para o CEP do endereço";
            // 
            // btnVerCampos
            // 
            this.btnVerCampos.Name = "btnVerCampos";
            this.btnVerCampos.Text = "&Ver todos os campos";
            this.btnVerCampos.Visible = false;
            // 
            // lblStt
            // 
            this.lblStt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblStt.Name = "lblStt";
            this.lblStt.Text = "Inclusão";
            // 
            // btnInadimplente
            // 
            this.btnInadimplente.Name = "btnInadimplente";
            this.btnInadimplente.Text = "Inadimplente";
            this.btnInadimplente.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnInadimplente.ForeColor = System.Drawing.Color.Red;
            this.btnInadimplente.Visible = false;
            // 
            // btnAdimplente
            // 
            this.btnAdimplente.Name = "btnAdimplente";
            this.btnAdimplente.Text = "Adimplente";
            this.btnAdimplente.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnAdimplente.ForeColor = System.Drawing.Color.Green;
            this.btnAdimplente.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblNomeTopo);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.lblDataCadastro);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblDataAlteracao);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(900, 34);
            this.panel1.TabIndex = 1;
            // 
            // lblNomeTopo
            // 
            this.lblNomeTopo.AutoSize = true;
            this.lblNomeTopo.Location = new System.Drawing.Point(10, 7);
            this.lblNomeTopo.Name = "lblNomeTopo";
            this.lblNomeTopo.Text = "";
            this.lblNomeTopo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(560, 3);
            this.label17.Name = "label17";
            this.label17.Text = "Cadastro:";
            // 
            // lblDataCadastro
            // 
            this.lblDataCadastro.AutoSize = true;
            this.lblDataCadastro.Location = new System.Drawing.Point(630, 3);
            this.lblDataCadastro.Name = "lblDataCadastro";
            this.lblDataCadastro.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(560, 18);
            this.label1.Name = "label1";
            this.label1.Text = "Alteração:";
            // 
            // lblDataAlteracao
            // 
            this.lblDataAlteracao.AutoSize = true;
            this.lblDataAlteracao.Location = new System.Drawing.Point(630, 18);
            this.lblDataAlteracao.Name = "lblDataAlteracao";
            this.lblDataAlteracao.Text = "";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageDados);
            this.tabControl1.Controls.Add(this.tabPageFuncionario);
            this.tabControl1.Controls.Add(this.tabPageFinanceiro);
            this.tabControl1.Controls.Add(this.tabPageNFe);
            this.tabControl1.Controls.Add(this.tabPageMaisInfo);
            this.tabControl1.Controls.Add(this.tabPageObservacao);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 59);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(900, 581);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPageDados
            // 
            this.tabPageDados.Controls.Add(this.splitContainer1);
            this.tabPageDados.Location = new System.Drawing.Point(4, 22);
            this.tabPageDados.Name = "tabPageDados";
            this.tabPageDados.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDados.Size = new System.Drawing.Size(892, 555);
            this.tabPageDados.TabIndex = 0;
            this.tabPageDados.Text = "Dados";
            this.tabPageDados.UseVisualStyleBackColor = true;
            // 
            // tabPageFuncionario
            // 
            this.tabPageFuncionario.Controls.Add(this.tabControl2);
            this.tabPageFuncionario.Location = new System.Drawing.Point(4, 22);
            this.tabPageFuncionario.Name = "tabPageFuncionario";
            this.tabPageFuncionario.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFuncionario.Size = new System.Drawing.Size(892, 555);
            this.tabPageFuncionario.TabIndex = 0;
            this.tabPageFuncionario.Text = "Funcionário";
            this.tabPageFuncionario.UseVisualStyleBackColor = true;
            // 
            // tabPageFinanceiro
            // 
            this.tabPageFinanceiro.Controls.Add(this.splitContainer2);
            this.tabPageFinanceiro.Location = new System.Drawing.Point(4, 22);
            this.tabPageFinanceiro.Name = "tabPageFinanceiro";
            this.tabPageFinanceiro.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFinanceiro.Size = new System.Drawing.Size(892, 555);
            this.tabPageFinanceiro.TabIndex = 0;
            this.tabPageFinanceiro.Text = "Ficha Financeira";
            this.tabPageFinanceiro.UseVisualStyleBackColor = true;
            // 
            // tabPageNFe
            // 
            this.tabPageNFe.Controls.Add(this.ckbEmissorNFe);
            this.tabPageNFe.Controls.Add(this.label22);
            this.tabPageNFe.Controls.Add(this.cbRegimeTrib);
            this.tabPageNFe.Controls.Add(this.label88);
            this.tabPageNFe.Controls.Add(this.cbCertfDigital);
            this.tabPageNFe.Location = new System.Drawing.Point(4, 22);
            this.tabPageNFe.Name = "tabPageNFe";
            this.tabPageNFe.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNFe.Size = new System.Drawing.Size(892, 555);
            this.tabPageNFe.TabIndex = 0;
            this.tabPageNFe.Text = "NFe";
            this.tabPageNFe.UseVisualStyleBackColor = true;
            // 
            // tabPageMaisInfo
            // 
            this.tabPageMaisInfo.Controls.Add(this.gbSubdivisao);
            this.tabPageMaisInfo.Controls.Add(this.label23);
            this.tabPageMaisInfo.Controls.Add(this.txtValorMensalidade);
            this.tabPageMaisInfo.Controls.Add(this.label25);
            this.tabPageMaisInfo.Controls.Add(this.txtNumeroCarteira);
            this.tabPageMaisInfo.Controls.Add(this.label26);
            this.tabPageMaisInfo.Controls.Add(this.cbTermo);
            this.tabPageMaisInfo.Controls.Add(this.label27);
            this.tabPageMaisInfo.Controls.Add(this.cbGrauParentesco);
            this.tabPageMaisInfo.Controls.Add(this.label28);
            this.tabPageMaisInfo.Controls.Add(this.txtNomePai);
            this.tabPageMaisInfo.Controls.Add(this.label29);
            this.tabPageMaisInfo.Controls.Add(this.txtNomeMae);
            this.tabPageMaisInfo.Controls.Add(this.label30);
            this.tabPageMaisInfo.Controls.Add(this.dtgDependentes);
            this.tabPageMaisInfo.Controls.Add(this.btnDependenteAdd);
            this.tabPageMaisInfo.Controls.Add(this.btnDependenteDel);
            this.tabPageMaisInfo.Controls.Add(this.lblUnimed);
            this.tabPageMaisInfo.Controls.Add(this.dtgUnimedConsultas);
            this.tabPageMaisInfo.Controls.Add(this.btnUnimedAnterior);
            this.tabPageMaisInfo.Controls.Add(this.btnUnimedProximo);
            this.tabPageMaisInfo.Location = new System.Drawing.Point(4, 22);
            this.tabPageMaisInfo.Name = "tabPageMaisInfo";
            this.tabPageMaisInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMaisInfo.Size = new System.Drawing.Size(892, 555);
            this.tabPageMaisInfo.TabIndex = 0;
            this.tabPageMaisInfo.Text = "Mais Informações";
            this.tabPageMaisInfo.UseVisualStyleBackColor = true;
            // 
            // tabPageObservacao
            // 
            this.tabPageObservacao.Controls.Add(this.label33);
            this.tabPageObservacao.Controls.Add(this.txtObservacao1);
            this.tabPageObservacao.Controls.Add(this.label34);
            this.tabPageObservacao.Controls.Add(this.txtObservacao2);
            this.tabPageObservacao.Controls.Add(this.btnObservacao);
            this.tabPageObservacao.Location = new System.Drawing.Point(4, 22);
            this.tabPageObservacao.Name = "tabPageObservacao";
            this.tabPageObservacao.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageObservacao.Size = new System.Drawing.Size(892, 555);
            this.tabPageObservacao.TabIndex = 0;
            this.tabPageObservacao.Text = "Observações";
            this.tabPageObservacao.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblCodigo);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtCod);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.ckbCadastroAtivo);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.ckbCliente);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.ckbFornecedor);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.ckbFuncionario);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblNome);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtNome);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblEmail1);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtEmail);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblEmail2);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtEmail2);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblRazaoSocial);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtRazaoSocial);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblNomeResponsavel);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtNomeResponsavel);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblIM);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtIM);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblCNAE);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtCNAE);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblDataNascimento);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtDataNascimento);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblEstadoCivil);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.cbEstadoCivil);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.gbSexo);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.gbPessoa);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblCPF);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtCpf);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.btnConsultarCNPJ);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblRG);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtRg);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblSuframa);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtSuframa);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblTelefone1);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtTel1);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblTelefone2);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtTel2);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblTelefone3);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtTel3);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblTelefone4);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtTel4);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.tabEnd);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.lblObservacao);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.txtObs);
            // splitContainer1.Panel1
            this.splitContainer1.Panel1.Controls.Add(this.gbCredito);
            // splitContainer1.Panel2
            this.splitContainer1.Panel2.Controls.Add(this.groupBox3);
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(886, 549);
            this.splitContainer1.SplitterDistance = 676;
            this.splitContainer1.TabIndex = 0;
            // 
            // lblCodigo
            // 
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Location = new System.Drawing.Point(12, 13);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Text = "Código:";
            // 
            // txtCod
            // 
            this.txtCod.Location = new System.Drawing.Point(95, 10);
            this.txtCod.Name = "txtCod";
            this.txtCod.Size = new System.Drawing.Size(80, 20);
            this.txtCod.TabIndex = 1;
            this.txtCod.Mask = "999999999";
            // 
            // ckbCadastroAtivo
            // 
            this.ckbCadastroAtivo.Location = new System.Drawing.Point(190, 11);
            this.ckbCadastroAtivo.Name = "ckbCadastroAtivo";
            this.ckbCadastroAtivo.Size = new System.Drawing.Size(105, 17);
            this.ckbCadastroAtivo.TabIndex = 2;
            this.ckbCadastroAtivo.AutoSize = true;
            this.ckbCadastroAtivo.Text = "Cadastro ativo";
            this.ckbCadastroAtivo.UseVisualStyleBackColor = true;
            // 
            // ckbCliente
            // 
            this.ckbCliente.Location = new System.Drawing.Point(320, 11);
            this.ckbCliente.Name = "ckbCliente";
            this.ckbCliente.Size = new System.Drawing.Size(60, 17);
            this.ckbCliente.TabIndex = 3;
            this.ckbCliente.AutoSize = true;
            this.ckbCliente.Text = "Cliente";
            this.ckbCliente.UseVisualStyleBackColor = true;
            // 
            // ckbFornecedor
            // 
            this.ckbFornecedor.Location = new System.Drawing.Point(400, 11);
            this.ckbFornecedor.Name = "ckbFornecedor";
            this.ckbFornecedor.Size = new System.Drawing.Size(80, 17);
            this.ckbFornecedor.TabIndex = 4;
            this.ckbFornecedor.AutoSize = true;
            this.ckbFornecedor.Text = "Fornecedor";
            this.ckbFornecedor.UseVisualStyleBackColor = true;
            // 
            // ckbFuncionario
            // 
            this.ckbFuncionario.Location = new System.Drawing.Point(500, 11);
            this.ckbFuncionario.Name = "ckbFuncionario";
            this.ckbFuncionario.Size = new System.Drawing.Size(80, 17);
            this.ckbFuncionario.TabIndex = 5;
            this.ckbFuncionario.AutoSize = true;
            this.ckbFuncionario.Text = "Funcionário";
            this.ckbFuncionario.UseVisualStyleBackColor = true;
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Location = new System.Drawing.Point(12, 40);
            this.lblNome.Name = "lblNome";
            this.lblNome.Text = "Nome:";
            // 
            // txtNome
            // 
            this.txtNome.Location = new System.Drawing.Point(95, 37);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(560, 20);
            this.txtNome.TabIndex = 6;
            this.txtNome.MaxLength = 60;
            // 
            // lblEmail1
            // 
            this.lblEmail1.AutoSize = true;
            this.lblEmail1.Location = new System.Drawing.Point(12, 67);
            this.lblEmail1.Name = "lblEmail1";
            this.lblEmail1.Text = "E-mail:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(95, 64);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(260, 20);
            this.txtEmail.TabIndex = 7;
            this.txtEmail.MaxLength = 100;
            // 
            // lblEmail2
            // 
            this.lblEmail2.AutoSize = true;
            this.lblEmail2.Location = new System.Drawing.Point(365, 67);
            this.lblEmail2.Name = "lblEmail2";
            this.lblEmail2.Text = "E-mail 2:";
            // 
            // txtEmail2
            // 
            this.txtEmail2.Location = new System.Drawing.Point(435, 64);
            this.txtEmail2.Name = "txtEmail2";
            this.txtEmail2.Size = new System.Drawing.Size(220, 20);
            this.txtEmail2.TabIndex = 8;
            this.txtEmail2.MaxLength = 100;
            // 
            // lblRazaoSocial
            // 
            this.lblRazaoSocial.AutoSize = true;
            this.lblRazaoSocial.Location = new System.Drawing.Point(12, 91);
            this.lblRazaoSocial.Name = "lblRazaoSocial";
            this.lblRazaoSocial.Text = "Razão social:";
            // 
            // txtRazaoSocial
            // 
            this.txtRazaoSocial.Location = new System.Drawing.Point(95, 88);
            this.txtRazaoSocial.Name = "txtRazaoSocial";
            this.txtRazaoSocial.Size = new System.Drawing.Size(560, 20);
            this.txtRazaoSocial.TabIndex = 9;
            this.txtRazaoSocial.MaxLength = 60;
            // 
            // lblNomeResponsavel
            // 
            this.lblNomeResponsavel.AutoSize = true;
            this.lblNomeResponsavel.Location = new System.Drawing.Point(12, 115);
            this.lblNomeResponsavel.Name = "lblNomeResponsavel";
            this.lblNomeResponsavel.Text = "Responsável:";
            // 
            // txtNomeResponsavel
            // 
            this.txtNomeResponsavel.Location = new System.Drawing.Point(95, 112);
            this.txtNomeResponsavel.Name = "txtNomeResponsavel";
            this.txtNomeResponsavel.Size = new System.Drawing.Size(260, 20);
            this.txtNomeResponsavel.TabIndex = 10;
            this.txtNomeResponsavel.MaxLength = 60;
            // 
            // lblIM
            // 
            this.lblIM.AutoSize = true;
            this.lblIM.Location = new System.Drawing.Point(365, 115);
            this.lblIM.Name = "lblIM";
            this.lblIM.Text = "IM:";
            // 
            // txtIM
            // 
            this.txtIM.Location = new System.Drawing.Point(395, 112);
            this.txtIM.Name = "txtIM";
            this.txtIM.Size = new System.Drawing.Size(100, 20);
            this.txtIM.TabIndex = 11;
            this.txtIM.MaxLength = 20;
            // 
            // lblCNAE
            // 
            this.lblCNAE.AutoSize = true;
            this.lblCNAE.Location = new System.Drawing.Point(505, 115);
            this.lblCNAE.Name = "lblCNAE";
            this.lblCNAE.Text = "CNAE:";
            // 
            // txtCNAE
            // 
            this.txtCNAE.Location = new System.Drawing.Point(550, 112);
            this.txtCNAE.Name = "txtCNAE";
            this.txtCNAE.Size = new System.Drawing.Size(105, 20);
            this.txtCNAE.TabIndex = 12;
            this.txtCNAE.Mask = "0000-0/00";
            // 
            // lblDataNascimento
            // 
            this.lblDataNascimento.AutoSize = true;
            this.lblDataNascimento.Location = new System.Drawing.Point(12, 139);
            this.lblDataNascimento.Name = "lblDataNascimento";
            this.lblDataNascimento.Text = "Nascimento:";
            // 
            // txtDataNascimento
            // 
            this.txtDataNascimento.Location = new System.Drawing.Point(95, 136);
            this.txtDataNascimento.Name = "txtDataNascimento";
            this.txtDataNascimento.Size = new System.Drawing.Size(80, 20);
            this.txtDataNascimento.TabIndex = 13;
            this.txtDataNascimento.Mask = "00/00/00";
            // 
            // lblEstadoCivil
            // 
            this.lblEstadoCivil.AutoSize = true;
            this.lblEstadoCivil.Location = new System.Drawing.Point(190, 139);
            this.lblEstadoCivil.Name = "lblEstadoCivil";
            this.lblEstadoCivil.Text = "Estado civil:";
            // 
            // cbEstadoCivil
            // 
            this.cbEstadoCivil.Items.AddRange(new object[] {
            "",
            "Solteiro(a)",
            "Casado(a)",
            "União estável",
            "Separado(a)",
            "Divorciado(a)",
            "Viúvo(a)"});
            this.cbEstadoCivil.Location = new System.Drawing.Point(275, 136);
            this.cbEstadoCivil.Name = "cbEstadoCivil";
            this.cbEstadoCivil.Size = new System.Drawing.Size(120, 21);
            this.cbEstadoCivil.TabIndex = 14;
            this.cbEstadoCivil.FormattingEnabled = true;
            // 
            // gbSexo
            // 
            this.gbSexo.Controls.Add(this.rdMasculino);
            this.gbSexo.Controls.Add(this.rdFeminino);
            this.gbSexo.Location = new System.Drawing.Point(405, 124);
            this.gbSexo.Name = "gbSexo";
            this.gbSexo.Size = new System.Drawing.Size(165, 38);
            this.gbSexo.TabIndex = 15;
            this.gbSexo.TabStop = false;
            this.gbSexo.Text = "Sexo";
            // 
            // rdMasculino
            // 
            this.rdMasculino.Location = new System.Drawing.Point(10, 15);
            this.rdMasculino.Name = "rdMasculino";
            this.rdMasculino.Size = new System.Drawing.Size(75, 17);
            this.rdMasculino.TabIndex = 16;
            this.rdMasculino.AutoSize = true;
            this.rdMasculino.Text = "Masculino";
            this.rdMasculino.UseVisualStyleBackColor = true;
            // 
            // rdFeminino
            // 
            this.rdFeminino.Location = new System.Drawing.Point(90, 15);
            this.rdFeminino.Name = "rdFeminino";
            this.rdFeminino.Size = new System.Drawing.Size(70, 17);
            this.rdFeminino.TabIndex = 17;
            this.rdFeminino.AutoSize = true;
            this.rdFeminino.Text = "Feminino";
            this.rdFeminino.UseVisualStyleBackColor = true;
            // 
            // gbPessoa
            // 
            this.gbPessoa.Controls.Add(this.rdBtnPessoaFisica);
            this.gbPessoa.Controls.Add(this.rdBtnPessoaJuridica);
            this.gbPessoa.Location = new System.Drawing.Point(12, 152);
            this.gbPessoa.Name = "gbPessoa";
            this.gbPessoa.Size = new System.Drawing.Size(140, 38);
            this.gbPessoa.TabIndex = 18;
            this.gbPessoa.TabStop = false;
            this.gbPessoa.Text = "Pessoa";
            // 
            // rdBtnPessoaFisica
            // 
            this.rdBtnPessoaFisica.Location = new System.Drawing.Point(8, 15);
            this.rdBtnPessoaFisica.Name = "rdBtnPessoaFisica";
            this.rdBtnPessoaFisica.Size = new System.Drawing.Size(55, 17);
            this.rdBtnPessoaFisica.TabIndex = 19;
            this.rdBtnPessoaFisica.AutoSize = true;
            this.rdBtnPessoaFisica.Checked = true;
            this.rdBtnPessoaFisica.TabStop = true;
            this.rdBtnPessoaFisica.Text = "Física";
            this.rdBtnPessoaFisica.UseVisualStyleBackColor = true;
            // 
            // rdBtnPessoaJuridica
            // 
            this.rdBtnPessoaJuridica.Location = new System.Drawing.Point(68, 15);
            this.rdBtnPessoaJuridica.Name = "rdBtnPessoaJuridica";
            this.rdBtnPessoaJuridica.Size = new System.Drawing.Size(65, 17);
            this.rdBtnPessoaJuridica.TabIndex = 20;
            this.rdBtnPessoaJuridica.AutoSize = true;
            this.rdBtnPessoaJuridica.Text = "Jurídica";
            this.rdBtnPessoaJuridica.UseVisualStyleBackColor = true;
            // 
            // lblCPF
            // 
            this.lblCPF.AutoSize = false;
            this.lblCPF.Location = new System.Drawing.Point(160, 163);
            this.lblCPF.Name = "lblCPF";
            this.lblCPF.Text = "CPF:";
            this.lblCPF.Size = new System.Drawing.Size(70, 13);
            // 
            // txtCpf
            // 
            this.txtCpf.Location = new System.Drawing.Point(236, 160);
            this.txtCpf.Name = "txtCpf";
            this.txtCpf.Size = new System.Drawing.Size(130, 20);
            this.txtCpf.TabIndex = 21;
            // 
            // btnConsultarCNPJ
            // 
            this.btnConsultarCNPJ.Location = new System.Drawing.Point(372, 158);
            this.btnConsultarCNPJ.Name = "btnConsultarCNPJ";
            this.btnConsultarCNPJ.Size = new System.Drawing.Size(80, 24);
            this.btnConsultarCNPJ.TabIndex = 22;
            this.btnConsultarCNPJ.Text = "Consultar";
            this.btnConsultarCNPJ.UseVisualStyleBackColor = true;
            // 
            // lblRG
            // 
            this.lblRG.AutoSize = false;
            this.lblRG.Location = new System.Drawing.Point(460, 163);
            this.lblRG.Name = "lblRG";
            this.lblRG.Text = "RG:";
            this.lblRG.Size = new System.Drawing.Size(30, 13);
            // 
            // txtRg
            // 
            this.txtRg.Location = new System.Drawing.Point(495, 160);
            this.txtRg.Name = "txtRg";
            this.txtRg.Size = new System.Drawing.Size(160, 20);
            this.txtRg.TabIndex = 23;
            this.txtRg.MaxLength = 20;
            // 
            // lblSuframa
            // 
            this.lblSuframa.AutoSize = true;
            this.lblSuframa.Location = new System.Drawing.Point(12, 200);
            this.lblSuframa.Name = "lblSuframa";
            this.lblSuframa.Text = "Suframa:";
            // 
            // txtSuframa
            // 
            this.txtSuframa.Location = new System.Drawing.Point(95, 197);
            this.txtSuframa.Name = "txtSuframa";
            this.txtSuframa.Size = new System.Drawing.Size(100, 20);
            this.txtSuframa.TabIndex = 24;
            this.txtSuframa.Mask = "999999999";
            // 
            // lblTelefone1
            // 
            this.lblTelefone1.AutoSize = true;
            this.lblTelefone1.Location = new System.Drawing.Point(12, 227);
            this.lblTelefone1.Name = "lblTelefone1";
            this.lblTelefone1.Text = "Telefone 1:";
            // 
            // txtTel1
            // 
            this.txtTel1.Location = new System.Drawing.Point(95, 224);
            this.txtTel1.Name = "txtTel1";
            this.txtTel1.Size = new System.Drawing.Size(120, 20);
            this.txtTel1.TabIndex = 25;
            this.txtTel1.Mask = "(99) 9999-99999";
            // 
            // lblTelefone2
            // 
            this.lblTelefone2.AutoSize = true;
            this.lblTelefone2.Location = new System.Drawing.Point(240, 227);
            this.lblTelefone2.Name = "lblTelefone2";
            this.lblTelefone2.Text = "Telefone 2:";
            // 
            // txtTel2
            // 
            this.txtTel2.Location = new System.Drawing.Point(320, 224);
            this.txtTel2.Name = "txtTel2";
            this.txtTel2.Size = new System.Drawing.Size(120, 20);
            this.txtTel2.TabIndex = 26;
            this.txtTel2.Mask = "(99) 9999-99999";
            // 
            // lblTelefone3
            // 
            this.lblTelefone3.AutoSize = true;
            this.lblTelefone3.Location = new System.Drawing.Point(12, 253);
            this.lblTelefone3.Name = "lblTelefone3";
            this.lblTelefone3.Text = "Telefone 3:";
            // 
            // txtTel3
            // 
            this.txtTel3.Location = new System.Drawing.Point(95, 250);
            this.txtTel3.Name = "txtTel3";
            this.txtTel3.Size = new System.Drawing.Size(120, 20);
            this.txtTel3.TabIndex = 27;
            this.txtTel3.Mask = "(99) 9999-99999";
            // 
            // lblTelefone4
            // 
            this.lblTelefone4.AutoSize = true;
            this.lblTelefone4.Location = new System.Drawing.Point(240, 253);
            this.lblTelefone4.Name = "lblTelefone4";
            this.lblTelefone4.Text = "Telefone 4:";
            // 
            // txtTel4
            // 
            this.txtTel4.Location = new System.Drawing.Point(320, 250);
            this.txtTel4.Name = "txtTel4";
            this.txtTel4.Size = new System.Drawing.Size(120, 20);
            this.txtTel4.TabIndex = 28;
            this.txtTel4.Mask = "(99) 9999-99999";
            // 
            // tabEnd
            // 
            this.tabEnd.Controls.Add(this.tabPage2);
            this.tabEnd.Controls.Add(this.tabPage4);
            this.tabEnd.Location = new System.Drawing.Point(12, 280);
            this.tabEnd.Name = "tabEnd";
            this.tabEnd.SelectedIndex = 0;
            this.tabEnd.Size = new System.Drawing.Size(643, 138);
            this.tabEnd.TabIndex = 29;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.txtCep);
            this.tabPage2.Controls.Add(this.btnConsultaCEP);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.txtEnde);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.txtNumero);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.txtComplemento);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Controls.Add(this.txtBairro);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.txtCid);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.txtUf);
            this.tabPage2.Controls.Add(this.label24);
            this.tabPage2.Controls.Add(this.txtCodMunicipio);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(635, 112);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "Endereço 1";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(635, 112);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Endereço 2";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 9);
            this.label10.Name = "label10";
            this.label10.Text = "CEP:";
            // 
            // txtCep
            // 
            this.txtCep.Location = new System.Drawing.Point(85, 6);
            this.txtCep.Name = "txtCep";
            this.txtCep.Size = new System.Drawing.Size(80, 20);
            this.txtCep.TabIndex = 30;
            this.txtCep.Mask = "00000-000";
            // 
            // btnConsultaCEP
            // 
            this.btnConsultaCEP.Location = new System.Drawing.Point(171, 4);
            this.btnConsultaCEP.Name = "btnConsultaCEP";
            this.btnConsultaCEP.Size = new System.Drawing.Size(90, 24);
            this.btnConsultaCEP.TabIndex = 31;
            this.btnConsultaCEP.Text = "Buscar CEP";
            this.btnConsultaCEP.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 35);
            this.label11.Name = "label11";
            this.label11.Text = "Endereço:";
            // 
            // txtEnde
            // 
            this.txtEnde.Location = new System.Drawing.Point(85, 32);
            this.txtEnde.Name = "txtEnde";
            this.txtEnde.Size = new System.Drawing.Size(330, 20);
            this.txtEnde.TabIndex = 32;
            this.txtEnde.MaxLength = 60;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(425, 35);
            this.label12.Name = "label12";
            this.label12.Text = "Número:";
            // 
            // txtNumero
            // 
            this.txtNumero.Location = new System.Drawing.Point(480, 32);
            this.txtNumero.Name = "txtNumero";
            this.txtNumero.Size = new System.Drawing.Size(70, 20);
            this.txtNumero.TabIndex = 33;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 61);
            this.label13.Name = "label13";
            this.label13.Text = "Complemento:";
            // 
            // txtComplemento
            // 
            this.txtComplemento.Location = new System.Drawing.Point(85, 58);
            this.txtComplemento.Name = "txtComplemento";
            this.txtComplemento.Size = new System.Drawing.Size(200, 20);
            this.txtComplemento.TabIndex = 34;
            this.txtComplemento.MaxLength = 60;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(295, 61);
            this.label14.Name = "label14";
            this.label14.Text = "Bairro:";
            // 
            // txtBairro
            // 
            this.txtBairro.Location = new System.Drawing.Point(340, 58);
            this.txtBairro.Name = "txtBairro";
            this.txtBairro.Size = new System.Drawing.Size(210, 20);
            this.txtBairro.TabIndex = 35;
            this.txtBairro.MaxLength = 60;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 87);
            this.label15.Name = "label15";
            this.label15.Text = "Cidade:";
            // 
            // txtCid
            // 
            this.txtCid.Location = new System.Drawing.Point(85, 84);
            this.txtCid.Name = "txtCid";
            this.txtCid.Size = new System.Drawing.Size(200, 20);
            this.txtCid.TabIndex = 36;
            this.txtCid.MaxLength = 60;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(295, 87);
            this.label16.Name = "label16";
            this.label16.Text = "UF:";
            // 
            // txtUf
            // 
            this.txtUf.Location = new System.Drawing.Point(325, 84);
            this.txtUf.Name = "txtUf";
            this.txtUf.Size = new System.Drawing.Size(35, 20);
            this.txtUf.TabIndex = 37;
            this.txtUf.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUf.MaxLength = 2;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(370, 87);
            this.label24.Name = "label24";
            this.label24.Text = "Cód. município:";
            // 
            // txtCodMunicipio
            // 
            this.txtCodMunicipio.Location = new System.Drawing.Point(460, 84);
            this.txtCodMunicipio.Name = "txtCodMunicipio";
            this.txtCodMunicipio.Size = new System.Drawing.Size(90, 20);
            this.txtCodMunicipio.TabIndex = 38;
            this.txtCodMunicipio.MaxLength = 7;
            // 
            // lblObservacao
            // 
            this.lblObservacao.AutoSize = true;
            this.lblObservacao.Location = new System.Drawing.Point(12, 427);
            this.lblObservacao.Name = "lblObservacao";
            this.lblObservacao.Text = "Observação:";
            // 
            // txtObs
            // 
            this.txtObs.Location = new System.Drawing.Point(95, 424);
            this.txtObs.Name = "txtObs";
            this.txtObs.Size = new System.Drawing.Size(560, 40);
            this.txtObs.TabIndex = 39;
            this.txtObs.Multiline = true;
            this.txtObs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtObs.TabSend = false;
            // 
            // gbCredito
            // 
            this.gbCredito.Controls.Add(this.label6);
            this.gbCredito.Controls.Add(this.txtLimite);
            this.gbCredito.Controls.Add(this.label35);
            this.gbCredito.Controls.Add(this.txtLimiteDia);
            this.gbCredito.Controls.Add(this.label7);
            this.gbCredito.Controls.Add(this.cbStt);
            this.gbCredito.Controls.Add(this.label8);
            this.gbCredito.Controls.Add(this.txtDiaPgto);
            this.gbCredito.Controls.Add(this.label19);
            this.gbCredito.Controls.Add(this.cbTipoAlt);
            this.gbCredito.Controls.Add(this.label20);
            this.gbCredito.Controls.Add(this.txtValorAlt);
            this.gbCredito.Controls.Add(this.label5);
            this.gbCredito.Controls.Add(this.cbTabelaPreco);
            this.gbCredito.Controls.Add(this.ckbEnviaTitulosEmail);
            this.gbCredito.Location = new System.Drawing.Point(12, 470);
            this.gbCredito.Name = "gbCredito";
            this.gbCredito.Size = new System.Drawing.Size(643, 75);
            this.gbCredito.TabIndex = 40;
            this.gbCredito.TabStop = false;
            this.gbCredito.Text = "Crédito";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 20);
            this.label6.Name = "label6";
            this.label6.Text = "Limite:";
            // 
            // txtLimite
            // 
            this.txtLimite.Location = new System.Drawing.Point(75, 17);
            this.txtLimite.Name = "txtLimite";
            this.txtLimite.Size = new System.Drawing.Size(80, 20);
            this.txtLimite.TabIndex = 41;
            this.txtLimite.DecimalConverte = true;
            this.txtLimite.DecimalFormat = "0.00";
            this.txtLimite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(165, 20);
            this.label35.Name = "label35";
            this.label35.Text = "Limite/dia:";
            // 
            // txtLimiteDia
            // 
            this.txtLimiteDia.Location = new System.Drawing.Point(230, 17);
            this.txtLimiteDia.Name = "txtLimiteDia";
            this.txtLimiteDia.Size = new System.Drawing.Size(70, 20);
            this.txtLimiteDia.TabIndex = 42;
            this.txtLimiteDia.DecimalConverte = true;
            this.txtLimiteDia.DecimalFormat = "0.00";
            this.txtLimiteDia.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(310, 20);
            this.label7.Name = "label7";
            this.label7.Text = "Situação:";
            // 
            // cbStt
            // 
            this.cbStt.Items.AddRange(new object[] {
            "Aprovado",
            "Não aprovado"});
            this.cbStt.Location = new System.Drawing.Point(370, 17);
            this.cbStt.Name = "cbStt";
            this.cbStt.Size = new System.Drawing.Size(120, 21);
            this.cbStt.TabIndex = 43;
            this.cbStt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStt.FormattingEnabled = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(500, 20);
            this.label8.Name = "label8";
            this.label8.Text = "Dia pgto:";
            // 
            // txtDiaPgto
            // 
            this.txtDiaPgto.Location = new System.Drawing.Point(560, 17);
            this.txtDiaPgto.Name = "txtDiaPgto";
            this.txtDiaPgto.Size = new System.Drawing.Size(30, 20);
            this.txtDiaPgto.TabIndex = 44;
            this.txtDiaPgto.Mask = "99";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 48);
            this.label19.Name = "label19";
            this.label19.Text = "Alteração:";
            // 
            // cbTipoAlt
            // 
            this.cbTipoAlt.Items.AddRange(new object[] {
            "Desconto",
            "Acréscimo"});
            this.cbTipoAlt.Location = new System.Drawing.Point(75, 45);
            this.cbTipoAlt.Name = "cbTipoAlt";
            this.cbTipoAlt.Size = new System.Drawing.Size(90, 21);
            this.cbTipoAlt.TabIndex = 45;
            this.cbTipoAlt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTipoAlt.FormattingEnabled = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(175, 48);
            this.label20.Name = "label20";
            this.label20.Text = "Valor %:";
            // 
            // txtValorAlt
            // 
            this.txtValorAlt.Location = new System.Drawing.Point(230, 45);
            this.txtValorAlt.Name = "txtValorAlt";
            this.txtValorAlt.Size = new System.Drawing.Size(40, 20);
            this.txtValorAlt.TabIndex = 46;
            this.txtValorAlt.Mask = "999";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(280, 48);
            this.label5.Name = "label5";
            this.label5.Text = "Tabela:";
            // 
            // cbTabelaPreco
            // 
            this.cbTabelaPreco.Location = new System.Drawing.Point(330, 45);
            this.cbTabelaPreco.Name = "cbTabelaPreco";
            this.cbTabelaPreco.Size = new System.Drawing.Size(130, 21);
            this.cbTabelaPreco.TabIndex = 47;
            this.cbTabelaPreco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTabelaPreco.FormattingEnabled = true;
            // 
            // ckbEnviaTitulosEmail
            // 
            this.ckbEnviaTitulosEmail.Location = new System.Drawing.Point(470, 47);
            this.ckbEnviaTitulosEmail.Name = "ckbEnviaTitulosEmail";
            this.ckbEnviaTitulosEmail.Size = new System.Drawing.Size(160, 17);
            this.ckbEnviaTitulosEmail.TabIndex = 48;
            this.ckbEnviaTitulosEmail.AutoSize = true;
            this.ckbEnviaTitulosEmail.Text = "Enviar títulos por e-mail";
            this.ckbEnviaTitulosEmail.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pictureFoto);
            this.groupBox3.Controls.Add(this.btnCam);
            this.groupBox3.Controls.Add(this.btnFoto);
            this.groupBox3.Controls.Add(this.btnFotoArq);
            this.groupBox3.Controls.Add(this.btnCancela);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(206, 549);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Foto";
            // 
            // pictureFoto
            // 
            this.pictureFoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureFoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureFoto.Location = new System.Drawing.Point(10, 20);
            this.pictureFoto.Name = "pictureFoto";
            this.pictureFoto.Size = new System.Drawing.Size(186, 186);
            this.pictureFoto.TabIndex = 0;
            this.pictureFoto.TabStop = false;
            // 
            // btnCam
            // 
            this.btnCam.Location = new System.Drawing.Point(10, 212);
            this.btnCam.Name = "btnCam";
            this.btnCam.Size = new System.Drawing.Size(90, 25);
            this.btnCam.TabIndex = 49;
            this.btnCam.Text = "Câmera";
            this.btnCam.UseVisualStyleBackColor = true;
            // 
            // btnFoto
            // 
            this.btnFoto.Location = new System.Drawing.Point(106, 212);
            this.btnFoto.Name = "btnFoto";
            this.btnFoto.Size = new System.Drawing.Size(90, 25);
            this.btnFoto.TabIndex = 50;
            this.btnFoto.Text = "Capturar";
            this.btnFoto.UseVisualStyleBackColor = true;
            // 
            // btnFotoArq
            // 
            this.btnFotoArq.Location = new System.Drawing.Point(10, 241);
            this.btnFotoArq.Name = "btnFotoArq";
            this.btnFotoArq.Size = new System.Drawing.Size(90, 25);
            this.btnFotoArq.TabIndex = 51;
            this.btnFotoArq.Text = "Arquivo...";
            this.btnFotoArq.UseVisualStyleBackColor = true;
            // 
            // btnCancela
            // 
            this.btnCancela.Location = new System.Drawing.Point(106, 241);
            this.btnCancela.Name = "btnCancela";
            this.btnCancela.Size = new System.Drawing.Size(90, 25);
            this.btnCancela.TabIndex = 52;
            this.btnCancela.Text = "Remover";
            this.btnCancela.UseVisualStyleBackColor = true;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage1);
            this.tabControl2.Controls.Add(this.tabPagePrivilegios);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(3, 3);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(886, 549);
            this.tabControl2.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.label31);
            this.tabPage1.Controls.Add(this.txtFuncComissao);
            this.tabPage1.Controls.Add(this.label32);
            this.tabPage1.Controls.Add(this.txtFuncDesconto);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(878, 523);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Usuário";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPagePrivilegios
            // 
            this.tabPagePrivilegios.Controls.Add(this.groupBox5);
            this.tabPagePrivilegios.Controls.Add(this.groupBox8);
            this.tabPagePrivilegios.Controls.Add(this.groupBox10);
            this.tabPagePrivilegios.Controls.Add(this.groupBox6);
            this.tabPagePrivilegios.Controls.Add(this.groupBox7);
            this.tabPagePrivilegios.Controls.Add(this.groupBox9);
            this.tabPagePrivilegios.Controls.Add(this.btnPrivMarcarTodos);
            this.tabPagePrivilegios.Controls.Add(this.btnPrivTeste);
            // Privileges 59 to 63 of privilegiosIndex, after the 58 boxes above.
            System.Windows.Forms.GroupBox gbPrivOutros = new System.Windows.Forms.GroupBox { Location = new System.Drawing.Point(430, 312), Size = new System.Drawing.Size(200, 130), Text = "Outros" };
            string[] privOutros = { "Crediário c/ títulos vencidos", "Acessar a retaguarda", "Centros de custo", "Fidelidade (calendário)", "Fechar o totem" };
            for (int i = 0; i < privOutros.Length; i++)
                gbPrivOutros.Controls.Add(new System.Windows.Forms.CheckBox { AutoSize = true, Location = new System.Drawing.Point(10, 20 + i * 21), Text = privOutros[i], TabIndex = 59 + i, UseVisualStyleBackColor = true });
            this.tabPagePrivilegios.Controls.Add(gbPrivOutros);
            this.tabPagePrivilegios.AutoScroll = true;
            this.tabPagePrivilegios.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrivilegios.Name = "tabPagePrivilegios";
            this.tabPagePrivilegios.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePrivilegios.Size = new System.Drawing.Size(878, 523);
            this.tabPagePrivilegios.TabIndex = 1;
            this.tabPagePrivilegios.Text = "Privilégios";
            this.tabPagePrivilegios.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label21);
            this.groupBox4.Controls.Add(this.txtFuncUsuario);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.txtFuncSenha);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.txtFuncConfSenha);
            this.groupBox4.Location = new System.Drawing.Point(12, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(330, 105);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Acesso ao sistema";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(10, 24);
            this.label21.Name = "label21";
            this.label21.Text = "Usuário:";
            // 
            // txtFuncUsuario
            // 
            this.txtFuncUsuario.Location = new System.Drawing.Point(110, 21);
            this.txtFuncUsuario.Name = "txtFuncUsuario";
            this.txtFuncUsuario.Size = new System.Drawing.Size(200, 20);
            this.txtFuncUsuario.TabIndex = 53;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 50);
            this.label3.Name = "label3";
            this.label3.Text = "Senha:";
            // 
            // txtFuncSenha
            // 
            this.txtFuncSenha.Location = new System.Drawing.Point(110, 47);
            this.txtFuncSenha.Name = "txtFuncSenha";
            this.txtFuncSenha.Size = new System.Drawing.Size(200, 20);
            this.txtFuncSenha.TabIndex = 54;
            this.txtFuncSenha.PasswordChar = '*';
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 76);
            this.label4.Name = "label4";
            this.label4.Text = "Confirma a senha:";
            // 
            // txtFuncConfSenha
            // 
            this.txtFuncConfSenha.Location = new System.Drawing.Point(110, 73);
            this.txtFuncConfSenha.Name = "txtFuncConfSenha";
            this.txtFuncConfSenha.Size = new System.Drawing.Size(200, 20);
            this.txtFuncConfSenha.TabIndex = 55;
            this.txtFuncConfSenha.PasswordChar = '*';
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(12, 133);
            this.label31.Name = "label31";
            this.label31.Text = "Comissão %:";
            // 
            // txtFuncComissao
            // 
            this.txtFuncComissao.Location = new System.Drawing.Point(122, 130);
            this.txtFuncComissao.Name = "txtFuncComissao";
            this.txtFuncComissao.Size = new System.Drawing.Size(80, 20);
            this.txtFuncComissao.TabIndex = 56;
            this.txtFuncComissao.DecimalConverte = true;
            this.txtFuncComissao.DecimalFormat = "0.00";
            this.txtFuncComissao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(12, 159);
            this.label32.Name = "label32";
            this.label32.Text = "Desconto máximo %:";
            // 
            // txtFuncDesconto
            // 
            this.txtFuncDesconto.Location = new System.Drawing.Point(122, 156);
            this.txtFuncDesconto.Name = "txtFuncDesconto";
            this.txtFuncDesconto.Size = new System.Drawing.Size(80, 20);
            this.txtFuncDesconto.TabIndex = 57;
            this.txtFuncDesconto.DecimalConverte = true;
            this.txtFuncDesconto.DecimalFormat = "0.00";
            this.txtFuncDesconto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.ckbParametros);
            this.groupBox5.Controls.Add(this.ckbForn);
            this.groupBox5.Controls.Add(this.ckbProd);
            this.groupBox5.Controls.Add(this.ckbFunc);
            this.groupBox5.Controls.Add(this.ckbClienteVer);
            this.groupBox5.Controls.Add(this.ckbClienteEditar);
            this.groupBox5.Controls.Add(this.ckbComanda);
            this.groupBox5.Controls.Add(this.ckbMoeda);
            this.groupBox5.Controls.Add(this.ckbEtiqueta);
            this.groupBox5.Location = new System.Drawing.Point(10, 10);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(200, 211);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Cadastros";
            // 
            // ckbParametros
            // 
            this.ckbParametros.AutoSize = true;
            this.ckbParametros.Location = new System.Drawing.Point(10, 18);
            this.ckbParametros.Name = "ckbParametros";
            this.ckbParametros.Size = new System.Drawing.Size(185, 17);
            this.ckbParametros.TabIndex = 1;
            this.ckbParametros.Text = "Parâmetros";
            this.ckbParametros.UseVisualStyleBackColor = true;
            // 
            // ckbForn
            // 
            this.ckbForn.AutoSize = true;
            this.ckbForn.Location = new System.Drawing.Point(10, 39);
            this.ckbForn.Name = "ckbForn";
            this.ckbForn.Size = new System.Drawing.Size(185, 17);
            this.ckbForn.TabIndex = 2;
            this.ckbForn.Text = "Fornecedores";
            this.ckbForn.UseVisualStyleBackColor = true;
            // 
            // ckbProd
            // 
            this.ckbProd.AutoSize = true;
            this.ckbProd.Location = new System.Drawing.Point(10, 60);
            this.ckbProd.Name = "ckbProd";
            this.ckbProd.Size = new System.Drawing.Size(185, 17);
            this.ckbProd.TabIndex = 3;
            this.ckbProd.Text = "Produtos";
            this.ckbProd.UseVisualStyleBackColor = true;
            // 
            // ckbFunc
            // 
            this.ckbFunc.AutoSize = true;
            this.ckbFunc.Location = new System.Drawing.Point(10, 81);
            this.ckbFunc.Name = "ckbFunc";
            this.ckbFunc.Size = new System.Drawing.Size(185, 17);
            this.ckbFunc.TabIndex = 4;
            this.ckbFunc.Text = "Funcionários";
            this.ckbFunc.UseVisualStyleBackColor = true;
            // 
            // ckbClienteVer
            // 
            this.ckbClienteVer.AutoSize = true;
            this.ckbClienteVer.Location = new System.Drawing.Point(10, 102);
            this.ckbClienteVer.Name = "ckbClienteVer";
            this.ckbClienteVer.Size = new System.Drawing.Size(185, 17);
            this.ckbClienteVer.TabIndex = 5;
            this.ckbClienteVer.Text = "Clientes - ver";
            this.ckbClienteVer.UseVisualStyleBackColor = true;
            // 
            // ckbClienteEditar
            // 
            this.ckbClienteEditar.AutoSize = true;
            this.ckbClienteEditar.Location = new System.Drawing.Point(10, 123);
            this.ckbClienteEditar.Name = "ckbClienteEditar";
            this.ckbClienteEditar.Size = new System.Drawing.Size(185, 17);
            this.ckbClienteEditar.TabIndex = 50;
            this.ckbClienteEditar.Text = "Clientes - editar";
            this.ckbClienteEditar.UseVisualStyleBackColor = true;
            // 
            // ckbComanda
            // 
            this.ckbComanda.AutoSize = true;
            this.ckbComanda.Location = new System.Drawing.Point(10, 144);
            this.ckbComanda.Name = "ckbComanda";
            this.ckbComanda.Size = new System.Drawing.Size(185, 17);
            this.ckbComanda.TabIndex = 6;
            this.ckbComanda.Text = "Comandas";
            this.ckbComanda.UseVisualStyleBackColor = true;
            // 
            // ckbMoeda
            // 
            this.ckbMoeda.AutoSize = true;
            this.ckbMoeda.Location = new System.Drawing.Point(10, 165);
            this.ckbMoeda.Name = "ckbMoeda";
            this.ckbMoeda.Size = new System.Drawing.Size(185, 17);
            this.ckbMoeda.TabIndex = 7;
            this.ckbMoeda.Text = "Moedas";
            this.ckbMoeda.UseVisualStyleBackColor = true;
            // 
            // ckbEtiqueta
            // 
            this.ckbEtiqueta.AutoSize = true;
            this.ckbEtiqueta.Location = new System.Drawing.Point(10, 186);
            this.ckbEtiqueta.Name = "ckbEtiqueta";
            this.ckbEtiqueta.Size = new System.Drawing.Size(185, 17);
            this.ckbEtiqueta.TabIndex = 57;
            this.ckbEtiqueta.Text = "Etiquetas de produtos";
            this.ckbEtiqueta.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.ckbAlteracaoEstoque);
            this.groupBox8.Controls.Add(this.ckbEntradaNotaFiscal);
            this.groupBox8.Controls.Add(this.ckbGerarNFe);
            this.groupBox8.Location = new System.Drawing.Point(10, 228);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(200, 85);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Estoque e notas fiscais";
            // 
            // ckbAlteracaoEstoque
            // 
            this.ckbAlteracaoEstoque.AutoSize = true;
            this.ckbAlteracaoEstoque.Location = new System.Drawing.Point(10, 18);
            this.ckbAlteracaoEstoque.Name = "ckbAlteracaoEstoque";
            this.ckbAlteracaoEstoque.Size = new System.Drawing.Size(185, 17);
            this.ckbAlteracaoEstoque.TabIndex = 8;
            this.ckbAlteracaoEstoque.Text = "Alterar estoque";
            this.ckbAlteracaoEstoque.UseVisualStyleBackColor = true;
            // 
            // ckbEntradaNotaFiscal
            // 
            this.ckbEntradaNotaFiscal.AutoSize = true;
            this.ckbEntradaNotaFiscal.Location = new System.Drawing.Point(10, 39);
            this.ckbEntradaNotaFiscal.Name = "ckbEntradaNotaFiscal";
            this.ckbEntradaNotaFiscal.Size = new System.Drawing.Size(185, 17);
            this.ckbEntradaNotaFiscal.TabIndex = 11;
            this.ckbEntradaNotaFiscal.Text = "Entrada de nota fiscal";
            this.ckbEntradaNotaFiscal.UseVisualStyleBackColor = true;
            // 
            // ckbGerarNFe
            // 
            this.ckbGerarNFe.AutoSize = true;
            this.ckbGerarNFe.Location = new System.Drawing.Point(10, 60);
            this.ckbGerarNFe.Name = "ckbGerarNFe";
            this.ckbGerarNFe.Size = new System.Drawing.Size(185, 17);
            this.ckbGerarNFe.TabIndex = 12;
            this.ckbGerarNFe.Text = "Gerar NF-e";
            this.ckbGerarNFe.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.ckbReceita);
            this.groupBox10.Controls.Add(this.ckbCedente);
            this.groupBox10.Controls.Add(this.ckbOperarBoletos);
            this.groupBox10.Controls.Add(this.ckbOperarContas);
            this.groupBox10.Controls.Add(this.ckbFinanceiroVer);
            this.groupBox10.Controls.Add(this.ckbFinanceiroEditar);
            this.groupBox10.Controls.Add(this.ckbMovimentos);
            this.groupBox10.Controls.Add(this.ckbRealizaBackup);
            this.groupBox10.Location = new System.Drawing.Point(10, 320);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(200, 190);
            this.groupBox10.TabIndex = 0;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Financeiro e sistema";
            // 
            // ckbReceita
            // 
            this.ckbReceita.AutoSize = true;
            this.ckbReceita.Location = new System.Drawing.Point(10, 18);
            this.ckbReceita.Name = "ckbReceita";
            this.ckbReceita.Size = new System.Drawing.Size(185, 17);
            this.ckbReceita.TabIndex = 20;
            this.ckbReceita.Text = "Receitas";
            this.ckbReceita.UseVisualStyleBackColor = true;
            // 
            // ckbCedente
            // 
            this.ckbCedente.AutoSize = true;
            this.ckbCedente.Location = new System.Drawing.Point(10, 39);
            this.ckbCedente.Name = "ckbCedente";
            this.ckbCedente.Size = new System.Drawing.Size(185, 17);
            this.ckbCedente.TabIndex = 21;
            this.ckbCedente.Text = "Cedentes";
            this.ckbCedente.UseVisualStyleBackColor = true;
            // 
            // ckbOperarBoletos
            // 
            this.ckbOperarBoletos.AutoSize = true;
            this.ckbOperarBoletos.Location = new System.Drawing.Point(10, 60);
            this.ckbOperarBoletos.Name = "ckbOperarBoletos";
            this.ckbOperarBoletos.Size = new System.Drawing.Size(185, 17);
            this.ckbOperarBoletos.TabIndex = 22;
            this.ckbOperarBoletos.Text = "Operar boletos";
            this.ckbOperarBoletos.UseVisualStyleBackColor = true;
            // 
            // ckbOperarContas
            // 
            this.ckbOperarContas.AutoSize = true;
            this.ckbOperarContas.Location = new System.Drawing.Point(10, 81);
            this.ckbOperarContas.Name = "ckbOperarContas";
            this.ckbOperarContas.Size = new System.Drawing.Size(185, 17);
            this.ckbOperarContas.TabIndex = 55;
            this.ckbOperarContas.Text = "Operar contas";
            this.ckbOperarContas.UseVisualStyleBackColor = true;
            // 
            // ckbFinanceiroVer
            // 
            this.ckbFinanceiroVer.AutoSize = true;
            this.ckbFinanceiroVer.Location = new System.Drawing.Point(10, 102);
            this.ckbFinanceiroVer.Name = "ckbFinanceiroVer";
            this.ckbFinanceiroVer.Size = new System.Drawing.Size(185, 17);
            this.ckbFinanceiroVer.TabIndex = 51;
            this.ckbFinanceiroVer.Text = "Financeiro - ver";
            this.ckbFinanceiroVer.UseVisualStyleBackColor = true;
            // 
            // ckbFinanceiroEditar
            // 
            this.ckbFinanceiroEditar.AutoSize = true;
            this.ckbFinanceiroEditar.Location = new System.Drawing.Point(10, 123);
            this.ckbFinanceiroEditar.Name = "ckbFinanceiroEditar";
            this.ckbFinanceiroEditar.Size = new System.Drawing.Size(185, 17);
            this.ckbFinanceiroEditar.TabIndex = 52;
            this.ckbFinanceiroEditar.Text = "Financeiro - editar";
            this.ckbFinanceiroEditar.UseVisualStyleBackColor = true;
            // 
            // ckbMovimentos
            // 
            this.ckbMovimentos.AutoSize = true;
            this.ckbMovimentos.Location = new System.Drawing.Point(10, 144);
            this.ckbMovimentos.Name = "ckbMovimentos";
            this.ckbMovimentos.Size = new System.Drawing.Size(185, 17);
            this.ckbMovimentos.TabIndex = 53;
            this.ckbMovimentos.Text = "Movimentos";
            this.ckbMovimentos.UseVisualStyleBackColor = true;
            // 
            // ckbRealizaBackup
            // 
            this.ckbRealizaBackup.AutoSize = true;
            this.ckbRealizaBackup.Location = new System.Drawing.Point(10, 165);
            this.ckbRealizaBackup.Name = "ckbRealizaBackup";
            this.ckbRealizaBackup.Size = new System.Drawing.Size(185, 17);
            this.ckbRealizaBackup.TabIndex = 18;
            this.ckbRealizaBackup.Text = "Realizar backup";
            this.ckbRealizaBackup.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.ckbOperarCaixa);
            this.groupBox6.Controls.Add(this.ckbOperarCaixaApp);
            this.groupBox6.Controls.Add(this.ckbOperaCofreInterno);
            this.groupBox6.Controls.Add(this.ckbOperaOutrarReservas);
            this.groupBox6.Controls.Add(this.ckbLimiteUtrapassado);
            this.groupBox6.Controls.Add(this.ckbCancelarCompra);
            this.groupBox6.Controls.Add(this.ckbAbrirGaveta);
            this.groupBox6.Controls.Add(this.ckbDescontoTotal);
            this.groupBox6.Controls.Add(this.ckbServicoGarcom);
            this.groupBox6.Controls.Add(this.ckbDeletar);
            this.groupBox6.Controls.Add(this.ckbTransferir);
            this.groupBox6.Controls.Add(this.ckbAlterarPreco);
            this.groupBox6.Controls.Add(this.ckbDescontoItem);
            this.groupBox6.Controls.Add(this.ckbMudaTabela);
            this.groupBox6.Controls.Add(this.ckbBloqPedidosPagos);
            this.groupBox6.Location = new System.Drawing.Point(220, 10);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(200, 337);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Caixa e PDV";
            // 
            // ckbOperarCaixa
            // 
            this.ckbOperarCaixa.AutoSize = true;
            this.ckbOperarCaixa.Location = new System.Drawing.Point(10, 18);
            this.ckbOperarCaixa.Name = "ckbOperarCaixa";
            this.ckbOperarCaixa.Size = new System.Drawing.Size(185, 17);
            this.ckbOperarCaixa.TabIndex = 17;
            this.ckbOperarCaixa.Text = "Operar caixa";
            this.ckbOperarCaixa.UseVisualStyleBackColor = true;
            // 
            // ckbOperarCaixaApp
            // 
            this.ckbOperarCaixaApp.AutoSize = true;
            this.ckbOperarCaixaApp.Location = new System.Drawing.Point(10, 39);
            this.ckbOperarCaixaApp.Name = "ckbOperarCaixaApp";
            this.ckbOperarCaixaApp.Size = new System.Drawing.Size(185, 17);
            this.ckbOperarCaixaApp.TabIndex = 49;
            this.ckbOperarCaixaApp.Text = "Operar caixa pelo aplicativo";
            this.ckbOperarCaixaApp.UseVisualStyleBackColor = true;
            // 
            // ckbOperaCofreInterno
            // 
            this.ckbOperaCofreInterno.AutoSize = true;
            this.ckbOperaCofreInterno.Location = new System.Drawing.Point(10, 60);
            this.ckbOperaCofreInterno.Name = "ckbOperaCofreInterno";
            this.ckbOperaCofreInterno.Size = new System.Drawing.Size(185, 17);
            this.ckbOperaCofreInterno.TabIndex = 9;
            this.ckbOperaCofreInterno.Text = "Operar cofre interno";
            this.ckbOperaCofreInterno.UseVisualStyleBackColor = true;
            // 
            // ckbOperaOutrarReservas
            // 
            this.ckbOperaOutrarReservas.AutoSize = true;
            this.ckbOperaOutrarReservas.Location = new System.Drawing.Point(10, 81);
            this.ckbOperaOutrarReservas.Name = "ckbOperaOutrarReservas";
            this.ckbOperaOutrarReservas.Size = new System.Drawing.Size(185, 17);
            this.ckbOperaOutrarReservas.TabIndex = 10;
            this.ckbOperaOutrarReservas.Text = "Operar outras reservas";
            this.ckbOperaOutrarReservas.UseVisualStyleBackColor = true;
            // 
            // ckbLimiteUtrapassado
            // 
            this.ckbLimiteUtrapassado.AutoSize = true;
            this.ckbLimiteUtrapassado.Location = new System.Drawing.Point(10, 102);
            this.ckbLimiteUtrapassado.Name = "ckbLimiteUtrapassado";
            this.ckbLimiteUtrapassado.Size = new System.Drawing.Size(185, 17);
            this.ckbLimiteUtrapassado.TabIndex = 23;
            this.ckbLimiteUtrapassado.Text = "Vender com limite ultrapassado";
            this.ckbLimiteUtrapassado.UseVisualStyleBackColor = true;
            // 
            // ckbCancelarCompra
            // 
            this.ckbCancelarCompra.AutoSize = true;
            this.ckbCancelarCompra.Location = new System.Drawing.Point(10, 123);
            this.ckbCancelarCompra.Name = "ckbCancelarCompra";
            this.ckbCancelarCompra.Size = new System.Drawing.Size(185, 17);
            this.ckbCancelarCompra.TabIndex = 24;
            this.ckbCancelarCompra.Text = "Cancelar compra";
            this.ckbCancelarCompra.UseVisualStyleBackColor = true;
            // 
            // ckbAbrirGaveta
            // 
            this.ckbAbrirGaveta.AutoSize = true;
            this.ckbAbrirGaveta.Location = new System.Drawing.Point(10, 144);
            this.ckbAbrirGaveta.Name = "ckbAbrirGaveta";
            this.ckbAbrirGaveta.Size = new System.Drawing.Size(185, 17);
            this.ckbAbrirGaveta.TabIndex = 54;
            this.ckbAbrirGaveta.Text = "Abrir a gaveta";
            this.ckbAbrirGaveta.UseVisualStyleBackColor = true;
            // 
            // ckbDescontoTotal
            // 
            this.ckbDescontoTotal.AutoSize = true;
            this.ckbDescontoTotal.Location = new System.Drawing.Point(10, 165);
            this.ckbDescontoTotal.Name = "ckbDescontoTotal";
            this.ckbDescontoTotal.Size = new System.Drawing.Size(185, 17);
            this.ckbDescontoTotal.TabIndex = 48;
            this.ckbDescontoTotal.Text = "Desconto no total";
            this.ckbDescontoTotal.UseVisualStyleBackColor = true;
            // 
            // ckbServicoGarcom
            // 
            this.ckbServicoGarcom.AutoSize = true;
            this.ckbServicoGarcom.Location = new System.Drawing.Point(10, 186);
            this.ckbServicoGarcom.Name = "ckbServicoGarcom";
            this.ckbServicoGarcom.Size = new System.Drawing.Size(185, 17);
            this.ckbServicoGarcom.TabIndex = 58;
            this.ckbServicoGarcom.Text = "Serviço do garçom";
            this.ckbServicoGarcom.UseVisualStyleBackColor = true;
            // 
            // ckbDeletar
            // 
            this.ckbDeletar.AutoSize = true;
            this.ckbDeletar.Location = new System.Drawing.Point(10, 207);
            this.ckbDeletar.Name = "ckbDeletar";
            this.ckbDeletar.Size = new System.Drawing.Size(185, 17);
            this.ckbDeletar.TabIndex = 16;
            this.ckbDeletar.Text = "Deletar itens (perda)";
            this.ckbDeletar.UseVisualStyleBackColor = true;
            // 
            // ckbTransferir
            // 
            this.ckbTransferir.AutoSize = true;
            this.ckbTransferir.Location = new System.Drawing.Point(10, 228);
            this.ckbTransferir.Name = "ckbTransferir";
            this.ckbTransferir.Size = new System.Drawing.Size(185, 17);
            this.ckbTransferir.TabIndex = 44;
            this.ckbTransferir.Text = "Transferir itens";
            this.ckbTransferir.UseVisualStyleBackColor = true;
            // 
            // ckbAlterarPreco
            // 
            this.ckbAlterarPreco.AutoSize = true;
            this.ckbAlterarPreco.Location = new System.Drawing.Point(10, 249);
            this.ckbAlterarPreco.Name = "ckbAlterarPreco";
            this.ckbAlterarPreco.Size = new System.Drawing.Size(185, 17);
            this.ckbAlterarPreco.TabIndex = 45;
            this.ckbAlterarPreco.Text = "Alterar preço";
            this.ckbAlterarPreco.UseVisualStyleBackColor = true;
            // 
            // ckbDescontoItem
            // 
            this.ckbDescontoItem.AutoSize = true;
            this.ckbDescontoItem.Location = new System.Drawing.Point(10, 270);
            this.ckbDescontoItem.Name = "ckbDescontoItem";
            this.ckbDescontoItem.Size = new System.Drawing.Size(185, 17);
            this.ckbDescontoItem.TabIndex = 46;
            this.ckbDescontoItem.Text = "Desconto no item";
            this.ckbDescontoItem.UseVisualStyleBackColor = true;
            // 
            // ckbMudaTabela
            // 
            this.ckbMudaTabela.AutoSize = true;
            this.ckbMudaTabela.Location = new System.Drawing.Point(10, 291);
            this.ckbMudaTabela.Name = "ckbMudaTabela";
            this.ckbMudaTabela.Size = new System.Drawing.Size(185, 17);
            this.ckbMudaTabela.TabIndex = 47;
            this.ckbMudaTabela.Text = "Mudar tabela de preço";
            this.ckbMudaTabela.UseVisualStyleBackColor = true;
            // 
            // ckbBloqPedidosPagos
            // 
            this.ckbBloqPedidosPagos.AutoSize = true;
            this.ckbBloqPedidosPagos.Location = new System.Drawing.Point(10, 312);
            this.ckbBloqPedidosPagos.Name = "ckbBloqPedidosPagos";
            this.ckbBloqPedidosPagos.Size = new System.Drawing.Size(185, 17);
            this.ckbBloqPedidosPagos.TabIndex = 56;
            this.ckbBloqPedidosPagos.Text = "Bloq. exclusão de pedidos pagos";
            this.ckbBloqPedidosPagos.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.ckbMov1);
            this.groupBox7.Controls.Add(this.ckbMov2);
            this.groupBox7.Controls.Add(this.ckbMov3);
            this.groupBox7.Controls.Add(this.ckbMov4);
            this.groupBox7.Controls.Add(this.ckbMov5);
            this.groupBox7.Controls.Add(this.ckbMov6);
            this.groupBox7.Controls.Add(this.ckbMov7);
            this.groupBox7.Controls.Add(this.ckbMov8);
            this.groupBox7.Controls.Add(this.ckbMov9);
            this.groupBox7.Controls.Add(this.ckbMov10);
            this.groupBox7.Controls.Add(this.ckbMov11);
            this.groupBox7.Controls.Add(this.ckbMov12);
            this.groupBox7.Controls.Add(this.ckbMov13);
            this.groupBox7.Location = new System.Drawing.Point(430, 10);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(200, 295);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Movimentos do caixa";
            // 
            // ckbMov1
            // 
            this.ckbMov1.AutoSize = true;
            this.ckbMov1.Location = new System.Drawing.Point(10, 18);
            this.ckbMov1.Name = "ckbMov1";
            this.ckbMov1.Size = new System.Drawing.Size(185, 17);
            this.ckbMov1.TabIndex = 25;
            this.ckbMov1.Text = "Recebimento de correntista";
            this.ckbMov1.UseVisualStyleBackColor = true;
            // 
            // ckbMov2
            // 
            this.ckbMov2.AutoSize = true;
            this.ckbMov2.Location = new System.Drawing.Point(10, 39);
            this.ckbMov2.Name = "ckbMov2";
            this.ckbMov2.Size = new System.Drawing.Size(185, 17);
            this.ckbMov2.TabIndex = 26;
            this.ckbMov2.Text = "Vale";
            this.ckbMov2.UseVisualStyleBackColor = true;
            // 
            // ckbMov3
            // 
            this.ckbMov3.AutoSize = true;
            this.ckbMov3.Location = new System.Drawing.Point(10, 60);
            this.ckbMov3.Name = "ckbMov3";
            this.ckbMov3.Size = new System.Drawing.Size(185, 17);
            this.ckbMov3.TabIndex = 27;
            this.ckbMov3.Text = "Sangria";
            this.ckbMov3.UseVisualStyleBackColor = true;
            // 
            // ckbMov4
            // 
            this.ckbMov4.AutoSize = true;
            this.ckbMov4.Location = new System.Drawing.Point(10, 81);
            this.ckbMov4.Name = "ckbMov4";
            this.ckbMov4.Size = new System.Drawing.Size(185, 17);
            this.ckbMov4.TabIndex = 28;
            this.ckbMov4.Text = "Pagamento";
            this.ckbMov4.UseVisualStyleBackColor = true;
            // 
            // ckbMov5
            // 
            this.ckbMov5.AutoSize = true;
            this.ckbMov5.Location = new System.Drawing.Point(10, 102);
            this.ckbMov5.Name = "ckbMov5";
            this.ckbMov5.Size = new System.Drawing.Size(185, 17);
            this.ckbMov5.TabIndex = 29;
            this.ckbMov5.Text = "Suprimento";
            this.ckbMov5.UseVisualStyleBackColor = true;
            // 
            // ckbMov6
            // 
            this.ckbMov6.AutoSize = true;
            this.ckbMov6.Location = new System.Drawing.Point(10, 123);
            this.ckbMov6.Name = "ckbMov6";
            this.ckbMov6.Size = new System.Drawing.Size(185, 17);
            this.ckbMov6.TabIndex = 30;
            this.ckbMov6.Text = "Recebimento de crediário";
            this.ckbMov6.UseVisualStyleBackColor = true;
            // 
            // ckbMov7
            // 
            this.ckbMov7.AutoSize = true;
            this.ckbMov7.Location = new System.Drawing.Point(10, 144);
            this.ckbMov7.Name = "ckbMov7";
            this.ckbMov7.Size = new System.Drawing.Size(185, 17);
            this.ckbMov7.TabIndex = 31;
            this.ckbMov7.Text = "Correntista";
            this.ckbMov7.UseVisualStyleBackColor = true;
            // 
            // ckbMov8
            // 
            this.ckbMov8.AutoSize = true;
            this.ckbMov8.Location = new System.Drawing.Point(10, 165);
            this.ckbMov8.Name = "ckbMov8";
            this.ckbMov8.Size = new System.Drawing.Size(185, 17);
            this.ckbMov8.TabIndex = 32;
            this.ckbMov8.Text = "Consumo";
            this.ckbMov8.UseVisualStyleBackColor = true;
            // 
            // ckbMov9
            // 
            this.ckbMov9.AutoSize = true;
            this.ckbMov9.Location = new System.Drawing.Point(10, 186);
            this.ckbMov9.Name = "ckbMov9";
            this.ckbMov9.Size = new System.Drawing.Size(185, 17);
            this.ckbMov9.TabIndex = 33;
            this.ckbMov9.Text = "Perda";
            this.ckbMov9.UseVisualStyleBackColor = true;
            // 
            // ckbMov10
            // 
            this.ckbMov10.AutoSize = true;
            this.ckbMov10.Location = new System.Drawing.Point(10, 207);
            this.ckbMov10.Name = "ckbMov10";
            this.ckbMov10.Size = new System.Drawing.Size(185, 17);
            this.ckbMov10.TabIndex = 34;
            this.ckbMov10.Text = "Devolução";
            this.ckbMov10.UseVisualStyleBackColor = true;
            // 
            // ckbMov11
            // 
            this.ckbMov11.AutoSize = true;
            this.ckbMov11.Location = new System.Drawing.Point(10, 228);
            this.ckbMov11.Name = "ckbMov11";
            this.ckbMov11.Size = new System.Drawing.Size(185, 17);
            this.ckbMov11.TabIndex = 35;
            this.ckbMov11.Text = "Crediário";
            this.ckbMov11.UseVisualStyleBackColor = true;
            // 
            // ckbMov12
            // 
            this.ckbMov12.AutoSize = true;
            this.ckbMov12.Location = new System.Drawing.Point(10, 249);
            this.ckbMov12.Name = "ckbMov12";
            this.ckbMov12.Size = new System.Drawing.Size(185, 17);
            this.ckbMov12.TabIndex = 36;
            this.ckbMov12.Text = "Devolução de correntista";
            this.ckbMov12.UseVisualStyleBackColor = true;
            // 
            // ckbMov13
            // 
            this.ckbMov13.AutoSize = true;
            this.ckbMov13.Location = new System.Drawing.Point(10, 270);
            this.ckbMov13.Name = "ckbMov13";
            this.ckbMov13.Size = new System.Drawing.Size(185, 17);
            this.ckbMov13.TabIndex = 37;
            this.ckbMov13.Text = "Extravio";
            this.ckbMov13.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.ckbRelatCaixa);
            this.groupBox9.Controls.Add(this.ckbRelatCliente);
            this.groupBox9.Controls.Add(this.ckbListagem);
            this.groupBox9.Controls.Add(this.ckbOrcamento);
            this.groupBox9.Controls.Add(this.ckbResultados);
            this.groupBox9.Controls.Add(this.ckbFiscal);
            this.groupBox9.Controls.Add(this.ckbTitulos);
            this.groupBox9.Controls.Add(this.ckbContas);
            this.groupBox9.Controls.Add(this.ckbEstatisticas);
            this.groupBox9.Controls.Add(this.ckbCalendario);
            this.groupBox9.Location = new System.Drawing.Point(640, 10);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(200, 232);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Relatórios";
            // 
            // ckbRelatCaixa
            // 
            this.ckbRelatCaixa.AutoSize = true;
            this.ckbRelatCaixa.Location = new System.Drawing.Point(10, 18);
            this.ckbRelatCaixa.Name = "ckbRelatCaixa";
            this.ckbRelatCaixa.Size = new System.Drawing.Size(185, 17);
            this.ckbRelatCaixa.TabIndex = 13;
            this.ckbRelatCaixa.Text = "Caixa";
            this.ckbRelatCaixa.UseVisualStyleBackColor = true;
            // 
            // ckbRelatCliente
            // 
            this.ckbRelatCliente.AutoSize = true;
            this.ckbRelatCliente.Location = new System.Drawing.Point(10, 39);
            this.ckbRelatCliente.Name = "ckbRelatCliente";
            this.ckbRelatCliente.Size = new System.Drawing.Size(185, 17);
            this.ckbRelatCliente.TabIndex = 14;
            this.ckbRelatCliente.Text = "Correntistas";
            this.ckbRelatCliente.UseVisualStyleBackColor = true;
            // 
            // ckbListagem
            // 
            this.ckbListagem.AutoSize = true;
            this.ckbListagem.Location = new System.Drawing.Point(10, 60);
            this.ckbListagem.Name = "ckbListagem";
            this.ckbListagem.Size = new System.Drawing.Size(185, 17);
            this.ckbListagem.TabIndex = 15;
            this.ckbListagem.Text = "Listagens";
            this.ckbListagem.UseVisualStyleBackColor = true;
            // 
            // ckbOrcamento
            // 
            this.ckbOrcamento.AutoSize = true;
            this.ckbOrcamento.Location = new System.Drawing.Point(10, 81);
            this.ckbOrcamento.Name = "ckbOrcamento";
            this.ckbOrcamento.Size = new System.Drawing.Size(185, 17);
            this.ckbOrcamento.TabIndex = 19;
            this.ckbOrcamento.Text = "Orçamentos";
            this.ckbOrcamento.UseVisualStyleBackColor = true;
            // 
            // ckbResultados
            // 
            this.ckbResultados.AutoSize = true;
            this.ckbResultados.Location = new System.Drawing.Point(10, 102);
            this.ckbResultados.Name = "ckbResultados";
            this.ckbResultados.Size = new System.Drawing.Size(185, 17);
            this.ckbResultados.TabIndex = 38;
            this.ckbResultados.Text = "Resultados";
            this.ckbResultados.UseVisualStyleBackColor = true;
            // 
            // ckbFiscal
            // 
            this.ckbFiscal.AutoSize = true;
            this.ckbFiscal.Location = new System.Drawing.Point(10, 123);
            this.ckbFiscal.Name = "ckbFiscal";
            this.ckbFiscal.Size = new System.Drawing.Size(185, 17);
            this.ckbFiscal.TabIndex = 39;
            this.ckbFiscal.Text = "Fiscal";
            this.ckbFiscal.UseVisualStyleBackColor = true;
            // 
            // ckbTitulos
            // 
            this.ckbTitulos.AutoSize = true;
            this.ckbTitulos.Location = new System.Drawing.Point(10, 144);
            this.ckbTitulos.Name = "ckbTitulos";
            this.ckbTitulos.Size = new System.Drawing.Size(185, 17);
            this.ckbTitulos.TabIndex = 40;
            this.ckbTitulos.Text = "Títulos";
            this.ckbTitulos.UseVisualStyleBackColor = true;
            // 
            // ckbContas
            // 
            this.ckbContas.AutoSize = true;
            this.ckbContas.Location = new System.Drawing.Point(10, 165);
            this.ckbContas.Name = "ckbContas";
            this.ckbContas.Size = new System.Drawing.Size(185, 17);
            this.ckbContas.TabIndex = 41;
            this.ckbContas.Text = "Contas";
            this.ckbContas.UseVisualStyleBackColor = true;
            // 
            // ckbEstatisticas
            // 
            this.ckbEstatisticas.AutoSize = true;
            this.ckbEstatisticas.Location = new System.Drawing.Point(10, 186);
            this.ckbEstatisticas.Name = "ckbEstatisticas";
            this.ckbEstatisticas.Size = new System.Drawing.Size(185, 17);
            this.ckbEstatisticas.TabIndex = 42;
            this.ckbEstatisticas.Text = "Estatísticas";
            this.ckbEstatisticas.UseVisualStyleBackColor = true;
            // 
            // ckbCalendario
            // 
            this.ckbCalendario.AutoSize = true;
            this.ckbCalendario.Location = new System.Drawing.Point(10, 207);
            this.ckbCalendario.Name = "ckbCalendario";
            this.ckbCalendario.Size = new System.Drawing.Size(185, 17);
            this.ckbCalendario.TabIndex = 43;
            this.ckbCalendario.Text = "Calendário";
            this.ckbCalendario.UseVisualStyleBackColor = true;
            // 
            // btnPrivMarcarTodos
            // 
            this.btnPrivMarcarTodos.Location = new System.Drawing.Point(640, 250);
            this.btnPrivMarcarTodos.Name = "btnPrivMarcarTodos";
            this.btnPrivMarcarTodos.Size = new System.Drawing.Size(130, 25);
            this.btnPrivMarcarTodos.TabIndex = 59;
            this.btnPrivMarcarTodos.Text = "Marcar todos";
            this.btnPrivMarcarTodos.UseVisualStyleBackColor = true;
            // 
            // btnPrivTeste
            // 
            this.btnPrivTeste.Location = new System.Drawing.Point(640, 281);
            this.btnPrivTeste.Name = "btnPrivTeste";
            this.btnPrivTeste.Size = new System.Drawing.Size(130, 25);
            this.btnPrivTeste.TabIndex = 60;
            this.btnPrivTeste.Text = "Testar privilégios";
            this.btnPrivTeste.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            // splitContainer2.Panel1
            this.splitContainer2.Panel1.Controls.Add(this.ckbFiltrar);
            // splitContainer2.Panel1
            this.splitContainer2.Panel1.Controls.Add(this.dtInicial);
            // splitContainer2.Panel1
            this.splitContainer2.Panel1.Controls.Add(this.label2);
            // splitContainer2.Panel1
            this.splitContainer2.Panel1.Controls.Add(this.dtFinal);
            // splitContainer2.Panel2
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Size = new System.Drawing.Size(886, 549);
            this.splitContainer2.SplitterDistance = 32;
            this.splitContainer2.TabIndex = 0;
            // 
            // ckbFiltrar
            // 
            this.ckbFiltrar.Location = new System.Drawing.Point(8, 8);
            this.ckbFiltrar.Name = "ckbFiltrar";
            this.ckbFiltrar.Size = new System.Drawing.Size(150, 17);
            this.ckbFiltrar.TabIndex = 1;
            this.ckbFiltrar.AutoSize = true;
            this.ckbFiltrar.Text = "Vencimento de";
            this.ckbFiltrar.UseVisualStyleBackColor = true;
            // 
            // dtInicial
            // 
            this.dtInicial.Location = new System.Drawing.Point(115, 5);
            this.dtInicial.Name = "dtInicial";
            this.dtInicial.Size = new System.Drawing.Size(100, 20);
            this.dtInicial.TabIndex = 2;
            this.dtInicial.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(222, 8);
            this.label2.Name = "label2";
            this.label2.Text = "até";
            // 
            // dtFinal
            // 
            this.dtFinal.Location = new System.Drawing.Point(250, 5);
            this.dtFinal.Name = "dtFinal";
            this.dtFinal.Size = new System.Drawing.Size(100, 20);
            this.dtFinal.TabIndex = 3;
            this.dtFinal.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // splitContainer3
            // 
            // splitContainer3.Panel1
            this.splitContainer3.Panel1.Controls.Add(this.lstTitulos);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnGerarTitulos);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnEditarTitulos);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnExcluirTitulo);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnBaixar);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnCancelarBaixa);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnReceber);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnCancelarRecebimento);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnEmitir);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnCancelaEmissao);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnGerarPDF);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.btnRecibo);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.label18);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.txtObservacaoFinanceira);
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Size = new System.Drawing.Size(886, 513);
            this.splitContainer3.SplitterDistance = 400;
            this.splitContainer3.TabIndex = 0;
            // 
            // colDataVenc
            // 
            this.colDataVenc.Text = "Vencimento";
            this.colDataVenc.Width = 75;
            // 
            // colTitulo
            // 
            this.colTitulo.Text = "Título";
            this.colTitulo.Width = 55;
            // 
            // colTituloVinc
            // 
            this.colTituloVinc.Text = "Vinculado";
            this.colTituloVinc.Width = 60;
            // 
            // colClassificao
            // 
            this.colClassificao.Text = "Classificação";
            this.colClassificao.Width = 100;
            // 
            // colSituacao
            // 
            this.colSituacao.Text = "Situação";
            this.colSituacao.Width = 70;
            // 
            // colVlrBruto
            // 
            this.colVlrBruto.Text = "Valor bruto";
            this.colVlrBruto.Width = 75;
            // 
            // colDesconto
            // 
            this.colDesconto.Text = "Desconto";
            this.colDesconto.Width = 65;
            // 
            // colValorAlt
            // 
            this.colValorAlt.Text = "Valor alterado";
            this.colValorAlt.Width = 80;
            // 
            // colValorRec
            // 
            this.colValorRec.Text = "Valor recebido";
            this.colValorRec.Width = 85;
            // 
            // colDataPag
            // 
            this.colDataPag.Text = "Pagamento";
            this.colDataPag.Width = 75;
            // 
            // colDataCred
            // 
            this.colDataCred.Text = "Crédito";
            this.colDataCred.Width = 75;
            // 
            // colFormaPag
            // 
            this.colFormaPag.Text = "Forma de pagamento";
            this.colFormaPag.Width = 110;
            // 
            // colDataEmiss
            // 
            this.colDataEmiss.Text = "Emissão";
            this.colDataEmiss.Width = 75;
            // 
            // colEmitidoPara
            // 
            this.colEmitidoPara.Text = "Cedente";
            this.colEmitidoPara.Width = 110;
            // 
            // colDescricao
            // 
            this.colDescricao.Text = "Descrição";
            this.colDescricao.Width = 150;
            // 
            // colDataBaixa
            // 
            this.colDataBaixa.Text = "Baixa";
            this.colDataBaixa.Width = 75;
            // 
            // colMotivoBaixa
            // 
            this.colMotivoBaixa.Text = "Motivo da baixa";
            this.colMotivoBaixa.Width = 110;
            // 
            // colTipoDoc
            // 
            this.colTipoDoc.Text = "Tipo doc.";
            this.colTipoDoc.Width = 70;
            // 
            // colDocumento
            // 
            this.colDocumento.Text = "Documento";
            this.colDocumento.Width = 75;
            // 
            // colTipoPag
            // 
            this.colTipoPag.Text = "Tipo pgto.";
            this.colTipoPag.Width = 70;
            // 
            // colPagamento
            // 
            this.colPagamento.Text = "Nº pagamento";
            this.colPagamento.Width = 80;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 70;
            // 
            // colNossoNumero
            // 
            this.colNossoNumero.Text = "Nosso número";
            this.colNossoNumero.Width = 100;
            // 
            // lstTitulos
            // 
            this.lstTitulos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDataVenc,
            this.colTitulo,
            this.colTituloVinc,
            this.colClassificao,
            this.colSituacao,
            this.colVlrBruto,
            this.colDesconto,
            this.colValorAlt,
            this.colValorRec,
            this.colDataPag,
            this.colDataCred,
            this.colFormaPag,
            this.colDataEmiss,
            this.colEmitidoPara,
            this.colDescricao,
            this.colDataBaixa,
            this.colMotivoBaixa,
            this.colTipoDoc,
            this.colDocumento,
            this.colTipoPag,
            this.colPagamento,
            this.colStatus,
            this.colNossoNumero});
            this.lstTitulos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTitulos.FullRowSelect = true;
            this.lstTitulos.GridLines = true;
            this.lstTitulos.HideSelection = false;
            this.lstTitulos.Location = new System.Drawing.Point(0, 0);
            this.lstTitulos.Name = "lstTitulos";
            this.lstTitulos.Size = new System.Drawing.Size(886, 400);
            this.lstTitulos.TabIndex = 0;
            this.lstTitulos.UseCompatibleStateImageBehavior = false;
            this.lstTitulos.View = System.Windows.Forms.View.Details;
            // 
            // btnGerarTitulos
            // 
            this.btnGerarTitulos.Location = new System.Drawing.Point(8, 6);
            this.btnGerarTitulos.Name = "btnGerarTitulos";
            this.btnGerarTitulos.Size = new System.Drawing.Size(132, 25);
            this.btnGerarTitulos.TabIndex = 1;
            this.btnGerarTitulos.Text = "Gerar títulos";
            this.btnGerarTitulos.UseVisualStyleBackColor = true;
            // 
            // btnEditarTitulos
            // 
            this.btnEditarTitulos.Location = new System.Drawing.Point(148, 6);
            this.btnEditarTitulos.Name = "btnEditarTitulos";
            this.btnEditarTitulos.Size = new System.Drawing.Size(132, 25);
            this.btnEditarTitulos.TabIndex = 2;
            this.btnEditarTitulos.Text = "Alterar";
            this.btnEditarTitulos.UseVisualStyleBackColor = true;
            // 
            // btnExcluirTitulo
            // 
            this.btnExcluirTitulo.Location = new System.Drawing.Point(288, 6);
            this.btnExcluirTitulo.Name = "btnExcluirTitulo";
            this.btnExcluirTitulo.Size = new System.Drawing.Size(132, 25);
            this.btnExcluirTitulo.TabIndex = 3;
            this.btnExcluirTitulo.Text = "Excluir";
            this.btnExcluirTitulo.UseVisualStyleBackColor = true;
            // 
            // btnBaixar
            // 
            this.btnBaixar.Location = new System.Drawing.Point(428, 6);
            this.btnBaixar.Name = "btnBaixar";
            this.btnBaixar.Size = new System.Drawing.Size(132, 25);
            this.btnBaixar.TabIndex = 4;
            this.btnBaixar.Text = "Baixar";
            this.btnBaixar.UseVisualStyleBackColor = true;
            // 
            // btnCancelarBaixa
            // 
            this.btnCancelarBaixa.Location = new System.Drawing.Point(568, 6);
            this.btnCancelarBaixa.Name = "btnCancelarBaixa";
            this.btnCancelarBaixa.Size = new System.Drawing.Size(132, 25);
            this.btnCancelarBaixa.TabIndex = 5;
            this.btnCancelarBaixa.Text = "Cancelar baixa";
            this.btnCancelarBaixa.UseVisualStyleBackColor = true;
            // 
            // btnReceber
            // 
            this.btnReceber.Location = new System.Drawing.Point(708, 6);
            this.btnReceber.Name = "btnReceber";
            this.btnReceber.Size = new System.Drawing.Size(132, 25);
            this.btnReceber.TabIndex = 6;
            this.btnReceber.Text = "Receber";
            this.btnReceber.UseVisualStyleBackColor = true;
            // 
            // btnCancelarRecebimento
            // 
            this.btnCancelarRecebimento.Location = new System.Drawing.Point(8, 36);
            this.btnCancelarRecebimento.Name = "btnCancelarRecebimento";
            this.btnCancelarRecebimento.Size = new System.Drawing.Size(132, 25);
            this.btnCancelarRecebimento.TabIndex = 7;
            this.btnCancelarRecebimento.Text = "Cancelar recebimento";
            this.btnCancelarRecebimento.UseVisualStyleBackColor = true;
            // 
            // btnEmitir
            // 
            this.btnEmitir.Location = new System.Drawing.Point(148, 36);
            this.btnEmitir.Name = "btnEmitir";
            this.btnEmitir.Size = new System.Drawing.Size(132, 25);
            this.btnEmitir.TabIndex = 8;
            this.btnEmitir.Text = "Emitir";
            this.btnEmitir.UseVisualStyleBackColor = true;
            // 
            // btnCancelaEmissao
            // 
            this.btnCancelaEmissao.Location = new System.Drawing.Point(288, 36);
            this.btnCancelaEmissao.Name = "btnCancelaEmissao";
            this.btnCancelaEmissao.Size = new System.Drawing.Size(132, 25);
            this.btnCancelaEmissao.TabIndex = 9;
            this.btnCancelaEmissao.Text = "Cancelar emissão";
            this.btnCancelaEmissao.UseVisualStyleBackColor = true;
            // 
            // btnGerarPDF
            // 
            this.btnGerarPDF.Location = new System.Drawing.Point(428, 36);
            this.btnGerarPDF.Name = "btnGerarPDF";
            this.btnGerarPDF.Size = new System.Drawing.Size(132, 25);
            this.btnGerarPDF.TabIndex = 10;
            this.btnGerarPDF.Text = "Gerar PDF";
            this.btnGerarPDF.UseVisualStyleBackColor = true;
            // 
            // btnRecibo
            // 
            this.btnRecibo.Location = new System.Drawing.Point(568, 36);
            this.btnRecibo.Name = "btnRecibo";
            this.btnRecibo.Size = new System.Drawing.Size(132, 25);
            this.btnRecibo.TabIndex = 11;
            this.btnRecibo.Text = "Recibo";
            this.btnRecibo.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 72);
            this.label18.Name = "label18";
            this.label18.Text = "Observação financeira:";
            // 
            // txtObservacaoFinanceira
            // 
            this.txtObservacaoFinanceira.Location = new System.Drawing.Point(135, 69);
            this.txtObservacaoFinanceira.Name = "txtObservacaoFinanceira";
            this.txtObservacaoFinanceira.Size = new System.Drawing.Size(700, 20);
            this.txtObservacaoFinanceira.TabIndex = 12;
            this.txtObservacaoFinanceira.MaxLength = 200;
            // 
            // ckbEmissorNFe
            // 
            this.ckbEmissorNFe.Location = new System.Drawing.Point(12, 14);
            this.ckbEmissorNFe.Name = "ckbEmissorNFe";
            this.ckbEmissorNFe.Size = new System.Drawing.Size(120, 17);
            this.ckbEmissorNFe.TabIndex = 1;
            this.ckbEmissorNFe.AutoSize = true;
            this.ckbEmissorNFe.Text = "Emissor de NF-e";
            this.ckbEmissorNFe.UseVisualStyleBackColor = true;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(12, 45);
            this.label22.Name = "label22";
            this.label22.Text = "Regime tributário:";
            // 
            // cbRegimeTrib
            // 
            this.cbRegimeTrib.Items.AddRange(new object[] {
            "1 - Simples Nacional",
            "2 - Simples Nacional - excesso de sublimite de receita bruta",
            "3 - Regime Normal",
            "4 - Simples Nacional - Microempreendedor Individual"});
            this.cbRegimeTrib.Location = new System.Drawing.Point(130, 42);
            this.cbRegimeTrib.Name = "cbRegimeTrib";
            this.cbRegimeTrib.Size = new System.Drawing.Size(380, 21);
            this.cbRegimeTrib.TabIndex = 2;
            this.cbRegimeTrib.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRegimeTrib.FormattingEnabled = true;
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(12, 72);
            this.label88.Name = "label88";
            this.label88.Text = "Certificado digital:";
            // 
            // cbCertfDigital
            // 
            this.cbCertfDigital.Location = new System.Drawing.Point(130, 69);
            this.cbCertfDigital.Name = "cbCertfDigital";
            this.cbCertfDigital.Size = new System.Drawing.Size(380, 21);
            this.cbCertfDigital.TabIndex = 3;
            this.cbCertfDigital.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCertfDigital.FormattingEnabled = true;
            // 
            // gbSubdivisao
            // 
            this.gbSubdivisao.Controls.Add(this.ckbBool0);
            this.gbSubdivisao.Controls.Add(this.ckbBool1);
            this.gbSubdivisao.Controls.Add(this.ckbBool2);
            this.gbSubdivisao.Controls.Add(this.ckbBool3);
            this.gbSubdivisao.Location = new System.Drawing.Point(12, 10);
            this.gbSubdivisao.Name = "gbSubdivisao";
            this.gbSubdivisao.Size = new System.Drawing.Size(250, 120);
            this.gbSubdivisao.TabIndex = 1;
            this.gbSubdivisao.TabStop = false;
            this.gbSubdivisao.Text = "Subdivisões";
            // 
            // ckbBool0
            // 
            this.ckbBool0.Location = new System.Drawing.Point(10, 20);
            this.ckbBool0.Name = "ckbBool0";
            this.ckbBool0.Size = new System.Drawing.Size(230, 17);
            this.ckbBool0.TabIndex = 2;
            this.ckbBool0.Text = "Subdivisão 1";
            this.ckbBool0.UseVisualStyleBackColor = true;
            // 
            // ckbBool1
            // 
            this.ckbBool1.Location = new System.Drawing.Point(10, 44);
            this.ckbBool1.Name = "ckbBool1";
            this.ckbBool1.Size = new System.Drawing.Size(230, 17);
            this.ckbBool1.TabIndex = 3;
            this.ckbBool1.Text = "Subdivisão 2";
            this.ckbBool1.UseVisualStyleBackColor = true;
            // 
            // ckbBool2
            // 
            this.ckbBool2.Location = new System.Drawing.Point(10, 68);
            this.ckbBool2.Name = "ckbBool2";
            this.ckbBool2.Size = new System.Drawing.Size(230, 17);
            this.ckbBool2.TabIndex = 4;
            this.ckbBool2.Text = "Subdivisão 3";
            this.ckbBool2.UseVisualStyleBackColor = true;
            // 
            // ckbBool3
            // 
            this.ckbBool3.Location = new System.Drawing.Point(10, 92);
            this.ckbBool3.Name = "ckbBool3";
            this.ckbBool3.Size = new System.Drawing.Size(230, 17);
            this.ckbBool3.TabIndex = 5;
            this.ckbBool3.Text = "Subdivisão 4";
            this.ckbBool3.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(280, 20);
            this.label23.Name = "label23";
            this.label23.Text = "Mensalidade:";
            // 
            // txtValorMensalidade
            // 
            this.txtValorMensalidade.Location = new System.Drawing.Point(390, 17);
            this.txtValorMensalidade.Name = "txtValorMensalidade";
            this.txtValorMensalidade.Size = new System.Drawing.Size(80, 20);
            this.txtValorMensalidade.TabIndex = 6;
            this.txtValorMensalidade.DecimalConverte = true;
            this.txtValorMensalidade.DecimalFormat = "0.00";
            this.txtValorMensalidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(280, 46);
            this.label25.Name = "label25";
            this.label25.Text = "Número da carteira:";
            // 
            // txtNumeroCarteira
            // 
            this.txtNumeroCarteira.Location = new System.Drawing.Point(390, 43);
            this.txtNumeroCarteira.Name = "txtNumeroCarteira";
            this.txtNumeroCarteira.Size = new System.Drawing.Size(150, 20);
            this.txtNumeroCarteira.TabIndex = 7;
            this.txtNumeroCarteira.MaxLength = 30;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(280, 72);
            this.label26.Name = "label26";
            this.label26.Text = "Termo:";
            // 
            // cbTermo
            // 
            this.cbTermo.Items.AddRange(new object[] {
            ""});
            this.cbTermo.Location = new System.Drawing.Point(390, 69);
            this.cbTermo.Name = "cbTermo";
            this.cbTermo.Size = new System.Drawing.Size(250, 21);
            this.cbTermo.TabIndex = 8;
            this.cbTermo.FormattingEnabled = true;
            this.cbTermo.MaxLength = 100;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(280, 98);
            this.label27.Name = "label27";
            this.label27.Text = "Grau de parentesco:";
            // 
            // cbGrauParentesco
            // 
            this.cbGrauParentesco.Items.AddRange(new object[] {
            "",
            "Titular",
            "Cônjuge",
            "Filho(a)",
            "Pai",
            "Mãe",
            "Irmão(ã)",
            "Outro"});
            this.cbGrauParentesco.Location = new System.Drawing.Point(390, 95);
            this.cbGrauParentesco.Name = "cbGrauParentesco";
            this.cbGrauParentesco.Size = new System.Drawing.Size(150, 21);
            this.cbGrauParentesco.TabIndex = 9;
            this.cbGrauParentesco.FormattingEnabled = true;
            this.cbGrauParentesco.MaxLength = 30;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(12, 143);
            this.label28.Name = "label28";
            this.label28.Text = "Nome do pai:";
            // 
            // txtNomePai
            // 
            this.txtNomePai.Location = new System.Drawing.Point(100, 140);
            this.txtNomePai.Name = "txtNomePai";
            this.txtNomePai.Size = new System.Drawing.Size(440, 20);
            this.txtNomePai.TabIndex = 10;
            this.txtNomePai.MaxLength = 60;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(12, 169);
            this.label29.Name = "label29";
            this.label29.Text = "Nome da mãe:";
            // 
            // txtNomeMae
            // 
            this.txtNomeMae.Location = new System.Drawing.Point(100, 166);
            this.txtNomeMae.Name = "txtNomeMae";
            this.txtNomeMae.Size = new System.Drawing.Size(440, 20);
            this.txtNomeMae.TabIndex = 11;
            this.txtNomeMae.MaxLength = 60;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(12, 198);
            this.label30.Name = "label30";
            this.label30.Text = "Dependentes:";
            // 
            // dtgDependentes
            // 
            this.dtgDependentes.AllowUserToAddRows = false;
            this.dtgDependentes.AllowUserToDeleteRows = false;
            this.dtgDependentes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgDependentes.Location = new System.Drawing.Point(12, 215);
            this.dtgDependentes.MultiSelect = false;
            this.dtgDependentes.Name = "dtgDependentes";
            this.dtgDependentes.ReadOnly = true;
            this.dtgDependentes.RowHeadersVisible = false;
            this.dtgDependentes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgDependentes.Size = new System.Drawing.Size(528, 120);
            this.dtgDependentes.TabIndex = 12;
            // 
            // btnDependenteAdd
            // 
            this.btnDependenteAdd.Location = new System.Drawing.Point(546, 215);
            this.btnDependenteAdd.Name = "btnDependenteAdd";
            this.btnDependenteAdd.Size = new System.Drawing.Size(90, 25);
            this.btnDependenteAdd.TabIndex = 13;
            this.btnDependenteAdd.Text = "Adicionar";
            this.btnDependenteAdd.UseVisualStyleBackColor = true;
            // 
            // btnDependenteDel
            // 
            this.btnDependenteDel.Location = new System.Drawing.Point(546, 246);
            this.btnDependenteDel.Name = "btnDependenteDel";
            this.btnDependenteDel.Size = new System.Drawing.Size(90, 25);
            this.btnDependenteDel.TabIndex = 14;
            this.btnDependenteDel.Text = "Remover";
            this.btnDependenteDel.UseVisualStyleBackColor = true;
            // 
            // lblUnimed
            // 
            this.lblUnimed.AutoSize = true;
            this.lblUnimed.Location = new System.Drawing.Point(12, 345);
            this.lblUnimed.Name = "lblUnimed";
            this.lblUnimed.Text = "Consultas Unimed:";
            this.lblUnimed.Visible = false;
            // 
            // dtgUnimedConsultas
            // 
            this.dtgUnimedConsultas.AllowUserToAddRows = false;
            this.dtgUnimedConsultas.AllowUserToDeleteRows = false;
            this.dtgUnimedConsultas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgUnimedConsultas.Location = new System.Drawing.Point(12, 362);
            this.dtgUnimedConsultas.Name = "dtgUnimedConsultas";
            this.dtgUnimedConsultas.ReadOnly = true;
            this.dtgUnimedConsultas.RowHeadersVisible = false;
            this.dtgUnimedConsultas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgUnimedConsultas.Size = new System.Drawing.Size(528, 150);
            this.dtgUnimedConsultas.TabIndex = 15;
            this.dtgUnimedConsultas.Visible = false;
            // 
            // btnUnimedAnterior
            // 
            this.btnUnimedAnterior.Location = new System.Drawing.Point(546, 362);
            this.btnUnimedAnterior.Name = "btnUnimedAnterior";
            this.btnUnimedAnterior.Size = new System.Drawing.Size(40, 25);
            this.btnUnimedAnterior.TabIndex = 16;
            this.btnUnimedAnterior.Text = "<";
            this.btnUnimedAnterior.UseVisualStyleBackColor = true;
            this.btnUnimedAnterior.Visible = false;
            // 
            // btnUnimedProximo
            // 
            this.btnUnimedProximo.Location = new System.Drawing.Point(592, 362);
            this.btnUnimedProximo.Name = "btnUnimedProximo";
            this.btnUnimedProximo.Size = new System.Drawing.Size(40, 25);
            this.btnUnimedProximo.TabIndex = 17;
            this.btnUnimedProximo.Text = ">";
            this.btnUnimedProximo.UseVisualStyleBackColor = true;
            this.btnUnimedProximo.Visible = false;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(12, 12);
            this.label33.Name = "label33";
            this.label33.Text = "Observação 1:";
            // 
            // txtObservacao1
            // 
            this.txtObservacao1.Location = new System.Drawing.Point(12, 30);
            this.txtObservacao1.Name = "txtObservacao1";
            this.txtObservacao1.Size = new System.Drawing.Size(640, 100);
            this.txtObservacao1.TabIndex = 1;
            this.txtObservacao1.MaxLength = 500;
            this.txtObservacao1.Multiline = true;
            this.txtObservacao1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtObservacao1.TabSend = false;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(12, 140);
            this.label34.Name = "label34";
            this.label34.Text = "Observação 2:";
            // 
            // txtObservacao2
            // 
            this.txtObservacao2.Location = new System.Drawing.Point(12, 158);
            this.txtObservacao2.Name = "txtObservacao2";
            this.txtObservacao2.Size = new System.Drawing.Size(640, 100);
            this.txtObservacao2.TabIndex = 2;
            this.txtObservacao2.MaxLength = 500;
            this.txtObservacao2.Multiline = true;
            this.txtObservacao2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtObservacao2.TabSend = false;
            // 
            // btnObservacao
            // 
            this.btnObservacao.Location = new System.Drawing.Point(12, 266);
            this.btnObservacao.Name = "btnObservacao";
            this.btnObservacao.Size = new System.Drawing.Size(150, 25);
            this.btnObservacao.TabIndex = 3;
            this.btnObservacao.Text = "Gravar observações";
            this.btnObservacao.UseVisualStyleBackColor = true;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // frmCliente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tlsMenu);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "frmCliente";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cadastro de Clientes";
            // Handlers are wired once the layout is built, so that filling the address tabs and
            // checking the defaults above run none of them.
            this.txtNome.Leave += new System.EventHandler(this.txtNome_Leave);
            this.txtDataNascimento.Leave += new System.EventHandler(this.txtDtNasc_Leave);
            this.txtDiaPgto.Leave += new System.EventHandler(this.txtDiaPgto_Leave);
            this.btnGravar.Click += new System.EventHandler(this.btnGravar_Click);
            this.btnProxCli.Click += new System.EventHandler(this.btnProxCli_Click);
            this.txtCpf.Enter += new System.EventHandler(this.txtCpf_Enter);
            this.txtCpf.Leave += new System.EventHandler(this.txtCpf_Leave);
            this.txtTel1.Leave += new System.EventHandler(this.txtTel1_Leave);
            this.txtTel2.Leave += new System.EventHandler(this.txtTel2_Leave);
            this.txtTel3.Leave += new System.EventHandler(this.txtTel3_Leave);
            this.txtTel4.Leave += new System.EventHandler(this.txtTel_Leave);
            this.txtTel1.TextChanged += new System.EventHandler(this.txtTel1_TextChanged);
            this.txtTel2.TextChanged += new System.EventHandler(this.txtTel2_TextChanged);
            this.txtTel3.TextChanged += new System.EventHandler(this.txtTel3_TextChanged);
            this.txtTel4.TextChanged += new System.EventHandler(this.txtTel4_TextChanged);
            this.txtBairro.Leave += new System.EventHandler(this.txtBairro_Leave);
            this.btnConsultaCEP.Click += new System.EventHandler(this.btnConsultaCEP_Click);
            this.rdBtnPessoaFisica.CheckedChanged += new System.EventHandler(this.rdBtnPessoaFisica_CheckedChanged);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.txtFuncUsuario.Leave += new System.EventHandler(this.txtFuncUsuario_Leave);
            this.btnConsultarCNPJ.Click += new System.EventHandler(this.btnConsultarCNPJ_Click);
            this.txtNumeroCarteira.Leave += new System.EventHandler(this.txtNumeroCarteira_Leave);
            this.btnGerarTitulos.Click += new System.EventHandler(this.btnGerarTitulos_Click);
            this.ckbFiltrar.CheckedChanged += new System.EventHandler(this.ckbFiltrar_CheckedChanged);
            this.btnEditarTitulos.Click += new System.EventHandler(this.btnEditarTitulos_Click);
            this.btnExcluirTitulo.Click += new System.EventHandler(this.btnExcluirTitulo_Click);
            this.btnBaixar.Click += new System.EventHandler(this.btnBaixar_Click);
            this.btnCancelarBaixa.Click += new System.EventHandler(this.btnCancelarBaixa_Click);
            this.btnReceber.Click += new System.EventHandler(this.btnReceber_Click);
            this.lstTitulos.DoubleClick += new System.EventHandler(this.lstTitulos_DoubleClick);
            this.btnCancelarRecebimento.Click += new System.EventHandler(this.btnCancelarRecebimento_Click);
            this.btnGerarPDF.Click += new System.EventHandler(this.btnGerarPDF_Click);
            this.btnEmitir.Click += new System.EventHandler(this.btnEmitir_Click);
            this.btnCancelaEmissao.Click += new System.EventHandler(this.btnCancelaEmissao_Click);
            this.btnRecibo.Click += new System.EventHandler(this.btnRecibo_Click);
            this.btnUnimedAnterior.Click += new System.EventHandler(this.btnUnimedAnterior_Click);
            this.btnUnimedProximo.Click += new System.EventHandler(this.btnUnimedProximo_Click);
            this.btnDependenteAdd.Click += new System.EventHandler(this.btnDependenteAdd_Click);
            this.btnDependenteDel.Click += new System.EventHandler(this.btnDependenteDel_Click);
            this.btnPrivTeste.Click += new System.EventHandler(this.btnPrivTeste_Click);
            this.tabEnd.SelectedIndexChanged += new System.EventHandler(this.tabEnd_SelectedIndexChanged);
            this.tabEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabEnd_KeyDown);
            this.btnPrivMarcarTodos.Click += new System.EventHandler(this.btnPrivMarcarTodos_Click);
            this.btnCep.Click += new System.EventHandler(this.btnCep_Click);
            this.btnVerCampos.Click += new System.EventHandler(this.btnVerCampos_Click);
            this.btnObservacao.Click += new System.EventHandler(this.btnObservacao_Click);
            this.ckbCliente.CheckedChanged += new System.EventHandler(this.ckbTipos_CheckedChanged);
            this.ckbFuncionario.CheckedChanged += new System.EventHandler(this.ckbTipos_CheckedChanged);
            this.ckbFornecedor.CheckedChanged += new System.EventHandler(this.ckbTipos_CheckedChanged);
            this.txtRg.Leave += new System.EventHandler(this.txtRg_Leave);
            this.btnCam.Click += new System.EventHandler(this.btnCam_Click);
            this.btnFoto.Click += new System.EventHandler(this.btnFoto_Click);
            this.btnCancela.Click += new System.EventHandler(this.btnCancela_Click);
            this.btnFotoArq.Click += new System.EventHandler(this.btnFotoArq_Click);
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            this.txtCod.Leave += new System.EventHandler(this.txtCod_Leave);
            this.Load += new System.EventHandler(this.frmCliente_Load);
            this.Shown += new System.EventHandler(this.frmCliente_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCliente_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureFoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgDependentes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgUnimedConsultas)).EndInit();
            this.gbSubdivisao.ResumeLayout(false);
            this.gbSubdivisao.PerformLayout();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPagePrivilegios.ResumeLayout(false);
            this.tabPagePrivilegios.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gbCredito.ResumeLayout(false);
            this.gbCredito.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabEnd.ResumeLayout(false);
            this.gbPessoa.ResumeLayout(false);
            this.gbPessoa.PerformLayout();
            this.gbSexo.ResumeLayout(false);
            this.gbSexo.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.tabPageObservacao.ResumeLayout(false);
            this.tabPageObservacao.PerformLayout();
            this.tabPageMaisInfo.ResumeLayout(false);
            this.tabPageMaisInfo.PerformLayout();
            this.tabPageNFe.ResumeLayout(false);
            this.tabPageNFe.PerformLayout();
            this.tabPageFinanceiro.ResumeLayout(false);
            this.tabPageFinanceiro.PerformLayout();
            this.tabPageFuncionario.ResumeLayout(false);
            this.tabPageFuncionario.PerformLayout();
            this.tabPageDados.ResumeLayout(false);
            this.tabPageDados.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
