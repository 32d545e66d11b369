using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    public partial class frmParametros
    {
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmParametros));
            tlsMenu = new ToolStrip();
            btnSair = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btnAtualizar = new ToolStripButton();
            btnRecursosSispallas = new ToolStripButton();
            btnGravar = new ToolStripButton();
            btnNovo = new ToolStripButton();
            btnEncontraEssePC = new ToolStripButton();
            btnDuplicaPC = new ToolStripButton();
            btnExcluirPC = new ToolStripButton();
            btnExcluirImp = new ToolStripButton();
            tabControl1 = new TabControl();
            tabMaquinas = new TabPage();
            splitPC = new SplitContainer();
            lstPC = new BrightIdeasSoftware.ObjectListView();
            olvPC = new BrightIdeasSoftware.OLVColumn();
            tab2 = new TabControl();
            tabPDV = new TabPage();
            tabControl4 = new TabControl();
            tabPage3 = new TabPage();
            ckbPDVBloqueiaEstoqueNegativo = new CheckBox();
            label96 = new Label();
            label95 = new Label();
            ckbPdv = new CheckBox();
            label134 = new Label();
            ckbPDVDeletaMotivo = new CheckBox();
            txtComandaTempo = new TextBox();
            ckbPedeFunc = new CheckBox();
            label133 = new Label();
            label52 = new Label();
            label49 = new Label();
            label14 = new Label();
            ckbPDVVendeEmbalagem = new CheckBox();
            cbPDVJuntaCmdPadrao = new ComboBox();
            ckbPDVDeleta = new CheckBox();
            ckbPDVMudaPrecoQTD = new CheckBox();
            txtTempoInicializacao = new CustomControls.TextBoxConfig();
            ckbAndroidAdicionalManual = new CheckBox();
            txtPdvTempoPopup = new CustomControls.TextBoxConfig();
            txtPDVConfirmaVenda = new CustomControls.TextBoxCustom();
            label142 = new Label();
            tabDelivery = new TabPage();
            label136 = new Label();
            label135 = new Label();
            label121 = new Label();
            label132 = new Label();
            label79 = new Label();
            txtPDVEntregadorComissao = new CustomControls.TextBoxConfig();
            txtPDVEntregadorValorFixo = new CustomControls.TextBoxCustom();
            ckbPdvDelivery = new CheckBox();
            txtDDD = new CustomControls.TextBoxConfig();
            txtEntregaAuto = new CustomControls.TextBoxConfig();
            txtSomaCodCli = new CustomControls.TextBoxConfig();
            tabPizzaria = new TabPage();
            rdPDVPrecoMedio = new RadioButton();
            rdPDVPrecoMax = new RadioButton();
            ckbExibeTabPreco = new CheckBox();
            tabBarzinho = new TabPage();
            label19 = new Label();
            txtCouvert = new CustomControls.TextBoxConfig();
            ckbCobraPorcento = new CheckBox();
            txtPorcento = new CustomControls.TextBoxConfig();
            ckbMesaIgualCmd = new CheckBox();
            ckbCaixaPagamentoParcial = new CheckBox();
            ckbPDVDivideLugar = new CheckBox();
            tabDescontoMassa = new TabPage();
            label154 = new Label();
            label115 = new Label();
            txtPDVDescontoCodigosProdutos = new CustomControls.TextBoxConfig();
            label6 = new Label();
            txtPDVDesconto = new CustomControls.TextBoxConfig();
            tabTouchScreen = new TabPage();
            txtTSNumCol = new CustomControls.TextBoxConfig();
            ckbTouchScreen = new CheckBox();
            label82 = new Label();
            tabOrcamento = new TabPage();
            txtOrcNumDias = new MaskedTextBox();
            ckbPDVOrcamento = new CheckBox();
            label111 = new Label();
            tabPage1 = new TabPage();
            ckbPermiteVendaPreco = new CheckBox();
            label4 = new Label();
            txtProdVendPreco = new CustomControls.TextBoxConfig();
            ckbAlteraDescricao = new CheckBox();
            tabPage2 = new TabPage();
            ckbTaxaEntregaNuvem = new CheckBox();
            ckbPDVEstoqueNuvem = new CheckBox();
            ckbNFCeNuvem = new CheckBox();
            tabPage4 = new TabPage();
            label25 = new Label();
            txtLimite = new CustomControls.TextBoxConfig();
            panel1 = new Panel();
            label101 = new Label();
            pbCustunCorPDV = new PictureBox();
            btnCorExportar = new Button();
            btnCustonCor1PDV = new Button();
            btnCustonCorTotalPDV = new Button();
            btnCustonCor2PDV = new Button();
            btnCustonPDVImagem = new Button();
            cbCustonCorPDV = new ComboBox();
            txtCustonPDVImagem = new MaskedTextBox();
            label100 = new Label();
            ckbPDVExibeImagens = new CheckBox();
            ckbDescricaoResumida = new CheckBox();
            tabCaixa = new TabPage();
            cbCaixaMoedaF9 = new CustomControls.ComboBoxCustom();
            label78 = new Label();
            txtCaixaNumero = new CustomControls.TextBoxConfig();
            txtCaixaComanda = new CustomControls.TextBoxConfig();
            tabControl2 = new TabControl();
            tabCupom = new TabPage();
            groupBox1 = new GroupBox();
            ckbCaixaAsCegas = new CheckBox();
            cbCaixaRelatorio = new ComboBox();
            ckbCaixaRelatInfoAdd = new CheckBox();
            cbRelatProd = new ComboBox();
            label114 = new Label();
            txtCaixaEmail = new TextBox();
            tabSAT = new TabPage();
            ckbSATWeltalor = new CheckBox();
            lblSATInfo = new Label();
            txtSATInfo = new TextBox();
            lblSATAss = new Label();
            txtSATAssinaturaMaquina = new TextBox();
            btnSATTestar = new Button();
            cbSATVersao = new CustomControls.ComboBoxCustom();
            lblSATVersao = new Label();
            lblSATDiretorioMsg = new Label();
            txtSATDiretorioMsg = new TextBox();
            ckbSATFila = new CheckBox();
            lblSATCodigoAtivacao = new Label();
            txtSATCodigoAtivacao = new TextBox();
            ckbSAT = new CheckBox();
            tabPageNFCe = new TabPage();
            btnNFCeCert = new Button();
            ckbNFCeDanfeCompleto = new CheckBox();
            label129 = new Label();
            txtNFCeUltima = new TextBox();
            label128 = new Label();
            txtNFCeSenha = new TextBox();
            label126 = new Label();
            txtNFCeCSC = new TextBox();
            label127 = new Label();
            txtNFCeCSCID = new TextBox();
            label125 = new Label();
            cbNFCeCert = new ComboBox();
            ckbNFCe = new CheckBox();
            tabCaixaBtn = new TabPage();
            ckbCaixaNFImprime = new CheckBox();
            label113 = new Label();
            txtCaixaBtnPadrao = new MaskedTextBox();
            ckbCaixaCCProducao = new CheckBox();
            ckbCaixaNFCC = new CheckBox();
            ckbCaixaNF = new CheckBox();
            ckbCaixaCupomControle = new CheckBox();
            ckbCaixaFechar = new CheckBox();
            tabECF = new TabPage();
            label7 = new Label();
            txtPOSID = new TextBox();
            ckbCaixa = new CheckBox();
            label22 = new Label();
            label21 = new Label();
            tabImpressao = new TabPage();
            groupBox5 = new GroupBox();
            ckbImprimeTotalExpandido = new CheckBox();
            ckbImpressoraCupom = new CheckBox();
            ckbCodigoAtendimento = new CheckBox();
            btnCabecalhoPadrao = new Button();
            ckbImprimeCodProd = new CheckBox();
            txtCupomCabecalho = new TextBox();
            label27 = new Label();
            label29 = new Label();
            ckbPdvImprimeVendedor = new CheckBox();
            ckbPdvImprimeProdZero = new CheckBox();
            ckbPDVPDF = new CheckBox();
            txtPDVNViasCC = new CustomControls.TextBoxConfig();
            ckbPdvImprimeAddZero = new CheckBox();
            label117 = new Label();
            ckbImprimeValorUnitario = new CheckBox();
            txtComentarioCupom = new TextBox();
            ckbNaoImprimeSaldoCli = new CheckBox();
            cbImpressorasCaixa = new ComboBox();
            groupBox4 = new GroupBox();
            ckbPDVImprimeEndProducao = new CheckBox();
            label120 = new Label();
            txtPDVNViasProducao = new CustomControls.TextBoxConfig();
            label86 = new Label();
            ckbPDVVendeSemImprimir = new CheckBox();
            ckbPDVDeletaSemImprimir = new CheckBox();
            cbPDVProducao = new ComboBox();
            ckbImprimeProducaoFechar = new CheckBox();
            ckbImprimeProducaoCaixa = new CheckBox();
            tabRenviTia = new TabPage();
            pictureBox4 = new PictureBox();
            txtAndroidNFCeSerie = new CustomControls.TextBoxConfig();
            label48 = new Label();
            label124 = new Label();
            label118 = new Label();
            label144 = new Label();
            ckbAndroidCaixa = new CheckBox();
            cbAndroidVAPI = new ComboBox();
            ckbAndroidCelular = new CheckBox();
            lblAndroidNumero = new Label();
            cbAndroidOrdemProduto = new ComboBox();
            cbAndroidOrdemGrupo = new ComboBox();
            label119 = new Label();
            tabBalanca = new TabPage();
            groupBox7 = new GroupBox();
            ckbBalanca = new CheckBox();
            label8 = new Label();
            txtBalancaDelay = new CustomControls.TextBoxConfig();
            label34 = new Label();
            txtBalancaVelocidade = new CustomControls.TextBoxConfig();
            cbBalancaModelo = new CustomControls.ComboBoxCustom();
            txtBalancaPorta = new CustomControls.TextBoxConfig();
            label51 = new Label();
            label123 = new Label();
            btnTestePesagem = new Button();
            btnBalancaConfig = new Button();
            groupBox6 = new GroupBox();
            pbPreco6 = new PictureBox();
            pbPreco5 = new PictureBox();
            pbPreco4 = new PictureBox();
            pbPeso6 = new PictureBox();
            pbPeso5 = new PictureBox();
            pbPeso4 = new PictureBox();
            cbEtiquetaDigitos = new CustomControls.ComboBoxCustom();
            label99 = new Label();
            rdPDVEtiquetaPeso = new RadioButton();
            label17 = new Label();
            cbBalancaEtiquetadora = new CustomControls.ComboBoxCustom();
            rdPDVEtiquetaPreco = new RadioButton();
            tabBackup = new TabPage();
            label23 = new Label();
            txtHora = new MaskedTextBox();
            ckbBackupAutomatico = new CheckBox();
            label77 = new Label();
            ckbBackup = new CheckBox();
            dtHoraBackup = new DateTimePicker();
            label76 = new Label();
            txtPathOrigemCopiaBackup = new CustomControls.TextBoxCustom();
            tabComanda = new TabPage();
            groupBox11 = new GroupBox();
            ckbPossuiCatraca = new CheckBox();
            label50 = new Label();
            txtCatracaDirXML = new TextBox();
            cbCatracaModelo = new CustomControls.ComboBoxCustom();
            label89 = new Label();
            label63 = new Label();
            txtCatracaNumDigBarras = new TextBox();
            groupBox10 = new GroupBox();
            ckbVendePassaComanda = new CheckBox();
            txtProdutoPadrao = new CustomControls.TextBoxConfig();
            label28 = new Label();
            groupBox9 = new GroupBox();
            label59 = new Label();
            txtComandaPrefixo = new TextBox();
            ckbComandaDigitoVerificador = new CheckBox();
            ckbComandaDigitoInvisivel = new CheckBox();
            tabIntegrador = new TabPage();
            ckbPedidosOnlineNFPronto = new CheckBox();
            txtIntegradorJson = new TextBox();
            btnIntegrdorJson = new Button();
            gbCDP = new GroupBox();
            ckbCDPRecebePedidos = new CheckBox();
            cbCDPMoeda = new CustomControls.ComboBoxCustom();
            label137 = new Label();
            ckbPedidosOnline1Via = new CheckBox();
            gbIFood = new GroupBox();
            ckbIFoodRecebePedidos = new CheckBox();
            lblIFoodTaxaOnline = new Label();
            txtIFoodTaxaOnline = new CustomControls.TextBoxCustom();
            btnIFoodAut = new Button();
            label139 = new Label();
            cbIFoodMoeda = new CustomControls.ComboBoxCustom();
            label138 = new Label();
            txtIFoodTaxa = new CustomControls.TextBoxCustom();
            tabTecladinho = new TabPage();
            pictureBox1 = new PictureBox();
            label94 = new Label();
            label61 = new Label();
            label9 = new Label();
            label60 = new Label();
            cbImpressoraTerminal = new ComboBox();
            dtgTerminais = new DataGridView();
            colPossuiPeriferico = new DataGridViewCheckBoxColumn();
            colModeloBalanca = new DataGridViewComboBoxColumn();
            colPodutoPadrao = new DataGridViewTextBoxColumn();
            colModelo = new DataGridViewComboBoxColumn();
            ckbTermIdentificaFunc = new CheckBox();
            ckbTecladinho = new CheckBox();
            txtNTerminais = new MaskedTextBox();
            label5 = new Label();
            pictureBox3 = new PictureBox();
            pictureBox2 = new PictureBox();
            ckEst = new CheckBox();
            txtMac = new TextBox();
            btnPegaMac = new Button();
            label2 = new Label();
            label3 = new Label();
            txtNome = new TextBox();
            tabImpressoras = new TabPage();
            splitImpressora = new SplitContainer();
            lstImp = new BrightIdeasSoftware.ObjectListView();
            olvImp = new BrightIdeasSoftware.OLVColumn();
            btnImprimirTestePOS = new Button();
            txtImpNumero = new CustomControls.TextBoxConfig();
            label1 = new Label();
            label13 = new Label();
            label12 = new Label();
            txtImpNumColCondensado = new CustomControls.TextBoxConfig();
            txtImpEndereco = new TextBox();
            txtImpNumCol = new CustomControls.TextBoxConfig();
            txtImpNome = new TextBox();
            txtImpLinhasPula = new CustomControls.TextBoxConfig();
            label15 = new Label();
            txtImpVelocidade = new CustomControls.TextBoxConfig();
            label10 = new Label();
            txtImpReplicaImpressao = new CustomControls.TextBoxConfig();
            cbImpModelo = new ComboBox();
            ckbImpRaw = new CheckBox();
            label31 = new Label();
            btnImprimirNFCe = new Button();
            btnFonteImpressora = new Button();
            btnImprimirUltimaVenda = new Button();
            label62 = new Label();
            ckbImpBeep = new CheckBox();
            lblImpEndereco = new Label();
            btnImpAbrirGaveta = new Button();
            lblImpVelocidade = new Label();
            btnSATVenda = new Button();
            label32 = new Label();
            btnImprimirTesteStatus = new Button();
            ckbImpCortaPapel = new CheckBox();
            btnImpStatus = new Button();
            ckbImpAbreGaveta = new CheckBox();
            label16 = new Label();
            label24 = new Label();
            label74 = new Label();
            label36 = new Label();
            btnImprimirSAT = new Button();
            label88 = new Label();
            btnImpPaginaTeste = new Button();
            tabColunasConfig = new TabPage();
            tabControl3 = new TabControl();
            tbFornecedor = new TabPage();
            label40 = new Label();
            label41 = new Label();
            txtColunasFornecedor = new TextBox();
            tbProdEsp = new TabPage();
            label122 = new Label();
            txtColunasPDVProduto = new TextBox();
            label38 = new Label();
            label37 = new Label();
            txtColunasProdEsp = new TextBox();
            tbFuncionario = new TabPage();
            label42 = new Label();
            label43 = new Label();
            txtColunasFuncionario = new TextBox();
            tbCliente = new TabPage();
            label108 = new Label();
            label107 = new Label();
            label106 = new Label();
            label105 = new Label();
            txtClienteSub4 = new TextBox();
            txtClienteSub3 = new TextBox();
            txtClienteSub2 = new TextBox();
            txtClienteSub1 = new TextBox();
            label104 = new Label();
            label39 = new Label();
            txtColunasCliente = new TextBox();
            label33 = new Label();
            tabTabelasPreco = new TabPage();
            txtTab4 = new TextBox();
            label47 = new Label();
            txtTab3 = new TextBox();
            label46 = new Label();
            txtTab2 = new TextBox();
            label45 = new Label();
            txtTab1 = new TextBox();
            label44 = new Label();
            tabEmail = new TabPage();
            txtEmailTestePara = new TextBox();
            label66 = new Label();
            btnEmailTeste = new Button();
            ckbSSLEmail = new CheckBox();
            txtMascaraEmail = new TextBox();
            label57 = new Label();
            txtPortaEmail = new TextBox();
            label53 = new Label();
            txtSmtpEmail = new TextBox();
            label54 = new Label();
            txtSenhaEmail = new TextBox();
            label55 = new Label();
            txtEmail = new TextBox();
            label56 = new Label();
            tabNFe = new TabPage();
            label20 = new Label();
            txtCNPJContador = new CustomControls.TextBoxCustom();
            btnNFeRemoverIdentacao = new Button();
            label143 = new Label();
            cbNFeAmbiente = new CustomControls.ComboBoxCustom();
            ckbNFeAlteracaoManualXML = new CheckBox();
            txtNFeAlqCredSN = new CustomControls.TextBoxCustom();
            label81 = new Label();
            label103 = new Label();
            btnNFeLogo = new Button();
            label102 = new Label();
            txtNFePathLogo = new CustomControls.TextBoxCustom();
            tabControl = new TabControl();
            tabPage12 = new TabPage();
            label70 = new Label();
            cbNFeIcmsCST = new CustomControls.ComboBoxCustom();
            tabPage16 = new TabPage();
            label35 = new Label();
            txtNFeIpiAlq = new CustomControls.TextBoxCustom();
            label71 = new Label();
            cbNFeIpiCST = new CustomControls.ComboBoxCustom();
            tabPage17 = new TabPage();
            label69 = new Label();
            txtNFePisAlq = new CustomControls.TextBoxCustom();
            cbNFePisCST = new CustomControls.ComboBoxCustom();
            label72 = new Label();
            tabPage18 = new TabPage();
            label112 = new Label();
            txtNFeCofinsAlq = new CustomControls.TextBoxCustom();
            cbNFeCofinsCST = new CustomControls.ComboBoxCustom();
            label73 = new Label();
            tabPage19 = new TabPage();
            label80 = new Label();
            txtNFeInfoAdd = new CustomControls.TextBoxCustom();
            tabPage5 = new TabPage();
            lblClassTrib = new Label();
            txtCClassTrib = new CustomControls.TextBoxCustom();
            label130 = new Label();
            txtCST = new CustomControls.TextBoxCustom();
            label26 = new Label();
            label68 = new Label();
            label64 = new Label();
            txtNFeCFOP = new CustomControls.TextBoxCustom();
            txtNFeNatureza = new CustomControls.TextBoxCustom();
            tabTitulos = new TabPage();
            groupBox3 = new GroupBox();
            txtTitMulta = new CustomControls.TextBoxConfig();
            txtTitNDias = new CustomControls.TextBoxConfig();
            txtTitJuros = new CustomControls.TextBoxConfig();
            label58 = new Label();
            txtTitFatorModerador = new CustomControls.TextBoxCustom();
            label93 = new Label();
            label11 = new Label();
            label85 = new Label();
            label84 = new Label();
            label83 = new Label();
            groupBox2 = new GroupBox();
            txtCrediarioEntrada = new CustomControls.TextBoxConfig();
            txtCrediarioNumeroFaixas = new CustomControls.TextBoxConfig();
            label131 = new Label();
            txtCrediarioDesconto = new CustomControls.TextBoxConfig();
            label87 = new Label();
            txtCrediarioDescontoDias = new CustomControls.TextBoxConfig();
            label90 = new Label();
            label91 = new Label();
            label116 = new Label();
            label92 = new Label();
            dtgCrediarioFaixas = new DataGridView();
            colValorCompra = new DataGridViewTextBoxColumn();
            colNParcelas = new DataGridViewTextBoxColumn();
            tabGrade = new TabPage();
            dtgGrade = new CustomControls.DataGridViewCustom();
            colGrade = new DataGridViewTextBoxColumn();
            tabTEF = new TabPage();
            gbTefGp = new GroupBox();
            label75 = new Label();
            txtTEFGPDir = new MaskedTextBox();
            label30 = new Label();
            ckbTEFGP = new CheckBox();
            gbSitef = new GroupBox();
            label97 = new Label();
            label98 = new Label();
            txtTefID = new TextBox();
            txtTefCodigoSupervisor = new TextBox();
            txtTefIP = new TextBox();
            label18 = new Label();
            tabPDF = new TabPage();
            button1 = new Button();
            txtPDFLogo = new MaskedTextBox();
            label110 = new Label();
            label109 = new Label();
            txtPDFEmail = new TextBox();
            label67 = new Label();
            txtPDFRodape = new TextBox();
            tabCorrentista = new TabPage();
            btnCorrentistaTodos = new Button();
            lstCorrentistaMovimento = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader8 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader6 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            btnCorrentistaClientes = new Button();
            lstCorrenstistas = new ListView();
            colCodigo = new ColumnHeader();
            colNome = new ColumnHeader();
            tabAcessoNuvem = new TabPage();
            gbNuvem = new GroupBox();
            lblSincVendas = new Label();
            btnNuvemExportat = new Button();
            btnNuvemAuth = new Button();
            label146 = new Label();
            txtNuvemEmail = new CustomControls.TextBoxConfig();
            label147 = new Label();
            txtNuvemSenha = new CustomControls.TextBoxConfig();
            label148 = new Label();
            txtNuvemEquipId = new CustomControls.TextBoxConfig();
            tabMigracoes = new TabPage();
            btnMigracoesForcarTodas = new Button();
            btnRegWindows = new Button();
            btnMigracoesForcar = new Button();
            lstMigracao = new ListView();
            colMigracaoNome = new ColumnHeader();
            colMigracaoResultado = new ColumnHeader();
            colMigracaoPath = new ColumnHeader();
            lblMigracaoUltimaData = new Label();
            label65 = new Label();
            btnMigracoes = new Button();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            toolTip1 = new ToolTip(components);
            imgListEtiqueta1 = new ImageList(components);
            btnTestarChatbot = new Button();
            lblNuvemChatbot = new Label();
            tlsMenu.SuspendLayout();
            tabControl1.SuspendLayout();
            tabMaquinas.SuspendLayout();
            ((ISupportInitialize)splitPC).BeginInit();
            splitPC.Panel1.SuspendLayout();
            splitPC.Panel2.SuspendLayout();
            splitPC.SuspendLayout();
            ((ISupportInitialize)lstPC).BeginInit();
            tab2.SuspendLayout();
            tabPDV.SuspendLayout();
            tabControl4.SuspendLayout();
            tabPage3.SuspendLayout();
            tabDelivery.SuspendLayout();
            tabPizzaria.SuspendLayout();
            tabBarzinho.SuspendLayout();
            tabDescontoMassa.SuspendLayout();
            tabTouchScreen.SuspendLayout();
            tabOrcamento.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage4.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)pbCustunCorPDV).BeginInit();
            tabCaixa.SuspendLayout();
            tabControl2.SuspendLayout();
            tabCupom.SuspendLayout();
            groupBox1.SuspendLayout();
            tabSAT.SuspendLayout();
            tabPageNFCe.SuspendLayout();
            tabCaixaBtn.SuspendLayout();
            tabECF.SuspendLayout();
            tabImpressao.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox4.SuspendLayout();
            tabRenviTia.SuspendLayout();
            ((ISupportInitialize)pictureBox4).BeginInit();
            tabBalanca.SuspendLayout();
            groupBox7.SuspendLayout();
            groupBox6.SuspendLayout();
            ((ISupportInitialize)pbPreco6).BeginInit();
            ((ISupportInitialize)pbPreco5).BeginInit();
            ((ISupportInitialize)pbPreco4).BeginInit();
            ((ISupportInitialize)pbPeso6).BeginInit();
            ((ISupportInitialize)pbPeso5).BeginInit();
            ((ISupportInitialize)pbPeso4).BeginInit();
            tabBackup.SuspendLayout();
            tabComanda.SuspendLayout();
            groupBox11.SuspendLayout();
            groupBox10.SuspendLayout();
            groupBox9.SuspendLayout();
            tabIntegrador.SuspendLayout();
            gbCDP.SuspendLayout();
            gbIFood.SuspendLayout();
            tabTecladinho.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)dtgTerminais).BeginInit();
            ((ISupportInitialize)pictureBox3).BeginInit();
            ((ISupportInitialize)pictureBox2).BeginInit();
            tabImpressoras.SuspendLayout();
            ((ISupportInitialize)splitImpressora).BeginInit();
            splitImpressora.Panel1.SuspendLayout();
            splitImpressora.Panel2.SuspendLayout();
            splitImpressora.SuspendLayout();
            ((ISupportInitialize)lstImp).BeginInit();
            tabColunasConfig.SuspendLayout();
            tabControl3.SuspendLayout();
            tbFornecedor.SuspendLayout();
            tbProdEsp.SuspendLayout();
            tbFuncionario.SuspendLayout();
            tbCliente.SuspendLayout();
            tabTabelasPreco.SuspendLayout();
            tabEmail.SuspendLayout();
            tabNFe.SuspendLayout();
            tabControl.SuspendLayout();
            tabPage12.SuspendLayout();
            tabPage16.SuspendLayout();
            tabPage17.SuspendLayout();
            tabPage18.SuspendLayout();
            tabPage19.SuspendLayout();
            tabPage5.SuspendLayout();
            tabTitulos.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)dtgCrediarioFaixas).BeginInit();
            tabGrade.SuspendLayout();
            ((ISupportInitialize)dtgGrade).BeginInit();
            tabTEF.SuspendLayout();
            gbTefGp.SuspendLayout();
            gbSitef.SuspendLayout();
            tabPDF.SuspendLayout();
            tabCorrentista.SuspendLayout();
            tabAcessoNuvem.SuspendLayout();
            gbNuvem.SuspendLayout();
            tabMigracoes.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlsMenu
            // 
            tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            tlsMenu.ImeMode = ImeMode.NoControl;
            tlsMenu.Items.AddRange(new ToolStripItem[] { btnSair, toolStripSeparator1, btnAtualizar, btnRecursosSispallas, btnGravar, btnNovo, btnEncontraEssePC, btnDuplicaPC, btnExcluirPC, btnExcluirImp });
            tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            tlsMenu.Location = new Point(0, 0);
            tlsMenu.Name = "tlsMenu";
            tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            tlsMenu.Size = new Size(1008, 70);
            tlsMenu.TabIndex = 5;
            // 
            // btnSair
            // 
            btnSair.Image = (Image)resources.GetObject("btnSair.Image");
            btnSair.ImageScaling = ToolStripItemImageScaling.None;
            btnSair.ImageTransparentColor = Color.Magenta;
            btnSair.Name = "btnSair";
            btnSair.Overflow = ToolStripItemOverflow.Never;
            btnSair.Size = new Size(52, 67);
            btnSair.Text = "&Sair";
            btnSair.TextAlign = ContentAlignment.BottomCenter;
            btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
            btnSair.Click += new EventHandler(btnSair_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 70);
            // 
            // btnAtualizar
            // 
            btnAtualizar.Alignment = ToolStripItemAlignment.Right;
            btnAtualizar.Image = (Image)resources.GetObject("btnAtualizar.Image");
            btnAtualizar.ImageScaling = ToolStripItemImageScaling.None;
            btnAtualizar.ImageTransparentColor = Color.Magenta;
            btnAtualizar.Name = "btnAtualizar";
            btnAtualizar.Size = new Size(101, 67);
            btnAtualizar.Text = "&Atualizar Sistema";
            btnAtualizar.TextImageRelation = TextImageRelation.ImageAboveText;
            btnAtualizar.Click += new EventHandler(btnAtualizar_Click);
            // 
            // btnRecursosSispallas
            // 
            btnRecursosSispallas.Alignment = ToolStripItemAlignment.Right;
            btnRecursosSispallas.Image = (Image)resources.GetObject("btnRecursosSispallas.Image");
            btnRecursosSispallas.ImageScaling = ToolStripItemImageScaling.None;
            btnRecursosSispallas.ImageTransparentColor = Color.Magenta;
            btnRecursosSispallas.Name = "btnRecursosSispallas";
            btnRecursosSispallas.Size = new Size(105, 67);
            btnRecursosSispallas.Text = "&Recursos Sispallas";
            btnRecursosSispallas.TextImageRelation = TextImageRelation.ImageAboveText;
            btnRecursosSispallas.Click += new EventHandler(btnRecursosSispallas_Click);
            // 
            // btnGravar
            // 
            btnGravar.Image = (Image)resources.GetObject("btnGravar.Image");
            btnGravar.ImageScaling = ToolStripItemImageScaling.None;
            btnGravar.ImageTransparentColor = Color.Magenta;
            btnGravar.Name = "btnGravar";
            btnGravar.Padding = new Padding(15, 0, 15, 0);
            btnGravar.Size = new Size(82, 67);
            btnGravar.Text = "&Gravar";
            btnGravar.TextImageRelation = TextImageRelation.ImageAboveText;
            btnGravar.Click += new EventHandler(btnGravar_Click);
            // 
            // btnNovo
            // 
            btnNovo.Image = (Image)resources.GetObject("btnNovo.Image");
            btnNovo.ImageScaling = ToolStripItemImageScaling.None;
            btnNovo.ImageTransparentColor = Color.Magenta;
            btnNovo.Name = "btnNovo";
            btnNovo.Padding = new Padding(15, 0, 15, 0);
            btnNovo.Size = new Size(88, 67);
            btnNovo.Text = "&Novo PC";
            btnNovo.TextImageRelation = TextImageRelation.ImageAboveText;
            btnNovo.Click += new EventHandler(btnNovo_Click);
            // 
            // btnEncontraEssePC
            // 
            btnEncontraEssePC.Image = (Image)resources.GetObject("btnEncontraEssePC.Image");
            btnEncontraEssePC.ImageScaling = ToolStripItemImageScaling.None;
            btnEncontraEssePC.ImageTransparentColor = Color.Magenta;
            btnEncontraEssePC.Name = "btnEncontraEssePC";
            btnEncontraEssePC.Size = new Size(101, 67);
            btnEncontraEssePC.Text = "&Encontra esse PC";
            btnEncontraEssePC.TextImageRelation = TextImageRelation.ImageAboveText;
            btnEncontraEssePC.Click += new EventHandler(btnEncontraEssePC_Click);
            // 
            // btnDuplicaPC
            // 
            btnDuplicaPC.Enabled = false;
            btnDuplicaPC.Image = (Image)resources.GetObject("btnDuplicaPC.Image");
            btnDuplicaPC.ImageScaling = ToolStripItemImageScaling.None;
            btnDuplicaPC.ImageTransparentColor = Color.Magenta;
            btnDuplicaPC.Name = "btnDuplicaPC";
            btnDuplicaPC.Size = new Size(69, 67);
            btnDuplicaPC.Text = "&Duplica PC";
            btnDuplicaPC.TextImageRelation = TextImageRelation.ImageAboveText;
            btnDuplicaPC.Click += new EventHandler(btnDuplicaPC_Click);
            // 
            // btnExcluirPC
            // 
            btnExcluirPC.Enabled = false;
            btnExcluirPC.Image = (Image)resources.GetObject("btnExcluirPC.Image");
            btnExcluirPC.ImageScaling = ToolStripItemImageScaling.None;
            btnExcluirPC.ImageTransparentColor = Color.Magenta;
            btnExcluirPC.Name = "btnExcluirPC";
            btnExcluirPC.Size = new Size(63, 67);
            btnExcluirPC.Text = "&Excluir PC";
            btnExcluirPC.TextImageRelation = TextImageRelation.ImageAboveText;
            btnExcluirPC.Click += new EventHandler(btnExcluir_Click);
            // 
            // btnExcluirImp
            // 
            btnExcluirImp.Enabled = false;
            btnExcluirImp.Image = (Image)resources.GetObject("btnExcluirImp.Image");
            btnExcluirImp.ImageScaling = ToolStripItemImageScaling.None;
            btnExcluirImp.ImageTransparentColor = Color.Magenta;
            btnExcluirImp.Name = "btnExcluirImp";
            btnExcluirImp.Size = new Size(106, 67);
            btnExcluirImp.Text = "&Excluir Impressora";
            btnExcluirImp.TextImageRelation = TextImageRelation.ImageAboveText;
            btnExcluirImp.Visible = false;
            btnExcluirImp.Click += new EventHandler(btnExcluirImp_Click);
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabMaquinas);
            tabControl1.Controls.Add(tabImpressoras);
            tabControl1.Controls.Add(tabColunasConfig);
            tabControl1.Controls.Add(tabTabelasPreco);
            tabControl1.Controls.Add(tabEmail);
            tabControl1.Controls.Add(tabNFe);
            tabControl1.Controls.Add(tabTitulos);
            tabControl1.Controls.Add(tabGrade);
            tabControl1.Controls.Add(tabTEF);
            tabControl1.Controls.Add(tabPDF);
            tabControl1.Controls.Add(tabCorrentista);
            tabControl1.Controls.Add(tabAcessoNuvem);
            tabControl1.Controls.Add(tabMigracoes);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 70);
            tabControl1.Multiline = true;
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(1008, 652);
            tabControl1.TabIndex = 6;
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
            // 
            // tabMaquinas
            // 
            tabMaquinas.BackColor = SystemColors.ActiveBorder;
            tabMaquinas.Controls.Add(splitPC);
            tabMaquinas.Location = new Point(4, 22);
            tabMaquinas.Name = "tabMaquinas";
            tabMaquinas.Padding = new Padding(3);
            tabMaquinas.Size = new Size(1000, 626);
            tabMaquinas.TabIndex = 0;
            tabMaquinas.Text = "Máquinas";
            tabMaquinas.UseVisualStyleBackColor = true;
            // 
            // splitPC
            // 
            splitPC.BackColor = Color.White;
            splitPC.FixedPanel = FixedPanel.Panel1;
            splitPC.Location = new Point(3, 3);
            splitPC.Name = "splitPC";
            splitPC.Panel1.Controls.Add(lstPC);
            splitPC.Panel2.BackColor = Color.White;
            splitPC.Panel2.Controls.Add(tab2);
            splitPC.Panel2.Controls.Add(ckEst);
            splitPC.Panel2.Controls.Add(txtMac);
            splitPC.Panel2.Controls.Add(btnPegaMac);
            splitPC.Panel2.Controls.Add(label2);
            splitPC.Panel2.Controls.Add(label3);
            splitPC.Panel2.Controls.Add(txtNome);
            splitPC.Size = new Size(994, 617);
            splitPC.SplitterDistance = 165;
            splitPC.TabIndex = 3;
            splitPC.TabStop = false;
            // 
            // lstPC
            // 
            lstPC.AllColumns.Add(olvPC);
            lstPC.AlternateRowBackColor = Color.Gainsboro;
            lstPC.CellEditUseWholeCell = false;
            lstPC.Columns.AddRange(new ColumnHeader[] { olvPC });
            lstPC.Cursor = Cursors.Default;
            lstPC.Dock = DockStyle.Fill;
            lstPC.FullRowSelect = true;
            lstPC.HeaderStyle = ColumnHeaderStyle.None;
            lstPC.HideSelection = false;
            lstPC.Location = new Point(0, 0);
            lstPC.MultiSelect = false;
            lstPC.Name = "lstPC";
            lstPC.SelectedBackColor = SystemColors.Highlight;
            lstPC.Size = new Size(165, 617);
            lstPC.TabIndex = 114;
            lstPC.UnfocusedSelectedBackColor = SystemColors.Highlight;
            lstPC.UnfocusedSelectedForeColor = Color.Black;
            lstPC.UseCellFormatEvents = true;
            lstPC.UseCompatibleStateImageBehavior = false;
            lstPC.View = View.Details;
            lstPC.FormatCell += new EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(lstPC_FormatCell);
            lstPC.SelectionChanged += new EventHandler(lstPC_SelectionChanged);
            // 
            // olvPC
            // 
            olvPC.AspectName = "";
            olvPC.CellPadding = new Rectangle(10, 0, 0, 0);
            olvPC.Text = "PC";
            olvPC.Width = 155;
            // 
            // tab2
            // 
            tab2.Controls.Add(tabPDV);
            tab2.Controls.Add(tabCaixa);
            tab2.Controls.Add(tabImpressao);
            tab2.Controls.Add(tabRenviTia);
            tab2.Controls.Add(tabBalanca);
            tab2.Controls.Add(tabBackup);
            tab2.Controls.Add(tabComanda);
            tab2.Controls.Add(tabIntegrador);
            tab2.Controls.Add(tabTecladinho);
            tab2.Dock = DockStyle.Bottom;
            tab2.Location = new Point(0, 79);
            tab2.Name = "tab2";
            tab2.SelectedIndex = 0;
            tab2.Size = new Size(825, 538);
            tab2.TabIndex = 2;
            // 
            // tabPDV
            // 
            tabPDV.Controls.Add(tabControl4);
            tabPDV.Location = new Point(4, 22);
            tabPDV.Name = "tabPDV";
            tabPDV.Padding = new Padding(3);
            tabPDV.Size = new Size(817, 512);
            tabPDV.TabIndex = 3;
            tabPDV.Text = "PDV";
            tabPDV.UseVisualStyleBackColor = true;
            // 
            // tabControl4
            // 
            tabControl4.Controls.Add(tabPage3);
            tabControl4.Controls.Add(tabDelivery);
            tabControl4.Controls.Add(tabPizzaria);
            tabControl4.Controls.Add(tabBarzinho);
            tabControl4.Controls.Add(tabDescontoMassa);
            tabControl4.Controls.Add(tabTouchScreen);
            tabControl4.Controls.Add(tabOrcamento);
            tabControl4.Controls.Add(tabPage1);
            tabControl4.Controls.Add(tabPage2);
            tabControl4.Controls.Add(tabPage4);
            tabControl4.Dock = DockStyle.Bottom;
            tabControl4.Location = new Point(3, 23);
            tabControl4.Margin = new Padding(3, 10, 3, 3);
            tabControl4.Multiline = true;
            tabControl4.Name = "tabControl4";
            tabControl4.SelectedIndex = 0;
            tabControl4.Size = new Size(811, 486);
            tabControl4.TabIndex = 113;
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(ckbPDVBloqueiaEstoqueNegativo);
            tabPage3.Controls.Add(label96);
            tabPage3.Controls.Add(label95);
            tabPage3.Controls.Add(ckbPdv);
            tabPage3.Controls.Add(label134);
            tabPage3.Controls.Add(ckbPDVDeletaMotivo);
            tabPage3.Controls.Add(txtComandaTempo);
            tabPage3.Controls.Add(ckbPedeFunc);
            tabPage3.Controls.Add(label133);
            tabPage3.Controls.Add(label52);
            tabPage3.Controls.Add(label49);
            tabPage3.Controls.Add(label14);
            tabPage3.Controls.Add(ckbPDVVendeEmbalagem);
            tabPage3.Controls.Add(cbPDVJuntaCmdPadrao);
            tabPage3.Controls.Add(ckbPDVDeleta);
            tabPage3.Controls.Add(ckbPDVMudaPrecoQTD);
            tabPage3.Controls.Add(txtTempoInicializacao);
            tabPage3.Controls.Add(ckbAndroidAdicionalManual);
            tabPage3.Controls.Add(txtPdvTempoPopup);
            tabPage3.Controls.Add(txtPDVConfirmaVenda);
            tabPage3.Controls.Add(label142);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(803, 460);
            tabPage3.TabIndex = 8;
            tabPage3.Text = "Geral";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // ckbPDVBloqueiaEstoqueNegativo
            // 
            ckbPDVBloqueiaEstoqueNegativo.AutoSize = true;
            ckbPDVBloqueiaEstoqueNegativo.Location = new Point(22, 360);
            ckbPDVBloqueiaEstoqueNegativo.Name = "ckbPDVBloqueiaEstoqueNegativo";
            ckbPDVBloqueiaEstoqueNegativo.Size = new Size(262, 17);
            ckbPDVBloqueiaEstoqueNegativo.TabIndex = 8;
            ckbPDVBloqueiaEstoqueNegativo.Text = "Bloqueia venda de produto com estoque negativo";
            ckbPDVBloqueiaEstoqueNegativo.UseVisualStyleBackColor = true;
            // 
            // label96
            // 
            label96.AutoSize = true;
            label96.Location = new Point(578, 71);
            label96.Name = "label96";
            label96.Size = new Size(120, 13);
            label96.TabIndex = 114;
            label96.Text = "milisegundos sem digitar";
            // 
            // label95
            // 
            label95.AutoSize = true;
            label95.Location = new Point(573, 23);
            label95.Name = "label95";
            label95.Size = new Size(121, 13);
            label95.TabIndex = 113;
            label95.Text = "segundos sem atividade";
            // 
            // ckbPdv
            // 
            ckbPdv.AutoSize = true;
            ckbPdv.Location = new Point(22, 22);
            ckbPdv.Name = "ckbPdv";
            ckbPdv.Size = new Size(86, 17);
            ckbPdv.TabIndex = 1;
            ckbPdv.Text = "Habilita PDV";
            ckbPdv.UseVisualStyleBackColor = true;
            // 
            // label134
            // 
            label134.AutoSize = true;
            label134.Location = new Point(674, 170);
            label134.Name = "label134";
            label134.Size = new Size(111, 13);
            label134.TabIndex = 52;
            label134.Text = "minutos sem consumo";
            // 
            // ckbPDVDeletaMotivo
            // 
            ckbPDVDeletaMotivo.AutoSize = true;
            ckbPDVDeletaMotivo.Location = new Point(22, 166);
            ckbPDVDeletaMotivo.Name = "ckbPDVDeletaMotivo";
            ckbPDVDeletaMotivo.Size = new Size(176, 17);
            ckbPDVDeletaMotivo.TabIndex = 4;
            ckbPDVDeletaMotivo.Text = "Exige motivo para deletar o item";
            ckbPDVDeletaMotivo.UseVisualStyleBackColor = true;
            // 
            // txtComandaTempo
            // 
            txtComandaTempo.Location = new Point(630, 167);
            txtComandaTempo.Name = "txtComandaTempo";
            txtComandaTempo.Size = new Size(35, 20);
            txtComandaTempo.TabIndex = 23;
            // 
            // ckbPedeFunc
            // 
            ckbPedeFunc.AutoSize = true;
            ckbPedeFunc.Location = new Point(22, 70);
            ckbPedeFunc.Name = "ckbPedeFunc";
            ckbPedeFunc.Size = new Size(178, 17);
            ckbPedeFunc.TabIndex = 2;
            ckbPedeFunc.Text = "Indentifica funcionário na venda";
            ckbPedeFunc.UseVisualStyleBackColor = true;
            // 
            // label133
            // 
            label133.AutoSize = true;
            label133.Location = new Point(394, 170);
            label133.Name = "label133";
            label133.Size = new Size(229, 13);
            label133.TabIndex = 51;
            label133.Text = "F3 Comandas abertas destaca comandas após";
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Location = new Point(393, 23);
            label52.Name = "label52";
            label52.Size = new Size(113, 13);
            label52.TabIndex = 84;
            label52.Text = "Sair da comanda após";
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Location = new Point(393, 71);
            label49.Name = "label49";
            label49.Size = new Size(125, 13);
            label49.TabIndex = 86;
            label49.Text = "Pesquida o produto após";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(393, 215);
            label14.Name = "label14";
            label14.Size = new Size(169, 13);
            label14.TabIndex = 112;
            label14.Text = "F8 Junta comandas opção padrão";
            // 
            // ckbPDVVendeEmbalagem
            // 
            ckbPDVVendeEmbalagem.AutoSize = true;
            ckbPDVVendeEmbalagem.Location = new Point(22, 262);
            ckbPDVVendeEmbalagem.Name = "ckbPDVVendeEmbalagem";
            ckbPDVVendeEmbalagem.Size = new Size(228, 17);
            ckbPDVVendeEmbalagem.TabIndex = 6;
            ckbPDVVendeEmbalagem.Text = "Permite a venda de embalagem de compra";
            toolTip1.SetToolTip(ckbPDVVendeEmbalagem, "Ao vender o código da embalagem o sistema transforma para várias unidades de outro produto. Por exemplo: transforma 1 caixa em 12 latas.");
            ckbPDVVendeEmbalagem.UseVisualStyleBackColor = true;
            // 
            // cbPDVJuntaCmdPadrao
            // 
            cbPDVJuntaCmdPadrao.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPDVJuntaCmdPadrao.FormattingEnabled = true;
            cbPDVJuntaCmdPadrao.Items.AddRange(new object[] { "Trazer todos", "Levar todos", "Levar selecionados", "Esperar" });
            cbPDVJuntaCmdPadrao.Location = new Point(568, 212);
            cbPDVJuntaCmdPadrao.Name = "cbPDVJuntaCmdPadrao";
            cbPDVJuntaCmdPadrao.Size = new Size(121, 21);
            cbPDVJuntaCmdPadrao.TabIndex = 24;
            // 
            // ckbPDVDeleta
            // 
            ckbPDVDeleta.AutoSize = true;
            ckbPDVDeleta.Location = new Point(22, 118);
            ckbPDVDeleta.Name = "ckbPDVDeleta";
            ckbPDVDeleta.Size = new Size(221, 17);
            ckbPDVDeleta.TabIndex = 3;
            ckbPDVDeleta.Text = "Permite deletar antes de sair da comanda";
            ckbPDVDeleta.UseVisualStyleBackColor = true;
            // 
            // ckbPDVMudaPrecoQTD
            // 
            ckbPDVMudaPrecoQTD.AutoSize = true;
            ckbPDVMudaPrecoQTD.Location = new Point(22, 310);
            ckbPDVMudaPrecoQTD.Name = "ckbPDVMudaPrecoQTD";
            ckbPDVMudaPrecoQTD.Size = new Size(263, 17);
            ckbPDVMudaPrecoQTD.TabIndex = 7;
            ckbPDVMudaPrecoQTD.Text = "Muda tabela de preço do produto pela quantidade";
            ckbPDVMudaPrecoQTD.UseVisualStyleBackColor = true;
            // 
            // txtTempoInicializacao
            // 
            txtTempoInicializacao.AllowSpace = false;
            txtTempoInicializacao.Location = new Point(515, 20);
            txtTempoInicializacao.Name = "txtTempoInicializacao";
            txtTempoInicializacao.OnlyNumber = true;
            txtTempoInicializacao.Size = new Size(50, 20);
            txtTempoInicializacao.TabIndex = 20;
            toolTip1.SetToolTip(txtTempoInicializacao, "Sai da comanda após o tempo configurado sem atividade do usuário.");
            // 
            // ckbAndroidAdicionalManual
            // 
            ckbAndroidAdicionalManual.AutoSize = true;
            ckbAndroidAdicionalManual.Location = new Point(22, 214);
            ckbAndroidAdicionalManual.Name = "ckbAndroidAdicionalManual";
            ckbAndroidAdicionalManual.Size = new Size(209, 17);
            ckbAndroidAdicionalManual.TabIndex = 5;
            ckbAndroidAdicionalManual.Text = "Permite lançar adicionais manualmente";
            toolTip1.SetToolTip(ckbAndroidAdicionalManual, "No PDV digite + em seguida a descrição do adicional");
            ckbAndroidAdicionalManual.UseVisualStyleBackColor = true;
            // 
            // txtPdvTempoPopup
            // 
            txtPdvTempoPopup.AllowSpace = false;
            txtPdvTempoPopup.Location = new Point(524, 67);
            txtPdvTempoPopup.Name = "txtPdvTempoPopup";
            txtPdvTempoPopup.OnlyNumber = true;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart6();
            InitializeComponentPart5();
        }
    }
}
