/*
 * Drives card (TEF) transactions for one cash register through the static INTPOS exchange and
 * records each response with sitefDAO. Approved transactions of the current payment are kept in
 * objListTransacao until they are confirmed or reversed together. setPagamento and setGerencial
 * build a request, read the response back from INTPOS and store it. setConfirma or setEstorna then
 * send a confirmation or non-confirmation for every listed transaction and clear the per-payment
 * fields. The Interativo event is raised before and after each exchange, and attaching an observer
 * immediately reverses any transactions left pending for that cash opening.
 */
using AcessoBD;
using BLL;
using CustomControls;
using Perifericos;
using System;
using System.IO;
using System.Collections.Generic;

namespace CTRL
{
    class ControllerGerenciadorPadrao : iTEF
    {

        /// <summary>
        /// Used both as the exception text and as the observer error message when setEstorna
        /// reverses transactions.
        /// </summary>
        public const string MSG_ESTORNO = "Última transação TEF não foi efetuada. Favor reter o Cupom.";
        /// <summary>
        /// Shown with getNSU() appended, so the operator sees one NSU line per confirmed
        /// transaction.
        /// </summary>
        private const string MSG_CONFIRMA = "Última transação TEF foi efetuada.\r\nFavor reimprimir o Cupom. Caso Cielo utilizar apenas 6 últimos dígitos.";

        private comanda objComanda;
        private movimento objMov;
        private movimento_moeda objMovMoeda;
        private SiTefEventArgs objEvent;
        /// <summary>
        /// Transactions of the current payment or administrative call. setConfirma and setEstorna
        /// read element 0, so they require at least one entry.
        /// </summary>
        private List<sitef> objListTransacao;
        private Perifericos.Impressora objImpressora;

        private iSiTef objCaixa;
        private iObservador objObservador;
        private bool totem;
        private string idTerminal;
        private string diretorioViaLoja;
        private int numeroCaixa;
        private event EventHandler Interativo;

        public ControllerGerenciadorPadrao(int numeroCaixa, iSiTef objCaixa, Impressora objImpressora, bool totem)
        {
            // The register number is zero-padded to six digits, e.g. register 12 gives "CX000012".
            this.idTerminal = "CX" + numeroCaixa.ToString().PadLeft(6, '0');
            this.numeroCaixa = numeroCaixa;
            this.objCaixa = objCaixa;
            this.objImpressora = objImpressora;
            this.totem = totem;
            // The store-copy folder is named by year and month (yyyyMM) when the controller is
            // built, so it keeps the month of construction for the controller's whole life.
            this.diretorioViaLoja = Directory.GetCurrentDirectory() + "\\TEF\\Via Loja\\" + DateTime.Now.ToString("yyyyMM") + "\\";
            Util.DiretorioCria(diretorioViaLoja);
        }

        public void addEventHandlerInterativo(EventHandler Interativo)
        {
            // Handlers accumulate. setPagamento and setGerencial invoke the event directly, so a
            // handler must be added before them or the invocation throws NullReferenceException.
            this.Interativo += Interativo;
        }

        public void adicionaObservador(iObservador o, int num_abt_cx)
        {
            this.objObservador = o;
            // This runs after the observer is stored because the reversal path reports MSG_ESTORNO
            // through objObservador.
            verificaPendencia(num_abt_cx);
        }

        private void verificaPendencia(int num_abt_cx)
        {
            // A non-null result replaces the current list and is reversed without resetting the
            // register and without throwing.
            List<sitef> data = sitefDAO.Pendencia(num_abt_cx);
            if (data != null)
            {
                objListTransacao = data;
                setEstorna(false, false);
            }
        }

