/*
 * Runs a point-of-sale session as a phase machine. Typed text arrives through setDigitacao on
 * Enter, or through setDigitacaoProduto, which a BackgroundWorker debounces. faseAtual then routes
 * the text to open a tab, identify the seller, or build and sell an item. A sale runs
 * constroiItem, setItemVenda, preVenda and vendeItem, and pauses in phases such as Perguntas or
 * Mesa until the screen calls setPerguntas or setMesa. Errors and messages build up in two
 * StringBuilders and block later sale steps until the screen reads them. The one observer is told
 * of each phase change through notificar and reads back through the get methods, while timer_Tick
 * drives the idle reset and the cover screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using AcessoBD;
using BLL;
using CustomControls;
using Perifericos;

namespace CTRL
{
    /// <summary>
    /// Shared controller for the PDV screens. Subclasses supply the printer and override the
    /// virtual hooks. Several checks single out the ControlerPDVTerminal subclass: the cover
    /// screen, description search mode, items with questions or combos, and add-ons typed on their
    /// own.
    /// </summary>
    public abstract class ControlerPDV : iObservavel
    {
        /// <summary>
        /// The observer reads these through getFaseAtual after each notificar. Up, Down, ShowCapa,
        /// PDF, ItemDeletado, Adicional, DescontoItem and AlteraValorUnitario are mostly shown
        /// through notificarSemMudar, which restores the previous phase. Comanda, Funcionario, Mesa
        /// and the description-search phases decide how setDigitacao treats the next Enter.
        /// </summary>
        public enum Fase
        {
            PDF, Mensagem, ShowCapa, Up, Down, Sair, 
            Comanda, ComandaTitulo, ComandaExibeDados, Funcionario, Produto, 
            PesquisaProduto, PesquisaProdutoDescricao, PesquisaAdicionalDescricao, ProdutoDescricaoVende, 
            Adicional, AdicionalVendido, Mesa, Perguntas, ItemVendido, 
            ItemDeletado, ItemDeletaMotivo, ItemAlterado, DescontoItem, AlteraValorUnitario, 
            TrazerComanda, TerminalComSem, CorrentistaIdentifica, RemoveItem,
            PagamentoEfetuado, PagamentoCompleto, RefreshTotalFechamento, RefreshTotaisPagamento, 
            Credito, RecebimentoCredito_Vale, 
            Crediario, CrediarioParcelas, CrediarioParcelasCompleto, 
            PagamentoFornecedor, 
            ClassificacaoConta, 
            HistoricoCliente, HistoricoClienteItens, 
            ContaFinalizada, PedidosPagos, 
            VisualizaMovimento, 
            LicencaMensagem,
            PixPendente, PixDeletado, PixPago
        };

        /// <summary>
        /// setCatraca sends "L" for Liberada and "C" for Bloqueada.
        /// </summary>
        public enum EstadoComanda { Liberada = 0, Bloqueada = 1 }
        /// <summary>
        /// Picks the branch of setIdentificaF7. Bloqueia and Desbloqueia share one branch that
        /// flips the tab's Bloqueada flag, so either value toggles it. NaoImprime only saves the
        /// identifier.
        /// </summary>
        public enum Impressao { Conferencia, ConferenciaDividida, Pagamento, NaoImprime, Producao, Bloqueia, Desbloqueia, LocalAuth }
        /// <summary>
        /// Mode of setJuntaComandaF8. Trazer pulls every item from the typed tab into the current
        /// one. Levar sends them all the other way, and LevarSelecionados sends only the selected
        /// items. Espera first creates a negative holding tab and then behaves like Levar.
        /// </summary>
        public enum Transferencia { Trazer, Levar, LevarSelecionados, Espera }

        /// <summary>
        /// When a tab's identifier equals this text, setImprimirCupomProducao prints no production
        /// slips for it, and setMesa does not write the table to the database.
        /// </summary>
        public const string mesaNaoImprimeItem = "Não Imprime";
        public const string filtroPergunta = "FILTRO_PERG";
        /// <summary>
        /// Text of the three alert lines that getItens adds below the items of a blocked tab.
        /// </summary>
        public const string comanda_bloqueada = ">>> Bloqueada <<<";

        /// <summary>
        /// Debounce worker for product typing. ControlerPDVConstrutor creates it once,
        /// setDigitacaoProduto starts it, setDigitacao cancels it, and getLog reports its IsBusy
        /// state.
        /// </summary>
        private BackgroundWorker objBGW;

        #region Variaveis Protegidas
        /// <summary>
        /// Set by setCatraca: false before each turnstile call and true when that call threw.
        /// </summary>
        protected bool erroCatraca;
        protected bool erroMovimento;

        /// <summary>
        /// Counted in timer ticks by timer_Tick. It is zeroed by any typing, by
        /// inicializaVariaveis, and on every tick while the controller is inactive or searching by
        /// description.
        /// </summary>
        protected int tempoOcioso;
        /// <summary>
        /// Milliseconds that BGW_DoWork sleeps per round. The typed text must stay unchanged for
        /// one whole round before the item is built.
        /// </summary>
        protected int intervaloDigitacao;

        /// <summary>
        /// Index 0 to 3 into tabelasPreco and into the four Preco_vnd price fields. setTabelaPreco
        /// never stores a negative value here.
        /// </summary>
        protected int tabelaPreco;
        /// <summary>
        /// Table picked by hand, stored as given even if negative. mudaCliente falls back to it
        /// when no customer is attached and per-item tables are off.
        /// </summary>
        protected int tabelaPrecoManual;
        /// <summary>
        /// Table index that was in use just before the last authorized change in
        /// setTabelaPrecoManual.
        /// </summary>
        protected int tabelaPrecoAnterior;
        /// <summary>
        /// Table names from configuration, in order. getTabelaPreco and item.getItem read the entry
        /// at tabelaPreco. An empty name makes getLabelProduto show plain "Produto:".
        /// </summary>
        protected string[] tabelasPreco;

        /// <summary>
        /// Code of the tab that was open when setComanda switched away from it, or 0 when none was
        /// open.
        /// </summary>
        protected int comandaAnterior;
        
        /// <summary>
        /// Phase reported to the observer. selecionaFase sets the normal order, and many handlers
        /// set it directly.
        /// </summary>
        protected Fase faseAtual;
        #endregion

        #region Variaveis Privadas
        /// <summary>
        /// Created only when possuiBalanca is true. pedePeso reads the weight through it.
        /// </summary>
        private Balanca objBalanca;

        /// <summary>
        /// Serial port for the scale. The COM-settings constructor builds it only when
        /// possuiBalanca is true, so without a scale it stays null there.
        /// </summary>
        protected serial objSerial;
        #endregion

        /// <summary>
        /// Budget movement saved by setOrcamento. getPDF_Movimento exposes it only during the PDF
        /// notification, and it is set to null right after.
        /// </summary>
        private movimento objMovOrcamento;
        /// <summary>
        /// Open tab, or null while in phase Comanda. Many get and set methods read it with no null
        /// check, so they need a tab to be open.
        /// </summary>
        protected comanda objComanda;
        /// <summary>
        /// Seller stamped on every item built. With identFuncionario it is cleared on each tab
        /// change and reset, so every tab asks for the seller again.
        /// </summary>
        protected cliente objFuncVendedor;
        /// <summary>
        /// Customer attached through mudaCliente. It picks the price table and the delivery address
        /// of the order.
        /// </summary>
        protected cliente objCliente;
        /// <summary>
        /// Employee who logged in, set only when getLogin allows it. autorizaFuncionario checks
        /// this employee's privileges before asking the screen for someone else.
        /// </summary>
        protected cliente objFuncLogin;
        /// <summary>
        /// Employee behind the last privileged action. autorizaFuncionario, bloqueiaFuncionario and
        /// deleteItem write it, and the DAO calls and printouts of that action read it.
        /// </summary>
        protected cliente objFuncAutorizado;

        /// <summary>
        /// Built only when pdvCodigoEntrega is above 0. It supplies the delivery-fee product for a
        /// customer.
        /// </summary>
        protected ControlerBairrosEntrega objControlerBairros;
        /// <summary>
        /// One-element list holding the price product. Its Preco_vnd_prod and Adicional flag are
        /// overwritten each time a price is typed or a manual add-on is built, so the same list is
        /// reused for every such sale.
        /// </summary>
        protected List<produto> objProdutoVendidoPreco;
        /// <summary>
        /// One-element list with the couvert product. It stays null when no couvert code is
        /// configured or the product is not found.
        /// </summary>
        protected List<produto> objProdutoCouvert;
        /// <summary>
        /// Already-sold item that the next action targets: the add-on owner, or the item to delete,
        /// discount or reprice. setAdicional, verificaItemControler and the bulk loops set it, and
        /// most actions clear it afterwards.
        /// </summary>
        protected object objItemManipulado;
        /// <summary>
        /// Item being built from the typed text, or null when nothing valid was typed. preVenda and
        /// vendeItem read it, and inicializaVendaItem clears it after each sale or cancellation.
        /// </summary>
        protected iItemControler objItem;

        /// <summary>
        /// Pending error text. Any content blocks the sale steps through pendenciaNaoExiste until
        /// getErro reads and empties it.
        /// </summary>
        protected StringBuilder erro;
        /// <summary>
        /// Pending message text. It blocks the sale steps the same way until getMensagem empties
        /// it.
        /// </summary>
        protected StringBuilder mensagem;
        
        /// <summary>
        /// Only objObservador is notified. removeObservador moves the detached one to
        /// objObservadorAnterior.
        /// </summary>
        protected iObservador objObservador, objObservadorAnterior;
        /// <summary>
        /// Texts shown for tab and seller failures. setComanda appends the holding machine number
        /// to comandaAberta, and setErro replaces "XXX" in any of them with the tab title.
        /// </summary>
        protected string comandaNaoExiste, comandaAberta, comandaConferenciaImpressa, comandaTrazida;
        protected string funcionarioNaoExiste, funcionarioNaoAutorizado, produtoPorKilo;
        protected string itemDeletado, erroDigitacao;

        /// <summary>
        /// True while setDigitacao runs, so setMensagem turns messages into errors during Enter
        /// handling.
        /// </summary>
        private bool enterPrecionado;
        /// <summary>
        /// Set once the table was asked for the current sale, so pedeMesa does not ask again.
        /// inicializaVariaveis clears it.
        /// </summary>
        private bool pediuMesa;
        /// <summary>
        /// Set after a weight was read, so pedeQuantidade does not ask the scale again for the same
        /// item.
        /// </summary>
        private bool pediuBalanca;
        /// <summary>
        /// Set by setPerguntas(true). comboItem clears it so the new composite item can ask its own
        /// questions.
        /// </summary>
        private bool pediuPerguntas;
        /// <summary>
        /// True when the quantity came from "n*" factors or from a scale label. A kilo item is then
        /// not weighed.
        /// </summary>
        private bool digitouQuantidade;
        /// <summary>
        /// Read by the screen through getLimpaDigitacao. Enter sets it, setDigitacaoProduto unsets
        /// it, and it is also unset when constroiItem switches to description search and keeps the
        /// filter text.
        /// </summary>
        private bool limpaDigitacao;
        protected bool pdvDelivery;
        protected bool imprimePDF;
        protected bool possuiBalanca;
        protected bool identFuncionario;
        protected bool alteraDescricaoProduto;
        /// <summary>
        /// vendaAutomatica turns the automatic sale of venda_automatica_cod_prod on.
        /// venda_automatica_aciona arms it for the next Produto notification only.
        /// </summary>
        protected bool vendaAutomatica; private bool venda_automatica_aciona;
        protected bool mesaIgualComanda;
        protected bool possuiCatraca;
        protected bool comandaDigitoVerificador;
        protected bool comandaDigitoInvisivel;
        protected bool exibeTabelasPreco;
        protected bool servicoPaga;
        protected bool vendeSemImprimir;
        protected bool deletaSemImprimir;
        protected bool etiquetaPeso;
        protected bool vendeEmbalagem;
        protected bool deletaSemSairComanda;
        protected bool mudaPrecoQtd;
        protected bool adicionalManual;
        private bool mostraCapa;
        /// <summary>
        /// Altered item total above which vendeItemValidacao asks for confirmation. A value of 0 or
        /// less turns the prompt off.
        /// </summary>
        protected decimal confirmaVenda;
        /// <summary>
        /// Search mode in which Enter does not sell. setPesquisaProdutoIgnoraEnter toggles it, and
        /// while it is on selecionaFase always picks PesquisaProduto.
        /// </summary>
        protected bool pesquisandoProdutoIgnoraEnter;
        protected int numeroMaquina;
        protected int tempoInicializa;
        protected int codigoProdutoPreco;
        protected int deliveryComanda;
        protected int digitosEtiqueta;
        /// <summary>
        /// Value passed to every new item and composite. mudaComanda resets it to 1 and setLugar
        /// changes it.
        /// </summary>
        protected int lugarComanda;
        protected int cupomProducao;
        protected string prefixoComanda;
        /// <summary>
        /// First character of the typed text, and later of the last "/" part. A "+" or "-" makes
        /// getProdutosFiltro query add-ons instead of products.
        /// </summary>
        protected string primeiroCaracter;
        protected string colunasProduto;
        /// <summary>
        /// Latest text from setDigitacaoProduto. The worker compares it across sleeps to detect
        /// when typing stopped.
        /// </summary>
        private string ultimaDigitacao;
        /// <summary>
        /// Text last passed to constroiItem. It lets setItemVenda, setConstroiItem and setDigitacao
        /// skip rebuilding the same item.
        /// </summary>
        private string ultimaDigitacaoPesquisada;
        /// <summary>
        /// Free text that constroiItem took as a description filter. It is empty when every part
        /// was a code or a price.
        /// </summary>
        private string filtroPesquisaProduto;
        private string venda_automatica_cod_prod;
        private string[] descontoCodigosProdutos; private int descontoPreconfigurado;
        /// <summary>
        /// Question definitions loaded once. setProdutoPerguntas attaches them to each product.
        /// </summary>
        private List<produto_pergunta> produtoPerguntas;
        /// <summary>
        /// combos holds every combo component. comboItens holds those of the product being built,
        /// and when it is non-null preVenda routes the sale through comboItem.
        /// </summary>
        protected List<combo_item> combos;
        protected List<combo_item> comboItens;
        /// <summary>
        /// Product codes that skip the negative-stock check in vendeItemValidacao.
        /// </summary>
        protected List<long> receitasBaixaVender;

        /// <summary>
        /// Printer used for budgets, table checks, forced production and LocalAuth. Most callers
        /// check possuiImpressora first.
        /// </summary>
        public abstract Impressora getImpressora();
        public abstract bool possuiImpressora();

        public Balanca ObjBalanca
        {
            get { return objBalanca; }
        }

        #region Construtor
        /// <summary>
        /// ativo false stops the idle count in timer_Tick. notificaSIM false silences observer
        /// updates during inicializaSemNotificar.
        /// </summary>
        protected bool ativo = true, notificaSIM = true;
        /// <summary>
        /// Uses a serial port that the caller has already built.
        /// </summary>
        public ControlerPDV(bool possuiBalanca, string modeloBalanca, bool identFuncionario, bool alteraDescricaoProduto, serial objSerial, int intervaloDigitacao, int numeroMaquina, bool venda_automatica, string venda_automatica_cod_prod)
        {
            ControlerPDVConstrutor(possuiBalanca, modeloBalanca, identFuncionario, alteraDescricaoProduto, objSerial, intervaloDigitacao, numeroMaquina, venda_automatica, venda_automatica_cod_prod); 
        }
        
        /// <summary>
        /// Builds its own serial port from the COM settings, but only when a scale is present. The
        /// field is then passed to the shared setup.
        /// </summary>
        public ControlerPDV(bool possuiBalanca, string modeloBalanca, bool identFuncionario, bool alteraDescricaoProduto, string portaCom, int velocidadeCom, int delayCom, int intervaloDigitacao, int numeroMaquina, bool venda_automatica, string venda_automatica_cod_prod)
        { 
            if (possuiBalanca)
                objSerial = new serialPC(portaCom, velocidadeCom, delayCom);

            ControlerPDVConstrutor(possuiBalanca, modeloBalanca, identFuncionario, alteraDescricaoProduto, objSerial, intervaloDigitacao, numeroMaquina, venda_automatica, venda_automatica_cod_prod);
        }

        /// <summary>
        /// Shared setup. It wires the worker, copies settings from Configuracao, checks that the
        /// special products exist, and loads questions, combos and recipe codes. A missing product
        /// only queues an error, so the controller is still built and the first getErro shows the
        /// problem.
        /// </summary>
        private void ControlerPDVConstrutor(bool possuiBalanca, string modeloBalanca, bool identFuncionario, bool alteraDescricaoProduto, serial objSerial, int intervaloDigitacao, int numeroMaquina, bool venda_automatica, string venda_automatica_cod_prod)
        {
            objBGW = new BackgroundWorker();
            objBGW.DoWork += new DoWorkEventHandler(BGW_DoWork);
            objBGW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BGW_RunWorkerCompleted);
            objBGW.WorkerSupportsCancellation = true;
            
            // Every session starts by asking for a tab.
            this.faseAtual = Fase.Comanda;
            this.erro = new StringBuilder(500);
            this.mensagem = new StringBuilder(500);
            this.tempoOcioso = 0;
            this.tabelaPreco = 0;
            this.vendaAutomatica = venda_automatica;
            this.venda_automatica_cod_prod = venda_automatica_cod_prod;
            this.possuiBalanca = possuiBalanca;
            this.identFuncionario = identFuncionario;
            this.alteraDescricaoProduto = alteraDescricaoProduto;
            this.objSerial = objSerial;
            this.numeroMaquina = numeroMaquina;
            // 0 means the default debounce of 350 ms.
            this.intervaloDigitacao = intervaloDigitacao == 0 ? 350 : intervaloDigitacao;
            this.tempoInicializa = getTempoInit();
            this.adicionalManual = Configuracao.androidAdicionalManual;
            this.codigoProdutoPreco = Configuracao.cod_prod_preco;
            this.mesaIgualComanda = Configuracao.mesa_igual_comanda;
            this.possuiCatraca = Configuracao.catraca_possui;
            this.prefixoComanda = Configuracao.comanda_prefixo;
            this.comandaDigitoVerificador = Configuracao.comanda_digito_verificador;
            this.comandaDigitoInvisivel = Configuracao.comanda_digito_invisivel;
            this.pdvDelivery = Configuracao.pdvDelivery;
            this.deliveryComanda = Configuracao.soma_codigo_cliente;
            this.digitosEtiqueta = Configuracao.etiqueta;
            this.exibeTabelasPreco = Configuracao.exibeTabelasPreco;
            this.cupomProducao = Configuracao.pdvCupomProducao;
            this.vendeSemImprimir = Configuracao.pdvVendeSemImprimir;
            this.deletaSemImprimir = Configuracao.pdvDeletaSemImprimir;
            this.imprimePDF = Configuracao.pdvPDF;
            this.etiquetaPeso = Configuracao.pdvEtiquetaPeso;
            this.vendeEmbalagem = Configuracao.pdvVendeEmbalagem;
            this.deletaSemSairComanda = Configuracao.pdvDeletaSemSairComanda;
            this.mudaPrecoQtd = Configuracao.pdvMudaPrecoQtd;
            this.confirmaVenda = Configuracao.pdvConfirmaVenda;
            this.servicoPaga = Configuracao.cobra_porcentagem;
            // Index 0 holds tabela1 and index 3 holds tabela4. tabelaPreco selects among them.
            this.tabelasPreco = new string[] { Configuracao.tabela1, Configuracao.tabela2, Configuracao.tabela3, Configuracao.tabela4 };
            this.colunasProduto = Configuracao.pdv_colunas_produto;

            #region Produto Especial da Casa
            //PRODUTO ESPECIAL DA CASA
            var codigo = "9999";
            // Product code "9999" must exist. If it is missing, an error with the registration
            // path is queued.
            if (pdvDAO.retornaProduto(codigo) == null)
                this.setErro("Produto 'Especial da Casa' não cadastrado!\r\nCadastro -> Produto Específico -> Incluir código " + codigo);
            #endregion 
            #region Produto Venda por Preco
            //PRODUTO VENDA POR PREÇO
            if (Configuracao.vende_preco)
            {
                // The price product is looked up only when vende_preco is on and a positive code
                // is set. Without it objProdutoVendidoPreco stays null, and a typed price ends
                // constroiItem with no item.
                if (this.codigoProdutoPreco > 0)
                {
                    produto objProdutoPreco = pdvDAO.retornaProduto(codigoProdutoPreco.ToString());
                    if (objProdutoPreco == null)
                        this.setErro("Produto Venda no preço não cadastrado!\r\nCadastro -> Produto Específico -> Incluir código " + codigoProdutoPreco.ToString());
                    else
                    {
                        this.objProdutoVendidoPreco = new List<produto>();
                        this.objProdutoVendidoPreco.Add(objProdutoPreco);
                    }
                }
            }
            #endregion
            #region Produto Couvert
            //PRODUTO COUVERT
            if (Configuracao.pdvCodigoCouvert > 0)
            {
                // Same check for the couvert product. vendeCouvert does nothing while
                // objProdutoCouvert is null.
                produto objProdutoPreco = pdvDAO.retornaProduto(Configuracao.pdvCodigoCouvert.ToString());
                if (objProdutoPreco == null)
                    this.setErro("Produto Couvert não cadastrado!\r\nCadastro -> Produto Específico -> Incluir código " + Configuracao.pdvCodigoCouvert.ToString());
                else
                {
                    this.objProdutoCouvert = new List<produto>();
                    this.objProdutoCouvert.Add(objProdutoPreco);
                }
            }
            #endregion
            #region Entrega Automatica
            if (Configuracao.pdvCodigoEntrega > 0)
            {
                // When the bairros controller is not Pronto, an error is queued, and setComanda
                // then never adds the delivery fee automatically.
                this.objControlerBairros = ControlerBairrosEntrega.getControlerBairros();
                if (!this.objControlerBairros.Pronto)
                    this.setErro("Produto Entrega Automatica não cadastrado!\r\nCadastro -> Produto Específico -> Incluir código " + Configuracao.pdvCodigoEntrega.ToString());
            }
            #endregion
            #region Balanca
            //CONFIGURA BALANCA
            if (possuiBalanca)
                this.objBalanca = Balanca.getBalanca(this.objSerial, modeloBalanca);
            #endregion
            // Bulk discount is set up only with a non-empty code list separated by ";".
            if (!string.IsNullOrEmpty(Configuracao.pdvDescontoCodigosProdutos))
            {
                this.descontoPreconfigurado = Configuracao.pdvDesconto;
                this.descontoCodigosProdutos = Configuracao.pdvDescontoCodigosProdutos.Split(';');
            }

            // The cover screen is used only when an image path is configured.
            this.mostraCapa = !string.IsNullOrEmpty(Configuracao.pdvPathImagem);

            // Questions, combos and recipe codes are loaded here at construction.
            this.produtoPerguntas = perguntasDAO.retornaProdutoPerguntas();


            combos = comboDAO.retornaCombos();

            receitasBaixaVender = receitaDAO.receitasBaixaVenda();
        }
        #endregion


        /// <summary>
        /// Replaces any current observer, because only one is notified.
        /// </summary>
        public void adicionaObservador(iObservador o)
        {
            this.objObservador = o;
        }

        /// <summary>
        /// Detaches only if o is the current observer, and keeps it in objObservadorAnterior.
        /// </summary>
        public void removeObservador(iObservador o)
        {
            if(this.objObservador == o)
            { 
                this.objObservadorAnterior = this.objObservador;
                this.objObservador = null;
            }
        }

        /// <summary>
        /// Notifies only when the phase actually changes, so repeating the same phase does not
        /// redraw.
        /// </summary>
        public void notificarDiferente(Fase f)
        {
            if(this.faseAtual != f)
            { 
                this.faseAtual = f;
                notificar();
            }
        }

        /// <summary>
        /// Always notifies, even when f equals the current phase.
        /// </summary>
        public void notificar(Fase f)
        { 
            this.faseAtual = f;
            notificar();
        }

        public void notificarSemMudar(Fase f)
        {
            // Shows the screen a phase without leaving the current one.
            var atual = this.faseAtual;
            this.faseAtual = f;
            notificar();
            this.faseAtual = atual;
        }

        /// <summary>
        /// Automatic sale fires here in place of a notification once the Produto phase is reached
        /// after a prefixed tab opens.
        /// </summary>
        public void notificar()
        {
            if (faseAtual == Fase.Produto && vendaAutomatica && venda_automatica_aciona)
            {
                // constroiItem moves the phase to PesquisaProduto, so nested notificar calls
                // during this sale do not re-enter this branch. A completed sale disarms
                // venda_automatica_aciona through itemVendido and inicializaVendaItem.
                this.setItemVenda(venda_automatica_cod_prod, -1);
                return;
            }

            // Nothing happens while notificaSIM is false or no observer is attached.
            if (this.objObservador != null && notificaSIM)
                this.objObservador.atualizar();
        }

        #region TempoOcioso

        private int getTempoInit()
        {
            // A configured time wins. The cashier setting returns that same value (0 or less),
            // which turns the reset off. Otherwise the default is 30 ticks.
            if (Configuracao.tempo_inicializacao > 0)
                return Configuracao.tempo_inicializacao; //Tempo específico
            if (Configuracao.caixa)
                return Configuracao.tempo_inicializacao; //Caixa da Loja
            else
                return 30; //Comanda de Mesa
        }

        /// <summary>
        /// Idle reset happens only with a tab open and a positive timeout. Delivery and counter
        /// tabs are never reset.
        /// </summary>
        private bool inicializaPorInatividade()
        {
            if (tempoInicializa <= 0)
                return false;

            // The comparison is strict. With tempoInicializa 30, the reset fires on tick 31.
            if (tempoOcioso <= tempoInicializa)
                return false;

            if (objComanda is null)
                return false;

            if (pdvHelper.isDelivery(objComanda) || pdvHelper.isBalcao(objComanda))
                return false;

            return true;
        }

        /// <summary>
        /// Called by the owner's timer. The idle reset takes priority over the cover screen. While
        /// inactive or searching by description, the counter is zeroed instead of counted.
        /// </summary>
        public void timer_Tick()
        {
            if (ativo && !getPesquisandoDescricao())
            {
                tempoOcioso++;

                if (inicializaPorInatividade())
                { 
                    inicializa();
                    return;
                }

                if (showCapa())
                { 
                    notificarSemMudar(Fase.ShowCapa);
                    return;
                }
            }
            else
            {
                tempoOcioso = 0;
            }
        }

        /// <summary>
        /// The cover shows after more than 5 idle ticks, never on the terminal subclass, and only
        /// with no tab or a tab with no items.
        /// </summary>
        protected virtual bool showCapa()
        {
            return this.mostraCapa && this.tempoOcioso > 5 && !(this is ControlerPDVTerminal) && (objComanda is null || !objComanda.ObjPedido.possuiItens());
        }

        #endregion

        #region Pedido

        /// <summary>
        /// Reads leading "n*" factors and multiplies them together, then strips them from texto.
        /// "2*3*5" gives 6 and leaves "5". A factor that does not parse makes the result 0, which
        /// constroiItem treats as a typing error. With no "*" the result is 1 and digitouQuantidade
        /// stays false.
        /// </summary>
        private decimal getQuantidade(ref string texto)
        {
            string atual = string.Empty;
            decimal qtd;
            decimal qtdFinal = 1;
            int guarda = 0;
            digitouQuantidade = false;
            // Scans one character at a time. Digits build the current factor, and text after the
            // last "*" is the product part.
            for (int i = 0; i < texto.Length; i++)
            {
                if (texto.Substring(i, 1) == "*")
                {
                    guarda = i + 1;
                    if (decimal.TryParse(atual, out qtd))
                    {
                        qtdFinal *= qtd;
                        atual = string.Empty;
                        digitouQuantidade = true;
                    }
                    else
                        return 0;
                }
                else
                    atual += texto.Substring(i, 1);

            }
            //Anula Digitação
            texto = texto.Remove(0, guarda);
            // Rounded to 3 decimals, so grams are the smallest quantity.
            return util.Arredondar(qtdFinal, 3);
        }

        /// <summary>
        /// Sale pipeline in order: weight, questions, combo, table, sell. Each step that needs user
        /// input sets a phase and returns. The matching setter (setPerguntas, setMesa) sets its
        /// "already asked" flag and calls preVenda again, so the steps before it are re-checked and
        /// then skipped.
        /// </summary>
        private void preVenda()
        { 
            // When the item is sold by kilo with no typed quantity, it is weighed. Without a scale
            // a message is set instead, and that pending message blocks every later step.
            if (pedeQuantidade())
            { 
                if (possuiBalanca)
                    pedePeso();
                else
                    setMensagem(produtoPorKilo);
            }

            if (pedePerguntas())
            { 
                faseAtual = Fase.Perguntas;
                notificar();
                return;
            }

            // Combo expansion runs after questions, so answers that pick products can be added as
            // combo parts. The itemComposto check stops a second expansion when preVenda
            // re-enters.
            if (comboItens != null && !(objItem is itemComposto) && objItem.getItem().Combo)
            {
                comboItem();
                return;
            }

            // The table is asked only when the tab is not set up as its own table, production
            // slips are printed, and this item prints one. setMesa sets pediuMesa and runs
            // preVenda again.
            if (pedeMesa())
            { 
                faseAtual = Fase.Mesa;
                notificar();
                return;
            }

            // Reached only when no earlier step paused. vendeItem still sells nothing while an
            // error or message is pending.
            vendeItem();
        }

        /// <summary>
        /// Builds the composite item from the configured combo parts plus one cloned product per
        /// selected answer unit. An answer with Qtd_selecionada 2 adds two parts. Each clone gets
        /// its own questions, so parts do not share state.
        /// </summary>
        protected void comboItem()
        {
            try
            {
                // The configured parts get the question lists too, so each part can carry its own
                // answers.
                foreach (combo_item comb in comboItens)
                    this.setProdutoPerguntas(comb.ObjProd);

                // Answers are read from the main item before it is wrapped, because itemComposto
                // replaces objItem below.
                if (objItem.possuiPerguntas())
                    foreach (pergunta per in objItem.getItem().Perguntas)
                        foreach (pergunta_resposta res in per.Respostas)
                            for (int i = 1; i <= res.Qtd_selecionada; i++)
                            {
                                produto prod = (produto)res.ObjProduto.Clone();
                                this.setProdutoPerguntas(prod);
                                this.comboItens.Add(new combo_item() { ObjProd = prod, Preco_item = res.Valor });
                            }

                objItem = new itemComposto(objItem, comboItens, objFuncVendedor, this.lugarComanda);
                // comboItens and pediuPerguntas are reset before re-entering preVenda, so the new
                // composite can ask its own questions and is not expanded again.
                comboItens = null;
                pediuPerguntas = false;
                preVenda();
            }
            catch (Exception e)
            {
                inicializaVendaItem();
                setErro(e);
            }
        }

        /// <summary>
        /// Null products are skipped. Otherwise the loaded question list is attached with the flag
        /// true.
        /// </summary>
        protected void setProdutoPerguntas(produto prod)
        {
            if (prod is null)
                return;

            prod.setPerguntas(this.produtoPerguntas, true);
        }

        /// <summary>
        /// The scale is read with the unit price passed in. On failure the error stays pending and
        /// pediuBalanca stays false, so the sale is not completed while that error remains.
        /// </summary>
        protected virtual void pedePeso()
        {
            try
            {
                objItem.setQuantidade(objBalanca.getPeso(objItem.getValorUnitario()));
                pediuBalanca = true;
            }
            catch (Exception ex)
            {
                setErro(ex.Message);
            }
        }

        /// <summary>
        /// Sells only when no error or message is pending. On failure the item is discarded and the
        /// phase goes back to Produto so the next typed code starts a new sale.
        /// </summary>
        private void vendeItem()
        { 
            if (pendenciaNaoExiste())
            {
                try
                {
                    // Only the price product asks for a new description, and an empty answer keeps
                    // the old one.
                    if (pedeAlteraDescricao())
                    {
                        string descricao = objObservador.texto("Descrição", true);
                        if (!string.IsNullOrEmpty(descricao))
                            objItem.getItem().Desc_prod = descricao;
                    }

                    vendeItem(objItem);
                    // vendeItem(objItem) has already set the phase (ItemVendido, AdicionalVendido
                    // or TerminalComSem), and this notification reports it.
                    notificar();
                }
                catch (Exception ex)
                {
                    setErro(ex.Message);
                    inicializaVendaItem();
                    faseAtual = Fase.Produto;
                }
            }
        }

        /// <summary>
        /// Throws to abort a sale. Blocked tabs, sales above the confirmation threshold that the
        /// user does not confirm, and stock checks all fail here. Products listed in
        /// receitasBaixaVender skip the stock check, since they are deducted by recipe.
        /// </summary>
        protected virtual void vendeItemValidacao(iItemControler objItem)
        {
            // A blocked tab refuses every sale, and the message names the tab title and code.
            if (objComanda.Bloqueada)
                throw new Exception(string.Format("{0} {1} bloqueada", this.getTituloComanda(), objComanda.Cod_cmd));

            // With confirmaVenda 100, an item whose altered total is 150 opens a confirmation.
            // Declining aborts the sale before anything is saved.
            if (confirmaVenda > 0 && objItem.getValorTotalAlterado() > confirmaVenda && !objObservador.confirma("Atenção", "Confirma a venda de R$ " + objItem.getValorTotalAlterado().ToString("#,0.00")))
                throw new Exception("Venda cancelada pelo usuário!");

            if (Configuracao.pdvBloqueiaEstoqueNegativo)
            { 
                item itemObj = objItem.getItem();
                if(!receitasBaixaVender.Contains(itemObj.Cod_prod))
                { 
                    decimal estoque = pdvDAO.produtoEstoque(itemObj.Cod_prod);
                    // With stock 2 and quantity 3 the sale fails with "Existem apenas 2 unidades
                    // no estoque!". With stock 3 it passes.
                    if(estoque < 0)
                        throw new Exception("Produto com estoque negativo!");
                    else if(estoque < itemObj.Qtd_it)
                        throw new Exception("Existem apenas " + estoque.ToString("0.###") + " unidades no estoque!");
                }
            }
        }

        /// <summary>
        /// An add-on is saved against the selected item (objItemManipulado). A normal item is saved
        /// first, and then each selected answer is saved as an add-on of the part it belongs to.
        /// </summary>
        private void vendeItem(iItemControler objItem)
        {
            // Validation throws before anything is written, so a refused sale leaves no trace in
            // the order.
            vendeItemValidacao(objItem);

            if (objItem is itemAdicional)
            { 
                // The add-on is saved first, then linked in the local order to the selected owner
                // item.
                pdvDAO.vendeItem(objComanda.ObjPedido, objItem);
                objComanda.ObjPedido.setAddAdicional((item)objItemManipulado, (item)objItem, true);
                faseAtual = Fase.AdicionalVendido;
            }
            else
            {
                // On the terminal subclass an add-on product typed on its own is sent to the
                // TerminalComSem phase to pick the target item. With an empty order it fails.
                if (objItem.getAdicional() && this is ControlerPDVTerminal)
                {
                    if (objComanda.ObjPedido.possuiItens())
                    {
                        faseAtual = Fase.TerminalComSem;
                        return;
                    }
                    throw new Exception("NAO EXISTE ITEM");
                }

                // The item is saved in the database first, then added to the local order.
                pdvDAO.vendeItem(objComanda.ObjPedido, objItem);
                objComanda.ObjPedido.setAddItem(objItem);

                if (objItem.possuiPerguntas())
                {
                    // Every part of a composite is checked, so answers on a part are saved as
                    // add-ons of that part.
                    foreach (item itn in objItem.getItensAll())
                        if (itn.possuiPerguntas())
                        {
                            var perguntas_selecionadas = itn.Perguntas.SelectMany(p => p.Respostas).Where(r => r.Qtd_selecionada > 0).ToList();
                            foreach (pergunta_resposta per in perguntas_selecionadas)
                            {
                                itemAdicional iadd = itemAdicional.getAdicionalCombo(itn, per, objFuncVendedor);
                                pdvDAO.vendeItem(objComanda.ObjPedido, iadd);
                                objComanda.ObjPedido.setAddAdicional(itn, iadd, false);
                            }
                        }
                }
                faseAtual = Fase.ItemVendido;
            }
            // Not reached in the TerminalComSem case, so objItem is kept while the screen picks
            // the target item.
            this.itemVendido();
        }

        /// <summary>
        /// The first item on a tab locks the turnstile for that tab, so the customer cannot leave
        /// before paying.
        /// </summary>
        protected virtual void itemVendido()
        {
            // The turnstile is locked only on the first item; later items leave it as it is.
            if (objComanda.ObjPedido.primeiroItem())
                setCatraca(objComanda.Cod_cmd.ToString(), EstadoComanda.Bloqueada);

            // Clears the built item and the per-sale flags for the next sale.
            inicializaVendaItem();
        }

        /// <summary>
        /// Deletes every item of the tab after a privileged employee authorizes it. The ids are
        /// sent to the database before the local list is emptied. The turnstile is then released
        /// because the tab is empty.
        /// </summary>
        public void setDeletaComanda()
        {
            // A Num_seq_ped of 0 means no order is saved yet, so only a notice is shown.
            if (objComanda.ObjPedido.Num_seq_ped > 0)
            { 
                if (autorizaFuncionario(BLL.privilegios.privilegiosIndex.PDV_Deletar))
                { 
                    // A reason is asked only when configured; otherwise an empty reason is sent.
                    string motivo = Configuracao.pdvExigeMotivoDeletar ? objObservador.texto("Motivo", false) : string.Empty;
                     
                    // Ids of every sub-item of every root item, without duplicates, all sent in
                    // one call.
                    var idItensRaiz = objComanda.ObjPedido.ObjItensC.SelectMany(i => i.getItens()).Select(i => i.Id).Distinct().ToList();

                    celularDAO.deletaItens(objFuncAutorizado.Cod_cli.ToString(), objComanda, idItensRaiz, this.numeroMaquina, motivo);
                    // Always removes the first entry until the list is empty, so no entry is
                    // skipped while the list shrinks.
                    while (objComanda.ObjPedido.ObjItensC.Count > 0)
                        objComanda.ObjPedido.setRemoveItem(objComanda.ObjPedido.ObjItensC[0]);
                    this.itemDeletadoSucesso(true);
                    this.setCatraca(objComanda.Cod_cmd.ToString(), EstadoComanda.Liberada);
                    // Two notifications: the tab data is redrawn first, then the phase returns to
                    // Produto.
                    this.notificar(Fase.ComandaExibeDados);
                    this.notificar(Fase.Produto);
                }
            }
            else
            {
                objObservador.mensagem("Aviso", this.getTituloComanda() + " não possui itens!", false);
            }
        }
        
        /// <summary>
        /// Deletes the selected item. Without authorization this is allowed only if the item has
        /// not been sent to production and pdvDeletaSemSairComanda is on. A non-add-on is widened
        /// to its root item, so its add-ons go with it.
        /// </summary>
        private void deleteItem()
        { 
            try
            {
                iItemControler toDel = (iItemControler)objItemManipulado;
                // When the first condition holds, short-circuit evaluation skips
                // autorizaFuncionario, and objFuncAutorizado is then set to the seller further
                // down.
                if ((toDel.NaoSaiuComanda() && deletaSemSairComanda) || autorizaFuncionario(BLL.privilegios.privilegiosIndex.PDV_Deletar))
                {
                    string motivo = Configuracao.pdvExigeMotivoDeletar ? objObservador.texto("Motivo", false) : string.Empty;

                    int idx = objComanda.ObjPedido.ObjItensC.Count;
                    // An add-on is unlinked from its owner and deleted on its own.
                    if (objItemManipulado is itemAdicional)
                        toDel.getItem().Vinculado_it = 0;
                    else
                    {
                        // Any other item is replaced by its root, so the whole group is deleted
                        // and redrawn.
                        objItemManipulado = toDel = objComanda.ObjPedido.getItemRaiz(toDel);
                        idx--;
                    }

                    // For an item deleted without authorization, the seller is recorded as the one
                    // who deleted it.
                    if (toDel.NaoSaiuComanda() && deletaSemSairComanda)
                        objFuncAutorizado = objFuncVendedor;

                    // Ids of every part and add-on under the item, sent in one call.
                    var idItensRaiz = toDel.getItensAll().SelectMany(i => i.getItens()).Select(i => i.Id).Distinct().ToList();

                    celularDAO.deletaItens(objFuncAutorizado.Cod_cli.ToString(), objComanda, idItensRaiz, this.numeroMaquina, motivo);

                    objComanda.ObjPedido.setRemoveItem(toDel);
                    // Notified before objItemManipulado is cleared, so getItemDeletado and
                    // getItensRefresh can still read the deleted item.
                    notificarSemMudar(Fase.ItemDeletado);
                    objItemManipulado = null;
                    this.itemDeletadoSucesso(false);

                    // The KDS is told about the deletion separately from printing.
                    if(Configuracao.KDS)
                       ControlerKDS.deletaProducao(toDel);

                    // A cancellation slip is printed to the item's own production printer, unless
                    // deletion printing is turned off.
                    if (getImprimirCupomProducao() && !deletaSemImprimir && toDel.imprimeCupomProducaoDelecao())
                    {
                        Impressora objImp = Impressora.getImpressora(toDel.getItem().Impressora_it);
                        Comprovante objCp = Comprovante.getProducao(objImp,
                                                                    objComanda.ObjCliente,
                                                                    objComanda.ObjPedido,
                                                                    new List<iItemControler>() { toDel },
                                                                    true,
                                                                    objFuncAutorizado.Nome_cli);
                        objImp.imprimirCupom(objCp);
                    }

                    // The turnstile is released once the tab has no items left.
                    if (!objComanda.ObjPedido.possuiItens())
                        this.setCatraca(objComanda.Cod_cmd.ToString(), EstadoComanda.Liberada);
                }
            }
            catch (Exception ex)
            {
                this.setErro(ex.Message);
                notificar();
            }
        }

        /// <summary>
        /// Hook for subclasses. It receives true after a whole-tab delete and false after a single
        /// item.
        /// </summary>
        public virtual void itemDeletadoSucesso(bool alt_del)
        { 
        
        }

        /// <summary>
        /// valor is the signed change in discount. difValAnt is the total difference against the
        /// previous altered total. Bruto 10, old altered total 9, valor -2 gives difValAnt -1.
        /// </summary>
        public void operarDescontoItem(string tipo, decimal valor)
        {
            try
            {
                // The target is objItemManipulado, which the caller sets beforehand.
                item toDel = (item)objItemManipulado;
                decimal difValAnt = toDel.Total_bruto_it + valor - toDel.Total_alt_it;
                objComanda.ObjPedido.setDescontoItem(toDel, tipo, valor, difValAnt);
                pdvDAO.updateItens(objComanda.ObjPedido, toDel);
                faseAtual = Fase.ItemAlterado;
                notificar();
                // Cleared only on success; after an error the selection is kept.
                objItemManipulado = null;
                toDel = null;
            }
            catch (Exception ex)
            {
                this.setErro(ex.Message);
                notificar();
            }
        }

        /// <summary>
        /// The caller must set objItemManipulado first. atualizaTaxaEntrega and
        /// setMudaValorQuantidadeMinima do that for each line they reprice.
        /// </summary>
        public void operarAlteraValorUnitarioItem(decimal valor, bool notificarTela = true)
        {
            try
            {
                item toDel = (item)objItemManipulado;
                // Difference between the new line total at 2 decimals and the gross total. New
                // unit price 2.50 × qty 3 = 7.50 against a gross of 9.00 gives -1.50.
                decimal difValAnt = (util.Arredondar(valor * toDel.Qtd_it, 2) - toDel.Total_bruto_it);
                // The order applies the new unit price along with the total difference, and then
                // the item row is updated in the database.
                objComanda.ObjPedido.setAlteraValorUnitarioItem(toDel, valor, difValAnt);
                pdvDAO.updateItens(objComanda.ObjPedido, toDel);
                if (notificarTela)
                {
                    faseAtual = Fase.ItemAlterado;
                    notificar();
                }
                objItemManipulado = null;
            }
            catch (Exception ex)
            {
                // Silent mode (notificarTela false) is used by bulk price changes. Errors are
                // dropped there, so one failing item does not interrupt the others.
                if(notificarTela)
                { 
                    this.setErro(ex.Message);
                    notificar();
                }
            }
        }
        #endregion

        #region Adiciona Item
        /// <summary>
        /// Reloads the current tab by code without notifying, accepting negative codes. Used after
        /// prices change so totals come from the database.
        /// </summary>
        protected virtual void inicializaParcial()
        {
            if (this.objComanda is not null)
                this.setComanda(this.objComanda.Cod_cmd, false, null, true, true);
        }

        /// <summary>
        /// Resets like inicializa, but with observer updates silenced.
        /// </summary>
        protected void inicializaSemNotificar()
        { 
            notificaSIM = false;
            inicializa();
            notificaSIM = true;
        }

        /// <summary>
        /// Full reset: clears the typing state, releases the tab, then notifies phase Comanda.
        /// </summary>
        protected virtual void inicializa()
        {
            inicializaVariaveis();
            inicializaPDV();
            notificar();
        }

        /// <summary>
        /// Clears input, selection and the item being built, but keeps the open tab.
        /// </summary>
        protected virtual void inicializaVariaveis()
        {
            pesquisandoProdutoIgnoraEnter = false;
            this.pediuMesa = this.enterPrecionado = this.limpaDigitacao = false;
            this.tempoOcioso = 0;
            this.objItemManipulado = null;
            if(this.identFuncionario)
                objFuncVendedor = null;
            this.inicializaVendaItem();
        }

        /// <summary>
        /// The open tab is released in the database (target 0). mudaComanda(null) then prints its
        /// pending slips and detaches it.
        /// </summary>
        protected virtual void inicializaPDV()
        {
            if (objComanda != null)
            { 
                pdvDAO.comandaAbrir(objComanda.Cod_cmd, 0, this.numeroMaquina);
                mudaComanda(null);
            }
            faseAtual = Fase.Comanda;
        }

        /// <summary>
        /// Clears everything tied to one item sale, including the armed automatic sale.
        /// </summary>
        protected void inicializaVendaItem()
        {
            venda_automatica_aciona = false;
            digitouQuantidade = false;
            pediuBalanca = false;
            pediuPerguntas = false;
            primeiroCaracter = ultimaDigitacao = ultimaDigitacaoPesquisada = filtroPesquisaProduto = string.Empty;
            objItem = null;
            objItemManipulado = null;
            comboItens = null;
        }

        private bool pedeAlteraDescricao()
        {
            // Only the price product asks, and only with no pending error or message.
            if (this.alteraDescricaoProduto && this.pendenciaNaoExiste() && this.objItem.getItem().Cod_prod == this.codigoProdutoPreco)
                return true;
            return false;
        }

        private bool pedeMesa()
        {
            if (!this.pediuMesa && !this.mesaIgualComanda && this.getImprimirCupomProducao() && this.pendenciaNaoExiste() && this.objItem.imprimeCupomProducao())
                return true;
            return false;
        }

        /// <summary>
        /// A kilo item typed without "n*" and not yet weighed.
        /// </summary>
        private bool pedeQuantidade()
        {
            if (!pediuBalanca && !digitouQuantidade && pendenciaNaoExiste() && this.objItem.unidadeKilo())
                return true;
            return false;
        }

        private bool pedePerguntas()
        {
            if (!pediuPerguntas && pendenciaNaoExiste() && objItem.possuiPerguntas())
                return true;
            return false;
        }
        #endregion

        #region getVariaveis        
        public int getIndexItemVendido()
        {
            return objComanda.ObjPedido.getIndexItemVendido();
        }

        /// <summary>
        /// Subclass hook; it returns true here.
        /// </summary>
        public virtual bool getNaoRecebimento()
        {
            return true;
        }

        /// <summary>
        /// Production slips follow pdvVendeSemImprimir unless a subclass overrides this.
        /// </summary>
        protected virtual bool getImprimirCupomProducao()
        {
            return !vendeSemImprimir;
        }

        public string getTituloComanda()
        {
            return this.getTituloComanda(this.objComanda);
        }

        protected string getTituloComanda(object obj)
        {
            return pdvHelper.getTituloComanda(obj);
        }
        
        public bool getModoPesquisaProduto()
        {
            return this.pesquisandoProdutoIgnoraEnter;
        }

        public bool getLimpaDigitacao()
        {
            return this.limpaDigitacao;
        }

        /// <summary>
        /// True in search mode even when selling is not possible, so typing is still accepted.
        /// </summary>
        public bool getPodeProduto()
        {
            if (pesquisandoProdutoIgnoraEnter || this.getPodeVender())
                return true;
            return false;
        }

        /// <summary>
        /// Selling needs a tab, a seller, product search allowed, search mode off, and one of the
        /// product phases.
        /// </summary>
        protected bool getPodeVender()
        {
            if (this.objComanda is not null && this.objFuncVendedor is not null)
                if (this.getPesquisaProduto() && !this.pesquisandoProdutoIgnoraEnter)
                    if (faseAtual == Fase.Produto || 
                        faseAtual == Fase.PesquisaProduto || 
                        faseAtual == Fase.PesquisaProdutoDescricao ||
                        faseAtual == Fase.PesquisaAdicionalDescricao || 
                        faseAtual == Fase.ProdutoDescricaoVende)
                        return true;
            return false;
        }

        public virtual bool getPesquisaProduto()
        {
            return true;
        }

        /// <summary>
        /// True in the description-search phases or in search mode. timer_Tick, UP and DOWN do
        /// nothing while it holds.
        /// </summary>
        protected bool getPesquisandoDescricao()
        {
            if (faseAtual == Fase.PesquisaProdutoDescricao || faseAtual == Fase.PesquisaAdicionalDescricao || this.pesquisandoProdutoIgnoraEnter)
                return true;
            return false;
        }

        public virtual bool getExibeFechamento()
        { 
            return false;
        }

        public virtual string getLog()
        {
            // One-line status: machine number, phase, last typed text, and whether the worker is
            // running.
            return this.numeroMaquina.ToString() + " - " + this.faseAtual.ToString() + " - " + ultimaDigitacao + " - " + objBGW.IsBusy;
        }

        public virtual bool getExibeImutavel()
        {
            return true;
        }

        public virtual bool getExibeImprimeDelivery()
        { 
            return true;
        }

        public virtual bool getExibeTotal()
        {
            return true;
        }

        public Fase getFaseAtual()
        {
            return this.faseAtual;
        }
        
        /// <summary>
        /// Both buffers must be empty.
        /// </summary>
        public bool pendenciaNaoExiste()
        {
            if (this.erro.Length == 0 && this.mensagem.Length == 0)
                return true;
            return false;
        }

        public bool pendencia()
        {
            return !this.pendenciaNaoExiste();
        }

        public bool erroEmpty()
        { 
            if(this.erro.Length > 0)
                return false;
            return true;
        }

        public bool mensagemEmpty()
        {
            if (this.mensagem.Length > 0)
                return false;
            return true;
        }

        /// <summary>
        /// True when an error is pending, or when there is no message and product entry is not
        /// possible.
        /// </summary>
        public bool getMensagemFecha()
        {
            if (this.erro.Length > 0 || (this.mensagem.Length == 0 && !this.getPodeProduto()))
                return true;
            return false;
        }

        /// <summary>
        /// Reading the error clears it, so it is shown only once.
        /// </summary>
        public string getErro()
        { 
            string serModificada = this.erro.ToString();
            this.erro.Length = 0; 
            return serModificada;
        }

        /// <summary>
        /// Like getErro, reading the message also clears it.
        /// </summary>
        public string getMensagem()
        {
            string msgModificada = this.mensagem.ToString();
            this.mensagem.Length = 0;
            return msgModificada;
        }

        /// <summary>
        /// With no seller, this moves to phase Funcionario and notifies before returning an empty
        /// name.
        /// </summary>
        public string getFuncionario()
        {
            if (this.objFuncVendedor == null)
            {
                this.faseAtual = Fase.Funcionario;
                this.notificar();
                return string.Empty;
            }
            else
                return this.objFuncVendedor.Nome_cli;
        }

        /// <summary>
        /// Reads the table name at index tabelaPreco.
        /// </summary>
        public string getTabelaPreco()
        {
            return tabelasPreco[tabelaPreco];
        }

        public int getTabelaPrecoNumero()
        {
            return tabelaPreco;
        }

        /// <summary>
        /// With per-item tables off and tabela1 named "A", table 0 gives "Prod.A:".
        /// </summary>
        public string getLabelProduto()
        {
            if ( exibeTabelasPreco || string.IsNullOrEmpty(getTabelaPreco()) )
                return "Produto:";
            return "Prod." + getTabelaPreco() + ":";
        }

        public virtual decimal getTotalProdutos()
        {
            if (this.objComanda == null)
                return 0;
            return this.objComanda.ObjPedido.getTotalProdutos();
        }

        /// <summary>
        /// With no tab, this moves to phase Comanda and notifies before returning 0.
        /// </summary>
        public virtual decimal getTotal()
        {
            if (this.objComanda == null)
            {
                this.faseAtual = Fase.Comanda;
                this.notificar();
                return 0;
            }
            else
                return this.objComanda.ObjPedido.getTotalConta();
        }

        public virtual string getProduto()
        {
            if(this.objItem == null)
                return string.Empty;
            return this.objItem.getInfo();
        }
        

        public virtual string getComanda()
        {
            return getComanda(objComanda.ObjPedido);
        }

        public comanda getComandaAtual()
        {
            return this.objComanda;
        }

        /// <summary>
        /// With imprime_codigo_atendimento on and a saved order, ComandaString "12" and counter 7
        /// give "12 - Nº 7".
        /// </summary>
        protected string getComanda(pedido objPedido)
        {
            if(Configuracao.imprime_codigo_atendimento && objPedido.Num_seq_ped > 0)
                    return objPedido.ComandaString + " - Nº " + objPedido.Contador_ped.ToString();
            
            return objPedido.ComandaString;
        }

        public virtual string getComandaIdentificador()
        {
            return getComandaIdentificador(objComanda.Identificador_cmd, objComanda.ObjPedido.Viagem);
        }

        /// <summary>
        /// Identifier "Mesa 5" on a travel order gives "\r\nMesa 5\r\nVIAGEM". No identifier and no
        /// travel flag give an empty string.
        /// </summary>
        protected string getComandaIdentificador(string identificador, bool viagem)
        {
            return (string.IsNullOrEmpty(identificador) ? string.Empty : "\r\n" + identificador) + (viagem ? "\r\nVIAGEM" : string.Empty);
        }

        public virtual int getComandaNPessoas()
        {
            return objComanda.Numero_pessoas_cmd;
        }

        public virtual cliente getCliente()
        {
            return objCliente;
        }

        public virtual List<iItemPdv> getItens()
        {
            var itens = getItens(objComanda.ObjPedido);
            // Three identical alert lines follow the items of a blocked tab.
            if (objComanda.Bloqueada)
            {
                itens.Add(new textoAlerta(comanda_bloqueada));
                itens.Add(new textoAlerta(comanda_bloqueada));
                itens.Add(new textoAlerta(comanda_bloqueada));
            }
            return itens;
        }

        public List<item> getItensSelecionados()
        {
            // Returns the items whose get_iItemPdv_Consulta is true, or an empty list when there
            // is no tab or order.
            if(objComanda is not null && objComanda.ObjPedido is not null)
                return objComanda.ObjPedido.getItensAll().Where(i => i.get_iItemPdv_Consulta()).ToList();
            
            return new List<item>();
        }

        public List<iItemPdv> getItensUnificados()
        {
            return getItensUnificados(objComanda.ObjPedido);
        }

        protected virtual List<iItemPdv> getItensUnificados(pedido objPed)
        {
            return objPed.getItensAllUnificados().Cast<iItemPdv>().ToList();
        }

        protected virtual List<iItemPdv> getItens(pedido objPed)
        {
            return objPed.getItensAll().Cast<iItemPdv>().ToList();
        }

        /// <summary>
        /// An item controller returns all its parts; anything else is returned alone.
        /// </summary>
        public List<iItemPdv> getItemDeletado()
        {
            if (objItemManipulado is iItemControler)
            {
                var itens = ((iItemControler)objItemManipulado).getItensAll();
                return itens.Cast<iItemPdv>().ToList();
            }
            else
                return new List<iItemPdv>() { (iItemPdv)objItemManipulado };
        }

        /// <summary>
        /// Rows to redraw: the deleted item and those below it, the last root after an add-on, or
        /// the whole altered group. Any other phase returns an empty list.
        /// </summary>
        public List<iItemPdv> getItensRefresh()
        {
            var objList = new List<iItemPdv>();
            switch (faseAtual)
            {
                case (Fase.ItemDeletado):
                    if (objItemManipulado is iItemControler)
                        objList.AddRange(objComanda.ObjPedido.getItensAbaixoDelecao((iItemControler)objItemManipulado));
                    else
                        objList.Add((iItemPdv)objItemManipulado);
                    break;
                case (Fase.AdicionalVendido):
                    objList.Add(objComanda.ObjPedido.getUltimoItemRaiz());
                    break;
                case (Fase.ItemAlterado):
                    return objComanda.ObjPedido.getItemRaiz((iItemControler)objItemManipulado).getItensAll().Cast<iItemPdv>().ToList();
            }
            return objList;
        }

        /// <summary>
        /// Retorna o item vendido
        /// </summary>
        /// <returns>Um item único até o momento, mas pode possuir mais itens no agrupamento.</returns>
        public List<iItemPdv> getItemVendido()
        {
            return objComanda.ObjPedido.getUltimoItem();
        }
        
        /// <summary>
        /// Retorna totais de acordo com a etapa
        /// </summary>
        public virtual string getLabelTotal()
        {
            return "Total";
        }

        public string getFiltroPesquisaProdutos()
        {
            return this.filtroPesquisaProduto;
        }

        /// <summary>
        /// When the text started with "+" or "-", the add-on query is used instead of the product
        /// query.
        /// </summary>
        public System.Data.DataTable getProdutosFiltro()
        {
            if (this.primeiroCaracter == "+" || this.primeiroCaracter == "-")
                return pdvDAO.retornaAdicionaisFiltro(this.colunasProduto, filtroPesquisaProduto);
            return pdvDAO.retornaProdutosFiltro(this.colunasProduto, filtroPesquisaProduto);
        }
        
        public iItemControler getItem()
        {
            return this.objItem;
        }

        public object getItemManipulado()
        {
            return this.objItemManipulado;
        }

        public int getLugar()
        {
            return this.lugarComanda;
        }

        public string getObservacao()
        {
            if (objComanda is not null)
                return objComanda.ObjPedido.Observacao;

            return string.Empty;
        }
        #endregion

        #region Modifica Pedido

        /// <summary>
        /// Uses the logged-in employee if they hold the privilege. Otherwise asks the screen for an
        /// authorizer. Sets objFuncAutorizado on success, which callers then read.
        /// </summary>
        public bool autorizaFuncionario(BLL.privilegios.privilegiosIndex privilegio)
        {
            // Cleared first, so a refused authorization leaves it null.
            objFuncAutorizado = null;
            if(objFuncLogin != null && objFuncLogin.getPrivilegio(privilegio))
            {
                objFuncAutorizado = objFuncLogin;
                return true;
            }
            // The screen is asked for an authorizing employee. A null answer returns false with no
            // message.
            var funcionarioAutorizador = objObservador.privilegio();
            if (funcionarioAutorizador is not null)
            { 
                if (funcionarioAutorizador.getPrivilegio(privilegio))
                { 
                    objFuncAutorizado = funcionarioAutorizador;
                    return true;
                }
                objObservador.mensagem("Funcionário não autorizado!", string.Empty, true);
            }
            return false;
        }

        /// <summary>
        /// Inverse of autorizaFuncionario: returns false (not blocked) when an employee without the
        /// privilege is found, and true otherwise.
        /// </summary>
        public bool bloqueiaFuncionario(BLL.privilegios.privilegiosIndex privilegio)
        { 
            objFuncAutorizado = null;
            if (objFuncLogin != null && !objFuncLogin.getPrivilegio(privilegio))
            {
                objFuncAutorizado = objFuncLogin;
                return false;
            }
            var funcionarioAutorizador = objObservador.privilegio();
            if (funcionarioAutorizador is not null)
            { 
                if (funcionarioAutorizador.getPrivilegio(privilegio))
                { 
                    objObservador.mensagem("Funcionário não autorizado!", string.Empty, true);
                }
                else
                { 
                    objFuncAutorizado = funcionarioAutorizador;
                    return false;
                }
            }
            return true;
        }

        public bool possuiItens()
        {
            // False when there is no tab or order.
            return this.objComanda != null && this.objComanda.ObjPedido != null && this.objComanda.ObjPedido.possuiItens();
        }

        /// <summary>
        /// Copies an earlier movement into a tab and opens it. A seller must be identified first.
        /// </summary>
        public void setDuplicarMovimento(int codigoMovimento, cliente objCli)
        {
            try
            {
                if (objFuncVendedor is null)
                    throw new Exception("Identifique o vendedor antes de duplicar a venda.");

                // Loads the movement by its code.
                movimento objMov = caixaDAO.getMovimento(2, codigoMovimento);
                string identifica = null;
                int comanda;
                // A delivery copy goes to the customer's delivery tab: deliveryComanda 1000 and
                // customer 25 give tab 1025.
                if (pdvDelivery && deliveryComanda > 0)
                {
                    comanda = deliveryComanda + objCli.Cod_cli;
                }
                else
                {
                    // Otherwise the copy goes to the current tab, or to a new negative tab when
                    // none is open, and is labeled "Duplicado".
                    comanda = objComanda is null ? pdvDAO.comandaNegativa() : objComanda.Cod_cmd;
                    identifica = "Duplicado";
                }

                caixaDAO.duplicaMovimento(comanda, numeroMaquina, objMov, objFuncVendedor);
                if (identifica is null)
                {
                    // The copy on a delivery tab is its customer's delivery order (his address, else 1,
                    // as mudaComanda and mudaCliente give a new one), so setComanda attaches him.
                    pedido objPedido = pdvDAO.retornaComanda(comanda, false).ObjPedido;
                    if (objPedido.Endereco == 0)
                    {
                        objPedido.Endereco = Math.Max(objCli.EnderecoSelecionado, 1);
                        pdvDAO.atualizaEndereco(objPedido);
                    }
                }
                // Opens the tab even when its code is negative, and saves the label when
                // identifica is set.
                this.setComanda(comanda, false, objCli, true, true, identifica);
            }
            catch (Exception ex)
            {
                this.setErro(ex);
                notificar();
            }
        }

        /// <summary>
        /// Reprices every product of the order by quantity tier across all its lines, and returns
        /// whether any line changed.
        /// </summary>
        public bool setMudaTabelaPrecoQtd()
        {

            if (!this.mudaPrecoQtd)
                return false;

            // Needs the setting on and an order already saved.
            if (this.objComanda is null || this.objComanda.ObjPedido is null || objComanda.ObjPedido.Num_seq_ped <= 0)
                return false;

            bool mudouPreco = false;
            // Sums quantities per product code across the whole order. Qtd_min_prod is reused to
            // hold that total, not a minimum.
            var listProd = this.objComanda.ObjPedido.getItens().GroupBy(x => x.Cod_prod)
                                                                .OrderBy(x => x.Key)
                                                                .Select(x => new produto() { Cod_prod = x.First().Cod_prod, Qtd_min_prod = x.Sum(s => s.Qtd_it) }).ToList();

            var objProdutos = pdvDAO.retornaProdutos(listProd.Select(i => i.Cod_prod.ToString()).ToList(), false);

            // Minimums 10, 20 and 50 for tables 2, 3 and 4 with 25 units in total select the table
            // 3 price. With 5 units the product falls back to table 1.
            foreach (var item in listProd)
            {
                produto objProd = objProdutos.Find(c => c.Cod_prod == item.Cod_prod);
                // Skips unknown products, products on promotion, and products whose
                // getTabelaQtdMin is false.
                if (objProd is null || objProd.getPromocaoVenda() || !objProd.getTabelaQtdMin())
                    continue;

                // The highest tier whose minimum is met wins, checked from table 4 down to 2.
                // Falls back to table 1 when none is met. A minimum of 0 disables that tier.
                if (item.Qtd_min_prod >= objProd.Qtd_min_tab4 && objProd.Qtd_min_tab4 > 0)
                    mudouPreco = this.setMudaValorQuantidadeMinima(objProd, objProd.Preco_vnd4_prod) || mudouPreco;
                else if (item.Qtd_min_prod >= objProd.Qtd_min_tab3 && objProd.Qtd_min_tab3 > 0)
                    mudouPreco = this.setMudaValorQuantidadeMinima(objProd, objProd.Preco_vnd3_prod) || mudouPreco;
                else if (item.Qtd_min_prod >= objProd.Qtd_min_tab2 && objProd.Qtd_min_tab2 > 0)
                    mudouPreco = this.setMudaValorQuantidadeMinima(objProd, objProd.Preco_vnd2_prod) || mudouPreco;
                else
                    mudouPreco = this.setMudaValorQuantidadeMinima(objProd, objProd.Preco_vnd_prod) || mudouPreco;
            }

            // Shows one notice, then reloads the tab so the screen shows the new totals.
            if (mudouPreco)
            {
                this.objObservador.mensagem("Aviso", "O total da compra mudou devido a quantidade dos produtos.", false);
                this.inicializaParcial();
            }

            return mudouPreco;
        }
        
        /// <summary>
        /// Reprices existing items to the currently selected table. Products with no price in that
        /// table keep their current price. Promotions are never touched.
        /// </summary>
        private bool setMudaTabelaPrecoPedido()
        {
            if (this.objComanda is null || this.objComanda.ObjPedido is null || objComanda.ObjPedido.Num_seq_ped <= 0)
                return false;

            bool mudouPreco = false;
            var listProd = this.objComanda.ObjPedido.getItens().GroupBy(x => x.Cod_prod)
                                                                .OrderBy(x => x.Key)
                                                                .Select(x => new produto() { Cod_prod = x.First().Cod_prod, Qtd_min_prod = x.Sum(s => s.Qtd_it) }).ToList();

            var objProdutos = pdvDAO.retornaProdutos(listProd.Select(i => i.Cod_prod.ToString()).ToList(), false);
            List<item> listItemsMudouPreco = new List<item>();
            foreach (var item in listProd)
            {
                produto objProd = objProdutos.Find(c => c.Cod_prod == item.Cod_prod);
                // Products on promotion keep their price.
                if (objProd is null || objProd.getPromocaoVenda())
                    continue;

                var preco = false;

                // tabelaPreco 0, 1, 2 and 3 map to Preco_vnd_prod, Preco_vnd2_prod,
                // Preco_vnd3_prod and Preco_vnd4_prod. A zero price leaves that product as it is.
                if (tabelaPreco == 3 && objProd.Preco_vnd4_prod > 0)
                    preco = this.setMudaValorQuantidadeMinima(objProd, objProd.Preco_vnd4_prod, listItemsMudouPreco);
                else if (tabelaPreco == 2 && objProd.Preco_vnd3_prod > 0)
                    preco = this.setMudaValorQuantidadeMinima(objProd, objProd.Preco_vnd3_prod, listItemsMudouPreco);
                else if (tabelaPreco == 1 && objProd.Preco_vnd2_prod > 0)
                    preco = this.setMudaValorQuantidadeMinima(objProd, objProd.Preco_vnd2_prod, listItemsMudouPreco);
                else if (tabelaPreco == 0 && objProd.Preco_vnd_prod > 0)
                    preco = this.setMudaValorQuantidadeMinima(objProd, objProd.Preco_vnd_prod, listItemsMudouPreco);

                mudouPreco = preco || mudouPreco;
            }

            if (listItemsMudouPreco.Count > 0)
            { 
                // Name of the newly selected table, passed along with each old table index.
                var tabela = getTabelaPreco();
                // Items are grouped by the table they were sold in, and each group's table name is
                // renamed in the database.
                foreach (var indexTabelaChanged in listItemsMudouPreco.Select(i => i.Tabela_it).Distinct().ToList())
                {
                    // Name of the old table the changed items were sold in.
                    var novaTabela = this.tabelasPreco[indexTabelaChanged];
                    pdvDAO.mudaNomeTableaPrecoProduto(listItemsMudouPreco, indexTabelaChanged, novaTabela, this.tabelaPrecoManual, tabela);
                }
            }


            if (mudouPreco)
            {
                this.objObservador.mensagem("Aviso", "O total da compra mudou devido a tabela selecionada.", false);
                this.inicializaParcial();
            }

            return mudouPreco;
        }

        /// <summary>
        /// Applies valor to every non-composition line of the product whose unit price differs.
        /// Optionally collects the changed lines. Leaves objItemManipulado null afterwards.
        /// </summary>
        private bool setMudaValorQuantidadeMinima(produto objProd, decimal valor, List<item> listItemsMudouPreco = null)
        {
            // Each matching line is repriced in silent mode, so one failing line does not stop the
            // others.
            bool mudou = false;
            foreach (var itemDoPedido in this.objComanda.ObjPedido.getItens())
            {
                if (itemDoPedido is itemComposicao || itemDoPedido.Cod_prod != objProd.Cod_prod || itemDoPedido.Valor_venda_it == valor)
                    continue;

                objItemManipulado = itemDoPedido;
                this.operarAlteraValorUnitarioItem(valor, false);
                if (listItemsMudouPreco != null)
                    listItemsMudouPreco.Add(itemDoPedido);
                mudou = true;
            }

            return mudou;
        }

        /// <summary>
        /// The login employee is kept only when sellers are not asked per tab.
        /// </summary>
        public virtual bool getLogin()
        {
            return !identFuncionario;
        }

        /// <summary>
        /// With identFuncionario the seller is cleared and asked per tab. Otherwise the logged-in
        /// employee is also the seller.
        /// </summary>
        public void setLogin(cliente objFunc)
        {
            if (getLogin() )
                this.objFuncLogin = objFunc;

            this.objFuncVendedor = identFuncionario ? null : objFunc;
        }

        public virtual void setOrcamento()
        { 
            // Needs items on the tab and the user's confirmation.
            if(objComanda.ObjPedido.possuiItens() && objObservador.confirma("Confirma o Orçamento?", string.Empty))
            {
                try
                {
                    // The budget is saved with the configured machine number.
                    this.objMovOrcamento = caixaDAO.gravaOrcamentoPDV(objComanda, Configuracao.numero_maquina);
                    if(imprimePDF)
                    { 
                        // The PDF screen reads the movement through getPDF_Movimento while it is
                        // still set.
                        notificarSemMudar(Fase.PDF);
                    }
                    else
                    if (this.possuiImpressora())
                        this.getImpressora().caixaImprimeComprovantes(objMovOrcamento, false, false);
                    objMovOrcamento = null;
                    // After saving, the session is reset and the tab is released. After an error
                    // the tab stays open.
                    inicializa();
                }
                catch(Exception e)
                {
                    this.setErro(e);
                }
            }
        }

        public void setResgatarOrcamento(int codigoMovimento)
        {
            try
            {
                bool manterValidade = false;

                // The current tab, or a new negative one, receives the budget. The DAO returns the
                // tab actually used.
                int comanda = objComanda is null ? pdvDAO.comandaNegativa() : objComanda.Cod_cmd;
                comanda = caixaDAO.orcamentoResgatar(codigoMovimento, Configuracao.caixaOrcamentoDiasValidade, this.numeroMaquina, comanda, ref manterValidade);

                this.setComanda(comanda, false, null, true, true, "Orçamento");

                // manterValidade is set by the DAO and decides which notice is shown.
                if (manterValidade)
                    objObservador.mensagem("Aviso", "Orçamento dentro do prazo, os valores e descontos foram mantidos!", false);
                else
                    objObservador.mensagem("Aviso", "Orçamento fora do prazo, os valores foram atualizados e os descontos removidos!", false);
            }
            catch (Exception ex)
            {
                this.setErro(ex);
                notificar();
            }
        }

        /// <summary>
        /// When Enter was pressed, messages become errors, so they are shown and cleared at once
        /// and do not wait as a pending message.
        /// </summary>
        protected void setMensagem(string mensagem)
        {
            if (enterPrecionado)
            {
                this.setErro(mensagem);
                return;
            }
            
            // Several messages are joined with line breaks.
            if (this.mensagem.Length > 0)
                this.mensagem.Append("\r\n");

            this.mensagem.Append(mensagem);
        }

        protected void setMensagemObservador(string mensagem)
        {
            // Without an observer, the text waits as a pending message.
            if (objObservador is null)
                setMensagem(mensagem);
            else
                objObservador.mensagem(string.Empty, mensagem, false);
        }

        protected void setErro(Exception ex)
        { 
            this.setErro(ex.Message);

            // Inner exceptions are added one per line, following the whole chain.
            if(ex.InnerException != null)
                this.setErro(ex.InnerException);
        }

        /// <summary>
        /// "XXX" in a message is replaced by the tab title, which lets shared texts name the tab
        /// type.
        /// </summary>
        protected void setErro(string erro)
        {
            if(this.erro.Length > 0)
                this.erro.Append("\r\n");
            this.erro.Append(erro.Replace("XXX", this.getTituloComanda()));
        }
        #endregion

        #region Catraca

        protected void setCatraca(string comanda, EstadoComanda estado)
        {
            // Does nothing without a turnstile. Failures are queued and flagged, not thrown.
            if(this.possuiCatraca)
            { 
                try
                {
                    erroCatraca = false;

                    if (estado == EstadoComanda.Liberada)
                        Catraca.xmlCatraca(comanda, "L");
                    else
                        Catraca.xmlCatraca(comanda, "C");
                }
                catch (Exception ex)
                {
                    erroCatraca = true;
                    setErro(ex);
                }
            }
        }

        #endregion

        #region Métodos para TouchScreen

        public virtual void UP(int index_atual)
        {
            // Arrow keys are ignored while searching by description.
            if (getPesquisandoDescricao())
                return;
            notificarSemMudar(Fase.Up);
        }

        public virtual void DOWN(int index_atual)
        {
            if (getPesquisandoDescricao())
                return;
            notificarSemMudar(Fase.Down);
        }

        /// <summary>
        /// Subclass hooks; empty here.
        /// </summary>
        public virtual void LEFT()
        { }

        public virtual void RIGHT(string texto)
        { }

        #endregion

        #region Métodos Que Recebem Informação

        public void setInicializa()
        {
            this.inicializa();
        }

        public void setAtivo(bool ativo)
        {
            // While false, timer_Tick zeroes the idle counter on each tick.
            this.ativo = ativo;
        }

        /// <summary>
        /// Verifica se foi digitada a comanda iniciando com o prefixo configurado
        /// </summary>
        /// <param name="texto"></param>
        /// <returns>Se a comanda foi identificada</returns>
        public bool identificaPrefixoComanda(ref string texto)
        { 
            // With prefix "C", "C1234" becomes "1234" and then goes through the check digit. At
            // most 7 characters may follow the prefix.
            if(!string.IsNullOrEmpty(prefixoComanda) && 
               texto.Length > prefixoComanda.Length && 
               texto.Substring(0, prefixoComanda.Length) == prefixoComanda &&
               texto.Substring(prefixoComanda.Length).Length < 8)
            { 
                texto = texto.Remove(0, prefixoComanda.Length);
                this.comandaConfereDigito(ref texto);
                return true;
            }

            // A doubled "**", ".." or ",," also marks a tab code: "**15" becomes "15".
            if(texto.Length >= 2)
            {
                var duasTecla = texto.Substring(0, 2);
                if (duasTecla == "**" || duasTecla == ".." || duasTecla == ",,")
                {
                    texto = texto.Remove(0, 2);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Touch search is turned on only when selling is not possible.
        /// </summary>
        public void setPesquisaProdutoTouch()
        {
            if (!getPodeVender())
                pesquisandoProdutoIgnoraEnter = true;
        }

        public virtual void setPesquisaProdutoIgnoraEnter()
        {
            // selecionaFase runs after the toggle, so the phase follows the new mode.
            pesquisandoProdutoIgnoraEnter = !pesquisandoProdutoIgnoraEnter;
            this.selecionaFase();
            
            // Turning search mode off notifies only when selecionaFase lands outside
            // PesquisaProduto and PesquisaProdutoDescricao.
            if(pesquisandoProdutoIgnoraEnter || (faseAtual != Fase.PesquisaProduto && faseAtual != Fase.PesquisaProdutoDescricao))
                notificar();
        }

        /// <summary>
        /// Enter handler. The debounce worker is cancelled, so a pending auto-search cannot fire on
        /// the text that was just submitted.
        /// </summary>
        public virtual void setDigitacao(string texto)
        { 
            // While this call runs, setMensagem turns messages into errors.
            this.enterPrecionado = true;

            if(objBGW.IsBusy)
                objBGW.CancelAsync();

            this.tempoOcioso = 0;
            this.limpaDigitacao = true;
            
            // In search mode a kilo item is weighed at once.
            if (pesquisandoProdutoIgnoraEnter && this.objItem != null && this.objItem.unidadeKilo())
                this.pedePeso();

            // A prefixed tab number works from any phase except table entry, where the text is the
            // table name.
            if(faseAtual != Fase.Mesa && identificaPrefixoComanda(ref texto))
            { 
                setComanda(texto, true, null);
                return;
            }

            switch (faseAtual)
            {
                // Enter opens the typed tab in phase Comanda, identifies the seller in
                // Funcionario, and sets the table in Mesa.
                case Fase.Comanda: this.setComanda(texto, false, null); break;
                case Fase.Funcionario: this.setFuncionario(texto); break;
                case Fase.Mesa: this.setMesa(texto); break;
                case Fase.PesquisaProdutoDescricao:
                case Fase.PesquisaAdicionalDescricao:
                    // Changed text is searched again. The same text a second time moves on to the
                    // sell phase.
                    if(this.digitacaoProdutoDiferente(texto))
                    {
                        this.constroiItem(texto);
                        this.notificar();
                    }
                    else if(this.getPodeVender())
                    {
                        // Manual add-on: with no product found, the typed filter text becomes the
                        // description of a zero-price add-on built from the price product.
                        if(this.adicionalManual && faseAtual == Fase.PesquisaAdicionalDescricao && this.objProdutoVendidoPreco != null && this.objItem is null && !string.IsNullOrEmpty(this.filtroPesquisaProduto))
                        { 
                            //Fake Produto Preço
                            this.objProdutoVendidoPreco[0].Adicional = true;
                            this.objProdutoVendidoPreco[0].Preco_vnd_prod = 0;
                            // The fake add-on uses the current table, the seller, and the selected
                            // owner item.
                            objItem = item.getItem(this.objProdutoVendidoPreco, this.objFuncVendedor, 1, this.tabelaPreco, this.tabelasPreco[this.tabelaPreco], this.exibeTabelasPreco, primeiroCaracter, lugarComanda, objItemManipulado);
                            ((itemAdicional)objItem).Desc_prod = this.filtroPesquisaProduto; //Descrição Adicional Manual
                        }

                        this.faseAtual = Fase.ProdutoDescricaoVende;
                        this.notificar();
                    }
                    break;
                default:
                    // Empty text is ignored in every other phase.
                    if(!string.IsNullOrEmpty(texto))
                    {
                        this.selecionaFase();
                        this.setItemVenda(texto, -1);
                    }
                    break;
            }

            this.enterPrecionado = false;
        }

        /// <summary>
        /// Typing is debounced. The worker waits until the text stops changing for
        /// intervaloDigitacao ms (350 by default) before building the item.
        /// </summary>
        public void setDigitacaoProduto(string texto)
        {
            this.tempoOcioso = 0;
            this.limpaDigitacao = false;
            if (getPodeProduto())
            {
                this.ultimaDigitacao = texto;
                // When the worker is already busy, it sees the new text on its next round and
                // keeps waiting.
                if (!objBGW.IsBusy)
                    objBGW.RunWorkerAsync();
            }
        }

        private bool digitacaoProdutoDiferente(string texto)
        {
            if(texto != this.ultimaDigitacaoPesquisada)
                return true;
            return false;
        }

        /// <summary>
        /// tabela &gt; 0 forces that price table. Selling from a sold phase returns to
        /// PesquisaProduto without notifying, so the sold-item screen update is kept.
        /// </summary>
        private void setItemVenda(string texto, int tabela)
        {
            if(digitacaoProdutoDiferente(texto))
                this.constroiItem(texto);

            if (getPodeVender())
            { 
                if (this.objItem is null)
                {
                    if(this.faseAtual == Fase.ProdutoDescricaoVende)
                        this.faseAtual = Fase.PesquisaProdutoDescricao;

                    // No error is queued during description search, where an empty result is
                    // normal.
                    if (!getPesquisandoDescricao())
                        this.setErro("PRODUTO NÃO EXISTE");
                }
                else
                {
                    if (this.objItem.podeVender())
                    {
                        // Only a positive table is forced; -1 keeps the item's own table.
                        if (tabela > 0)
                            objItem.setTabela(tabela, tabelasPreco[tabela], exibeTabelasPreco);

                        this.preVenda();
                    }
                }
            }

            if (this.faseAtual == Fase.ItemVendido || this.faseAtual == Fase.AdicionalVendido)
                this.faseAtual = Fase.PesquisaProduto;
            else
                this.notificar();
        }

        public void setProdutoDescricaoVende(string texto, int tabela)
        {
            this.setItemVenda(texto, tabela);
        }

        /// <summary>
        /// Called once typing stops. It builds only when the text changed, and always notifies.
        /// </summary>
        private void setConstroiItem()
        {
            if (digitacaoProdutoDiferente(ultimaDigitacao))
                constroiItem(ultimaDigitacao);
            this.notificar();
        }

        /// <summary>
        /// Builds the tapped product first. If it has price tables to show, or this is a flavor
        /// pick, the screen is notified to choose before selling.
        /// </summary>
        public void TouchProdClick(string digitacao, bool sabores)
        {
            constroiItem(digitacao);
            if(objItem is not null)
            { 
                if((exibeTabelasPreco && objItem.possuiTabelas()) || sabores)
                { 
                    this.notificar();
                    return;
                }
            }

            setItemVenda(digitacao, -1);
        }

        /// <summary>
        /// Turns typed text into objItem. Quantity comes first, from "n*" factors or a scale label.
        /// Then the "/"-separated parts are read as codes, prices, add-on marks or a description
        /// filter. On failure objItem stays null, and a message, an error or a search phase
        /// explains why.
        /// </summary>
        private void constroiItem(string texto)
        {
            objItem = null;

            if (String.IsNullOrEmpty(texto))
            {
                inicializaVendaItem();
                faseAtual = Fase.PesquisaProduto;
                return;
            }

            faseAtual = Fase.PesquisaProduto;
            this.ultimaDigitacaoPesquisada = texto;
            decimal quantidade = 1;
            long cod;
            // Only a positive whole number counts as numeric.
            bool forcaPreco = false, isNumero = long.TryParse(texto, out cod) && cod > 0;
            bool isNumeroString = false;
            bool isPreco = false;
            bool isPrecoDigitado = false;
            bool isAdicional = false;
            decimal valor;

            primeiroCaracter = texto.Substring(0, 1);

            // A scale label is 13 digits starting with "2" and is decoded only when no product has
            // that whole number as its code. With digitosEtiqueta = 4 and "2001230012345": code =
            // "0123" → "123", value field starts at index 5 with length 7 ("0012345"). With a
            // weight label that is 12.345 kg; otherwise it is a price of 123.45.
            if (texto.Length == 13 && primeiroCaracter == "2" && isNumero && digitosEtiqueta > 0 && !pdvDAO.produtoExiste(cod))
            {
                int inicio = digitosEtiqueta + 1;
                // Length of the value field: 6 - digitosEtiqueta + 5. With 4 code digits that is
                // 7, which ends at index 12 and leaves the last digit out of the value.
                int codigo = 6 - digitosEtiqueta + 5;

                quantidade = Convert.ToDecimal(texto.Substring(inicio, codigo));
                texto = texto.Substring(1, digitosEtiqueta).TrimStart('0');
                if (etiquetaPeso)
                {
                    digitouQuantidade = true;
                    quantidade = quantidade / 1000;
                }
                else
                {
                    quantidade = quantidade / 100;
                    // When the code part is all zeros, the label holds only a price. That price
                    // becomes the typed text, for example "123.45", so it is sold through the
                    // price product with quantity 1.
                    if (texto == String.Empty)
                    {
                        texto = quantidade.ToString("0.00");
                        quantidade = 1;
                    }
                    else
                        forcaPreco = digitouQuantidade = true;
                }
            }
            else
            {
                // For normal text, "n*" factors give the quantity and are stripped.
                quantidade = this.getQuantidade(ref texto);
            }

            // A quantity of 0 means a bad factor and ends with erroDigitacao.
            if (pendenciaNaoExiste() && quantidade > 0)
            {
                var list = new List<string>();
                // "/" separates several codes that are combined into one item (for example
                // flavours). A leading "+" or "-" on a part marks it as an add-on to the selected
                // item.
                var arr = texto.Split('/');
                filtroPesquisaProduto = string.Empty;

                for (int i = 0; i < arr.Length; i++)
                {
                    // Empty parts, such as those from "1//2", are skipped.
                    if (arr[i] != string.Empty)
                    {
                        primeiroCaracter = arr[i].Substring(0, 1);
                        if (primeiroCaracter == "+" ||
                            primeiroCaracter == "-")
                        {
                            // An add-on needs an already sold, non-add-on item to be selected.
                            // notificarSemMudar(Adicional) lets the screen set objItemManipulado
                            // before the check.
                            if (this.objComanda.ObjPedido.possuiItens())
                            { 
                                notificarSemMudar(Fase.Adicional);
                                if (this.objItemManipulado is item)
                                {
                                    if (this.objItemManipulado is itemAdicional)
                                        this.setMensagem("ITEM SELECIONADO É UM ADICIONAL");
                                }
                                else
                                    this.setMensagem("ITEM SELECIONADO NÃO É UM PRODUTO");
                            }
                            else
                                this.setMensagem("NÃO EXISTE ITEM");
                            
                            if (pendencia())
                                return;

                            isAdicional = true;
                            arr[i] = arr[i].Remove(0, 1);
                        }

                        if (arr[i] != string.Empty)
                        {
                            // An all-digit part is a code and goes to the product query as typed.
                            isNumeroString = arr[i].All(char.IsNumber);

                            if (!isNumeroString)
                            {
                                if (primeiroCaracter.ToUpper() == "P")
                                {
                                    // "P" alone or "P<number>" marks the part as a price-table
                                    // selection and not as a filter.
                                    if (arr[i].Remove(0, 1) == string.Empty ||
                                        long.TryParse(arr[i].Remove(0, 1), out cod))
                                    {
                                        isPreco = true;
                                    }
                                }

                                if (!isPreco)
                                {
                                    //Se consegue extrair um decimal e ainda não foi identificado manualmente um produto Preço
                                    if (decimal.TryParse(arr[i], out valor))
                                    {
                                        // Prices are kept to 2 decimals.
                                        valor = util.Arredondar(valor, 2);
                                        if (objProdutoVendidoPreco is not null && (valor > 0 || isAdicional))
                                        {
                                            //Venda de Preço com Preço Digitado
                                            isPrecoDigitado = true;
                                            // The price product takes the typed price. The part is
                                            // emptied but still added to list, so list is not
                                            // empty.
                                            objProdutoVendidoPreco[0].Preco_vnd_prod = valor;
                                            arr[i] = string.Empty;
                                        }
                                        else
                                        {
                                            // A decimal with no price product configured, or a
                                            // non-positive price on a non-add-on, ends the build
                                            // silently with objItem left null.
                                            return;
                                        }
                                    }
                                    else
                                        //Se não foi possível descobrir o código pode ser um filtro
                                        filtroPesquisaProduto = arr[i];
                                }
                            }

                            list.Add(arr[i]);
                        }
                    }
                }

                if (pendenciaNaoExiste())
                {
                    // Only a lone "+" or "-" opens add-on search here. Any other empty input is a
                    // typing error.
                    if (list.Count == 0)
                    {
                        if (isAdicional)
                            this.faseAtual = Fase.PesquisaAdicionalDescricao;
                        else
                            setMensagem(erroDigitacao);
                    }
                    else
                    {
                        // When any part was free text, the screen switches to description search
                        // and does not sell. The terminal subclass never enters search mode here.
                        if (filtroPesquisaProduto != string.Empty && !(this is ControlerPDVTerminal))
                        {
                            limpaDigitacao = false;
                            if (isAdicional)
                                this.faseAtual = Fase.PesquisaAdicionalDescricao;
                            else
                                this.faseAtual = Fase.PesquisaProdutoDescricao;
                        }
                        else
                        {
                            List<produto> objProdutos;
                            if (isPrecoDigitado)
                            {
                                objProdutos = objProdutoVendidoPreco;
                                objProdutos[0].Adicional = isAdicional;
                            }
                            else
                            {
                                // All parts are looked up in one query.
                                objProdutos = pdvDAO.retornaProdutos(list, true);

                                long cod_embalagem;
                                // If nothing matched and a single numeric code was typed, the code
                                // is tried as a purchase package. Quantity is scaled by the units
                                // per package.
                                if (this.vendeEmbalagem && objProdutos.Count == 0 && list.Count == 1 && long.TryParse(list[0], out cod_embalagem))
                                {
                                    var objEmb = pdvDAO.retornaEmbalagemCompra(cod_embalagem);
                                    if (objEmb is not null)
                                    {
                                        objProdutos.Add(objEmb.ObjProd);
                                        quantidade *= objEmb.Qtd_entrada_emb_comp;
                                    }
                                }
                            }

                            // When no product is found, objItem stays null and setItemVenda
                            // reports "PRODUTO NÃO EXISTE".
                            if (objProdutos.Count > 0)
                            {
                                if (forcaPreco)
                                {
                                    decimal qtd = quantidade;
                                    // Turns a label total into a quantity at 3 decimals. If
                                    // rounding up makes qty × price go over the label total, one
                                    // gram is taken off. Total 10.00 at 3.00/kg gives 3.333, and
                                    // 3.333 × 3 = 9.999 rounds to 10.00, which is not above the
                                    // total, so the quantity is kept.
                                    quantidade = util.Arredondar(quantidade / objProdutos[0].Preco_vnd_prod, 3);

                                    if (util.Arredondar(quantidade * objProdutos[0].Preco_vnd_prod, 2) > qtd)
                                        quantidade -= 0.001M;
                                }

                                // Combo components are looked up only when exactly one product
                                // matched. A non-null comboItens makes preVenda route through
                                // comboItem.
                                if (objProdutos.Count == 1)
                                    this.comboItens = this.combos.Where(c => c.Cod_prod_combo == objProdutos[0].Cod_prod).ToList();

                                foreach (var prod in objProdutos)
                                {
                                    // Promotions and questions are applied to each product before
                                    // the item is built.
                                    prod.setPromocaoDesconto();
                                    this.setProdutoPerguntas(prod);
                                    // Add-ons cannot carry questions. The check must come after
                                    // setProdutoPerguntas has filled the question list.
                                    if(isAdicional && prod.Produto_perguntas.Count > 0)
                                    { 
                                        this.setMensagem("PRODUTO COM PERGUNTAS NÃO PODE SER UM ADICIONAL");
                                        return;
                                    }
                                }
                                // All found products go into one item, with the current table, the
                                // seller and the selected owner item.
                                objItem = item.getItem(objProdutos, this.objFuncVendedor, quantidade, tabelaPreco, tabelasPreco[tabelaPreco], exibeTabelasPreco, primeiroCaracter, this.lugarComanda, objItemManipulado);
                                // Items with questions or combo parts are refused on the terminal
                                // subclass and must be sold on the PC.
                                if((objItem.possuiPerguntas() || objItem is itemComposto) && this is ControlerPDVTerminal)
                                {
                                    objItem = null;
                                    this.setErro("VENDA NO PC");
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else
                setMensagem(erroDigitacao);
        }

        /// <summary>
        /// Anything that is not an item controller is ignored.
        /// </summary>
        public void setAdicional(object obj)
        {
            if (obj is not null && obj is iItemControler)
                this.objItemManipulado = (iItemControler)obj;
        }
        #endregion

        #region Thread - Controle de Digitação

        private void BGW_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker objBW = sender as BackgroundWorker;
            string textoAtual;

            // Loops until the text is unchanged over a full interval. Each keystroke restarts the
            // wait.
            do
            {
                textoAtual = ultimaDigitacao;
                Thread.Sleep(intervaloDigitacao);
                
                // Cancellation is checked after each sleep, so Enter stops the wait within one
                // interval.
                if (objBW.CancellationPending)
                { 
                    e.Cancel = true;
                    return;
                }
            } while (textoAtual != ultimaDigitacao);
        }

        private void BGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Builds only when the wait ended normally and product entry is still possible. Text
            // that matches the tab prefix is not built as a product; only Enter opens the tab.
            if (!e.Cancelled && e.Error is null && this.getPodeProduto())
            {
                // Text with a comma but no "*" is not auto-built, so a decimal price is not acted
                // on before Enter.
                if (!this.ultimaDigitacao.Contains(',') || this.ultimaDigitacao.Contains('*'))
                    if (!this.identificaPrefixoComanda(ref this.ultimaDigitacao))
                        this.setConstroiItem();
            }
        }

        public void setTabelaPrecoManual(int tabela)
        {
            // Needs PDV_Mudar_Tabela.
            if (this.autorizaFuncionario(BLL.privilegios.privilegiosIndex.PDV_Mudar_Tabela))
            {
                tabelaPrecoAnterior = this.tabelaPreco;
                this.setTabelaPreco(tabela, true);
                // Existing items are repriced only after confirmation.
                if(objComanda is not null)
                    if (objComanda.ObjPedido.possuiItens() && objObservador.confirma("", "Aplica a tabela " + getTabelaPreco() + " para os itens existentes?"))
                        this.setMudaTabelaPrecoPedido();
            }
        }

        private void setTabelaPreco(int tabela, bool manual)
        {
            // Negative tables fall back to table 0. The manual table keeps the raw value.
            this.tabelaPreco = Math.Max(0, tabela);
            if (manual)
                this.tabelaPrecoManual = tabela;
        }

        private void setEndereco(cliente objCliente, int idxEnd)
        {
            // Loads the customer's addresses, passing idxEnd.
            clienteDAO.CarregaEnderecos(objCliente, idxEnd, true);
        }

        public void setCliente(cliente objCliente)
        {
            // In delivery mode the customer opens its own tab, numbered deliveryComanda plus the
            // customer code, and a clone of the customer is passed.
            if(this.pdvDelivery)
            {
                int cmd = objCliente.Cod_cli + this.deliveryComanda;
                this.setComanda(cmd.ToString(), false, (cliente)objCliente.Clone());
            }
            else
            {
                // Outside delivery mode, a tab must already be open.
                if(this.objComanda is null)
                {
                    this.objObservador.mensagem("Aviso", "Abra uma comanda antes de selecionar o cliente!", false);
                    return;
                }

                // The customer is attached and saved to the tab (identifica true).
                this.mudaCliente((cliente)objCliente.Clone(), true);
                this.notificar(Fase.ComandaExibeDados);
                this.selecionaFase();
            }
        }

        public void setClienteDesvincula()
        { 
            if(this.objComanda is not null)
            {
                // Detaches the customer and saves the change.
                this.mudaCliente(null, true);
                this.notificar(Fase.ComandaExibeDados);
                this.selecionaFase();
            }
        }

        public void setComandaF3(string cod_comanda)
        {
            // This entry opens any code, including negative ones.
            setComanda(cod_comanda, false, null, true, true);
        }

        public void setComanda(string cod_comanda)
        {
            setComanda(cod_comanda, false, null);
        }

        protected bool isDelivery(comanda comanda)
        { 
            // With deliveryComanda 1000, tab 1025 is delivery and tab 1000 is not.
            return this.deliveryComanda > 0 && comanda is not null && comanda.Cod_cmd > this.deliveryComanda;
        }

        /// <summary>
        /// A tab opens only when no other machine holds it (Stt_cmd is 0 or this machine). The
        /// previous tab is released in the same comandaAbrir call. Codes of 0 or less need
        /// abreNegativa.
        /// </summary>
        protected void setComanda(int cmd, bool prefixoIdentificado, cliente objClienteDelivery, bool notificarTela = true, bool abreNegativa = false, string identifica = null)
        {
            if (cmd > 0 || abreNegativa)
            {
                // The second argument is true only for a code in the delivery range when a
                // customer is given.
                comanda objCmd = pdvDAO.retornaComanda(cmd, this.deliveryComanda > 0 && cmd > this.deliveryComanda && objClienteDelivery is not null);
                if (objCmd is null)
                {
                    this.setErro(this.comandaNaoExiste);
                }
                else if (objCmd.Stt_cmd > 0 && objCmd.Stt_cmd != this.numeroMaquina)
                {
                    setErro(this.comandaAberta + objCmd.Stt_cmd);
                    objCmd = null;
                }
                else try
                {
                    // Code of the tab being left, or 0 when none was open.
                    if (objComanda is null)
                        cmd = 0;
                    else
                        cmd = objComanda.Cod_cmd;
                    pdvDAO.comandaAbrir(cmd, objCmd.Cod_cmd, this.numeroMaquina);
                    this.comandaAnterior = cmd;
                    this.inicializaVariaveis();
                    // A tab opened by prefix scan can trigger the configured automatic sale on the
                    // next Produto notification.
                    venda_automatica_aciona = prefixoIdentificado;

                    // Clears the stored customer, so the given delivery customer is attached
                    // below.
                    if (objClienteDelivery is not null)
                        objCmd.ObjCliente = null;

                    mudaComanda(objCmd);

                    if (pdvHelper.isDelivery(this.objComanda.ObjPedido))
                    {
                        // Delivery tabs never charge service.
                        this.objComanda.setServico(false);
                        if (objCliente is null)
                            this.mudaCliente(objClienteDelivery, true);
                        // The delivery fee is added automatically only to a new, empty,
                        // non-external delivery order with a known customer and a non-zero fee.
                        if (objControlerBairros != null && objControlerBairros.Pronto && objCliente != null && !objComanda.ObjPedido.PedidoExterno && objComanda.ObjPedido.ObjItens.Count == 0)
                        {
                            var objProd = objControlerBairros.getProdutoTaxa(objCliente);
                            this.objItem = item.getItem(objProd, this.objFuncVendedor, 1, tabelaPreco, tabelasPreco[tabelaPreco], exibeTabelasPreco, " ", lugarComanda, null);
                            // A zero fee is not sold.
                            if (objItem.getValorTotalAlterado() > 0)
                                this.vendeItem(objItem);
                        }
                    }

                    // A label such as "Orçamento" or "Duplicado" is saved without printing.
                    if (!string.IsNullOrEmpty(identifica))
                        this.setIdentificaF7(Impressao.NaoImprime, identifica);

                    if (notificarTela)
                    {
                        this.notificar(Fase.ComandaExibeDados);
                        this.selecionaFase();
                    }
                }
                catch (Exception e)
                {
                    this.setErro(e.Message);
                    objCmd = null;
                }
            }
            else
            {
                this.setErro(erroDigitacao);
            }


            // Notifies after errors too, so the screen shows them.
            if (notificarTela)
                this.notificar();
        }

        protected void setComanda(string cod_comanda, bool prefixoIdentificado, cliente objClienteDelivery, bool notificarTela = true, bool abreNegativa = false, string identifica = null)
        {
            int cod;
            // A code that does not parse is a typing error.
            if (int.TryParse(cod_comanda, out cod))
            {
                setComanda(cod, prefixoIdentificado, objClienteDelivery, notificarTela, abreNegativa, identifica);
            }
            else
            {
                this.setErro(erroDigitacao);
                if (notificarTela)
                    this.notificar();
            }
        }

        /// <summary>
        /// Before switching tabs, pending production slips of the current tab are printed. A new
        /// order gets address 1 on delivery and 0 otherwise. Counter tabs never charge service.
        /// </summary>
        protected virtual void mudaComanda(comanda objComandaDestino)
        {
            // Slips print while objComanda is still the old tab.
            if (getImprimirCupomProducao())
                this.setImprimirCupomProducao();
            if(this.identFuncionario)
                this.objFuncVendedor = null;
            this.lugarComanda = 1;
            this.objComanda = objComandaDestino;
            if (objComanda is null)
            {
                this.mudaCliente(null, false);
                return;
            }

            // Only for a new order.
            if (objComanda.ObjPedido.Num_seq_ped == 0)
                objComanda.ObjPedido.Endereco = this.isDelivery(objComanda) ? 1 : 0;

            if (pdvHelper.isBalcao(this.objComanda))
                this.objComanda.setServico(false);
            else
                this.objComanda.setServico(servicoPaga);

            mudaCliente(objComanda.ObjCliente, false);
        }

        /// <summary>
        /// Price table priority: table 0 when tables are shown per item, otherwise the manual table
        /// when there is no customer, otherwise the customer's table.
        /// </summary>
        protected virtual void mudaCliente(cliente objClienteNovo, bool identifica)
        {
            // The price table is chosen before any address handling.
            objCliente = objClienteNovo;

            if (this.exibeTabelasPreco)
                this.setTabelaPreco(0, false);
            else if(objCliente == null)
                this.setTabelaPreco(this.tabelaPrecoManual, false);
            else
                setTabelaPreco(objCliente.Tabela_preco_cli, false);

            if(objCliente is not null)
            {
                // An already saved order needs confirmation before its delivery address changes,
                // and the fee is then recalculated.
                if(objCliente.EnderecoSelecionado > 0 && objComanda.ObjPedido.Endereco != objCliente.EnderecoSelecionado)
                {
                    // An unsaved order takes the new address with no prompt.
                    if(objComanda.ObjPedido.Num_seq_ped == 0)
                        objComanda.ObjPedido.Endereco = objCliente.EnderecoSelecionado;
                    else
                    { 
                        if(objObservador.confirma(string.Empty, "Deseja atualizar o endereço de entrega no pedido?"))
                        {
                            objComanda.ObjPedido.Endereco = objCliente.EnderecoSelecionado;
                            pdvDAO.atualizaEndereco(objComanda.ObjPedido); 
                            if (pdvHelper.isDelivery(objComanda.ObjPedido))
                                this.atualizaTaxaEntrega();
                        }
                    }
                }
                // Addresses above 1 are loaded into the customer.
                if(objComanda.ObjPedido.Endereco > 1)
                    this.setEndereco(objCliente, objComanda.ObjPedido.Endereco);
            }
            // Written to the tab only when the customer changed, and saved only when identifica is
            // true.
            if(objComanda is not null)
                if(objCliente != objComanda.ObjCliente)
                {
                    objComanda.ObjCliente = objCliente; 
                    if(identifica)
                        pdvDAO.comandaCliente(objComanda);
                }

        }

        protected void atualizaTaxaEntrega()
        {
            // Lines of the delivery-fee product.
            var itensEntrega = objComanda.ObjPedido.ObjItens.Where(i => i.Cod_prod == Configuracao.pdvCodigoEntrega).ToList();
            if(itensEntrega.Count > 0)
            {
                decimal precoEntrega = this.objControlerBairros.getProdutoTaxa(objCliente)[0].Preco_vnd_prod;
                foreach(item entrega in itensEntrega)
                {
                    // Lines whose altered total differs from the fee price are repriced to it.
                    if(entrega.Total_alt_it != precoEntrega)
                    { 
                        this.objItemManipulado = entrega;
                        this.operarAlteraValorUnitarioItem(precoEntrega);
                    }
                }
            }
        }

        /// <summary>
        /// Couvert is sold once per tab, as one unit per person, and never on delivery tabs or at
        /// zero value.
        /// </summary>
        protected bool vendeCouvert()
        {
            if (this.objComanda is null || this.isDelivery(this.objComanda) || this.objProdutoCouvert is null || objProdutoCouvert.Count == 0)
                return false;

            // Sold only when the tab has no couvert line yet.
            if (this.objComanda.ObjPedido.ObjItens.Where(i => i.Cod_prod == Configuracao.pdvCodigoCouvert).ToList().Count == 0)
            {
                // Quantity is the tab's number of persons: 4 persons give 4 units.
                this.objItem = item.getItem(this.objProdutoCouvert, this.objFuncVendedor, this.objComanda.Numero_pessoas_cmd, tabelaPreco, tabelasPreco[tabelaPreco], exibeTabelasPreco, " ", lugarComanda, null);
                if (this.objItem.getValorTotalAlterado() > 0)
                {
                    this.vendeItem(objItem);
                    return true;
                }
            }

            return false;
        }

        protected void setImprimirCupomProducao()
        {
            if(this.objComanda is not null && objComanda.ObjPedido.possuiItens())
            {
                // The KDS gets every root that has a part not yet printed.
                if (Configuracao.KDS)
                    ControlerKDS.adicionaProducao(objComanda.ObjPedido.ObjItensC.Where(x => x.getItensAll().Any(y => !y.ImpressaoRealizada)).ToList());

                if (objComanda.Identificador_cmd != mesaNaoImprimeItem)
                {
                    var objItensImpressao = objComanda.ObjPedido.getItensProducao();
                    // Null means there is nothing to print.
                    if (objItensImpressao == null)
                        return;
                    this.imprimirProducaoPadrao(objComanda.ObjCliente, objComanda.ObjPedido, objItensImpressao);
                }
            }
        }

        protected virtual void imprimirProducaoPadrao(cliente objCliente, pedido objPedido, List<iItemControler> objItensImpressao)
        {
            // One production slip per distinct printer. Each slip gets the full item list. Printer
            // 0 means the item is not printed.
            var listId = new HashSet<int>();
            foreach(var objIcE in objItensImpressao)
            {
                foreach(var i in objIcE.getItens())
                {
                    var id = i.Impressora_it;
                    if(id > 0 &&!listId.Contains(id))
                    { 
                        listId.Add(id);
                        imprimirProducao(Impressora.getImpressora(id), objCliente, objPedido, objItensImpressao, false);
                    }
                }
            }
        }

        protected void imprimirProducao(Impressora objImp, cliente objCliente, pedido objPedido, List<iItemControler> objItensImpressao, bool forcado)
        {
            // A null list prints nothing.
            if (objItensImpressao == null)
                return;

            // Keeps only groups that have at least one part with a printer.
            objItensImpressao = objItensImpressao.Where(ic => ic.getItens().Any(i => i.Impressora_it > 0)).ToList();
            if (objItensImpressao.Count == 0)
                return;
            
            // A forced print sends every item to the given printer by overwriting each item's
            // printer.
            if(forcado)
                objItensImpressao.ForEach(i => i.getItens().ForEach(j => j.Impressora_it = objImp.IndexImpressora));
            try
            {
                Comprovante objCp = Comprovante.getProducao(objImp, objCliente, objPedido, objItensImpressao, false, null);
                objImp.imprimirCupom(objCp);
            }
            catch (Exception ex)
            {
                setErro(ex.Message);
            }
        }

        /// <summary>
        /// The last digit is split off as a check digit. If it matches, it is added back unless the
        /// digit is configured invisible. A wrong digit is dropped.
        /// </summary>
        private void comandaConfereDigito(ref string comanda)
        {
            if (comandaDigitoVerificador)
            {
                // "1234" splits into "123" and "4". If the digit computed for 123 is "4", the
                // result is "1234", or "123" when the digit is invisible. Any other digit leaves
                // "123".
                string ultimoDigito = comanda.Substring(comanda.Length - 1);
                comanda = comanda.Remove(comanda.Length - 1);
                int cmd;
                if (int.TryParse(comanda, out cmd))
                    if (ultimoDigito == util.calculaDigitoComanda(cmd))
                        if (!this.comandaDigitoInvisivel)
                            comanda += ultimoDigito;
            }
        }

        /// <summary>
        /// Phase order: search mode, then tab, then employee, then product. Right after employee
        /// entry, or after showing the tab when no employee is asked, the phase is Produto.
        /// </summary>
        protected void selecionaFase()
        {
            if(pesquisandoProdutoIgnoraEnter)                               //4º Pesquisa modo Total
                faseAtual = Fase.PesquisaProduto;
            else if(objComanda is null)                                     //1º Carrega comanda
                faseAtual = Fase.Comanda;
            else if(objFuncVendedor is null)                                //2º Carrega funcionário
                faseAtual = Fase.Funcionario;
            else if(faseAtual == Fase.Funcionario || (faseAtual == Fase.ComandaExibeDados && !this.identFuncionario))
                                                                            //3º Pesquisa modo de limpeza
                faseAtual = Fase.Produto;
            else if(filtroPesquisaProduto == string.Empty)
                faseAtual = Fase.PesquisaProduto;
            else
                faseAtual = Fase.PesquisaProdutoDescricao;
        }

        private void setFuncionario(string usuario)
        {
            // Acts only in phase Funcionario with a non-empty code.
            if (faseAtual == Fase.Funcionario && !string.IsNullOrEmpty(usuario))
            {
                objFuncVendedor = pdvDAO.retornaVendedor(usuario);
                // An unknown seller queues funcionarioNaoExiste. A found seller moves on to the
                // next phase.
                if (objFuncVendedor == null)
                    this.setMensagem(funcionarioNaoExiste);
                else
                    this.selecionaFase();
            }
            notificar();
        }

        public void setPerguntas(bool confirma)
        { 
            // Confirmed answers resume preVenda. A refusal cancels the sale and returns to
            // Produto.
            if(confirma)
            {
                this.pediuPerguntas = true;
                this.preVenda();
            }
            else
            {
                this.setErro("Operação cancelada!");
                this.inicializaVendaItem();
                faseAtual = Fase.Produto;
            }
        }

        public void setLugar(int lugarComanda)
        {
            this.lugarComanda = lugarComanda;
            // Changes the phase to ComandaTitulo.
            this.notificar(Fase.ComandaTitulo);
        }

        public void setViagem()
        {
            // Toggles the travel flag; only the title is redrawn here.
            objComanda.ObjPedido.Viagem = !objComanda.ObjPedido.Viagem;
            this.notificarSemMudar(Fase.ComandaTitulo);
        }

        public void setMesa(string mesa)
        {
            // An empty table cancels the sale.
            if(mesa != string.Empty)
            {
                this.pediuMesa = true;
                // Saved only when the table changed.
                if(objComanda.Identificador_cmd != mesa)
                { 
                    objComanda.Identificador_cmd = objComanda.ObjPedido.Identificador_ped = mesa;
                    if(mesa != mesaNaoImprimeItem)
                        pdvDAO.comandaAtualizaMesa(objComanda);
                }
                this.notificarSemMudar(Fase.ComandaTitulo);
                this.preVenda();
            }
            else
            {
                this.setErro("Mesa não informada.\r\n\r\nVenda cancelada!");
                this.inicializaVendaItem();
                faseAtual = Fase.Produto;
                this.notificar();
            }
        }

        public void setObservacao(string obs)
        {
            // Only on an order that is already saved.
            if(this.objComanda is not null && this.objComanda.ObjPedido.Num_seq_ped > 0)
            {
                this.objComanda.ObjPedido.Observacao = obs;
                pdvDAO.comandaObservacao(this.objComanda.ObjPedido);
            }
        }


        public bool pedePorcentagemDesconto() { return this.descontoCodigosProdutos is not null && descontoCodigosProdutos[0].ToLower() == "todos"; }
        public void setDescontoPreconfigurado(decimal porcentagem)
        {
            if (this.descontoCodigosProdutos is null || this.descontoCodigosProdutos.Length == 0)
            {
                this.objObservador.mensagem("Erro", "Desconto em massa não configurado!", true);
                return;
            }

            // Needs PDV_Desconto_Item, and the percentage may not exceed the employee's maximum.
            if (autorizaFuncionario(BLL.privilegios.privilegiosIndex.PDV_Desconto_Item))
            {
                if (porcentagem > objFuncAutorizado.Desconto_max)
                {
                    this.objObservador.mensagem("Aviso", "Desconto não pode ser superior ao máximo do funcionário!", false);
                    return;
                }

                List<produto> objP;
                if (pedePorcentagemDesconto())
                    objP = pdvDAO.retornaProdutos(this.objComanda.ObjPedido.getItensAll().Select(i => i.Cod_prod.ToString()).Distinct().ToList(), false);
                else
                {
                    // In fixed mode the configured percentage is applied.
                    porcentagem = this.descontoPreconfigurado;
                    objP = pdvDAO.retornaProdutos(this.descontoCodigosProdutos.ToList<string>(), false);
                }

                // Every order line of each listed product gets the discount.
                foreach (var o in objP)
                {
                    foreach (item p in this.objComanda.ObjPedido.getItens())
                    {
                        if (p.Cod_prod == o.Cod_prod)
                        {
                            // The discount is capped at the product's maximum. It is passed as a
                            // negative amount: gross 20.00 at 10% gives -2.00.
                            decimal des = porcentagem > o.Dsct_max_prod ? o.Dsct_max_prod : porcentagem;
                            objItemManipulado = p;
                            decimal difValAnt = -util.Arredondar(p.Total_bruto_it * des / 100, 2);
                            this.operarDescontoItem("D$", difValAnt);
                        }
                    }
                }
            }
        }

        public virtual void setDeletaItem(object obj)
        {
            if(this.verificaItemControler(obj))
                this.deleteItem();
        }

        public virtual void setDescontoItem(object obj)
        {
            if(this.verificaItemControler(obj))
            {
                // A zero-value item cannot get a discount.
                if(((iItemControler)obj).getValorTotalBruto() == 0)
                {
                    this.setMensagemObservador("Item selecionado com valor iagual a ZERO!");
                    return;
                }
                if (autorizaFuncionario(BLL.privilegios.privilegiosIndex.PDV_Desconto_Item))
                    notificarSemMudar(Fase.DescontoItem);
            }
        }

        public virtual void setMudaPrecoUnitarioItem(object obj)
        { 
            if(this.verificaItemControler(obj))
            { 
                // Needs PDV_AlterarPreco before the price screen is shown.
                if(autorizaFuncionario(BLL.privilegios.privilegiosIndex.PDV_AlterarPreco))
                    notificarSemMudar(Fase.AlteraValorUnitario);
            }
        }

        public virtual void setTab(object obj)
        {
            // Calls is_iItemPdv_Consulta on each part of the root group, then redraws it.
            if(this.getPodeVender() && this.verificaItemControler(obj))
            { 
                foreach(item it in objComanda.ObjPedido.getItemRaiz((iItemControler)obj).getItensAll())
                    it.is_iItemPdv_Consulta();
                this.notificarSemMudar(Fase.ItemAlterado);
            }
        }

        public decimal getTotalSelecionado()
        {
            // Sum of the selected items plus getServicoTotalItens(true), or 0 without a tab.
            if (objComanda is not null && objComanda.ObjPedido is not null)
                return objComanda.ObjPedido.getItensAll().Where(i => i.get_iItemPdv_Consulta()).Sum(i => i.getValorTotalAlterado()) + this.objComanda.ObjPedido.getServicoTotalItens(true);
            return 0;
        }

        private bool verificaItemControler(object obj)
        {
            // Accepts only items of the current order. Anything else queues an error and notifies.
            if(obj is iItemControler && objComanda.ObjPedido.possuiItem((item)obj))
            { 
                this.objItemManipulado = obj;
                return true;
            }

            this.setErro("ITEM NÃO EXISTE");
            notificar();

            return false;
        }


        public void setJuntaComandaF8(string comanda, Transferencia transferencia)
        {
            if(!string.IsNullOrEmpty(comanda))
            {
                try
                {
                    // A prefix or doubled key is removed when present; a plain code passes
                    // unchanged.
                    this.identificaPrefixoComanda(ref comanda);
                    int cmd;
                    // Espera first creates a negative holding tab named by the typed text, then
                    // moves the items there.
                    if(transferencia == Transferencia.Espera)
                    {
                        // The holding tab is created and named with the typed text.
                        int tmp = pdvDAO.comandaNegativa();
                        pdvDAO.comandaIdentifica(new comanda(tmp, comanda));
                        comanda = tmp.ToString();
                        transferencia = Transferencia.Levar;
                    }
                    if (int.TryParse(comanda, out cmd))
                    {
                        switch(transferencia)
                        {
                            case Transferencia.Trazer: 
                                BLL.comanda objComandaOrigem = pdvDAO.retornaComanda(cmd, false);
                                if(objComandaOrigem == null)
                                    throw new Exception("XXX " + comanda + " não existe!");
                                // Trazer moves every item from the typed tab into the current one.
                                TransferirTodosF8(objComandaOrigem, this.objComanda.Cod_cmd);
                                break;
                            case Transferencia.Levar: TransferirTodosF8(this.objComanda, cmd); break;
                            case Transferencia.LevarSelecionados: 
                                var itensI = this.objComanda.ObjPedido.getItensAll().Where(i => i.get_iItemPdv_Consulta()).ToList();
                                if (itensI.Count == 0)
                                {
                                    this.setMensagemObservador("Nenhum item foi selecionado\r\n\r\nUse a tecla TAB para selecionar");
                                    return;
                                }
                                // When every item is selected, all items are moved and the
                                // turnstiles are updated for both tabs. A partial move only locks
                                // the destination.
                                if(itensI.Count == this.objComanda.ObjPedido.getItensAll().Count)
                                    TransferirTodosF8(this.objComanda, cmd);
                                else
                                {
                                    var objIdItensSelecionados = util.getIDsICodigo(itensI);
                                    celularDAO.transferirItens(this.objComanda.Cod_cmd.ToString(), comanda, objIdItensSelecionados, this.numeroMaquina);
                                    setCatraca(comanda, EstadoComanda.Bloqueada);
                                }
                                break;
                        }
                        // Reloads the current tab from the database after the move.
                        this.mudaComanda(pdvDAO.retornaComanda(this.objComanda.Cod_cmd, false));
                    }
                    else
                    {
                        throw new Exception("XXX " + comanda + " não existe!");
                    }
                }
                catch (Exception ex)
                {
                    this.setErro(ex.Message);
                }
                finally
                {
                    // Always redraws the tab and picks the next phase, even after an error.
                    this.notificar(Fase.ComandaExibeDados);
                    this.selecionaFase();
                }
            }
        }

        private void TransferirTodosF8(comanda objCmdOrigem, int cmdDestino)
        {
            // Fails when the source tab has no items.
            if (objCmdOrigem.ObjPedido.getItens().Count == 0)
                throw new Exception(string.Format("XXX {0} sem consumo!", objCmdOrigem.Cod_cmd));

            string comanda = objCmdOrigem.Cod_cmd.ToString();

            var objIdItens = util.getIDsICodigo(objCmdOrigem.ObjPedido.getItens());

            celularDAO.transferirItens(comanda, cmdDestino.ToString(), objIdItens, this.numeroMaquina);
            // The source is released and the destination locked.
            setCatraca(comanda, EstadoComanda.Liberada);
            setCatraca(cmdDestino.ToString(), EstadoComanda.Bloqueada);
        }

        public virtual bool pedePeriodo() { return false; }
        public virtual void setPeriodo(DateTime inicio, DateTime fim) { }

        public void setIdentificaF7(Impressao impressaoModelo, string identificador = null, int nPessoas = 0)
        {
            if (objComanda is null || objComanda.ObjPedido is null)
                return;

            // The trimmed identifier is stored on both the tab and the order.
            if (identificador is not null)
                objComanda.Identificador_cmd = objComanda.ObjPedido.Identificador_ped = identificador.Trim();
            // Persons are stored only when above 0.
            if (nPessoas > 0)
                objComanda.Numero_pessoas_cmd = objComanda.ObjPedido.Numero_pessoas_ped = nPessoas;

            switch (impressaoModelo)
            {
                case Impressao.Conferencia:
                case Impressao.ConferenciaDividida:
                case Impressao.Pagamento:
                    if (objComanda.ObjPedido.possuiItens())
                    {
                        //Identifica que imprimiu a conferencia (Assim o Pdv nao altera o valor do item ficando em concerto com impressoras. O item tera valor alterado para enviar na KDS).
                        objComanda.ObjPedido.Conferencia_mesa_ped = 1;
                        pdvDAO.comandaConferenciaMesa(objComanda);
                    }

                    if (possuiImpressora())
                        this.imprimirConferenciaMesa(impressaoModelo);
                    break;
                case Impressao.Producao:
                    if (possuiImpressora())
                        this.imprimirProducao(this.getImpressora(),this.objComanda.ObjCliente, this.objComanda.ObjPedido, objComanda.ObjPedido.ObjItensC, true);
                    break;
                case Impressao.NaoImprime:
                    pdvDAO.comandaIdentifica(objComanda);
                    break;
                case Impressao.Bloqueia:
                case Impressao.Desbloqueia:
                    // Flips the flag and saves it.
                    objComanda.Bloqueada = !objComanda.Bloqueada;
                    pdvDAO.comandaBloqueia(objComanda);
                    notificar(Fase.ComandaExibeDados);
                    break;
                case Impressao.LocalAuth:
                    LocalAuth();
                    break;
            }
            // Couvert is checked after a person count is given, and the tab is redrawn when it is
            // sold.
            if (nPessoas > 0 && this.vendeCouvert())
                this.notificar(Fase.ComandaExibeDados);
        }

        /// <summary>
        /// async void: callers do not wait for it, and failures are shown through
        /// setMensagemObservador.
        /// </summary>
        protected async void LocalAuth()
        {
            try
            {
                var objLocalAuth = await API.APIWeltalor.getLocalAuth(this.objComanda.Cod_cmd.ToString());
                getImpressora().pdvLocalAuth(objComanda, objLocalAuth);
            }
            catch(Exception ex)
            {
                setMensagemObservador(ex.Message);
            }
        }

        protected virtual void imprimirConferenciaMesa(Impressao impressaoModelo)
        {
            // Split check when ConferenciaDividida is requested.
            this.getImpressora().pdvImprimeConferencia(objComanda.ObjPedido, objCliente, impressaoModelo == Impressao.ConferenciaDividida);
        }

        public void setImprimirComandas()
        {
            if(this.possuiImpressora())
                this.getImpressora().pdvTotaisComandas(pdvDAO.comandasAbertas());
        }

        public virtual void setSair()
        {
            // Resets silently, then notifies Sair only when the phase changed.
            this.inicializaSemNotificar();
            this.notificarDiferente(Fase.Sair);
        }
        #endregion
#pragma warning disable CA1002 // Não exponha listas genéricas
        #region Preparação Touch
        public List<GrupoTouch> getCategoriasTouch()
        {
            GrupoTouch t = null;
            // One row per product, grouped by group id in the first column.
            DataTable objDt = produtoDAO.windowsCardapio();

            List<GrupoTouch> objGrupos = new List<GrupoTouch>();
            List<GrupoTouch> objOutros = new List<GrupoTouch>();

            foreach (DataRow dr in objDt.Rows)
            {
                // Rows come grouped by group id, and a new GrupoTouch starts each time the id
                // changes.
                if (t == null || t.ObjGrupo.Id != Convert.ToInt32(dr[0].ToString()))
                {
                    t = new GrupoTouch();
                    t.ObjGrupo = grupo.retornaGrupo(dr, true);
                    t.ObjGrupo.Subgrupos = dr["subgrupos"].ToString();
                    // Category groups are returned; the others only serve as add-on groups and
                    // subgroups.
                    if (t.ObjGrupo.Categoria)
                        objGrupos.Add(t);
                    else
                        objOutros.Add(t);
                }
                t.addProduto(dr);
            }

            // Add-on groups are resolved only among the non-category groups.
            foreach (GrupoTouch c in objGrupos)
            {
                ordenaProdutos(c);
                encontraAdd(c, objOutros);
            }
            foreach (GrupoTouch cc in objOutros)
            {
                ordenaProdutos(cc);
                encontraAdd(cc, objOutros);
            }

            // Both lists are used to resolve subgroups.
            var objAllGrupos = objGrupos.Union(objOutros).ToList();
            foreach(var grupoAtual in objAllGrupos)
            {
                if (string.IsNullOrEmpty(grupoAtual.ObjGrupo.Subgrupos))
                    continue;

                var ids = grupoAtual.ObjGrupo.Subgrupos.Split(new char[] { '|' });
                // Subgroups are listed as ids separated by "|". Each one found is flagged as
                // category and subgroup.
                grupoAtual.ObjSubgrupos = objAllGrupos.Where(g => ids.Contains(g.ObjGrupo.Id.ToString())).ToList();
                grupoAtual.ObjSubgrupos.ForEach(x =>
                {
                    x.ObjGrupo.Categoria = true;
                    x.ObjGrupo.Subgrupo = true;
                });
            }

            // Any other setting keeps the query order.
            var listConfig = CustomControls.Configuracao.androidOrdemGrupo;
            switch (listConfig)
            {
                // The group of the day always comes first, then groups in the configured order.
                case "Nome": objGrupos = objGrupos.OrderByDescending(i => i.getDescricao() == GrupoTouch.getDoDia()).ThenBy(x => x.ObjGrupo.Nome).ToList(); break;
                case "Código": objGrupos = objGrupos.OrderByDescending(i => i.getDescricao() == GrupoTouch.getDoDia()).ThenBy(x => x.ObjGrupo.Id).ToList(); break;
                case "Ordem": objGrupos = objGrupos.OrderByDescending(i => i.getDescricao() == GrupoTouch.getDoDia()).ThenBy(x => x.ObjGrupo.Ordem).ToList(); break;
            }

            return objGrupos;
        }
        #endregion

        private void ordenaProdutos(GrupoTouch objGrupoTouch)
        {
            if (objGrupoTouch is null)
                return;
            // Any other setting keeps the current order.
            var listProd = CustomControls.Configuracao.androidOrdemProduto;
            switch (listProd)
            {
                case "Nome":
                    objGrupoTouch.ObjProdutos = objGrupoTouch.ObjProdutos.OrderBy(x => x.Descricao).ToList();
                    break;
                case "Código":
                    objGrupoTouch.ObjProdutos = objGrupoTouch.ObjProdutos.OrderBy(x => x.Codigo).ToList();
                    break;
                case "Ordem":
                    objGrupoTouch.ObjProdutos = objGrupoTouch.ObjProdutos.OrderBy(x => x.Ordem).ToList();
                    break;
            }
        }

        private void encontraAdd(GrupoTouch objGrupoTouch, List<GrupoTouch> listAdd)
        {
            // Groups listed in Grupos_add are looked up only among non-category groups. Missing or
            // duplicate ids are logged and skipped.
            if (objGrupoTouch.ObjGrupo.Grupos_add == string.Empty)
                return;

            objGrupoTouch.ObjGrupos = new List<GrupoTouch>();
            foreach (string g in objGrupoTouch.ObjGrupo.Grupos_add.Split(new char[] { '|' }))
            {
                int id = Convert.ToInt32(g);
                try
                {
                    // Single throws when no group or more than one group matches the id.
                    objGrupoTouch.ObjGrupos.Add(listAdd.Single(x => x.ObjGrupo.Id == id));
                }
                catch (Exception ex)
                {
                    BLL.Log.Append("LOG", "TOUCH SCREEN.txt", "Grupo " + id.ToString() + ": " + ex.Message);
                }
            }
        }
#pragma warning restore CA1002 // Não exponha listas genéricas

        #region Métodos Virtuais
        /// <summary>
        /// Sources the PDF screen reads; the budget movement is set only during setOrcamento.
        /// </summary>
        public virtual movimento getPDF_Movimento() { return this.objMovOrcamento; }
        public virtual pedido getPDF_Pedido() { return this.objComanda.ObjPedido; }
        public virtual cliente getPDF_Cliente() { return this.objCliente; }
        #endregion
    }
}
