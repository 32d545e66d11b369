using AcessoBD;
using BLL;
using static BLL.privilegios;
using CustomControls;
using Perifericos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CTRL
{
    /// <summary>
    /// Implements iSiTef so that it can pass itself as this to either card-terminal controller
    /// built in ControllerPagamentosIntegrados.
    /// </summary>
    public class ControlerCaixa : ControlerPDVTeclado, iSiTef
    {
        /// <summary>
        /// Ways of finishing a movement. imprimirComprovantes maps them as follows: Fechar only
        /// opens the drawer, CupomFiscal prints the fiscal receipt, CupomNaoFiscal and
        /// ImprimeDelivery print the non-fiscal receipt, and CF_CNF prints both.
        /// </summary>
        public enum finalizaConta
        {
            CupomFiscal, CupomNaoFiscal, CF_CNF, Fechar, ImprimeDelivery
        }

        /// <summary>
        /// Counts finalisations made after 9 o'clock since the last licence warning.
        /// verificaLicenca sets it back to 0 each time it shows the warning.
        /// </summary>
        private int licencaIntervalo;
        /// <summary>
        /// Set once in the constructor, so the day count does not change while the controller
        /// lives, even across midnight.
        /// </summary>
        private int licencaDiasRestantes;

        /// <summary>
        /// Both the constant and the property hold 6. UP compares the selected row index with the
        /// property to decide when to open the customer history.
        /// </summary>
        private const int idxMaxHistoricoCliente = 6;
        public int IdxMaxHistoricoCliente { get { return 6; } }

        /// <summary>
        /// num_abt_cx is the drawer-opening number that is stamped on each new movement, and it
        /// stays 0 until setNumeroAberturaCaixa runs. comandaCaixa is the register's own tab. When
        /// it is above 0, inicializaPDV opens that tab by default, and
        /// getImprimirProducaoFecharConta treats it as a tab that prints production at close.
        /// </summary>
        protected int num_abt_cx, numeroCaixa, numeroImpressoraCupom, comandaCaixa;

        public int Num_abt_cx { get { return num_abt_cx; } }

        /// <summary>
        /// Fine and interest rates passed to titulo.calculaValorAReceber when open titles are
        /// loaded and when a title is taken back out of the payment list.
        /// </summary>
        private decimal tituloMulta, tituloJuros;
        /// <summary>
        /// Device and printing switches taken from configuration. CUPOM alone decides whether a
        /// receipt printer exists for possuiImpressora, getImpressora and the drawer. TEF is set
        /// later in ControllerPagamentosIntegrados.
        /// </summary>
        protected bool NFCe, SATUsb, CUPOM, cupomProducaoImprimeFecharConta, cupomProducaoImprimeCaixa, SATFila, TEF;
        protected bool cupomSequenciaAtendimento, promocao;
        /// <summary>
        /// When true, each payment is written to storage as soon as it is added, a removed payment
        /// is deleted from storage, and mudaComanda reloads the tab's stored payments. Turning on
        /// instant transfers forces it to true.
        /// </summary>
        protected bool salvaPagamento;
        /// <summary>
        /// Currency used by the F9 key and by RIGHT. getMoedaF9 falls back to cash when it is null.
        /// </summary>
        protected moeda objMoedaF9;
        /// <summary>
        /// Active currencies in DAO order. Index 0 is used as the cash line for cash in and out,
        /// returns and cash refunds. setPagamentoCorrentista may append the customer-account
        /// currency at the end.
        /// </summary>
        protected List<moeda> objMoedas;
        /// <summary>
        /// Movement types offered without and with an order. The constructor narrows both lists in
        /// WELTALOR_FACIL mode.
        /// </summary>
        private List<tipo_movimento> objMovimentosSemPedido;
        public List<tipo_movimento> ObjMovimentosSemPedido { get { return objMovimentosSemPedido; } }
        private List<tipo_movimento> objMovimentosComPedido;
        public List<tipo_movimento> ObjMovimentosComPedido { get { return objMovimentosComPedido; } }
        /// <summary>
        /// Account classifications, addressed by position. setClassificacaoConta indexes it with
        /// the dialog's choice, and setPagamentoEntregador always takes element 0.
        /// </summary>
        private List<conta_classificacao> objClassificacaoConta;
        public List<conta_classificacao> ObjClassificacaoConta { get { return objClassificacaoConta; } set { objClassificacaoConta = value; } }
        /// <summary>
        /// Movement being built for the current tab. mudaComanda and setPagamentoEntregador replace
        /// it, while inicializaVariaveisCaixa creates one only when it is null.
        /// </summary>
        protected movimento objMovimento;
        /// <summary>
        /// Mode flags. Each setX method raises its own flag and inicializaVariaveisCaixa clears
        /// them all at once, except voltaComandaCaixa, which it sets to true, and
        /// pedidosPagosDefinitivo, which only inicializaPDV clears after signalling exit.
        /// </summary>
        private bool voltaComandaCaixa, desconto, troca, CCC, recebimentoCorrentista, depositaTroco, vale, devolucaoCorrentista,
                     crediario, recebimentoCrediario, creditoBloqueado, pagamentoFornecedor, pedidosPagos, pedidosPagosDefinitivo;

        /// <summary>
        /// Installment-credit settings: the first-purchase down-payment percentage, the
        /// early-payment discount percentage, and how many days in advance earn that discount.
        /// </summary>
        private int crediarioEntradaPrimeiraCompra, crediarioDesconto, crediarioDescontroDias;
        /// <summary>
        /// Minimum down payment. verificaCreditoCliente sets it only for a customer with no open
        /// titles. Initialisation resets it to 0, and setPagamento moves to installments once the
        /// total paid reaches it.
        /// </summary>
        private decimal crediarioEntrada;
        /// <summary>
        /// Null unless NF-Ce is configured. The cloud subclass is used when the register is set to
        /// issue through the cloud.
        /// </summary>
        protected ControlerNFCe objNFCe;
        public ControlerNFCe ObjNFCe { get { return objNFCe; } set { objNFCe = value; } }
        /// <summary>
        /// Null unless SAT is configured in USB or queue mode.
        /// </summary>
        protected ControlerSAT objSAT;
        /// <summary>
        /// Null unless ControllerPagamentosIntegrados enabled TEF.
        /// </summary>
        protected iTEF objSiTef;
        /// <summary>
        /// Saved movement shown in the paid-orders view. Every initialisation clears it, and while
        /// it is set showCapa returns false.
        /// </summary>
        private movimento objMovimentoPago;
        public movimento ObjMovimentoPago { get { return objMovimentoPago; } }

        /// <summary>
        /// PIX is true when any active currency is marked as an integrated payment. Only then is
        /// objPix created and its events wired.
        /// </summary>
        private bool PIX;
        private ControlerPagamento objPix;


        /// <summary>
        /// Shorthand for a controller that is not a totem.
        /// </summary>
        public ControlerCaixa(bool balanca, bool funcionario, int tempoPopupProduto) : this(balanca, funcionario, tempoPopupProduto, false)
        {
        }
        /// <summary>
        /// The order of steps matters. The currencies must be loaded before
        /// ControllerPagamentosIntegrados reads their flags. The type lists are filtered after
        /// that, and inicializaCompleto runs last, building the first movement with num_abt_cx
        /// still 0.
        /// </summary>
        public ControlerCaixa(bool balanca, bool funcionario, int tempoPopupProduto, bool totem) : base(balanca, funcionario, tempoPopupProduto)
        {
            configDAO.verificaCaixaDuplicado();
            numeroCaixa = Configuracao.num_cx;
            comandaCaixa = Configuracao.cmd_cx;
            numeroImpressoraCupom = Configuracao.caixa_num_impressora;

            salvaPagamento = Configuracao.caixaPagamentoParcial;

            //Fiscal
            NFCe = Configuracao.nfce;
            CUPOM = Configuracao.caixa_impressora_cupom;

            SATUsb = Configuracao.caixaSATUsb;
            SATFila = Configuracao.caixaSATFila;
            if (SATUsb || SATFila)
            {
                // When both SAT modes are configured, the USB argument becomes false and only the
                // queue argument is true.
                objSAT = new ControlerSAT(
                                          Configuracao.num_cx.ToString(), Configuracao.objUser, Configuracao.caixaSATCodigoAtivacao,
                                          Configuracao.caixaSATDiretorioMsg,
                                          SATUsb && !SATFila, SATFila
                                         );
            }
            if (NFCe)
            {
                objNFCe = Configuracao.caixa_nfce_nuvem ? new ControlerNFCeNuvem(Configuracao.num_cx) : new ControlerNFCe(Configuracao.num_cx);
            }

            tituloMulta = Configuracao.tituloMulta;
            tituloJuros = Configuracao.tituloJuros;

            crediarioEntradaPrimeiraCompra = Configuracao.crediarioEntradaPrimeiraCompra;
            crediarioDesconto = Configuracao.crediarioDescontoAntesVencimento;
            crediarioDescontroDias = Configuracao.crediarioDescontoAntesVencimentoDias;

            cupomProducaoImprimeFecharConta = Configuracao.caixa_imprime_producao_fechar_conta;
            cupomProducaoImprimeCaixa = Configuracao.caixa_imprime_producao_caixa;

            cupomSequenciaAtendimento = Configuracao.imprime_codigo_atendimento;

            // Loaded before any other DAO list because the next check and
            // ControllerPagamentosIntegrados both depend on it.
            objMoedas = caixaDAO.getMoedasAtivas();
            // At least one active currency is required: several operations use the first one as
            // cash.
            if (objMoedas.Count == 0)
            {
                throw new Exception("Todas as moedas estão desativadas!\nAtive pelo menos uma das moedas no retaguarda.");
            }
            objMoedaF9 = moedaDAO.retornaMoeda(Configuracao.caixa_moeda_f9.ToString());

            // Each list of movement types is stored whole here, and the WELTALOR_FACIL branch
            // below replaces them with filtered copies.
            objMovimentosComPedido = caixaDAO.getMovimentosComPedido();
            objMovimentosSemPedido = caixaDAO.getMovimentosSemPedido();

            objClassificacaoConta = caixaDAO.getClassificacaoContas();

            // Whole days remaining, truncated. A licence ending later today gives 0.
            licencaDiasRestantes = (int)Configuracao.usuarioDataTermino.Subtract(DateTime.Now).TotalDays;

            // Virtual, so subclasses may change how integrated payments are set up. It can also
            // override salvaPagamento, which was read above.
            ControllerPagamentosIntegrados(totem);
            // In this mode only the listed account and cash movement types stay available.
            if (Configuracao.WELTALOR_FACIL)
            {
                var movs = new int[] { (int)tipo_movimento.tipos.SaidaOutrasOp, (int)tipo_movimento.tipos.RecebimentoCorrentista,
                                        (int)tipo_movimento.tipos.ValeCorrentista, (int)tipo_movimento.tipos.DevolucaoCorrentista,
                                        (int)tipo_movimento.tipos.Sangria, (int)tipo_movimento.tipos.SuprimentoCaixa};

                // Filters through the public property and writes the result back to the field,
                // keeping only the types whose code is in movs.
                this.objMovimentosComPedido = this.ObjMovimentosComPedido.Where(m => movs.Contains(m.Cod_tipo_mov)).ToList();
                this.objMovimentosSemPedido = this.ObjMovimentosSemPedido.Where(m => movs.Contains(m.Cod_tipo_mov)).ToList();
            }
            inicializaCompleto();
        }

        /// <summary>
        /// Builds the card-terminal controller (standard manager or direct server connection) and
        /// the instant-transfer controller. The printer and the totem flag are fixed at this point.
        /// </summary>
        protected virtual void ControllerPagamentosIntegrados(bool totem)
        {

            // SITEF
            TEF = Configuracao.TEF && objMoedas.Any(x => x.SiTEF());
            if (TEF)
            {
                if (Configuracao.tefGerenciadorPadrao)
                {
                    // The standard-manager variant needs only the register number. The other
                    // variant also takes the server address, store id and supervisor code from
                    // configuration.
                    objSiTef = new ControllerGerenciadorPadrao(Configuracao.num_cx, this, getImpressora(), totem);
                }
                else
                { 
                    objSiTef = new ControllerSiTef(Configuracao.tefIpServidor, Configuracao.tefIdLoja, Configuracao.num_cx.ToString(), Configuracao.tefCodigoSupervisor, this, getImpressora(), totem);
                }
            }

            // PIX
            PIX = objMoedas.Any(x => x.PagamentoIntegrado);
            if (PIX)
            {
                objPix = new ControlerPagamento();
                // The three handlers below react to status changes, cancellations and print
                // requests from the transfer controller.
                objPix.OnPixStatusChanged += ObjPix_OnPixStatusChanged;
                objPix.OnPixDeleted += ObjPix_OnPixDeleted;
                objPix.OnPixPrinted += ObjPix_OnPixPrinted;
                // Integrated payments must be saved as they occur, so this overrides the
                // configured partial-payment option.
                salvaPagamento = true;
            }
        }

        /// <summary>
        /// Prints the transfer receipt when a printer exists. Any exception is swallowed, so a
        /// printing failure does not interrupt the payment flow.
        /// </summary>
        private void ObjPix_OnPixPrinted(movimento m, movimento_moeda mm)
        {
            try
            {
                if (!possuiImpressora())
                {
                    return;
                }

                getImpressora().caixaImprimePix(m);
            }
            catch { }
        }

        /// <summary>
        /// Reference comparison, which works because mudaComanda hands the same movement object to
        /// objPix.setMovimento.
        /// </summary>
        private void ObjPix_OnPixStatusChanged(movimento m, movimento_moeda mm)
        {
            // Events for movements other than the current one are ignored; the shared transfer
            // controller can outlive a movement.
            if (objMovimento != m)
            {
                return;
            }

            // Lets the screen refresh its totals for the paid transfer.
            notificar(Fase.PixPago);
        }

     

        private void ObjPix_OnPixDeleted(movimento m)
        {
            if (objMovimento != m)
            {
                return;
            }

            // Removes only the transfer line that the provider reported as cancelled, both in
            // memory and in storage.
            var rr = m.ObjListMovimentoMoeda.Find(i => i.Pix != null && i.Pix.isCanceled);
            // Find returns the first transfer line flagged as cancelled. A movement with no such
            // line is left untouched.
            if (rr == null)
            {
                return;
            }
            // The line is removed from memory and from storage whatever the value of
            // salvaPagamento.
            objMovimento.removePagamento(rr);
            caixaDAO.deletaMoeda(rr);
            notificar(Fase.PixDeletado);
        }
        /// <summary>
        /// Returns null when instant transfers are not enabled.
        /// </summary>
        public ControlerPagamento GetControlerPix()
        {
            return objPix;

        }

        public bool getPIX()
        {
            return PIX;

        }

        public bool getTEF()
        {
            return TEF;
        }

        /// <summary>
        /// For a prepaid tab, adding the item must not drive the prepaid balance below zero. A
        /// computed balance of -12.50 raises an error ending in "Falta R$ 12.50". Other tabs go
        /// straight to the base validation.
        /// </summary>
        protected override void vendeItemValidacao(iItemControler objItem)
        {
            if (objComanda.Prepaga)
            {
                var saldo = objMovimento.PrepagoNovoSaldo(objItem.getItens());
                if (saldo < 0)
                {
                    throw new Exception(string.Format("{0} {1} sem saldo.\r\nFalta R$ {2:0.00}", getTituloComanda(), objComanda.Cod_cmd, -saldo));
                }
            }
            base.vendeItemValidacao(objItem);
        }
        /// <summary>
        /// Raises desconto before reinitialising, because inicializaPDV treats it as an unfinished
        /// state that must reopen the same tab.
        /// </summary>
        protected override void inicializaParcial()
        {
            desconto = true;
            setInicializa();
        }
        /// <summary>
        /// Clears all register state first and then reinitialises the screen. Every operation calls
        /// it after it finishes or fails.
        /// </summary>
        protected void inicializaCompleto()
        {
            inicializaVariaveisCaixa();
            setInicializa();
        }
        protected void inicializaVariaveisCaixa()
        {
            // Every mode flag is cleared together. The movement is created only if missing, so a
            // movement in progress survives partial reinitialisation.
            troca = desconto = recebimentoCrediario = crediario = CCC = recebimentoCorrentista = depositaTroco = vale = creditoBloqueado = pagamentoFornecedor = pedidosPagos = devolucaoCorrentista = false;
            crediarioEntrada = 0.0m;
            // True makes the next inicializaPDV skip keeping the current tab and fall back to the
            // register's default tab.
            voltaComandaCaixa = true;

            if (objMovimento == null)
            {
                objMovimento = new movimento(num_abt_cx, "Caixa: " + numeroCaixa);
            }
            // Leaves the paid-orders view on every reset, so later display and printing methods
            // read objMovimento.
            objMovimentoPago = null;
        }

        /// <summary>
        /// Declining the reversal leaves the register open.
        /// </summary>
        public override void setSair()
        {
            // Exit is allowed only after pending card transactions are reversed or none exist.
            if (TEF && objMovimento.SiTEF_Pendente())
            {
                if (SiTEF_ConfirmaExtorno())
                {
                    base.setSair();
                }


            }
            else
            {
                base.setSair();
            }
        }

        /// <summary>
        /// Returns the employee logged in on the base controller.
        /// </summary>
        public cliente getOperadorCaixa()
        {
            return objFuncLogin;
        }

        /// <summary>
        /// Asks the operator and, on yes, asks the card controller to reverse the pending
        /// transactions. The return value tells callers whether they may go on.
        /// </summary>
        private bool SiTEF_ConfirmaExtorno()
        {
            if (objObservador.confirma("Aviso", "Existem transações TEF pendentes!\r\n\r\nConfirma o estorno?"))
            {
                objSiTef.setEstorna();
                return true;
            }
            return false;
        }
        protected override void inicializa()
        {
            // With card transactions pending, initialisation stops until they are reversed.
            // Declining leaves the state as it was.
            if (TEF && objMovimento.SiTEF_Pendente())
            {
                if (objObservador.confirma("Aviso", "Existem transações TEF pendentes!\r\n\r\nConfirma o estorno?"))
                {
                    objSiTef.setEstorna();
                }
            }
            else
            {
                base.inicializa();
            }
        }

        /// <summary>
        /// Chooses which tab to open after a reset: the register's default tab, the current tab
        /// when unfinished state would be lost, or the base start screen when comanda stays null.
        /// </summary>
        protected override void inicializaPDV()
        {
            string comanda = null;
            if (comandaCaixa > 0)
            {
                comanda = comandaCaixa.ToString();
            }
            // After closing, the register goes back to the same tab only when unsaved payments or
            // an unfinished discount, account or credit state would otherwise be lost.
            if (!voltaComandaCaixa && objComanda != null && objComanda.Cod_cmd > 0 && objMovimento.Cod_mov == 0)
            {
                // The && binds tighter than ||. With salvaPagamento on, stored payments do not
                // hold the tab, and only desconto, CCC, devolucaoCorrentista or crediario keep it.
                if (!salvaPagamento && objMovimento.existePagamento() || (desconto || CCC || devolucaoCorrentista || crediario))
                {
                    comanda = objComanda.Cod_cmd.ToString();
                }
            }
            // Runs after the tab number has been captured, because it clears the flags that the
            // decision reads.
            inicializaVariaveisCaixa();
            // Reset after initialisation, so only the first PDV initialisation after setup opens
            // the register's default tab.
            voltaComandaCaixa = false;

            // Sent with pedidosPagos already cleared by the reset, so the screen leaves the
            // paid-orders view.
            notificar(Fase.PedidosPagos);
            if (comanda == null)
            {
                base.inicializaPDV();
            }
            else
            {
                setComanda(comanda, false, null, true, false, null);
            }
            // With definitive paid-orders view, leaving is signalled once and the flag is cleared.
            if (notificaSIM && pedidosPagosDefinitivo)
            {
                pedidosPagosDefinitivo = false;
                notificarDiferente(Fase.Sair);
            }
        }

        /// <summary>
        /// Deleting any item removes the total discount and clears desconto, so a discount must be
        /// applied again after the items change.
        /// </summary>
        public override void itemDeletadoSucesso(bool alt_del)
        {
            desconto = false;
            objComanda.ObjPedido.setRemoveDescontoTotal();
            // An empty order on a normal tab drops all payments held in memory. Prepaid tabs keep
            // their balance.
            if (!objComanda.ObjPedido.possuiItens() && !objComanda.Prepaga)
            {
                objMovimento.ObjListMovimentoMoeda = new List<movimento_moeda>();
            }
            // Refreshes the payment totals without changing phase, then selecionaFase picks the
            // phase from the new state.
            notificarSemMudar(Fase.RefreshTotaisPagamento);
            selecionaFase();
            notificar();
        }

        /// <summary>
        /// Only a payment line that belongs to the current movement can be deleted. A card-terminal
        /// line triggers a reversal prompt, a transfer line is cancelled remotely, and any other
        /// line is removed directly.
        /// </summary>
        protected void deletaPagamento(object obj)
        {
            if (obj is movimento_moeda)
            {
                // Recorded before the checks, so it also points at the rejected object when the
                // payment is not found.
                objItemManipulado = (iItemPdv)obj;
                var m = (movimento_moeda)obj;
                if (objMovimento.ObjListMovimentoMoeda.Contains(m))
                {
                    // The line is not removed here. The operator is only asked to reverse the
                    // pending terminal transactions.
                    if (TEF && m.ObjMoeda.SiTEF())
                    {
                        SiTEF_ConfirmaExtorno();
                    }
                    else if (PIX && m.Pix != null)
                    {
                        // A paid transfer needs confirmation and privileged authorisation before
                        // cancelling, because the money is not returned automatically.
                        if (m.Pix.isPaid())
                        {
                            if (!objObservador.confirma("", "Confirma o cancelamento do pagamento?\n\nO estorno deve ser feito manualmente."))
                            {
                                return;
                            }

                            if (!autorizaFuncionario(privilegiosIndex.CX_cancelar_compra))
                            {
                                return;
                            }
                        }

                        // The line stays in the movement. ObjPix_OnPixDeleted removes it once the
                        // provider reports the cancellation.
                        objPix.PixCancel(m);
                        notificar(Fase.PixPendente);
                    }
                    else
                    {
                        // A plain payment is removed at once, and from storage only when payments
                        // are saved as they are made.
                        objMovimento.removePagamento(m);
                        if (salvaPagamento)
                        {
                            caixaDAO.deletaMoeda(m);
                        }

                        notificar(Fase.RefreshTotaisPagamento);
                        // Removing a customer-account payment resets the partial mode, because the
                        // account discount applied with it must be undone.
                        if (m.ObjMoeda.Correntista())
                        {
                            inicializaParcial();
                        }
                        else if (objMovimento.ObjListMovimentoMoeda.Count == 0 && getPesquisaProduto())
                        {
                            // Once the last payment is gone and product search is allowed again,
                            // the screen returns to product entry.
                            notificar(Fase.Produto);
                        }
                        else if (vale)
                        {
                            // For a voucher, the credit check is rerun with the smaller amount
                            // still paid, which also updates creditoBloqueado.
                            verificaCreditoCliente(getTotalPago());
                        }
                    }
                }
                else
                {
                    // Reached when the line was already removed, for example by a second delete on
                    // the same row.
                    setMensagem("PAGAMENTO NÃO EXISTE");
                    notificar();
                }
            }
            else
            {
                setMensagem("PAGAMENTO NÃO EXISTE");
                notificar();
            }
        }



        /// <summary>
        /// Shows an error and stops when no card controller exists. Otherwise it registers the
        /// screen observer with the drawer-opening number and adds the interactive event handler.
        /// </summary>
        public void setSiTEF_EventHandler_Iterativo(EventHandler e)
        {
            if (objSiTef == null)
            {
                objObservador.mensagem("Erro", "TEF não configurado!", true);
                return;
            }
            objSiTef.adicionaObservador(objObservador, num_abt_cx);
            objSiTef.addEventHandlerInterativo(e);
        }

        /// <summary>
        /// Runs the terminal's administrative function. Any exception, including one from an unset
        /// controller, is shown as an error message instead of propagating.
        /// </summary>
        public void setSiTEF_Gerencial()
        {
            try
            {
                objSiTef.setGerencial();
            }
            catch (Exception exc)
            {
                objObservador.mensagem("Erro", exc.Message, true);
            }
        }

        /// <summary>
        /// Reverses the card transactions held in the movement and then performs a partial reset,
        /// which keeps the same tab open.
        /// </summary>
        public void SiTef_inicializaParcial()
        {
            objMovimento.SiTEF_Estorna();
            inicializaParcial();
        }
        /// <summary>
        /// The order is required: mudaComanda replaces objMovimento, so the payment list can only
        /// be attached after it. Closing with Fechar is upgraded to a fiscal receipt when the
        /// movement reports card-terminal payments.
        /// </summary>
        public void SiTef_FinalizaConta(comanda objComanda, List<movimento_moeda> objListPagamentos)
        {
            mudaComanda(objComanda);
            objMovimento.ObjListMovimentoMoeda = objListPagamentos;
            setFinalizaConta(finalizaConta.Fechar);
        }

      
        /// <summary>
        /// Hides the cover screen while a paid movement is being viewed.
        /// </summary>
        protected override bool showCapa()
        {
            return base.showCapa() && objMovimentoPago == null;
        }

        /// <summary>
        /// A certificate warning, when NF-Ce asks for one, takes priority over the licence. For the
        /// licence, 3 days gives "Faltam 3 dias", 1 gives the singular message, and 0 or fewer
        /// gives "Hoje termina a licença".
        /// </summary>
        public string getLicencaMensagem()
        {
            if (ObjNFCe != null && ObjNFCe.AvisaValidade)
            {
                return string.Format("Faltam {0} para o certificado digital vencer!\nFaça a renovação do certificado digital.", ObjNFCe.CertificadoDiasValidade);
            }
            return licencaDiasRestantes > 1 ?
                   "Faltam " + licencaDiasRestantes + " dias para o termino da licença!" +
                             "\r\n\r\nEntre em contato com o representante do sistema!"
                 : licencaDiasRestantes == 1 ?
                   "Falta 1 dia para o termino da licença!" +
                             "\r\n\r\nEntre em contato com o representante do sistema!"
                 :
                   "Hoje termina a licença!" +
                             "\r\n\r\nEntre em contato com o representante do sistema!";
        }

        /// <summary>
        /// True while the movement has no payment at all.
        /// </summary>
        public override bool getNaoRecebimento()
        {
            return !objMovimento.existePagamento();
        }

        public string getDivideConta(int numero)
        {
            // No guard against a zero divisor, so callers must pass at least 1.
            return (getTotal() / numero).ToString("0.00");
        }

        /// <summary>
        /// Null unless SAT is configured.
        /// </summary>
        public ControlerSAT getSAT()
        {
            return objSAT;
        }

        /// <summary>
        /// Production is printed when items are sent only if it is not deferred to closing, so the
        /// two moments never both print.
        /// </summary>
        protected override bool getImprimirCupomProducao()
        {
            return base.getImprimirCupomProducao() && !getImprimirProducaoFecharConta();
        }
        /// <summary>
        /// Example with comandaCaixa 99 and deliveryComanda 500: tabs 99 and 600 print at close
        /// whatever the setting, while tab 10, not waiting, follows
        /// cupomProducaoImprimeFecharConta. A deliveryComanda of 0 or less turns the delivery
        /// threshold off.
        /// </summary>
        protected bool getImprimirProducaoFecharConta()
        {
            if (objComanda != null && base.getImprimirCupomProducao())
            {
                // Register, waiting and delivery tabs above the delivery threshold always print
                // production at close; other tabs follow the close-account setting.
                return (objComanda.Cod_cmd != comandaCaixa && !objComanda.EmEspera
                        && (deliveryComanda <= 0 || objComanda.Cod_cmd <= deliveryComanda)) ?
                    cupomProducaoImprimeFecharConta
                    : true;
            }
            return false;
        }

        /// <summary>
        /// Product entry is blocked in every special mode and after a total discount. It is also
        /// blocked while payments exist that have not been saved, so items cannot change under
        /// payments held only in memory.
        /// </summary>
        public override bool getPesquisaProduto()
        {
            return !(crediario || recebimentoCrediario || CCC || devolucaoCorrentista || recebimentoCorrentista ||
                     vale || pagamentoFornecedor || pedidosPagos || desconto || (!salvaPagamento && objMovimento.existePagamento()));
        }

        /// <summary>
        /// Hides the total during an account receipt with no debt, which is a pure deposit, and
        /// once payment is complete.
        /// </summary>
        public override bool getExibeTotal()
        {
            return (recebimentoCorrentista && objCliente.Saldo >= 0) || faseAtual == Fase.PagamentoCompleto ? false : true;
        }

        /// <summary>
        /// Items cannot be changed while a paid movement is being viewed.
        /// </summary>
        public override bool getExibeImutavel()
        {
            return !pedidosPagos;
        }

        /// <summary>
        /// A delivery reprint is offered only for numbered orders, taken from the paid movement or
        /// from the current tab depending on the view.
        /// </summary>
        public override bool getExibeImprimeDelivery()
        {

            return pedidosPagos ?
                    ObjMovimentoPago.ObjPedido.Num_seq_ped > 0
                    :
                    objComanda.ObjPedido.Num_seq_ped > 0;
        }

        /// <summary>
        /// The close button appears for a finished cash sale, an account deposit, a partial account
        /// or credit receipt, or a supplier payment that already has a payment.
        /// </summary>
        public override bool getExibeFechamento()
        {
            return getExibeFechamentoAVista() ||
                   correntistaDeposito() ||
                   correntistaPagamentoParcial() ||
                   (pagamentoFornecedor && objMovimento.existePagamento());
        }
        /// <summary>
        /// Quotes are offered only while the movement is still a plain sale.
        /// </summary>
        public bool getExibeOrcamento()
        {
            return objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.SaidaVenda;
        }

        public bool getPodeDescontoTotal()
        {
            return (recebimentoCorrentista || vale || pedidosPagos || pagamentoFornecedor) ? false : true;
        }

        /// <summary>
        /// An exchange can be started once per movement, only on a cash sale with no payments yet
        /// and something still owed.
        /// </summary>
        public bool getPodeTroca()
        {
            return !troca && objMovimento.isAVista() && !objMovimento.existePagamento() && getSubTotal() > 0;
        }

        public bool getEquipamentoFiscal()
        {
            return NFCe || SATUsb || SATFila;
        }

        /// <summary>
        /// True when configuration allows only fiscal receipts, with plain closing and account
        /// charges both turned off.
        /// </summary>
        public bool getApenasFiscal()
        {
            return !Configuracao.caixaFechar && !Configuracao.caixaCC && (Configuracao.caixaNF || Configuracao.caixaNFCC);
        }

        /// <summary>
        /// Needs a fiscal device. The movement tested is the paid one in the paid-orders view and
        /// the current one otherwise.
        /// </summary>
        public bool getExibeNotaFiscal()
        {
            if (getEquipamentoFiscal())
            {
                if (pedidosPagos)
                {
                    if (ObjMovimentoPago.getNotaFiscal())
                    {
                        return true;
                    }
                }
                else if (objMovimento.getNotaFiscal())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The CPF typed on the order wins. Next comes the customer's stored document if it
        /// validates. The paid-orders view always returns an empty string.
        /// </summary>
        public string getCPFCliente()
        {
            if (!pedidosPagos)
            {
                if (objMovimento != null && objMovimento.ObjPedido != null && !string.IsNullOrEmpty(objMovimento.ObjPedido.Cpf_cnpj))
                {
                    return objMovimento.ObjPedido.Cpf_cnpj;
                }
                if (objCliente != null && Validar.CPF_CNPJ(objCliente.Cpf_cli))
                {
                    return objCliente.Cpf_cli;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A prepaid sale tab accepts payments even with nothing owed, which tops up its balance.
        /// Otherwise the mode decides, and a plain sale needs a positive remaining balance.
        /// </summary>
        public bool podePagamentos()
        {
            if (objComanda != null && objComanda.Prepaga && objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.SaidaVenda)
                return true;

            return ((getSubTotal() > 0 && !devolucaoCorrentista && !pedidosPagos) ||
                    (recebimentoCorrentista && (objCliente.Saldo >= 0 || getSubTotal() > 0)) ||
                    vale || pagamentoFornecedor ||
                    (recebimentoCrediario && getSubTotal() > 0) || troca || crediario
                   ) ?
                true
                :
                false;
        }

        /// <summary>
        /// Extra movements are offered only on a plain sale or a non-refund exchange, never in an
        /// account, credit, supplier or paid-orders mode.
        /// </summary>
        public bool podeMovimentos()
        {
            return (troca && getTotal() < 0) ||
                   crediario || recebimentoCrediario || CCC || devolucaoCorrentista || recebimentoCorrentista || pagamentoFornecedor || pedidosPagos ?
                    false : true;
        }
        
        /// <summary>
        /// An account receipt for a customer whose balance is zero or positive only adds credit.
        /// </summary>
        private bool correntistaDeposito()
        {
            return recebimentoCorrentista && objCliente.Saldo >= 0;
        }
        /// <summary>
        /// Example: a debt of 100 with 40 paid leaves 60 owed, so the receipt counts as partial.
        /// The same rule applies to installment receipts.
        /// </summary>
        private bool correntistaPagamentoParcial()
        {
            return (recebimentoCorrentista && objCliente.Saldo < 0 && getSubTotal() > 0 && getTotalPago() > 0) ||
                   (recebimentoCrediario && objCliente.Saldo < 0 && getSubTotal() > 0 && getTotalPago() > 0) ?
                   true
                   :
                   false;
        }

        public iItemPdv getLastPagamento()
        {
            return objMovimento.getLastPagamento();
        }
        /// <summary>
        /// Lines for the change area. Account deposit example: a balance of 20 makes the total -20,
        /// and paying 50 gives a subtotal of -70, shown as a new balance of 70. For a voucher, a
        /// balance of 100 with 30 paid shows 70. Returns show nothing.
        /// </summary>
        public List<iItemPdv> getItemTroco()
        {
            if (devolucaoCorrentista)
            {
                return null;
            }
            else if (correntistaDeposito())
            {
                return new List<iItemPdv>() { new movimento_moeda("Novo Saldo", -getSubTotal()) };
            }
            else if (vale)
            {
                return new List<iItemPdv>() { new movimento_moeda("Novo Saldo", objCliente.Saldo - getTotalPago()) };
            }
            else if (recebimentoCorrentista && depositaTroco)
            {
                return new List<iItemPdv>() { new movimento_moeda("Novo Saldo", getTroco()) };
            }
            else if (CCC)
            {
                List<iItemPdv> l = new List<iItemPdv>();
                // The account summary appears only when something was charged to the account.
                // Change lines are added only if other currencies were used too.
                var totalMarcado = objMovimento.ObjListMovimentoMoeda.Where(mm => mm.ObjMoeda.Correntista()).Sum(mm => mm.Valor);
                if (totalMarcado > 0)
                {
                    if (objMovimento.ObjListMovimentoMoeda.Where(mm => !mm.ObjMoeda.Correntista()).Sum(mm => mm.Valor) > 0)
                    {
                        l.Add(new movimento_moeda("Troco", getTroco()));
                        l.Add(new textoLivre(string.Empty));
                        l.Add(new movimento_moeda(mensagem + "         Marcado", totalMarcado));
                    }
                    l.Add(new movimento_moeda(mensagem + "           Saldo", objCliente.Saldo));
                    l.Add(new movimento_moeda(mensagem + "      Novo Saldo", novoSaldoCliente(totalMarcado)));

                    l.Add(new textoLivre(objMovimento.getDescricaoMovimento()));
                    l.Add(new textoLivre(objMovimento.ObjCliente.Cod_cli + " - " + objMovimento.ObjCliente.Nome_cli));
                    l.Add(new textoLivre("Ultimo Pagamento: " + util.FormtaDataTela(objMovimento.ObjCliente.Ultimo_pagamento)));
                    l.Add(new textoLivre("Saldo Disponível: " + objMovimento.ObjCliente.getSaldoDisponivel().ToString("0.00")));
                    return l;
                }
            }
            // Default line, including for CCC when nothing was charged to the account.
            return new List<iItemPdv>() { new movimento_moeda("Troco", getTroco()) };
        }
       
        /// <summary>
        /// The account currency is excluded because it is chosen through setPagamentoCorrentista,
        /// not from the currency list.
        /// </summary>
        public List<moeda> getMoedas ()
        {
            return objMoedas.Where(m => !m.Correntista()).ToList();
        }

        /// <summary>
        /// Builds the total block of an order: the product total, the discount or surcharge when
        /// one is set, and the service charge when paid. The final Total line is added only when
        /// there is more than the product line.
        /// </summary>
        private List<iItemPdv> getItensTotal(pedido objPedido)
        {
            List<iItemPdv> l = new List<iItemPdv>();
            l.Add(new movimento_moeda("Total Produtos", objPedido.getTotalProdutos()));
            if (!string.IsNullOrEmpty(objPedido.Tipo_alt_ped))
            {
                l.Add(new movimento_moeda(objPedido.getAlteracaoDesc(), objPedido.Valor_alt_ped));
            }
            if (servicoPaga)
            {
                l.Add(new movimento_moeda("Serviço", objPedido.getServico()));
            }
            if (l.Count > 1)
            {
                l.Add(new movimento_moeda("Total", objPedido.getTotalConta()));
            }
            return l;
        }
        public List<iItemPdv> getItensDescontoTotal()
        {
            return getItensTotal(objComanda.ObjPedido);
        }
        /// <summary>
        /// Shown once a payment exists, a total discount was made, or an account charge is in
        /// progress. It lists the total block followed by every payment line.
        /// </summary>
        public List<iItemPdv> getItensTotaisPagamentos()
        {
            List<iItemPdv> l = new List<iItemPdv>();
            if (objMovimento.ObjListMovimentoMoeda.Count > 0 || desconto || CCC)
            {
                l.AddRange(getItensDescontoTotal());
                l.AddRange(objMovimento.ObjListMovimentoMoeda);
            }
            return l;
        }
        /// <summary>
        /// Null in receipt, voucher and supplier modes, which use their own lines. Here
        /// totalMarcado is a flag: during an account charge with money paid in other currencies,
        /// getItemTroco shows the summary, so the total block is left out.
        /// </summary>
        public List<iItemPdv> getItensTotal()
        {
            if (recebimentoCrediario || recebimentoCorrentista || vale || pagamentoFornecedor)
            {
                return null;
            }
            List<iItemPdv> l = new List<iItemPdv>();
            var totalMarcado = CCC && objMovimento.ObjListMovimentoMoeda.Where(mm => !mm.ObjMoeda.Correntista()).Sum(mm => mm.Valor) > 0;
            if (!desconto && !totalMarcado)
            {
                l.AddRange(getItensTotal(objComanda.ObjPedido));
            }
            // For an account return, shows the difference when another currency was also used,
            // then the balance and the balance plus the returned amount.
            if (devolucaoCorrentista)
            {
                var d = getSubTotal();
                if (totalMarcado)
                {
                    l.Add(new movimento_moeda(mensagem + "      Diferença", d));
                }
                l.Add(new movimento_moeda(mensagem + "           Saldo", objCliente.Saldo));
                l.Add(new movimento_moeda(mensagem + "Novo Saldo", novoSaldoCliente(d)));
            }
            return l;
        }
        private decimal novoSaldoCliente(decimal totalMarcado)
        {
            // In account mode the charged amount lowers the balance; in a return it raises it.
            return CCC ? objCliente.Saldo - totalMarcado : objCliente.Saldo + totalMarcado;
        }

        public void zerarContador()
        {
            caixaDAO.zerarContador();
        }

        /// <summary>
        /// Null without a customer. The total block is included only in the normal view before any
        /// payment, followed by the instalment total and each title.
        /// </summary>
        private List<iItemPdv> getItensTitulos(cliente objCliente)
        {
            if (objCliente == null)
            {
                return null;
            }
            List<iItemPdv> l = new List<iItemPdv>();
            if (!pedidosPagos && !objMovimento.existePagamento())
            {
                l.AddRange(getItensTotal());
            }
            l.Add(new movimento_moeda("Total Parcelado", objCliente.getTotalTitulos()));
            l.AddRange(objCliente.ObjTitulos.Cast<titulo>().ToList());
            return l;
        }
        public List<iItemPdv> getItensTitulos()
        {
            return getItensTitulos(objCliente);
        }
        /// <summary>
        /// Builds the descriptive lines of a movement from its type: address for a sale with a
        /// customer, account data for account types, the down payment and overdue titles for credit
        /// awaiting approval, selected titles and payments for an installment receipt, and the
        /// payee for a supplier payment.
        /// </summary>
        private List<iItemPdv> getItensCliente(movimento objMovimento)
        {
            List<iItemPdv> l = new List<iItemPdv>();
            if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.SaidaVenda && objMovimento.ObjCliente != null)
            {
                //cliente
                l.Add(new textoLivre(objMovimento.getDescricaoMovimento()));
                l.Add(new textoLivre(objMovimento.ObjCliente.Cod_cli + " - " + objMovimento.ObjCliente.Nome_cli));
                l.Add(new textoLivre("Tel.: " + util.FormataTelefone(objMovimento.ObjCliente.Tel_cli)));
                l.Add(new textoLivre(objMovimento.ObjCliente.Endereco_cli + ", " + objMovimento.ObjCliente.Num_end_cli));
                l.Add(new textoLivre(objMovimento.ObjCliente.Bairro_cli + " - " + objMovimento.ObjCliente.Cidade_cli + " - " + objMovimento.ObjCliente.Estado_cli));
                l.Add(new textoLivre("CEP: " + objMovimento.ObjCliente.Cep_cli));
            }
            else if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.SaidaOutrasOp ||
                     objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.RecebimentoCorrentista ||
                     objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.ValeCorrentista ||
                     objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.DevolucaoCorrentista)
            {
                l.Add(new textoLivre(objMovimento.getDescricaoMovimento()));
                l.Add(new textoLivre(objMovimento.ObjCliente.Cod_cli + " - " + objMovimento.ObjCliente.Nome_cli));
                l.Add(new textoLivre("Ultimo Pagamento: " + util.FormtaDataTela(objMovimento.ObjCliente.Ultimo_pagamento)));
                l.Add(new textoLivre("Saldo Disponível: " + objMovimento.ObjCliente.getSaldoDisponivel().ToString("0.00")));
                if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.ValeCorrentista)
                {
                    // A drawer-opening number of 0, set by setVale when cash stayed in the drawer,
                    // prints the "did not leave" line.
                    l.Add(new textoLivre(objMovimento.Num_abt_cx == 0 ?
                                                            ">> Dinheiro NÃO saiu da gaveta <<" :
                                                            ">> Dinheiro saiu da gaveta <<"
                                        )
                    );
                }
                else
                {
                    l.Add(new textoLivre(string.Empty));
                }
                l.Add(new textoLivre(string.Empty));
            }
            else if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.CrediarioAguardandoAprovacao)
            {
                l.Add(new textoLivre(objMovimento.getDescricaoMovimento()));
                l.Add(new textoLivre(objMovimento.ObjCliente.Cod_cli + " - " + objMovimento.ObjCliente.Nome_cli));
                if (crediarioEntrada > 0)
                {
                    l.Add(new textoLivre("Entrada >= " + crediarioEntrada.ToString()));
                }
                l.Add(new textoLivre("Saldo Disponível: " + objMovimento.ObjCliente.getSaldoDisponivel().ToString()));
                if (creditoBloqueado)
                {
                    l.Add(new textoLivre(mensagem.ToString()));
                    // Only overdue titles are listed, after the message explaining the block.
                    l.AddRange(objMovimento.ObjCliente.ObjTitulos.Where(i => i.Situacao == titulo.situacaoFinanceira.Vencido).ToList().Cast<titulo>().ToList());
                }
            }
            else if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.RecebimentoCrediario)
            {
                l.Add(new textoLivre(objMovimento.getDescricaoMovimento()));
                l.Add(new textoLivre(objMovimento.ObjCliente.Cod_cli + " - " + objMovimento.ObjCliente.Nome_cli));
                l.AddRange(objMovimento.ObjCliente.ObjTitulos.Cast<titulo>().ToList());
                // Sums the altered value of the open titles, without fine or interest. The "to be
                // paid" total below comes from the movement instead.
                l.Add(new movimento_moeda("Total em aberto", objMovimento.ObjCliente.ObjTitulos.Sum(t => t.Vlr_alterado_t)));
                l.Add(new textoLivre(string.Empty));
                if (pedidosPagos)
                {
                    l.Add(new textoLivre(objMovimento.ObjTitulosPagos.Count > 1 ? "Parcelas pagas:" : "Parcela paga:"));
                }
                else
                {
                    l.Add(new textoLivre(objMovimento.ObjTitulosPagos.Count > 1 ? "Parcelas a serem pagas:" : "Parcela a ser paga:"));
                }
                l.AddRange(objMovimento.ObjTitulosPagos.Cast<titulo>().ToList());
                l.Add(new movimento_moeda("Total a ser pago", objMovimento.getTotalParcelasPagas()));
                l.AddRange(objMovimento.ObjListMovimentoMoeda.Cast<movimento_moeda>().ToList());
            }
            else if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.PagamentoFornecedor && objMovimento.ObjCliente != null)
            {
                l.Add(new textoLivre("Pagamento Fornecedor " + objMovimento.ObjCliente.Nome_responsavel));
                l.Add(new textoLivre(objMovimento.ObjCliente.Nome_cli));
                l.Add(new textoLivre(string.Empty));
            }
            return l;
        }
        /// <summary>
        /// In account receipt and voucher modes, the customer's recent history and current balance
        /// are added after the descriptive lines.
        /// </summary>
        public List<iItemPdv> getItensCliente()
        {
            List<iItemPdv> l = getItensCliente(objMovimento);
            if (recebimentoCorrentista || vale)
            {
                l.AddRange(getHistoricoCliente(null));
                l.Add(new movimento_moeda("Saldo", objCliente.Saldo));
            }
            return l;
        }
        /// <summary>
        /// Returns null outside account receipts and vouchers. A movement argument only supplies
        /// its code to the DAO lookup, and any other object is treated as code 0.
        /// </summary>
        public List<iItemPdv> getHistoricoCliente(object objMovimento)
        {
            if (recebimentoCorrentista || vale)
            {
                List<iItemPdv> l = new List<iItemPdv>();
                int codMov = 0;
                if (objMovimento != null)
                {
                    if (objMovimento is movimento)
                    {
                        codMov = ((movimento)objMovimento).Cod_mov;
                    }
                }

                var list = caixaDAO.getHistoricoCliente(objCliente.Cod_cli, codMov);
                // History is added in reverse order of what the DAO returns.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    l.Add(list[i]);
                }
                return l;
            }
            return null;
        }

        /// <summary>
        /// Loads the details of a history row on demand: items and payments for a movement, or the
        /// movement behind a title, fetched by its document number. Each row is then marked for
        /// read-only display.
        /// </summary>
        public List<iItemPdv> getHistoricoClienteItens(object obj)
        {
            movimento objMovimento = null;
            if (obj is movimento)
            {
                objMovimento = (movimento)obj;
                // The item list is fetched only the first time. Later calls reuse what is already
                // in memory.
                if (objMovimento.ObjPedido.ObjItensC == null)
                {
                    objMovimento.ObjPedido.ObjItens = caixaDAO.getHistoricoItens(objMovimento.ObjPedido.Num_seq_ped);
                }

                if (objMovimento.ObjListMovimentoMoeda == null)
                {
                    objMovimento.ObjListMovimentoMoeda = caixaDAO.getHistoricoMoedas(objMovimento.Cod_mov);
                }
            }
            else if (obj is titulo)
            {
                var t = (titulo)obj;
                if (t.ObjMovimento == null)
                {
                    t.ObjMovimento = caixaDAO.getMovimento(1, t.Documento_t);
                }
                objMovimento = t.ObjMovimento;
            }
            if (objMovimento != null)
            {
                var l = getItens(objMovimento.ObjPedido);
                l.AddRange(objMovimento.ObjListMovimentoMoeda.Cast<movimento_moeda>().ToList());
                l.ForEach(i => i.is_iItemPdv_Consulta());
                return l;
            }
            return null;
        }


        /// <summary>
        /// The paid-orders view is laid out in this order: integration orders, the movement itself,
        /// terminal transactions, items and totals, the account charge, payments (except for
        /// installment receipts), balance or titles, then customer lines.
        /// </summary>
        public override List<iItemPdv> getItens()
        {
            if (pedidosPagos)
            {
                var l = new List<iItemPdv>();
                if (ObjMovimentoPago != null && ObjMovimentoPago.ObjPedido.PedidosIntegrador != null)
                    l.AddRange(ObjMovimentoPago.ObjPedido.PedidosIntegrador.Select(p => new textoLivre(p.ToString())));

                l.Add(ObjMovimentoPago);
                if (TEF && objMovimentoPago.SiTEF())
                {
                    l.AddRange(sitefDAO.Transacoes(objMovimentoPago));
                }
                if (objMovimentoPago.ObjPedido.possuiItens())
                {
                    l.AddRange(getItens(objMovimentoPago.ObjPedido));
                    l.AddRange(getItensTotal(objMovimentoPago.ObjPedido));
                }
                if (objMovimentoPago.isCorrentista())
                {
                    l.Add(new movimento_moeda("Marcado", objMovimentoPago.Valor_movimento));
                }
                if (objMovimentoPago.ObjListMovimentoMoeda != null
                    && objMovimentoPago.Cod_tipo_mov != (int)tipo_movimento.tipos.RecebimentoCrediario)
                {
                    l.AddRange(objMovimentoPago.ObjListMovimentoMoeda.Cast<iItemPdv>().ToList());
                }
                if (objMovimentoPago.isCorrentista())
                {
                    l.Add(new movimento_moeda("Saldo", objMovimentoPago.Valor1));
                }
                else if (objMovimentoPago.Cod_tipo_mov == (int)tipo_movimento.tipos.CrediarioAguardandoAprovacao)
                {
                    l.AddRange(getItensTitulos(objMovimentoPago.ObjCliente));
                }
                if (objMovimentoPago.ObjCliente != null)
                {
                    l.AddRange(getItensCliente(objMovimentoPago));
                }
                return l;
            }
            if (pagamentoFornecedor)
            {
                var l = getItensCliente(objMovimento);
                // Building the supplier lines also clears the customer, so calling this method
                // changes state.
                mudaCliente(null, false);
                return l;
            }
            // The normal view is the base item list, followed by totals and payments once any
            // payment exists.
            var l2 = base.getItens();
            if (objMovimento.existePagamento())
            {
                l2.AddRange(getItensTotaisPagamentos());
            }
            return l2;
        }
        /// <summary>
        /// The three overrides below read the tab data from the paid movement's order while viewing
        /// paid orders.
        /// </summary>
        public override string getComanda()
        {
            if (pedidosPagos)
            {
                return getComanda(objMovimentoPago.ObjPedido);
            }
            return base.getComanda();
        }
        public override string getComandaIdentificador()
        {
            if (pedidosPagos)
            {
                return getComandaIdentificador(objMovimentoPago.ObjPedido.Identificador_ped, objMovimentoPago.ObjPedido.Viagem);
            }
            return base.getComandaIdentificador();
        }
        public override int getComandaNPessoas()
        {
            if (pedidosPagos)
            {
                return objMovimentoPago.ObjPedido.Numero_pessoas_ped;
            }
            return base.getComandaNPessoas();
        }
        /// <summary>
        /// Counts payment lines of any currency, including the customer-account one.
        /// </summary>
        public bool getPossuiPagamento()
        {
            return objMovimento.ObjListMovimentoMoeda.Count > 0;
        }
        public bool getPrimeirPagamento()
        {
            return objMovimento.primeiroPagamento();
        }
        public decimal getDescontoTotal()
        {
            // Before any payment, the base for a total discount is the product total; afterwards
            // it is the remaining balance minus the current alteration.
            return getPossuiPagamento() ? getSubTotal() - objMovimento.ObjPedido.Valor_alt_ped : getTotalProdutos();
        }
        public override decimal getTotal()
        {
            return getSubTotal();
        }
        private decimal getSubTotal()
        {
            // Remaining balance: a positive value is still owed and a negative value is change.
            return getTotalConta() - getTotalPago();
        }
        /// <summary>
        /// Amount owed for the current mode. For an installment receipt it is the sum of the
        /// received value of the selected titles, fine, interest or discount included. Otherwise it
        /// is the movement's own total.
        /// </summary>
        public decimal getTotalConta()
        {
            if (recebimentoCorrentista)
            {
                // On account receipts the amount owed is the negated balance. A debt of -80 gives
                // 80; a credit gives a non-positive total.
                return -objCliente.Saldo;
            }
            else if (recebimentoCrediario)
            {
                return objMovimento.ObjTitulosPagos.Sum(x => x.Vlr_recebido_t);
            }
            else
            {
                return objMovimento.getTotalConta();
            }
        }
        public decimal getTotalPago()
        {
            return objMovimento.getTotalPago();
        }
        public decimal getTroco()
        {
            // Modes where overpayment is kept as credit or is not money returned always report
            // zero change.
            return
                   devolucaoCorrentista || vale || correntistaPagamentoParcial() || pagamentoFornecedor || crediario || objMovimento.naoPossuiTroco() ?
                   0
                   :
                   getTotalPago() - getTotalConta();
        }
        public bool getPagaServico()
        {
            return objComanda.ObjPedido.Servico_ped;
        }
        /// <summary>
        /// With payments, the label tells whether the remaining balance is still owed or is change.
        /// </summary>
        public override string getLabelTotal()
        {
            if (!objMovimento.existePagamento())
            {
                return base.getLabelTotal();
            }
            return getSubTotal() > 0 ? "Falta" : "Troco";
        }
        /// <summary>
        /// Only a saved quote can be brought back from the paid-orders view.
        /// </summary>
        public bool getExibeResgatarOrcamentoPedidosPagos()
        {
            return pedidosPagos && objMovimentoPago != null && objMovimentoPago.isOrcamento();
        }

        /// <summary>
        /// Needs an identified customer and the operator's confirmation before switching to
        /// installment credit.
        /// </summary>
        public bool setCrediarioIdentificado()
        {
            if (objCliente != null && objObservador.confirma("", "Deseja realizar o crediário para o " + objCliente.Nome_cli + "?"))
            {
                setCrediario(objCliente.Cod_cli);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs without confirmation. The movement is saved with the full total and a non-fiscal
        /// receipt is printed, and a failure is shown before the register resets.
        /// </summary>
        public void setExtravio()
        {
            try
            {
                objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.Extravio;
                gravaMovimento(getTotalConta(), false);
                imprimirCupomNaoFiscal(false);
                inicializaCompleto();
            }
            catch (Exception erro)
            {
                setErro(erro);
                inicializaCompleto();
            }
        }
        public void setConsumo()
        {
            try
            {
                if (objObservador.confirma("Confirma o Consumo?", ""))
                {
                    // The values are recalculated by setValoresCusto before saving, so the
                    // recorded value is the total after that step.
                    objMovimento.setValoresCusto(4);
                    gravaMovimento(getTotalConta(), false);
                    // Unlike loss and misplacement, consumption prints through
                    // imprimirComprovantes, which also handles delivery and production printing.
                    imprimirComprovantes(finalizaConta.CupomNaoFiscal);
                    inicializaCompleto();
                }
            }
            catch (Exception erro)
            {
                setErro(erro);
                inicializaCompleto();
            }
        }

        public void setPerda()
        {
            try
            {
                if (objObservador.confirma("Confirma a Perda?", ""))
                {
                    objMovimento.setValoresCusto(5);
                    gravaMovimento(getTotalConta(), false);
                    imprimirCupomNaoFiscal(false);
                    inicializaCompleto();
                }
            }
            catch (Exception erro)
            {
                setErro(erro);
                inicializaCompleto();
            }
        }
        public void setDevolucao()
        {
            try
            {
                if (objObservador.confirma("Confirma a Devolução?", ""))
                {
                    // The whole total is recorded as one payment in the first active currency
                    // before saving.
                    objMovimento.ObjListMovimentoMoeda = new List<movimento_moeda> { new movimento_moeda(this.objMoedas[0], getTotalConta()) };
                    setDevolucao(false);
                    imprimirCupomNaoFiscal(false);
                    inicializaCompleto();
                }
            }
            catch (Exception erro)
            {
                setErro(erro);
                inicializaCompleto();
            }
        }
        /// <summary>
        /// Shared by plain returns and sale cancellations. The cancellation flag is passed on to
        /// the DAO save.
        /// </summary>
        private void setDevolucao(bool cancelamento)
        {
            objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.Devolucao;
            gravaMovimento(getTotalConta(), cancelamento);
        }

        public void setCrediario(int codigoCliente)
        {
            objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.CrediarioAguardandoAprovacao;
            faseAtual = Fase.Crediario;
            crediario = true;
            // Loading the customer runs the credit check. That check may set the required down
            // payment or turn the operation into an installment receipt.
            carregaCliente(codigoCliente);
            notificar();
            // An exchange with nothing due goes directly to installments with no titles.
            if (troca && getTotal() == 0)
            {
                setCrediarioParcelamento(new List<titulo>());
            }
            else if (crediario && crediarioEntrada == 0)
            {
                // Reached only when no down payment is required. Declining goes straight to
                // installments, while accepting stays in the current phase to take the payment.
                if (!objObservador.confirma("Lançar Entrada?", ""))
                {
                    faseAtual = Fase.CrediarioParcelas;
                    notificar();
                }
            }
        }
        /// <summary>
        /// Null means the installment dialog was cancelled, and nothing changes.
        /// </summary>
        public void setCrediarioParcelamento(List<titulo> objTitulos)
        {
            if (objTitulos == null)
            {
                return;
            }
            // Existing open titles are replaced by the new plan, each tied to the customer and the
            // current order.
            objCliente.ObjTitulos = new List<titulo>();
            foreach (titulo t in objTitulos)
            {
                t.Cod_cli = objCliente.Cod_cli;
                t.Documento_t = objComanda.ObjPedido.Num_seq_ped;
                objCliente.ObjTitulos.Add(t);
            }
            faseAtual = Fase.CrediarioParcelasCompleto;
            notificar();
        }
        public void setDevolucaoCorrentista(int codigoCliente)
        {
            setDevolucaoCorrentista(codigoCliente, false);
        }
        /// <summary>
        /// A cancellation saves at once. A normal return shows the credit phase and then the
        /// payment-complete phase, with no payment to collect.
        /// </summary>
        private void setDevolucaoCorrentista(int codigoCliente, bool cancelamento)
        {
            try
            {
                objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.DevolucaoCorrentista;
                devolucaoCorrentista = true;
                carregaCliente(codigoCliente);
                if (cancelamento)
                {
                    // A cancellation of a customer-account sale with nothing to return is refused
                    // before saving.
                    if (getSubTotal() <= 0)
                    {
                        throw new Exception("DEVOLUÇÃO COM VALOR ZERO");
                    }
                    gravaMovimento(true);
                }
                else
                {
                    faseAtual = Fase.Credito;
                    notificar();
                    faseAtual = Fase.PagamentoCompleto;
                    notificar();
                }
            }
            catch (Exception erro)
            {
                setErro(erro);
                notificar();
            }
        }
        /// <summary>
        /// Runs on a negative tab when none is open. The balance is loaded afterwards, so
        /// getTotalConta reflects the debt.
        /// </summary>
        public void setRecebimentoCorrentista(int codigoCliente)
        {
            abreComandaNegativa();
            objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.RecebimentoCorrentista;
            faseAtual = Fase.RecebimentoCredito_Vale;
            recebimentoCorrentista = true;
            carregaCliente(codigoCliente);
            notificar();
        }
        public void setVale(int codigoCliente)
        {
            abreComandaNegativa();
            objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.ValeCorrentista;
            faseAtual = Fase.RecebimentoCredito_Vale;
            vale = true;
            carregaCliente(codigoCliente);
            // Asked after the customer is loaded, so the credit check has already run.
            if (!objObservador.confirma("Dinheiro saiu da gaveta?", ""))
            {
                // A drawer-opening number of 0 records that the cash did not leave the drawer, and
                // the receipt prints that.
                objMovimento.Num_abt_cx = 0;
            }
            notificar();
        }
        /// <summary>
        /// Cash withdrawal: the amount is both the single first-currency payment and the movement
        /// value. The sign comes from the movement type when preecnheCampos applies it.
        /// </summary>
        public void setSangria(decimal valor)
        {
            try
            {
                if (objObservador.confirma(string.Format("Confirma a Sangria de R$ {0:0.00}?", valor), ""))
                {
                    abreComandaNegativa();
                    objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.Sangria;
                    objMovimento.addPagamento(new movimento_moeda(objMoedas[0], valor));
                    gravaMovimento(valor, false);
                    imprimirCupomNaoFiscal(false);
                    inicializaCompleto();
                }
            }
            catch (Exception erro)
            {
                setErro(erro);
                inicializaCompleto();
            }
        }
        /// <summary>
        /// Cash supply works like the withdrawal with the supply type.
        /// </summary>
        public void setSuprimento(decimal valor)
        {
            try
            {
                if (objObservador.confirma(string.Format("Confirma o Suprimento de R$ {0:0.00}?", valor), ""))
                {
                    abreComandaNegativa();
                    objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.SuprimentoCaixa;
                    objMovimento.addPagamento(new movimento_moeda(objMoedas[0], valor));
                    gravaMovimento(valor, false);
                    imprimirCupomNaoFiscal(false);
                    inicializaCompleto();
                }
            }
            catch (Exception erro)
            {
                setErro(erro);
                inicializaCompleto();
            }
        }
        /// <summary>
        /// A movement made with no tab open (cash in and out, payments, account receipts) runs on
        /// a negative tab opened for it.
        /// </summary>
        private void abreComandaNegativa()
        {
            if (objComanda == null)
                setComanda(pdvDAO.comandaNegativa(), false, null, false, true, null);
        }
        /// <summary>
        /// Starts a new movement whatever was in progress, pays the courier in cash, and closes
        /// with a non-fiscal receipt in one call.
        /// </summary>
        public void setPagamentoEntregador(decimal valor, cliente entregador)
        {
            abreComandaNegativa();
            objMovimento = new movimento(num_abt_cx, "Caixa: " + numeroCaixa);
            objMovimento.ObjPedido = new pedido();
            objMovimento.ObjCliente = entregador;
            objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.PagamentoFornecedor;
            // Supplier payouts to couriers always use the first account classification.
            objMovimento.Conta_classificacao = ObjClassificacaoConta[0].Cod_cc;
            objMovimento.Desc_mov = "Entregador " + entregador.Nome_cli;
            pagamentoFornecedor = true;
            // The amount still goes through the payment checks, such as the configured maximum and
            // the zero check.
            setPagamento(getDinheiro(), valor, true);
            setFinalizaConta(finalizaConta.CupomNaoFiscal);
        }
        public moeda getDinheiro()
        {
            // The cash currency is found by name containing "dinheiro", case-insensitively;
            // without one this throws.
            moeda m = this.objMoedas.Where(x => x.Desc_moeda.ToLower().Contains("dinheiro")).FirstOrDefault();
            if (m == null)
            {
                throw new Exception("Moeda Dinheiro não existe!");
            }
            return m;
        }
        public moeda getMoedaF9()
        {
            // Falls back to cash when no F9 currency is configured.
            return this.objMoedaF9 ?? getDinheiro();
        }
        /// <summary>
        /// Copy of all active currencies without the F9 one, matched by code, for the
        /// alternative-currency list.
        /// </summary>
        public List<moeda> getMoedasF10()
        {
            var lMoedas = this.objMoedas.ToList();
            var m = getMoedaF9();
            if (m != null)
            {
                var fm = lMoedas.Where(x => x.Cod_moeda == m.Cod_moeda).FirstOrDefault();

                if (fm != null)
                    lMoedas.Remove(fm);
            }

            return lMoedas;
        }

        /// <summary>
        /// Only switches the mode and phase. The classification and payee come later from
        /// setClassificacaoConta.
        /// </summary>
        public void setPagamentoFornecedor()
        {
            abreComandaNegativa();
            objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.PagamentoFornecedor;
            pagamentoFornecedor = true;
            faseAtual = Fase.PagamentoFornecedor;
            notificar();
        }
        /// <summary>
        /// i is the position in objClassificacaoConta. The typed text is appended to the
        /// classification name and becomes a supplier customer with that description.
        /// </summary>
        public void setClassificacaoConta(int i, string descricao)
        {
            // The literal "cancelado" from the dialog aborts the operation.
            if (descricao == "cancelado")
            {
                inicializaCompleto();
            }
            else
            {
                objMovimento.Conta_classificacao = objClassificacaoConta[i].Cod_cc;
                objMovimento.Desc_mov = (objClassificacaoConta[i].Desc_cc + " " + descricao).Trim();
                mudaCliente(new fornecedor(objMovimento.Desc_mov), false);
                notificarDiferente(Fase.ClassificacaoConta);
            }
        }

        /// <summary>
        /// The mode is set before the customer is loaded, so the credit check loads the open titles
        /// and rebuilds the balance.
        /// </summary>
        public void setRecebimentoCrediario(int codigoCliente)
        {
            abreComandaNegativa();
            setRecebimentoCrediario();
            carregaCliente(codigoCliente);
            notificar();
        }
        /// <summary>
        /// Starts with an empty list of selected titles. setTab later moves titles between the
        /// customer's list and this one.
        /// </summary>
        private void setRecebimentoCrediario()
        {
            recebimentoCrediario = true;
            objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.RecebimentoCrediario;
            faseAtual = Fase.RecebimentoCredito_Vale;
            objMovimento.ObjTitulosPagos = new List<titulo>();
        }

        /// <summary>
        /// Marks the order as an exchange and refreshes tab data and phase. getPodeTroca keeps this
        /// from being started twice.
        /// </summary>
        public void setTroca()
        {
            troca = true;
            objComanda.ObjPedido.setTroca();
            notificar(Fase.ComandaExibeDados);
            selecionaFase();
            notificar();
        }

        /// <summary>
        /// Requires the paid-orders view, a loaded movement and an employee with the
        /// purchase-cancel privilege.
        /// </summary>
        public void setCancelaMovimento()
        {
            if (pedidosPagos && objMovimentoPago != null && autorizaFuncionario(privilegiosIndex.CX_cancelar_compra))
            {
                try
                {
                    // The cancellation target tab is numbered 900 plus the register number and
                    // must exist and be empty.
                    int comanda = numeroCaixa + 900;
                    // Uses the tab already open when there is one. Otherwise the register's
                    // cancellation tab is loaded.
                    if (objComanda == null) objComanda = pdvDAO.retornaComanda(comanda, true);
                    if (objMovimentoPago.ObjPedido.Cancelado)
                    {
                        objObservador.mensagem("Aviso", "Movimento já está cancelado!", false);
                    }
                    else if (objComanda == null)
                    {
                        objObservador.mensagem("Aviso", "XXX " + comanda + " não existe!", false);
                    }
                    else if (objComanda.Cod_cmd == 0 || objComanda.ObjPedido.Total_alt_ped > 0)
                    {
                        // Tab 0 or a tab with a positive total cannot receive the return movement.
                        objObservador.mensagem("Aviso", "Antes de realizar o cancelamento abra uma XXX vazia!", false);
                    }
                    else if (objObservador.confirma("Confirma o Cancelamento?", ""))
                    {
                        // Paid instant transfers are cancelled remotely before the movement is
                        // reversed. The refund itself is manual.
                        if (PIX)
                        {
                            objPix.setMovimento(this.ObjMovimentoPago);
                            var liquido = this.ObjMovimentoPago.ObjListMovimentoMoeda.Where(mm => mm.Pix != null && mm.Pix.isPaid()).ToList();
                            if (liquido.Count > 0)
                            {
                                foreach (var pix in liquido)
                                {
                                    objPix.PixCancel(pix);
                                    notificar(Fase.PixPendente);
                                }
                            }
                        }

                        var mm = objMovimentoPago;
                        // From here on the variable holds the code of the tab actually used.
                        comanda = objComanda.Cod_cmd;
                        switch (mm.Cod_tipo_mov)
                        {
                            case (int)tipo_movimento.tipos.SaidaVenda:
                            case (int)tipo_movimento.tipos.SaidaOutrasOp:
                                {
                                    notaFiscalCancelar(mm);
                                    // The fiscal document is cancelled before the DAO cancels the
                                    // movement, and the empty tab is then opened for the return.
                                    caixaDAO.cancelaMovimento(comanda, numeroMaquina, mm);
                                    setComanda(comanda, false, null, false, true, null);
                                    objComanda.ObjPedido.Servico_ped = mm.ObjPedido.Servico_ped;
                                    // Leaving the paid view here makes the return save work on the
                                    // current movement instead of the viewed one.
                                    pedidosPagos = false;
                                    // Cancelling a sale writes a return movement on the empty tab,
                                    // marked as a cancellation so it is saved right away.
                                    objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.Devolucao;

                                    if (mm.ObjListMovimentoMoeda.Count > 0)
                                    {
                                        // Confirming a cash refund passes the first active
                                        // currency; otherwise null is passed.
                                        objMovimento.ObjListMovimentoMoeda = mm.getPagamentosDevolucao(objObservador.confirma("Realizar devolução em dinheiro?", string.Empty) ? objMoedas[0] : null);
                                    }
                                    if (mm.Cod_tipo_mov == (int)tipo_movimento.tipos.SaidaVenda)
                                    {
                                        setDevolucao(true);
                                    }
                                    else
                                    {
                                        // Other operations are undone as a customer-account return
                                        // for the same customer, which also refuses a zero amount.
                                        setDevolucaoCorrentista(mm.ObjCliente.Cod_cli, true);
                                    }
                                    imprimirCupomNaoFiscal(false);
                                    inicializaCompleto();

                                    if (receitasBaixaVender.Count() > 0)
                                    {
                                        receitaDAO.baixaReceitaVendaCancelamento();
                                    }
                                    break;
                                }
                            // Loss-type movements have no fiscal document and no return movement.
                            // They are cancelled in storage and the tab is reopened.
                            case (int)tipo_movimento.tipos.Extravio:
                            case (int)tipo_movimento.tipos.Perda:
                            case (int)tipo_movimento.tipos.Consumo:
                                {
                                    caixaDAO.cancelaMovimento(comanda, numeroMaquina, mm);
                                    inicializaCompleto();
                                    setComanda(comanda.ToString(), false, null, true, true, null);
                                    break;
                                }
                        }
                    }
                }
                catch (Exception erro)
                {
                    setErro(erro);
                    inicializaCompleto();
                }
            }
        }
        /// <summary>
        /// Needs items and confirmation. The movement becomes a quote and is closed with a
        /// non-fiscal receipt.
        /// </summary>
        public override void setOrcamento()
        {
            if (objComanda.ObjPedido.possuiItens() && objObservador.confirma("Confirma o Orçamento?", ""))
            {
                objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.Orcamento;
                setFinalizaConta(finalizaConta.CupomNaoFiscal);
            }
        }
        /// <summary>
        /// False when NF-Ce is off. Otherwise it compares the total with the minimum that NF-Ce
        /// requires identification for.
        /// </summary>
        public bool getExigeCPF()
        {
            return NFCe && getTotalConta() >= objNFCe.MinimoComCPF();
        }
        /// <summary>
        /// modoImp must hold a finalizaConta value. Outside the paid view, closing happens only
        /// when payments cover the total, during account or credit receipts, or in a mode that
        /// closes without full payment, and otherwise only a refresh is sent.
        /// </summary>
        public void setFinalizaConta(object modoImp, string cpf)
        {
            finalizaConta objFinalizaConta = (finalizaConta)modoImp;
            // An empty CPF is allowed unless a fiscal receipt is requested and the total reaches
            // the NFC-e minimum that requires identification.
            if (!string.IsNullOrEmpty(cpf) && !Validar.CPF_CNPJ(cpf))
            {
                setErro("CPF / CNPJ INVALIDO");
                notificar();
                return;
            }
            if (string.IsNullOrEmpty(cpf))
            {
                if ((objFinalizaConta == finalizaConta.CF_CNF || objFinalizaConta == finalizaConta.CupomFiscal) && getExigeCPF())
                {
                    setErro("COLOQUE O CPF OU CNPJ NA NOTA");
                    notificar();
                    return;
                }
            }
            if (pedidosPagos)
            {
                // In the paid view the CPF goes on the saved order and the receipts are printed
                // again, with nothing saved.
                objMovimentoPago.ObjPedido.Cpf_cnpj = cpf;
                imprimirComprovantes(objFinalizaConta);
            }
            else if (objMovimento.existePagamento() && (getSubTotal() <= 0 || recebimentoCorrentista || recebimentoCrediario) ||
                     (crediario || CCC || devolucaoCorrentista || pagamentoFornecedor))
            {
                objMovimento.ObjPedido.Cpf_cnpj = cpf;
                setFinalizaConta(objFinalizaConta);
            }
            notificar();
        }
        public bool getPedidosPagos()
        {
            return pedidosPagos;
        }
        public void setFinalizaConta(finalizaConta finalizaConta)
        {
            setFinaliza(finalizaConta);
            // Success steps run only when setFinaliza left nothing pending. Its early returns
            // report errors instead of throwing.
            if (pendenciaNaoExiste())
            {
                setFinalizaSucesso(finalizaConta);
            }
        }
        /// <summary>
        /// Runs after a successful setFinaliza. Fiscal issue, printing, licence check and reset
        /// always happen in this order.
        /// </summary>
        protected void setFinalizaSucesso(finalizaConta finalizaConta)
        {
            if (finalizaConta != finalizaConta.ImprimeDelivery)
            {
                // Delivery-only printing leaves the turnstile state unchanged.
                setCatraca(objComanda.Cod_cmd.ToString(), ControlerPDV.EstadoComanda.Liberada);
            }
            // A fiscal document is issued when the mode asks for one or when a card-terminal
            // payment exists. After issuing, plain close and non-fiscal modes are upgraded so the
            // fiscal receipt is printed.
            if (TEF && objMovimento.SiTEF() || (finalizaConta == finalizaConta.CupomFiscal || finalizaConta == finalizaConta.CF_CNF))
            {
                try
                {
                    notaFiscalEmitir(objMovimento);
                    if (finalizaConta == finalizaConta.Fechar)
                    {
                        finalizaConta = finalizaConta.CupomFiscal;
                    }
                    else if (finalizaConta == finalizaConta.CupomNaoFiscal)
                    {
                        finalizaConta = finalizaConta.CF_CNF;
                    }
                }
                catch (Exception excecao)
                {
                    // An issuing error is recorded, but printing and reset still go ahead with the
                    // mode not upgraded.
                    setErro(excecao);
                }
            }
            //-------------------
            imprimirComprovantes(finalizaConta);
            // Printing runs before inicializaCompleto, which clears pedidosPagos and
            // objMovimentoPago that the printing code reads.
            verificaLicenca();
            inicializaCompleto();
            if (receitasBaixaVender.Count() > 0)
            {
                receitaDAO.baixaReceitaVendaCancelamento();
            }
        }
        /// <summary>
        /// Validates and saves. Each failed check calls setErro and returns, leaving the pending
        /// state that setFinalizaConta checks. Passing ImprimeDelivery fills the fields but does
        /// not save.
        /// </summary>
        protected void setFinaliza(finalizaConta finalizaModo)
        {
            if (PIX)
            {
                // Finalising is refused while any instant transfer is still awaiting confirmation.
                if(objMovimento.ObjListMovimentoMoeda.Where(mm => mm.PagamentoPendente()).Count() > 0)
                {
                    setErro("Pagamento pendente!");
                    return;
                }
            }

            if (recebimentoCrediario && correntistaPagamentoParcial())
            {
                // Only the last selected title may be paid partially: the payment must at least
                // cover every title before it. Example: titles of 100, 80 and 50 give a minimum of
                // 180; paying 200 leaves 30 open on the last title.
                decimal somatorio = objMovimento.ObjTitulosPagos.Take(objMovimento.ObjTitulosPagos.Count - 1).Sum(t => t.Vlr_recebido_t);
                if (getTotalPago() < somatorio)
                {
                    setErro("Não é possível realizar o pagamento parcial!\r\nÉ necessário receber uma quantia maior que R$ " + somatorio.ToString("0.00"));
                    return;
                }
                else if (!objObservador.confirma("Aviso", "Deseja realizar o pagamento parcial dos títulos?"))
                {
                    setErro("Operação cancelada!");
                    return;
                }
            }
            // An operation flagged by the credit check needs an employee with the limit-exceeded
            // privilege. Cancelling the prompt or lacking the privilege stops the close.
            if (creditoBloqueado)
            {
                objObservador.mensagem("Limite ultrapassado!", "O cliente está com o limite de crédito ultrapassado,\r\né necessário autorização para finalizar a compra.", false);
                cliente objFunc = objObservador.privilegio();
                if (objFunc == null)
                {
                    setErro("Limite de crédito ultrapassado!\r\nOperação cancelada!");
                    return;
                }
                else if (!objFunc.getPrivilegio(privilegiosIndex.CX_limite_ultrapassado))
                {
                    setErro("Limite de crédito ultrapassado!\r\nFuncionário não autorizado!");
                    return;
                }
            }
            // An exchange must be allowed by the movement. When money goes back to the customer,
            // the amount must be confirmed.
            if (objMovimento.isTroca())
            {
                if (objMovimento.podeTroca())
                {
                    if (objMovimento.getTrocaDevolucao() > 0)
                    {
                        if (!objObservador.confirma("Troca", "Confirma a devolução de R$ " + objMovimento.getTrocaDevolucao().ToString("0.00") + " para o cliente?"))
                        {
                            setErro("Operação cancelada!");
                            return;
                        }
                    }
                }
                else
                {
                    setErro("Troca de produtos só é permitida para vendas a Vista, Correntista e Crediário.");
                    return;
                }
            }
            // A cash sale needs items and payments at least equal to the total.
            if (objMovimento.isAVista())
            {
                if (!objMovimento.ObjPedido.possuiItens())
                {
                    setErro("XXX sem produtos!");
                    return;
                }
                else if (objMovimento.getTotalPago() < objMovimento.getTotalConta())
                {
                    // In the app controller, a shortfall means another register changed the tab.
                    setErro(this is ControlerCaixaApp
                            ? "Esta XXX foi modificada por outro caixa. Retorne até a tela de comandas e refaça a operação."
                            : "XXX com pagamento insuficiente!");
                    return;
                }
            }
            // Filled before the save, which calls it again. The PreencheCampos guard makes the
            // second call a no-op.
            preecnheCampos();
            erroMovimento = false;
            if (finalizaModo != finalizaConta.ImprimeDelivery)
            {
                try
                {
                    // Card-terminal transactions are confirmed before the movement is saved. A
                    // save failure after this point is only logged and flagged.
                    if (TEF && objMovimento.SiTEF())
                    {
                        objSiTef.setConfirma();
                    }
                    // Saves without the cancellation flag. Failures are logged to a file, flagged
                    // in erroMovimento, and shown.
                    gravaMovimento(false);
                }
                catch (Exception erro)
                {
                    Log.Append("LOG", "caixa finaliza.txt", erro, null);
                    erroMovimento = true;
                    setErro(erro);
                }
            }
        }

        protected void preecnheCampos()
        {
            // The fields are filled once per movement. setFinaliza and gravaMovimento both call
            // this method, and repeating it would add the change entry and the sign again.
            if (objMovimento.PreencheCampos)
            {
                return;
            }
            if (cupomSequenciaAtendimento && objMovimento.geraSequenciaAtendimento())
            {
                caixaDAO.contadorMovimento(objComanda.ObjPedido);
            }
            decimal troco = getTroco();
            // A supplier payment records the amount paid, and its second value is 0.
            if (pagamentoFornecedor)
            {
                objMovimento.Valor_movimento = getTotalPago();
                objMovimento.Valor1 = 0;
            }
            else if (CCC)
            {
                // Example: balance 100, 30 charged to the account and 20 paid in cash gives a
                // movement value of 30 and a new balance of 70.
                var valorCorrentista = objMovimento.ObjListMovimentoMoeda.Where(mm => mm.ObjMoeda.Correntista()).Sum(mm => mm.Valor);
                objMovimento.Valor_movimento = valorCorrentista;
                // Only the amount charged to the customer account is debited from the balance.
                // Cash or card paid in the same sale does not change it.
                objMovimento.Valor1 = objCliente.Saldo = objCliente.Saldo - valorCorrentista;
            }
            else if (devolucaoCorrentista)
            {
                // An account return adds the remaining subtotal to the balance and stores the new
                // balance as the second value.
                objMovimento.Valor_movimento = getSubTotal();
                objMovimento.Valor1 = objCliente.Saldo = objCliente.Saldo + objMovimento.Valor_movimento;
            }
            else if (recebimentoCorrentista)
            {
                // Example: a debt of 80 paid with 100 gives 20 in change. With depositaTroco the
                // change becomes 0 and the new balance is 20. Without it the balance becomes 0 and
                // 20 is given back.
                objMovimento.Valor_movimento = getTotalPago();
                decimal saldo = getTotalConta();
                decimal novoSaldo = -getSubTotal();
                // When the account has no debt (total <= 0), everything paid is a deposit, so no
                // change is given.
                if (saldo <= 0)
                {
                    troco = 0;
                }
                else if (troco > 0)
                {
                    if (depositaTroco)
                    {
                        troco = 0;
                    }
                    else
                    {
                        novoSaldo = 0;
                    }
                }
                // The client's balance in memory is updated here, so it is read again only after
                // this point.
                objMovimento.Valor1 = objCliente.Saldo = novoSaldo;
            }
            else if (vale)
            {
                // A voucher takes the amount paid out off the balance.
                objMovimento.Valor_movimento = getTotalPago();
                objMovimento.Valor1 = objCliente.Saldo = objCliente.Saldo - getTotalPago();
            }
            else if (recebimentoCrediario && correntistaPagamentoParcial())
            {
                // A partial installment receipt records only what was actually paid.
                objMovimento.Valor_movimento = objMovimento.Valor1 = getTotalPago();
            }
            else if (objMovimento.Valor_movimento == 0)
            {
                // Used only when no value was preset. Special movements reach this method with the
                // amount already set by gravaMovimento(decimal, bool).
                objMovimento.Valor_movimento = getTotalConta();
                objMovimento.Valor1 = getTotalPago();
            }

            // Change is recorded as an extra payment line so the cash drawer totals balance.
            // Returns never receive a change entry.
            if (troco > 0 && !objMovimento.isDevolucao())
            {
                objMovimento.addPagamento(new troco(troco));
            }

            // Copies the tab number, identifier and number of people onto the order before saving.
            this.objComanda.ObjPedido.Cmd_ped = this.objComanda.Cod_cmd;
            this.objComanda.ObjPedido.Identificador_ped = this.objComanda.Identificador_cmd;
            this.objComanda.ObjPedido.Numero_pessoas_ped = this.objComanda.Numero_pessoas_cmd;

            // Sign is applied last, after every branch has set Valor_movimento. Because
            // PreencheCampos is then set, a second call returns early and the sign is never
            // applied twice.
            objMovimento.Valor_movimento *= (decimal)objMovimento.Sinal;
            objMovimento.PreencheCampos = true;
        }
        /// <summary>
        /// Presets the movement value, so preecnheCampos keeps it instead of deriving one.
        /// </summary>
        protected void gravaMovimento(decimal vlr_mov, bool cancelamento)
        {
            objMovimento.Valor_movimento = vlr_mov;
            gravaMovimento(cancelamento);
        }
        /// <summary>
        /// Fills the fields when they are not filled yet, runs the exchange, empty-return and
        /// duplicate checks, saves, and then writes titles for installment sales and receipts.
        /// Every failure throws.
        /// </summary>
        protected void gravaMovimento(bool cancelamento)
        {
            preecnheCampos();
            erroMovimento = false;
            if (objMovimento.isTroca() && !objMovimento.podeTroca())
            {
                throw new Exception("Troca de produtos só é permitida para vendas a Vista, Correntista e Crediário.");
            }
            // A customer-account return in which both values are zero means nothing was computed,
            // so it is logged and refused rather than saved.
            if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.DevolucaoCorrentista && objMovimento.Valor1 == 0 && objMovimento.Valor_movimento == 0)
            {
                LogCaixa("caixa correntista.txt");
                throw new Exception("Erro inesperado durante o cancelamento do correntista!");
            }
            // A movement that already has a code, or an order that is already recorded, must not
            // be written again. This guards against double-charging when finalisation runs twice.
            if (objMovimento.Cod_mov > 0 || caixaDAO.verificaDuplicidade(objMovimento.ObjPedido.Num_seq_ped))
            {
                LogCaixa("caixa duplicidade.txt");
                throw new Exception("Erro inesperado durante o recebimento da venda!");
            }
            caixaDAO.gravaMovimento(objMovimento, cancelamento);
            if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.CrediarioAguardandoAprovacao)
            {
                // Each title of the new installment plan is inserted after the movement is saved.
                foreach (titulo t in objCliente.ObjTitulos)
                {
                    tituloDAO.InsereTitulo(t);
                }
            }
            else if (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.RecebimentoCrediario)
            {
                titulo t = null;
                if (correntistaPagamentoParcial())
                {
                    // The partially paid title is always the last one in ObjTitulosPagos, matching
                    // the minimum checked in setFinaliza.
                    t = objMovimento.ObjTitulosPagos[objMovimento.ObjTitulosPagos.Count - 1];
                }
                foreach (titulo objT in objMovimento.ObjTitulosPagos)
                {
                    // Each selected title is linked to the movement code.
                    objT.Pagamento_t = objMovimento.Cod_mov;
                    if (objT == t)
                    {
                        // The open remainder (total of the selected titles minus the amount paid)
                        // becomes a new title, and the original title is reduced by the same
                        // amount so the two add up to the original value.
                        decimal valor = getSubTotal();
                        // If the received value had grown above the altered value (fine and
                        // interest were charged), the new title is due now; otherwise it keeps the
                        // original due date.
                        t = new titulo(objT.Cod_cli, null, (objT.Vlr_recebido_t > objT.Vlr_alterado_t ? DateTime.Now : objT.Dt_vencimento_t), valor, "Pagamento parcial do crediario título " + objT.Cod_t + " MOV " + objMovimento.Cod_mov, objT.Tipo_documento_t, objT.Documento_t);
                        // Example: selected titles received at 100, 80 and 50 with 200 paid give a
                        // subtotal of 30, so a new title of 30 is created and the last title drops
                        // to 20 received.
                        tituloDAO.InsereTitulo(t);
                        titulo t2 = objT;
                        t2.Descricao_t = t2.Descricao_t + " Pagamento parcial, valor original " + objT.Vlr_bruto_t + ", criado novo título " + t.Cod_t + " MOV " + objMovimento.Cod_mov;
                        objT.Vlr_bruto_t -= valor;
                        objT.Vlr_alterado_t -= valor;
                        objT.Vlr_recebido_t -= valor;
                        // The reduced title is paid as a partial payment, while the other titles
                        // are paid in full.
                        tituloDAO.PagaTituloParcial(objT);
                    }
                    else
                    {
                        tituloDAO.PagaTitulo(objT);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the mode flags, the error, totals, codes, balance and tab data to a log file to
        /// help trace a refused save.
        /// </summary>
        private void LogCaixa(string file)
        {
            Log.Append("LOG", file, "\r\nPedidosPagos: " + pedidosPagos + "\r\nPedidosPagosDefinitivo: " + pedidosPagosDefinitivo + "\r\nDevolucaoCorrentista: " + devolucaoCorrentista + "\r\nErro: " + erro + "\r\nMensagem: " + mensagem + "\r\ngetSubTotal: " + getSubTotal() + "\r\nCod_mov: " + objMovimento.Cod_mov + " -------------------- \r\nNum_seq_ped: " + objMovimento.ObjPedido.Num_seq_ped + "\r\nPreencheCampos: " + objMovimento.PreencheCampos + "\r\nSaldo: " + (objMovimento.ObjCliente == null ? "null" : objMovimento.ObjCliente.Saldo.ToString()) + "\r\nCodigo_ultimo_movimento: " + (objMovimento.ObjCliente == null ? "null" : objMovimento.ObjCliente.Codigo_ultimo_movimento.ToString()) + "\r\nComanda " + objComanda.Cod_cmd + " -------------------- \r\nPedido: " + (objComanda.ObjPedido == null ? "null" : objComanda.ObjPedido.Num_seq_ped.ToString()) + "\r\nTotal: " + (objComanda.ObjPedido == null ? "null" : objComanda.ObjPedido.getTotalConta().ToString()) + "\r\nItens: " + (objComanda.ObjPedido == null ? "null" : objComanda.ObjPedido.ObjItens.Count.ToString()));
        }

        /// <summary>
        /// Called after each finalisation. A certificate warning from NF-Ce is shown at once and
        /// skips the licence counter.
        /// </summary>
        private void verificaLicenca()
        {
            
            if (ObjNFCe != null && ObjNFCe.AvisaValidade)
            {
                notificar(Fase.LicencaMensagem);
                return;
            }

            // The licence warning never appears for ControlerCaixaFacil or in development mode.
            if (this is ControlerCaixaFacil || Configuracao.DESENVOLVIMENTO)
            {
                return;
            }

            // With under five days left, the warning appears after 9 o'clock every (days × 2)
            // finalisations. Example: 3 days gives every 6th sale, and 0 days gives every sale.
            if (this.licencaDiasRestantes < 5)
            {
                if (DateTime.Now.Hour >= 9)
                {
                    this.licencaIntervalo++;
                    if (this.licencaIntervalo >= (licencaDiasRestantes * 2))
                    {
                        this.licencaIntervalo = 0;
                        notificar(Fase.LicencaMensagem);
                    }
                }
            }
        }


        /// <summary>
        /// Does nothing unless the movement asks for a fiscal document.
        /// </summary>
        public void notaFiscalEmitir(movimento objMov)
        {
            if (objMov.getNotaFiscal())
            {
                // The customer is asked to update the stored document only when the receipt
                // carries one that differs from the record.
                if (objMovimento.ObjCliente != null && objMovimento.ObjPedido.Cpf_cnpj != string.Empty && objMovimento.ObjCliente.Cpf_cli != objMovimento.ObjPedido.Cpf_cnpj)
                {
                    if (objObservador.confirma(string.Empty, "Deseja atualizar o CPF/CNPJ no cadastro?"))
                    {
                        caixaDAO.atualizaCPF(objMov);
                    }
                }

                // NFC-e is used when it can issue; otherwise SAT is tried if configured.
                if (NFCe && objNFCe.PodeEmitir())
                {
                    objNFCe.EmiteNFCe(objMov);
                }
                else if (SATUsb || SATFila)
                {
                    objSAT.enviarVenda(objMov);
                    if (objSAT.haveMensagem())
                    {
                        setMensagemObservador(objSAT.Mensagem);
                    }
                    SAT_mensagemOffline();
                }
            }
        }
        private void notaFiscalCancelar(movimento objMov)
        {
            if (objMov.ObjPedido.Num_seq_ped <= 0)
            {
                return;
            }
            // A SAT sale is cancelled through SAT and the method returns. NFC-e cancellation runs
            // only when there was no SAT document.
            if (SATUsb || SATFila)
            {
                if (objMov.ObjPedido.ObjCFe != null)
                {
                    try
                    {
                        objSAT.cancelarVenda(objMov);
                        if (objSAT.haveMensagem())
                        {
                            setMensagemObservador(objSAT.Mensagem);
                        }
                        // The cancellation receipt is printed from the cancelled and original SAT
                        // documents on the order.
                        getImpressora().SAT_imprimirCancelamento(objMov.ObjPedido.ObjCFeCancelamento, objMov.ObjPedido.ObjCFe);
                    }
                    catch (Exception exc)
                    {
                        setErro(exc);
                    }
                    notificar();
                    SAT_mensagemOffline();
                    return;
                }
            }
            if (NFCe && objMov.ObjPedido.ListNFCe != null && objMov.ObjPedido.ListNFCe.Count > 0)
            {
                try
                {
                    // Cancels the NF-Ce document issued for the order, with a fixed reason, and
                    // shows its status message.
                    objNFCe.CancelaNFe(objMov.ObjPedido.NFCeEmitida(), "CANCELAMENTO DA VENDA");
                    setMensagemObservador(objNFCe.getMensagemStatus());
                }
                catch (Exception exc)
                {
                    setErro(exc);
                }
                notificar();
            }
        }
        /// <summary>
        /// The register always reports that a login exists.
        /// </summary>
        public override bool getLogin()
        {
            return true;
        }

        /// <summary>
        /// The code is read before setInicializa, which clears objMovimentoPago.
        /// </summary>
        public void setResgatarOrcamentoPedidosPagos()
        {
            if (pedidosPagos && objMovimentoPago != null)
            {
                int num_mov = objMovimentoPago.Cod_mov;
                setInicializa();
                setResgatarOrcamento(num_mov);
            }
        }
        /// <summary>
        /// While payments exist, Enter is never ignored during product search.
        /// </summary>
        public override void setPesquisaProdutoIgnoraEnter()
        {
            if (objMovimento.existePagamento())
            {
                pesquisandoProdutoIgnoraEnter = false;
            }
            else
            {
                base.setPesquisaProdutoIgnoraEnter();
            }
        }
        /// <summary>
        /// Records the opening of this register with the employee and the starting float.
        /// </summary>
        public void setCaixaAbrir(int func, decimal troco)
        {
            caixaDAO.setAbrir(numeroCaixa, func, troco);
        }
        /// <summary>
        /// Takes the per-currency totals in l as given. The float receipt is printed only when
        /// there is a float and a printer.
        /// </summary>
        public void setCaixaFecha(decimal troco, List<Tuple<int, decimal>> l)
        {
            // Closing stores the leftover drawer float as a negative value.
            caixaDAO.setFecha(num_abt_cx, -troco, l);
            if (troco > 0 && possuiImpressora())
            {
                getImpressora().trocoCaixa(numeroCaixa, num_abt_cx, DateTime.Now, troco);
            }
        }

        /// <summary>
        /// The service charge can be toggled only by an employee with the waiter-service privilege.
        /// </summary>
        public void setServico()
        {
            if (autorizaFuncionario(privilegiosIndex.CX_Servico_Garcom))
            {
                objComanda.setServicoAltera();
            }
        }
        public bool getCaixaAberto()
        {
            return num_abt_cx > 0;
        }
        /// <summary>
        /// Stores the opening number used for new movements and resets the mode flags.
        /// </summary>
        public void setNumeroAberturaCaixa(int num_abt_cx)
        {
            this.num_abt_cx = num_abt_cx;
            inicializaVariaveisCaixa();
        }
        public void abreGaveta()
        {
            imprimirAbreGaveta();
            // imprimirAbreGaveta reports failures through setErro, so a non-empty erro means the
            // drawer failed.
            if (erro.Length > 0)
            {
                notificar();
            }
        }
        /// <summary>
        /// Every tab change starts a fresh movement bound to the tab's order and customer. Stored
        /// payments are reloaded when they are saved as they are made, and the transfer controller
        /// is pointed at the new movement so its event handlers match it.
        /// </summary>
        protected override void mudaComanda(comanda objComandaDestino)
        {
            base.mudaComanda(objComandaDestino);
            objMovimento = new movimento(num_abt_cx, "Caixa: " + numeroCaixa);
            if (objComanda != null)
            {
                objMovimento.ObjPedido = objComanda.ObjPedido;
                objMovimento.ObjCliente = objComanda.ObjCliente;
                if (salvaPagamento)
                {
                    objMovimento.ObjListMovimentoMoeda = caixaDAO.getComandaPagamentos(objComanda);
                }
                if (this.PIX)
                {
                    objPix.setMovimento(this.objMovimento);
                }
            }
        }
        /// <summary>
        /// Keeps the movement's customer in step with the base controller's customer, null
        /// included.
        /// </summary>
        protected override void mudaCliente(cliente objClienteNovo, bool identifica)
        {
            base.mudaCliente(objClienteNovo, identifica);
            objMovimento.ObjCliente = objClienteNovo;
        }
        /// <summary>
        /// In account receipt and voucher modes, moving up to row 6 opens the customer history
        /// before the normal move.
        /// </summary>
        public override void UP(int index_atual)
        {
            if (recebimentoCorrentista || vale)
            {
                if (index_atual == IdxMaxHistoricoCliente)
                {
                    faseAtual = Fase.HistoricoCliente;
                    notificar();
                }
            }
            base.UP(index_atual);
        }
        /// <summary>
        /// In the paid view, loads a neighbouring saved movement, passing true to the DAO lookup
        /// where RIGHT passes false. Otherwise it performs a partial reset.
        /// </summary>
        public override void LEFT()
        {
            if (pedidosPagos)
            {
                carregaMovimento(true);
            }
            else
            {
                inicializaParcial();
            }
        }
        public override void RIGHT(string texto)
        {
            if (pedidosPagos)
            {
                carregaMovimento(false);
            }
            else if (podePagamentos())
            {
                // The typed text is paid in the F9 currency. An empty entry on a sale pays the
                // whole remaining balance.
                setPagamento(getMoedaF9(), texto);
            }
            else if (getExibeFechamentoAVista())
            {
                verificaPagamentoCompleto(false);
            }
        }
        /// <summary>
        /// Ignored for a zero value, with no tab, or while the order has no sequence number.
        /// Otherwise it marks desconto and refreshes the payment totals.
        /// </summary>
        public void setAlteracaoTotal(string tipo, decimal valor)
        {
            if (valor != 0 && objComanda != null && objComanda.ObjPedido.Num_seq_ped > 0)
            {
                desconto = true;
                objComanda.ObjPedido.setAlteracaoTotal(tipo, valor);
                notificar(Fase.RefreshTotaisPagamento);
            }
        }

        /// <summary>
        /// In installment receipts, selecting a title moves it between the customer's open titles
        /// and the titles being paid, recalculating its value on the way.
        /// </summary>
        public override void setTab(object obj)
        {
            base.setTab(obj);
            if (recebimentoCrediario)
            {
                if (obj is titulo)
                {
                    titulo t = (titulo)obj;
                    if (objMovimento.ObjTitulosPagos.Contains(t))
                    {
                        // A title taken back out of the list has its value recalculated with fine
                        // and interest, which undoes any discount given when it was selected.
                        t.calculaValorAReceber(tituloMulta, tituloJuros);
                        objMovimento.ObjTitulosPagos.Remove(t);
                        objCliente.ObjTitulos.Add(t);
                    }
                    else
                    {
                        // Overdue titles keep the fine and interest calculated on loading unless
                        // the operator declines them.
                        if (t.Situacao == titulo.situacaoFinanceira.Vencido)
                        {
                            if (!objObservador.confirma("Cobrar Multa e Juros?", ""))
                            {
                                // If fines are declined for an overdue title, the amount to
                                // receive goes back to the altered value without fine or interest.
                                t.Vlr_recebido_t = t.Vlr_alterado_t;
                            }
                        }
                        else if (crediarioDesconto > 0 && t.antecedenciaDias(crediarioDescontroDias) && !t.NaoEfetuaDesconto && objObservador.confirma("Efetuar desconto", "A parcela está sendo paga com " + crediarioDescontroDias + " dias de antecedência,\r\ndeseja efetuar o desconto de " + crediarioDesconto + "%?"))
                        {
                            // A negative rate applies the early-payment discount through the same
                            // calculation used for fine and interest.
                            t.calculaValorAReceber(-crediarioDesconto);
                        }
                        objMovimento.ObjTitulosPagos.Add(t);
                        objCliente.ObjTitulos.Remove(t);
                    }
                    notificar(Fase.RecebimentoCredito_Vale);
                }
                else
                {
                    setMensagemObservador("Item selecioando não é um Título!");
                }
            }
        }
        /// <summary>
        /// Typing in receipt and voucher modes opens the history items instead of searching
        /// products.
        /// </summary>
        public override void setDigitacao(string texto)
        {
            if (recebimentoCorrentista || vale || recebimentoCrediario)
            {
                notificar(Fase.HistoricoClienteItens);
            }
            else
            {
                base.setDigitacao(texto);
            }
        }
        public override void setDeletaItem(object obj)
        {
            if (obj is movimento_moeda)
            {
                deletaPagamento(obj);
            }
            else
            {
                base.setDeletaItem(obj);
            }
        }
        public bool getExibeCancelaMovimento()
        {
            return pedidosPagos && objMovimentoPago != null && objMovimentoPago.getCancelaMovimento();
        }
        public void setCorrentistaCCC(int codigoCliente)
        {
            setCorrentistaCCC(codigoCliente, false);
        }
        /// <summary>
        /// The removed payment is not put back when the customer cannot be loaded. In that case the
        /// mode flags are reset and the method returns.
        /// </summary>
        public void setCorrentistaCCC(int codigoCliente, bool digitouValor)
        {
            // The last payment added is the account payment that triggered identification. It is
            // taken off and re-added through setPagamento, so the limit and credit checks run for
            // the identified customer.
            movimento_moeda pagamento = objMovimento.ObjListMovimentoMoeda.Last();
            // The payment list must not be empty, because Last throws InvalidOperationException
            // otherwise.
            objMovimento.ObjListMovimentoMoeda.Remove(pagamento);

            if (objCliente == null || objCliente.Cod_cli != codigoCliente || objCliente.Codigo_ultimo_movimento == 0)
            {
                mudaCliente(pdvDAO.retornaCliente(codigoCliente), false);
            }
            if (objCliente == null)
            {
                inicializaVariaveisCaixa();
                return;
            }
            CCC = true;
            // The customer's own discount or surcharge is applied before the charge, so
            // getTotalConta already includes it.
            setAlteracaoTotal(objCliente.Tipo_alt_cli, (decimal)objCliente.Valor_alt_cli);
            // When the value was not typed, the whole account total is charged to the customer
            // account, after the customer's own discount or surcharge is applied.
            setPagamento(pagamento.ObjMoeda, digitouValor ? pagamento.Valor.ToString("0.00") : getTotalConta().ToString("0.00"));
        }
        /// <summary>
        /// The account currency is added only when it is not already the last element. setPagamento
        /// then charges it.
        /// </summary>
        public void setPagamentoCorrentista(string texto)
        {
            // The customer-account currency is appended to the currency list once and is expected
            // to stay last. getMoedas filters it out for display.
            if (!objMoedas.Last().Correntista())
            {
                objMoedas.Add(moeda.getCorrentista());
            }
            setPagamento(objMoedas.Last(), texto);
        }
        /// <summary>
        /// Parses the typed amount, adds the payment, then picks the next phase: product entry,
        /// installments once the down payment is reached, or the payment-complete check.
        /// </summary>
        public void setPagamento(moeda moeda, string texto)
        {
            // When setMudaTabelaPrecoQtd reports true, the entry is used for that purpose and no
            // payment is taken.
            if (setMudaTabelaPrecoQtd())
            {
                return;
            }
            if (podePagamentos())
            {
                // An empty entry on a sale pays the whole remaining balance.
                if (texto == string.Empty && (objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.SaidaVenda || objMovimento.Cod_tipo_mov == (int)tipo_movimento.tipos.SaidaOutrasOp))
                {
                    // Passes digitou as false, so an account payment started this way charges the
                    // full total in setCorrentistaCCC.
                    setPagamento(moeda, getSubTotal(), false);
                }
                else if (Int32.TryParse(texto, out int i))
                {
                    // Input that parses as an integer is taken as cents. For example, "1250"
                    // becomes 12.50. Text with a decimal separator falls through to the decimal
                    // parse below.
                    setPagamento(moeda, ((decimal)i / 100), true);
                }
                else if (Decimal.TryParse(texto, out decimal valor))
                {
                    setPagamento(moeda, util.Arredondar(valor, 2), true);
                }
                else
                {
                    objObservador.mensagem("Aviso", "O valor informado \"" + texto + "\" não é um número.", false);
                }
            }
            else
            {
                objObservador.mensagem("Aviso", "Pagamento não permitido.", false);
            }
            if (objMovimento.isAVista() && getPesquisaProduto())
            {
                faseAtual = Fase.Produto;
            }
            // During installment credit, reaching the required down payment opens the installment
            // phase instead of completing payment.
            if (crediario && getTotalPago() >= crediarioEntrada)
            {
                notificarDiferente(Fase.CrediarioParcelas);
            }
            else
            {
                verificaPagamentoCompleto();
            }
        }

        /// <summary>
        /// Acts only when nothing is left to pay and a payment exists. It may offer to deposit
        /// change or apply it to the next title before reporting payment complete.
        /// </summary>
        public void verificaPagamentoCompleto(bool usuario = false)
        {
            if (getSubTotal() <= 0 && objMovimento.existePagamento() && !pagamentoFornecedor)
            {
                // Example: a debt of 80 paid with 100 offers to deposit the 20. Accepting sets
                // depositaTroco, which preecnheCampos then keeps as credit.
                if (recebimentoCorrentista && getTotalConta() > 0 && getTroco() > 0)
                {
                    if (objObservador.confirma("Aviso", "Deseja depositar o troco(R$ " + getTroco().ToString("0.00") + ")?"))
                    {
                        depositaTroco = true;
                        notificarDiferente(Fase.PagamentoCompleto);
                        return;
                    }
                }
                if (recebimentoCrediario && getTroco() > 0 && objCliente.ObjTitulos.Count > 0 &&
                         objObservador.confirma("Aviso", "Deseja utilizar o troco(R$ " + getTroco().ToString("0.00") + ") para abater na próxima parcela?"))
                {
                    // The change is applied to the title that falls due earliest, with the
                    // early-payment discount suppressed so the offered change is not altered
                    // again.
                    titulo t = objCliente.ObjTitulos.OrderBy(t2 => t2.Dt_vencimento_t).First<titulo>();
                    t.NaoEfetuaDesconto = true;
                    setTab(t);
                    notificarDiferente(Fase.RefreshTotalFechamento);
                    return;
                }
                // A prepaid tab does not move to the completed state automatically; only an
                // explicit user request does.
                if (usuario || !objComanda.Prepaga)
                    notificarDiferente(Fase.PagamentoCompleto);
            }
        }
        private void setPagamento(moeda objMoeda, decimal valor, bool digitou)
        {
            // pdvConfirmaVenda caps any single payment. A larger value is refused outright rather
            // than asking for confirmation.
            if (valor > Configuracao.pdvConfirmaVenda)
            {
                objObservador.mensagem("Aviso", string.Format("Valor maior que o permitido({0}).", Configuracao.pdvConfirmaVenda), false);
                return;
            }
            // During an exchange, zero and negative amounts are accepted.
            if (valor <= 0 && !troca)
            {
                objObservador.mensagem("Aviso", "Valor precisa ser maior que zero.", false);
                return;
            }
            // The down payment on installment credit must leave something to finance.
            if (crediario && valor >= getTotal())
            {
                objObservador.mensagem("Aviso", "Entrada precisa ser menor que o total da compra.", false);
                return;
            }
            if (objMoeda.Alteracao != 0 && objMovimento.isAVista())
            {
                decimal subTotal = getSubTotal();
                // The currency surcharge or discount applies only to the part of the payment that
                // settles the bill. Example: subtotal 100, payment 120, rate 2% gives 2.00, and
                // the payment becomes 122.
                decimal alteracaoMoeda = util.Arredondar((valor > subTotal ? subTotal : valor) * objMoeda.Alteracao / 100, 2);
                // Only a positive surcharge is added to the payment amount. A discount only lowers
                // the order total through the alteration below.
                valor += alteracaoMoeda > 0 ? alteracaoMoeda : 0;
                decimal alteracao = objMovimento.ObjPedido.Valor_alt_ped + alteracaoMoeda;
                // The order alteration accumulates across currencies. A negative net value is
                // stored as a discount (D$) and a positive one as an addition (A$), always with
                // the absolute amount.
                setAlteracaoTotal(alteracao < 0 ? "D$" : "A$", Math.Abs(alteracao));
            }
            // The payment is built after any currency surcharge has been added to the amount.
            movimento_moeda pagamento = new movimento_moeda(objMoeda, valor);

            // A terminal failure shows the error and returns before the payment is added.
            if (TEF && objMoeda.SiTEF())
            {
                try
                {
                    objSiTef.setPagamento(objMovimento, pagamento);
                }
                catch (Exception ex)
                {
                    setErro(ex);
                    notificar();
                    return;
                }
            }

            if (objMoeda.Correntista() && CCC)
            {
                if (objCliente.Limite_dia > 0)
                {
                    decimal somaCCC = objMovimento.ObjListMovimentoMoeda.Where(mm => mm.ObjMoeda.Correntista()).Sum(mm => mm.Valor);
                    decimal doLimite = objCliente.Limite_dia - somaCCC;

                    // With a daily limit, the charge is capped at whatever remains of the limit.
                    // Example: limit 50 with 20 already charged caps the payment at 30.
                    if (somaCCC < objCliente.Limite_dia)
                    {
                        pagamento.Valor = Math.Min(pagamento.Valor, objCliente.Limite_dia - somaCCC);
                    }
                    else
                    {
                        objObservador.mensagem("Aviso", "Limite diário de R$ " + objCliente.Limite_dia.ToString("0.00") + " ultrapassado.\r\nValor disponível: R$ " + doLimite.ToString("0.00"), false);
                        return;
                    }
                }
                // An account charge turns the movement into SaidaOutrasOp. Example: owing 45 and
                // charging 60 caps the charge at 45.
                objMovimento.Cod_tipo_mov = (int)tipo_movimento.tipos.SaidaOutrasOp;
                // An account charge never exceeds what is still owed, so it produces no change.
                if (pagamento.Valor > getSubTotal())
                {
                    pagamento.Valor = getSubTotal();
                }
                pagamento.setDescricaoIni(objCliente.Nome_cli + " ");

                // The credit check covers all account charges in the movement, this one included.
                // A warning does not stop the payment, but creditoBloqueado blocks the close
                // later.
                var cal = objMovimento.ObjListMovimentoMoeda.Where(mm => mm.ObjMoeda.Correntista()).Sum(mm => mm.Valor) + pagamento.Valor;
                var m = verificaCreditoCliente(cal);
                if (!string.IsNullOrEmpty(m))
                {
                    objObservador.mensagem("Aviso", m, false);
                }
            }
            objMovimento.addPagamento(pagamento);
            // Set after the payment is added. setPagamento(moeda, string) may change it again to
            // product entry.
            faseAtual = Fase.PagamentoEfetuado;

            // An instant-transfer payment is added first and then created remotely. Its status
            // events later decide whether it stays or is removed.
            if (PIX && objMoeda.PagamentoIntegrado)
            {
                objPix.PixCreate(pagamento);
            }
            else if (objMoeda.Correntista() && !CCC)
            {
                // Using the identified customer reruns the payment through setCorrentistaCCC and
                // returns here, so the rest of this call is skipped.
                if (objCliente != null && objObservador.confirma("", "Deseja utilizar o correntista " + objCliente.Nome_cli + "?"))
                {
                    setCorrentistaCCC(objCliente.Cod_cli, digitou);
                    return;
                }
                // Without an identified customer, the screen asks for one. setCorrentistaCCC later
                // removes this last payment and adds it again.
                faseAtual = Fase.CorrentistaIdentifica;
            }
            else if (vale)
            {
                // The credit message for the new total paid becomes the description of the voucher
                // line.
                objMovimento.setDescLastMoeda(verificaCreditoCliente(getTotalPago()));
            }

            // Partial payments are saved as they are made, so a tab reopened on any register sees
            // them. Customer-account charges are not saved here; they are written with the
            // movement.
            if (salvaPagamento && objMovimento != null && objMovimento.gravaMoedas() && !objMoeda.Correntista())
            {
                caixaDAO.gravaMovimentoMoeda(objMovimento, pagamento, this.objFuncVendedor, num_abt_cx);
            }

            notificar();

            // Sent after the general refresh so that the screen shows the pending transfer.
            if (PIX && objMoeda.PagamentoIntegrado)
            {
                notificar(Fase.PixPendente);
            }
        }
        /// <summary>
        /// True for a cash sale with items, payments and nothing left to pay, outside the paid and
        /// supplier views.
        /// </summary>
        public bool getExibeFechamentoAVista()
        {
            return !pedidosPagos && !pagamentoFornecedor && objMovimento.isAVista() && objMovimento.existePagamento() && objMovimento.ObjPedido.possuiItens() && getSubTotal() <= 0;
        }
        private void carregaCliente(int codigoCliente)
        {
            // Reloaded when the customer changes or has no last movement loaded, which keeps the
            // balance current.
            if (objCliente == null || objCliente.Cod_cli != codigoCliente || objCliente.Codigo_ultimo_movimento == 0)
            {
                mudaCliente(pdvDAO.retornaCliente(codigoCliente), false);
            }
            if (devolucaoCorrentista) // Precisa setar a alteracao no pedido.Total_prod_ped
            {
                setAlteracaoTotal(objCliente.Tipo_alt_cli, (decimal)objCliente.Valor_alt_cli);
            }

            // Checks credit against the full amount owed, which may block the close or switch
            // installment credit to a receipt.
            var mensagem = verificaCreditoCliente(getTotalConta());
            if (!string.IsNullOrEmpty(mensagem))
            {
                objObservador.mensagem("Aviso", mensagem, false);
            }
        }

        /// <summary>
        /// Returns a warning, or an empty string, and sets creditoBloqueado. Example: a balance of
        /// -300 with 100 charged gives -400, which is refused with status 1 or with a limit below
        /// 400.
        /// </summary>
        private string verificaCreditoCliente(decimal valor)
        {
            var m = string.Empty;
            if (crediario || recebimentoCrediario)
            {
                // The balance is rebuilt from scratch as the negative sum of unpaid titles, with
                // fine and interest included.
                objCliente.Saldo = 0;
                // Open titles are reloaded from storage, replacing any list held in memory.
                objCliente.ObjTitulos = caixaDAO.titulosNaoPagos(objCliente.Cod_cli);
                if (objCliente.ObjTitulos.Count == 0)
                {
                    // A customer with no open titles is making a first purchase, so the required
                    // down payment is a percentage of the total. Example: 10% of 250.00 is 25.00.
                    crediarioEntrada = util.Arredondar(getTotalConta() / 100m * crediarioEntradaPrimeiraCompra, 2);
                }

                for (int x = 0; x < objCliente.ObjTitulos.Count; x++)
                {
                    titulo t = objCliente.ObjTitulos[x];
                    if (t.Situacao == titulo.situacaoFinanceira.Pago)
                    {
                        objCliente.ObjTitulos.Remove(t);
                        // Index stepped back after the removal, so the next title is not skipped.
                        x--;
                    }
                    else
                    {
                        if (t.Situacao == titulo.situacaoFinanceira.Vencido)
                        {
                            objCliente.TitulosVencidos++;
                        }
                        // Adds fine and interest before subtracting the title, so the balance
                        // includes them.
                        t.calculaValorAReceber(tituloMulta, tituloJuros);
                        objCliente.Saldo -= t.Vlr_recebido_t;
                    }
                }
                if (objCliente.TitulosVencidos > 0)
                {
                    if (objCliente.TitulosVencidos == 1)
                    {
                        m = ">> EXISTE 1 TÍTULO VENCIDO <<";
                    }
                    else if (objCliente.TitulosVencidos > 1)
                    {
                        m = ">> EXISTEM " + objCliente.TitulosVencidos + " TÍTULOS VENCIDOS <<";
                    }
                    if (crediario)
                    {
                        // Only an employee with the CrediarioFimISG privilege can authorise credit
                        // despite overdue titles, which clears the message.
                        if (objObservador.confirma("Deseja realizar o crediário?", m))
                        {
                            cliente objFunc = objObservador.privilegio();
                            if (objFunc != null && objFunc.getPrivilegio(privilegiosIndex.CrediarioFimISG))
                            {
                                m = string.Empty;
                            }
                        }
                    }
                    // When overdue titles remain unauthorised, the installment sale turns into a
                    // receipt of those titles and the order is cleared.
                    if (m != string.Empty)
                    {
                        setRecebimentoCrediario();
                        objComanda.ObjPedido.setClear();
                        crediario = false;
                    }
                }
            }

            // After an unauthorised switch to a receipt, crediario is false and this check is
            // skipped.
            if (vale || CCC || (crediario && m.Length == 0))
            {
                decimal novoSaldo = objCliente.Saldo - valor;
                // Credit is blocked only when the operation makes the balance negative and either
                // the customer's credit is not approved (status 1) or the debt exceeds the credit
                // limit.
                if (novoSaldo < 0)
                {
                    if (objCliente.Stt_cred_cli == 1)
                    {
                        m = ">> CREDITO NÃO APROVADO <<  ";
                    }
                    else if (objCliente.Limite_cred_cli < -novoSaldo)
                    {
                        m = ">> LIMITE ULTRAPASSADO <<  ";
                    }
                }
            }
            // Receiving installment payments is never blocked by the credit state.
            if (m.Length == 0 || recebimentoCrediario)
            {
                creditoBloqueado = false;
            }
            else
            {
                creditoBloqueado = true;
                // The suffix names the account or installment flow from CCC alone.
                m = m + "\r\n\r\nÉ necessário autorização para finalizar o " + (CCC ? "correntista." : "crediário.");
            }
            return m;
        }
        public void setPedidosPagosDefinitivo()
        {
            pedidosPagosDefinitivo = true;
        }
        public void setPedidosPagos()
        {
            setPedidosPagos(0, null);
        }

        public void setPedidosPagos(int tipo, object valor)
        {
            // Calling this toggles the paid-orders view off unless the definitive flag forces it
            // to stay on. The value is captured before initialisation resets the flags.
            bool ppNovo = !pedidosPagos || pedidosPagosDefinitivo;
            // The reset clears pedidosPagos, so the new value is written back after it.
            inicializaVariaveisCaixa();
            // Resets the screen without notifying, so the only notification sent is the
            // paid-orders one below.
            inicializaSemNotificar();
            pedidosPagos = ppNovo;
            if (pedidosPagos)
            {
                notificar(Fase.PedidosPagos);

                if (valor != null)
                    setPedidosPagosInicio(tipo, valor);
            }
        }
        /// <summary>
        /// Loads the first movement for the given lookup type and value. When it is missing, an
        /// error is shown and the view toggles.
        /// </summary>
        public void setPedidosPagosInicio(int tipo, object valor)
        {
            carregaMovimento(caixaDAO.getMovimento(tipo, valor), true);
        }
        
        private void carregaMovimento(bool voltar)
        {
            carregaMovimento(caixaDAO.getMovimento(objMovimentoPago.Cod_mov, voltar), false);
        }
        /// <summary>
        /// Reloads the movement on display by its code to show changes made since it was opened.
        /// </summary>
        public void PedidosPagosRecarrega()
        {
            carregaMovimento(caixaDAO.getMovimento(2, this.objMovimentoPago.Cod_mov),false);
        }
        /// <summary>
        /// A found movement replaces objMovimentoPago and switches to the viewing phase. A missing
        /// one is ignored during navigation.
        /// </summary>
        private void carregaMovimento(movimento objMovPag, bool inicio)
        {
            if (objMovPag != null)
            {
                objMovimentoPago = objMovPag;
                faseAtual = Fase.VisualizaMovimento;
                notificar();
                return;
            }
            if (inicio)
            {
                objObservador.mensagem("Erro", "Movimento não existe!", true);
                setPedidosPagos();
            }
        }



        public bool isCaixaPCHumano()
        {
            // Only the desktop register has a person to answer prompts; app and totem controllers
            // skip questions.
            return objObservador != null && !(this is ControlerCaixaApp) && !(this is ControlerTotem);
        }
        /// <summary>
        /// After the mode's own printing, delivery and production printing is handled for every
        /// mode.
        /// </summary>
        protected void imprimirComprovantes(finalizaConta objFinalizaConta)
        {
            switch (objFinalizaConta)
            {
                case finalizaConta.Fechar:
                    imprimirAbreGaveta();
                    break;
                case finalizaConta.CupomFiscal:
                    imprimirCupomFiscal();
                    break;
                case finalizaConta.CupomNaoFiscal:
                case finalizaConta.ImprimeDelivery:
                    imprimirCupomNaoFiscal(false);
                    break;
                case finalizaConta.CF_CNF:
                    imprimirCupomFiscal();
                    imprimirCupomNaoFiscal(false);
                    break;
            }
            imprimirCupomDeliveryProducao(objFinalizaConta);
        }
        /// <summary>
        /// The drawer is opened through the receipt printer, so it exists only when that printer
        /// does.
        /// </summary>
        public bool impressoraAbreGaveta()
        {
            return CUPOM;
        }
        /// <summary>
        /// Opens the drawer only when a receipt printer is configured. Failures are recorded
        /// through setErro.
        /// </summary>
        private void imprimirAbreGaveta()
        {
            try
            {
                if (CUPOM)
                {
                    Impressora.getImpressora(numeroImpressoraCupom).abreGaveta();
                }
            }
            catch (Exception erro)
            {
                setErro(erro.Message);
            }
        }
        /// <summary>
        /// In the paid view, cancelled orders are refused, and otherwise the document is issued and
        /// printed again. Otherwise the operator may be asked before printing, and the terminal
        /// slips follow.
        /// </summary>
        private void imprimirCupomFiscal()
        {
            try
            {
                if (pedidosPagos)
                {
                    if (objMovimentoPago.ObjPedido.Cancelado)
                    {
                        setErro("Não é possivel emitir a nota fiscal!\r\n\r\nPedido Cancelado!");
                    }
                    else
                    {
                        notaFiscalEmitir(objMovimentoPago);
                        imprimirCupomFiscal(objMovimentoPago);
                    }
                }
                else
                {
                    if (isCaixaPCHumano() && Configuracao.caixaPerguntaImprimeNF)
                    {
                        if (objObservador.confirma("", "Deseja imprimir o cupom fiscal?"))
                        {
                            imprimirCupomFiscal(objMovimento);
                        }
                    }
                    else
                    {
                        imprimirCupomFiscal(objMovimento);
                    }
                    if (TEF && objMovimento.SiTEF())
                    {
                        objSiTef.setImprimir();
                    }
                }
            }
            catch (Exception erro)
            {
                setErro(erro);
            }
        }

        public void imprimirCupomFiscal(movimento objMov)
        {
            imprimirCupomFiscal(getImpressora(), objMov);
        }

        /// <summary>
        /// SAT is tried before NF-Ce. A missing issued document records an error and prints
        /// nothing. Movements that do not want a fiscal document are skipped.
        /// </summary>
        protected void imprimirCupomFiscal(Impressora imp, movimento objMov)
        {
            if (objMov.getNotaFiscal())
            {
                if (SATFila || SATUsb)
                {
                    if (objMov.ObjPedido.ObjCFe == null)
                    {
                        setErro("Não foi possivel imprimir o SAT");
                        return;
                    }
                    
                    imp.SAT_imprimirVenda(objMov.ObjPedido.ObjCFe);
                }
                else if (NFCe)
                {
                    var nfce = objMov.ObjPedido.NFCeEmitida();
                    if (nfce == null)
                    {
                        setErro("Não foi possivel imprimir a NFCe");
                        return;
                    }

                    imp.NFCe_imprimirVenda(nfce.ObjXml);
                }

            }
        }

        /// <summary>
        /// Called only from SAT branches, where objSAT exists. It warns about how many days SAT has
        /// been offline.
        /// </summary>
        private void SAT_mensagemOffline()
        {
            if (objSAT.DiasOffline > 0)
            {
                setMensagemObservador("SAT off line a " + objSAT.DiasOffline + " dias");
            }
        }
        /// <summary>
        /// PDF output takes priority over the printer. In the paid view the saved movement is
        /// printed. Failures are recorded through setErro.
        /// </summary>
        private void imprimirCupomNaoFiscal(bool produtosDivididos = false)
        {
            if (imprimePDF)
            {
                notificarSemMudar(Fase.PDF);
            }
            else if (possuiImpressora())
            {
                try
                {
                    if (pedidosPagos)
                    {
                        getImpressora().caixaImprimeComprovantes(objMovimentoPago, produtosDivididos, pedidosPagos);
                    }
                    else
                    {
                        getImpressora().caixaImprimeComprovantes(objComanda.ObjPedido, objMovimento, produtosDivididos, pedidosPagos);
                    }
                }
                catch (Exception erro)
                {
                    setErro(erro.Message);
                }
            }
        }
        /// <summary>
        /// Production goes to the receipt printer when the register is set to print it there, and
        /// to the standard production route otherwise.
        /// </summary>
        protected override void imprimirProducaoPadrao(cliente objCliente, pedido objPedido, List<iItemControler> objItensImpressao)
        {
            if (cupomProducaoImprimeCaixa)
            {
                imprimirProducao(Impressora.getImpressora(numeroImpressoraCupom), objCliente, objPedido, objItensImpressao, true);
            }
            else
            {
                base.imprimirProducaoPadrao(objCliente, objPedido, objItensImpressao);
            }
        }

        /// <summary>
        /// Plain closing prints nothing here. KDS receives the items only for a new sale, not in
        /// the paid view.
        /// </summary>
        private void imprimirCupomDeliveryProducao(finalizaConta objFinalizaConta)
        {
            // Source is taken from the viewed paid movement or from the current one, depending on
            // the mode.
            pedido objPed = pedidosPagos ? objMovimentoPago.ObjPedido : objMovimento.ObjPedido;
            cliente objCli = pedidosPagos ? objMovimentoPago.ObjCliente : objMovimento.ObjCliente;
            if (objFinalizaConta == finalizaConta.Fechar)
            {
                return;
            }

            if (!pedidosPagos && Configuracao.KDS)
                ControlerKDS.adicionaProducao(objPed.ObjItensC);

            // Delivery orders print production at close unless only a delivery ticket was asked
            // for.
            if (!pedidosPagos && pdvHelper.isDelivery(objPed) && objFinalizaConta != finalizaConta.ImprimeDelivery)
            {
                imprimirProducaoPadrao(objCli, objPed, objPed.getItensProducao());
            }
            else if (getImprimirProducaoFecharConta())
            {
                // In the paid-orders view, production is reprinted only for the explicit delivery
                // print.
                if (!pedidosPagos || (pedidosPagos && objFinalizaConta == finalizaConta.ImprimeDelivery))
                {
                    imprimirProducaoPadrao(objCli, objPed, objPed.ObjItensC);
                }
            }
        }
        /// <summary>
        /// In receipt and voucher modes, prints the customer's account statement for the chosen
        /// period.
        /// </summary>
        public override void setPeriodo(DateTime inicio, DateTime fim)
        {
            if (recebimentoCorrentista || vale)
            {
                getImpressora().extratoCorrentista(objCliente, clienteDAO.CorrentistaExtrato(inicio, fim, string.Format("({0})", objCliente.Cod_cli)));
            }
        }
        public override bool pedePeriodo()
        {
            return recebimentoCorrentista || vale;
        }

        protected override void imprimirConferenciaMesa(Impressao impressaoModelo)
        {
            if (impressaoModelo == Impressao.Pagamento)
            {
                getImpressora().caixaImprimePagamento(objMovimento);
            }
            else
            {
                imprimirCupomNaoFiscal(impressaoModelo == Impressao.ConferenciaDividida);
            }
        }
       
        /// <summary>
        /// The printer check and lookup depend only on the receipt-printer setting, with the base
        /// printer as the fallback.
        /// </summary>
        public override bool possuiImpressora()
        {
            return this.CUPOM;
        }
        public override Impressora getImpressora()
        {
            if (this.CUPOM)
            {
                return Impressora.getImpressora(this.numeroImpressoraCupom);
            }

            return base.getImpressora();
        }
        /// <summary>
        /// In the paid view, PDF output uses the saved movement, order and customer instead of the
        /// current ones.
        /// </summary>
        public override movimento getPDF_Movimento()
        {
            if (pedidosPagos)
                return objMovimentoPago;

            return objMovimento;
        }
        public override pedido getPDF_Pedido()
        {
            if (pedidosPagos)
                return objMovimentoPago.ObjPedido;

            return base.getPDF_Pedido();
        }
        public override cliente getPDF_Cliente()
        {
            if (pedidosPagos)
                return objMovimentoPago.ObjCliente;

            return base.getPDF_Cliente();
        }

        
    }
}