        public void setPagamento(movimento objMov, movimento_moeda objMovMoeda)
        {
            // A movement with a different Cod_mov starts a new payment with a cleared state and an
            // empty list. Repeated calls for the same movement append further card payments, which
            // are later confirmed or reversed as one group.
            if (this.objMov == null || this.objMov.Cod_mov != objMov.Cod_mov)
            {
                setInicializa();
                objListTransacao = new List<sitef>();
            }

            objEvent = new SiTefEventArgs((objMov == null));
            this.objMov = objMov;
            this.objMovMoeda = objMovMoeda;

            // Handlers are notified here before the exchange, and again in the finally block
            // whether the exchange succeeded or failed.
            this.Interativo(this, objEvent);

            // A new sequence number from sitefDAO identifies this exchange and also appears in the
            // error log.
            int Sequencia = sitefDAO.Sequencia();
            int Pedido = objMov.ObjPedido.Num_seq_ped;

            try
            {
                // CreateVenda sends the amount and the currency's SiTef function. setAddTransacao
                // then reads the response from INTPOS, so the two calls must stay in this order.
                INTPOS.CreateVenda(Sequencia, objMovMoeda.Valor, objMovMoeda.ObjMoeda.SitefFuncao);
                setAddTransacao();
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "TEF GP.txt", ex, string.Format("Erro ao na transacao de pagamento nsp: ${0} seq: {1}", objMov.ObjPedido.Num_seq_ped, Sequencia));
                // throw ex rethrows the logged exception but resets its stack trace to this
                // method.
                throw ex;
            }
            finally
            {
                this.Interativo(this, objEvent);
            }
        }

        private void setAddTransacao()
        {
            // Builds a record from every response field INTPOS exposes and saves it with its
            // approval flag. Only approved transactions join the list. A non-approved response
            // throws unless it is a cancellation, in which case it is stored and the method ends
            // quietly.
            sitef objTransacao = new sitef(objMov, objMovMoeda, INTPOS.getSequencia(), INTPOS.getValor(), INTPOS.getHeader(), INTPOS.getNomeRede(), INTPOS.getTipo(), INTPOS.getNSU(), INTPOS.getAutorizacao(), INTPOS.getData(), INTPOS.getHora(), INTPOS.getFinalizacao(), INTPOS.getStatus(), INTPOS.getBandeiraNome(), INTPOS.getCNPJRede(), INTPOS.getViaCliente(), INTPOS.getViaLoja(), INTPOS.getNSUCancelada(), INTPOS.getAllValues());
            sitefDAO.Save(objTransacao, INTPOS.isAprovada());
            if (INTPOS.isAprovada())
            {
                objListTransacao.Add(objTransacao);
            }
            else
            {
                if (objTransacao.Operacao != sitef.operacoes.Cancelamento)
                {
                    throw new Exception("Transação não efetuada. Status: " + INTPOS.getStatus());
                }
            }
        }

        public void setConfirma()
        {
            if (totem)
            {
                setConfirmaTotem();
            }
            else
            {
                setConfirma(false);
            }
        }

        /// <summary>
        /// Prints the customer copies and, if any was printed, checks the paper before confirming.
        /// Any failure, including one during confirmation, is logged. A cancellation is then
        /// confirmed with a warning; anything else is reversed, which throws MSG_ESTORNO.
        /// </summary>
        private void setConfirmaTotem()
        {
            try
            {
                if (setImprimir())
                {
                    objImpressora.verificaStatus_Papel();
                }
                setConfirma(false);
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "Totem.txt", ex, null);
                if (getOperacao() == sitef.operacoes.Cancelamento)
                {
                    setConfirma(true);
                }
                else
                {
                    setEstorna(true, true);
                }
            }
        }

        /// <summary>
        /// Sends a confirmation for each transaction, then persists the whole list only when the
        /// first record's getGravaTransacao allows it. With avisa set, the operator sees
        /// MSG_CONFIRMA with the NSUs, and for a payment the register is told to finish the
        /// account. The reset comes last because that branch still reads objMov.
        /// </summary>
        private void setConfirma(bool avisa)
        {
            foreach (sitef sitef in objListTransacao)
            {
                INTPOS.CreateConfirmacao(sitef.Sequencia, sitef.Texto_modalidade, sitef.Nsu_sitef, sitef.Nsu_host);
            }
            if (objListTransacao[0].getGravaTransacao())
            {
                sitefDAO.Confirma(objListTransacao);
            }
            if (avisa)
            {
                objObservador.mensagem("Aviso", MSG_CONFIRMA + getNSU(), false);
                if (getOperacao() == sitef.operacoes.Pagamento)
                {
                    objCaixa.SiTef_FinalizaConta(objComanda, objMov.ObjListMovimentoMoeda);
                }
            }
            setInicializa();
        }

        public void setEstorna()
        {
            setEstorna(true, false);
        }

        /// <summary>
        /// Works like setConfirma but sends non-confirmations and marks the records as reversed.
        /// inicializaCaixa also resets the register's partial state. throwError raises MSG_ESTORNO
        /// instead of showing it, so exactly one of the two happens.
        /// </summary>
        private void setEstorna(bool inicializaCaixa, bool throwError)
        {
            foreach (sitef sitef in objListTransacao)
            {
                INTPOS.CreateNaoConfirmacao(sitef.Sequencia, sitef.Texto_modalidade, sitef.Nsu_sitef, sitef.Nsu_host);
            }
            if (objListTransacao[0].getGravaTransacao())
            {
                sitefDAO.Estorna(objListTransacao);
            }
            setInicializa();
            if (inicializaCaixa)
            {
                objCaixa.SiTef_inicializaParcial();
            }
            if (throwError)
            {
                throw new Exception(MSG_ESTORNO);
            }
            objObservador.mensagem("Erro", MSG_ESTORNO, true);
        }

        public void setGerencial()
        {
            // Clears the payment state and flags the event args true before the administrative
            // exchange, which runs under a new sequence number.
            setInicializa();
            objEvent = new SiTefEventArgs(true);
            Interativo(this, objEvent);

            try
            {
                objListTransacao = new List<sitef>();
                INTPOS.CreateAdministratrivo(sitefDAO.Sequencia());
                setAddTransacao();
                // Both copies are printed straight from the INTPOS response, customer copy first.
                setImprimirVia(INTPOS.getViaCliente());
                setImprimirVia(INTPOS.getViaLoja());
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "TEF GP.txt", ex, "Erro " + objEvent.Resposta);
                throw ex;
            }
            finally
            {
                // Retorno is forced to 0 before the final notification, whether the call succeeded
                // or threw.
                objEvent.Retorno = 0;
                Interativo(this, objEvent);
            }
        }

        public bool setImprimir()
        {
            bool retorno = false;
            // The return value comes from the last transaction's customer copy only. For two
            // transactions whose copies are non-empty and then empty, it is false.
            foreach (sitef sitef in objListTransacao)
            {
                retorno = setImprimirVia(sitef.Via_cliente);
            }
            foreach (sitef sitef in objListTransacao)
            {
                // Each store copy is written to the monthly folder under its ViaLojaNome,
                // overwriting any file with that name.
                System.IO.File.WriteAllText(diretorioViaLoja + sitef.ViaLojaNome(), sitef.Via_loja);
            }
            return retorno;
        }

        private bool setImprimirVia(string via)
        {
            // Null or empty copies are skipped and reported as false, so callers can tell whether
            // anything was printed.
            if (!string.IsNullOrEmpty(via))
            {
                objImpressora.caixaImprimeViaTEF(via);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the per-payment fields but leaves objListTransacao, so getOperacao and getNSU
        /// still see the last list.
        /// </summary>
        private void setInicializa()
        {
            objEvent = null;
            objComanda = null;
            objMov = null;
            objMovMoeda = null;
        }

        private sitef.operacoes getOperacao()
        {
            // With no transactions the operation is inferred: a pending movement means a payment,
            // otherwise a cancellation. If transactions exist, the first one's operation stands
            // for the whole list.
            if (objListTransacao == null || objListTransacao.Count == 0)
            {
                if (objMov != null)
                {
                    return sitef.operacoes.Pagamento;
                }
                return sitef.operacoes.Cancelamento;
            }

            return objListTransacao[0].Operacao;
        }

        private string getNSU()
        {
            string nsu = string.Empty;
            // Each transaction adds one CRLF-prefixed line, e.g. two transactions give "\r\nNSU:
            // a\r\nNSU: b". An empty list gives an empty string.
            foreach (sitef sitef in objListTransacao)
            {
                nsu += "\r\nNSU: " + sitef.Nsu_sitef;
            }
            return nsu;
        }
    }
}
