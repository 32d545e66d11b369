/*
 * Runs interactive TEF card transactions for a cash register or totem through the CliSiTef
 * library, and stores their records in the database through sitefDAO. A transaction starts at
 * setPagamento or setGerencial. These configure the library if needed, open a function with a
 * sequence number and run the continue loop, raising Interativo so the UI can show each step and
 * answer through the shared SiTefEventArgs. Collected fields become sitef records in
 * objListTransacao, which the caller later confirms, reverses or prints. adicionaObservador must
 * be called first, because it also finishes any transaction left pending for the cash opening.
 */
using AcessoBD;
using BLL;
using CustomControls;
using Perifericos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CTRL
{
    public class ControllerSiTef : iTEF
    {
        /// <summary>
        /// setEstorna uses this text as the exception message when throwError is set, and otherwise
        /// shows it to the observer.
        /// </summary>
        public const String MSG_ESTORNO = "Última transação TEF não foi efetuada. Favor reter o Cupom.";
        /// <summary>
        /// Shown when a pending transaction is confirmed with a warning; the NSU lines from getNSU
        /// are appended to it.
        /// </summary>
        private const String MSG_CONFIRMA = "Última transação TEF foi efetuada.\r\nFavor reimprimir o Cupom. Caso Cielo utilizar apenas 6 últimos dígitos.";
        private const String MSG_FALHA_IMP = "Falha na impressão do comprovante TEF.\r\nDeseja tentar novamente?";

        /// <summary>
        /// The current transaction's records, in order. The first entry decides the operation type,
        /// and whether confirmation and reversal are written to the database.
        /// </summary>
        private List<sitef> objListTransacao;
        private comanda objComanda;
        private movimento objMov;
        private movimento_moeda objMovMoeda;
        private SiTefEventArgs objEvent;

        /// <summary>
        /// Set once ConfiguraIntSiTefInterativoEx succeeds, so later transactions skip
        /// configuration.
        /// </summary>
        private bool configura;
        /// <summary>
        /// On a totem, payments use the AA call with the product list, confirmation prints first,
        /// and pending payments are always reversed.
        /// </summary>
        private bool totem;
        private string ip, idLoja, idTerminal, codigoSupervisor, diretorioViaLoja;
        /// <summary>
        /// sequencia is sent to every CliSiTef call of the current transaction; zero or less means
        /// none has been allocated yet.
        /// </summary>
        private int numeroCaixa, sequencia;

        private Impressora objImpressora;
        private iSiTef objCaixa;
        private iObservador objObservador;
        /// <summary>
        /// setTransacao raises this without a null check, so a handler must be added before any
        /// transaction starts.
        /// </summary>
        private event System.EventHandler Interativo;

        /// <summary>
        /// Example: numeroCaixa "12" gives idTerminal "CX000012" and numeroCaixa 12. Non-numeric
        /// text leaves numeroCaixa at 0, but the padded text is still used for idTerminal. The
        /// monthly store-copy folder is created here.
        /// </summary>
        public ControllerSiTef(String ip, String idLoja, String numeroCaixa, String codigoSupervisor, iSiTef objCaixa, Impressora objImpressora, bool totem)
        {
            this.ip = ip;
            this.idLoja = idLoja;
            idTerminal = "CX" + numeroCaixa.PadLeft(6, '0');
            Int32.TryParse(numeroCaixa, out this.numeroCaixa);
            this.codigoSupervisor = codigoSupervisor;
            this.objCaixa = objCaixa;
            this.objImpressora = objImpressora;
            this.totem = totem;
            diretorioViaLoja = Directory.GetCurrentDirectory() + "\\TEF\\Via Loja\\" + DateTime.Now.ToString("yyyyMM") + "\\";
            Util.DiretorioCria(diretorioViaLoja);
        }

        /// <summary>
        /// Stores the observer that receives messages, then immediately checks the given cash
        /// opening for a pending transaction, which may be confirmed or reversed.
        /// </summary>
        public void adicionaObservador(iObservador o, int num_abt_cx)
        {
            this.objObservador = o;
            this.verificaPendencia(num_abt_cx);
        }

        /// <summary>
        /// Configures the library first, because finishing a pending transaction needs it. Only the
        /// first record's operation is tested, so a pending list of any other operation is loaded
        /// but neither confirmed nor reversed.
        /// </summary>
        private void verificaPendencia(int num_abt_cx)
        {
            CliSiTef_ConfiguraIntSiTefInterativo();
            var l = sitefDAO.Pendencia(num_abt_cx);
            if (l != null)
            {
                // Restores the pending sequence number so the finalize call targets that
                // transaction.
                sequencia = l[0].Sequencia;
                objListTransacao = l;
                if (l[0].Operacao == sitef.operacoes.Pagamento)
                    this.pendenciaPagamento(l);
                else if (l[0].Operacao == sitef.operacoes.Cancelamento)
                    this.setConfirma(true);
            }
        }

        /// <summary>
        /// A pending payment is confirmed only off-totem, when its order is found and the recorded
        /// amounts cover the bill. Every other case reverses it, without resetting the register and
        /// without throwing.
        /// </summary>
        private void pendenciaPagamento(List<sitef> objListTransacao)
        {
            if (objListTransacao[0].Num_seq_ped == 0)
            {
                this.setEstorna(false, false);
                return;
            }

            objComanda = pdvDAO.retornaComandaNSP(objListTransacao[0].Num_seq_ped.ToString());
            if (objComanda == null)
            {
                this.setEstorna(false, false);
                return;
            }

            // Rebuilds a movimento for the order so getPagouTudo and SiTef_FinalizaConta can use
            // the recovered payments.
            this.objMov = new movimento(this.numeroCaixa, String.Empty);
            this.objMov.ObjPedido = objComanda.ObjPedido;
            foreach (sitef obj in objListTransacao)
                this.objMov.SiTEF_AddPagamentoPendente(obj);

            if (!this.totem && this.getPagouTudo())
                this.setConfirma(true);
            else
                this.setEstorna(false, false);
        }

        public void addEventHandlerInterativo(System.EventHandler Interativo)
        {
            this.Interativo += Interativo;
        }

        public void setGerencial()
        {
            // A null movimento makes the event args start as Gerencial, and it sends the amount
            // "0,00" with no products.
            this.setTransacao(110, null, null);
        }

        public void setPagamento(movimento objMov, movimento_moeda objMovMoeda)
        {
            int funcao;
            // A SitefFuncao that does not parse leaves funcao at 0.
            Int32.TryParse(objMovMoeda.ObjMoeda.SitefFuncao, out funcao);
            this.setTransacao(funcao, objMov, objMovMoeda);
        }

        /// <summary>
        /// The event args must exist before Interativo is raised and the loop runs. A new sequence
        /// and list are taken only when none is in progress. Several payments for one sale
        /// therefore share sequencia and accumulate in objListTransacao until confirmation or
        /// reversal.
        /// </summary>
        private void setTransacao(int funcao, movimento objMov, movimento_moeda objMovMoeda)
        {
            objEvent = new SiTefEventArgs(objMov == null);
            this.objMov = objMov;
            this.objMovMoeda = objMovMoeda;
            if (!configura)
                CliSiTef_ConfiguraIntSiTefInterativo();
            Interativo(this, objEvent);
            if (sequencia <= 0)
            {
                sequencia = sitefDAO.Sequencia();
                objListTransacao = new List<sitef>();
            }
            CliSiTef_IniciaFuncaoSiTefInterativo(funcao, this.getValor(), this.getData(), this.getHora(), this.getProdutos());
            CliSiTef_ContinuaFuncaoSiTefInterativo();
        }

        /// <summary>
        /// Off-totem, this confirms without an operator warning. On a totem, receipts are printed
        /// first, and a print failure turns into confirmation or reversal.
        /// </summary>
        public void setConfirma()
        {
            if (this.totem)
                this.setConfirmaTotem();
            else
                this.setConfirma(false);
        }

        /// <summary>
        /// If printing or the paper check throws, a cancellation is still confirmed with a warning.
        /// A payment is instead reversed, and an exception carrying MSG_ESTORNO stops the totem
        /// flow.
        /// </summary>
        private void setConfirmaTotem()
        {
            try
            {
                // The paper status is checked only when a customer copy was printed.
                if (this.setImprimir())
                    this.objImpressora.verificaStatus_Papel();
                this.setConfirma(false);
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "Totem.txt", ex);
                if (this.getOperacao() == sitef.operacoes.Cancelamento)
                    setConfirma(true);
                else
                    setEstorna(true, true);
            }
        }

        /// <summary>
        /// With avisa set, the operator sees the NSUs, and a confirmed payment also closes the bill
        /// through objCaixa. The per-transaction state is then cleared.
        /// </summary>
        private void setConfirma(bool avisa)
        {
            this.CliSiTef_FinalizaFuncaoSiTefInterativo(Finaliza.CONFIRMA, this.getData(), this.getHora());
            // The first record's getGravaTransacao decides whether the whole list is written.
            if (objListTransacao[0].getGravaTransacao())
                sitefDAO.Confirma(objListTransacao);
            if (avisa)
            {
                objObservador.mensagem("Aviso", MSG_CONFIRMA + this.getNSU(), false);
                if (this.getOperacao() == sitef.operacoes.Pagamento)
                    this.objCaixa.SiTef_FinalizaConta(objComanda, objMov.ObjListMovimentoMoeda);
            }
            this.setInicializa();
        }

        public void setEstorna()
        {
            this.setEstorna(true, false);
        }

        /// <summary>
        /// inicializaCaixa asks the register to reset its partial payment. throwError replaces the
        /// error message with an exception so the caller's flow stops. The state is cleared before
        /// either happens.
        /// </summary>
        private void setEstorna(bool inicializaCaixa, bool throwError)
        {
            this.CliSiTef_FinalizaFuncaoSiTefInterativo(Finaliza.ESTORNA, this.getData(), this.getHora());
            if (objListTransacao[0].getGravaTransacao())
                sitefDAO.Estorna(objListTransacao);
            this.setInicializa();
            if (inicializaCaixa)
                this.objCaixa.SiTef_inicializaParcial();
            if (throwError)
                throw new Exception(MSG_ESTORNO);
            else
                this.objObservador.mensagem("Erro", MSG_ESTORNO, true);
        }

        /// <summary>
        /// Prints each non-empty customer copy, then writes every store copy into the monthly
        /// folder. The result reflects only the last record, because each loop pass overwrites it;
        /// an empty list returns false.
        /// </summary>
        public bool setImprimir()
        {
            bool imprimiuCliente = false;
            foreach (sitef obj in objListTransacao)
                imprimiuCliente = setImprimirVia(obj.Via_cliente);
            foreach (sitef obj in objListTransacao)
                File.WriteAllText(this.diretorioViaLoja + obj.ViaLojaNome(), obj.Via_loja);
            return imprimiuCliente;
        }

        private bool setImprimirVia(string via)
        {
            if (!String.IsNullOrEmpty(via))
            {
                this.objImpressora.caixaImprimeViaTEF(via);
                return true;
            }
            return false;
        }

        /// <summary>
        /// objListTransacao is kept, which lets setImprimir run after a confirmation. The next
        /// setTransacao replaces the list because sequencia is reset here.
        /// </summary>
        private void setInicializa()
        {
            sequencia = 0;
            objEvent = null;
            objComanda = null;
            objMov = null;
            objMovMoeda = null;
        }

        private bool getPagouTudo()
        {
            // Example: records of 30 and 20 against a bill total of 50 count as fully paid;
            // records totalling 45 do not.
            return objListTransacao.Sum(x => x.Valor) >= this.objMov.getTotalConta();
        }

        /// <summary>
        /// With no records yet, the operation is inferred: Pagamento when a movimento is set,
        /// otherwise Gerencial.
        /// </summary>
        private sitef.operacoes getOperacao()
        {
            if (objListTransacao == null || objListTransacao.Count == 0)
            {
                if (this.objMov != null)
                    return sitef.operacoes.Pagamento;
                return sitef.operacoes.Gerencial;
            }
            return objListTransacao[0].Operacao;
        }

        private String getValor()
        {
            // Example: 12.5 becomes "12.50" or "12,50" depending on the current culture. With no
            // movimento_moeda, the fixed text "0,00" is sent.
            return this.objMovMoeda != null ? this.objMovMoeda.Valor.ToString("0.00") : "0,00";
        }

        private String getData()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        private String getHora()
        {
            return DateTime.Now.ToString("HHmmss");
        }

        /// <summary>
        /// Builds entries of the form "[description;code;quantity;total]" joined by ";".
        /// Description, code and quantity go through SubstringWeltalor with lengths 14, 8 and 4.
        /// Only the totem call sends this list.
        /// </summary>
        private String getProdutos()
        {
            if (this.objMov == null) return String.Empty;

            StringBuilder produtos = new StringBuilder();
            foreach (item objItem in this.objMov.ObjPedido.getItensAllUnificados())
            {
                if (produtos.Length > 0) produtos.Append(";");
                produtos.Append("[");
                produtos.Append(objItem.get_iItemPdv_Descricao().SubstringWeltalor(0, 14));
                produtos.Append(";");
                produtos.Append(objItem.Cod_prod.ToString().SubstringWeltalor(0, 8));
                produtos.Append(";");
                produtos.Append(objItem.get_iItemPdv_Quantidade().SubstringWeltalor(0, 4));
                produtos.Append(";");
                produtos.Append(objItem.get_iItemPdv_ValorTotal());
                produtos.Append("]");
            }
            return produtos.ToString();
        }

        /// <summary>
        /// Example: two records produce two lines, each "\r\nNSU: " followed by that record's
        /// Nsu_host.
        /// </summary>
        private String getNSU()
        {
            String str = string.Empty;
            foreach (sitef obj in objListTransacao)
                str += ("\r\nNSU: " + obj.Nsu_host);
            return str;
        }

        /// <summary>
        /// Checks the local settings before calling the library. ParmsClient carries the user's CPF
        /// and a CNPJ constant. Each listed return code throws its own message; any other value,
        /// including 0, marks the library as configured.
        /// </summary>
        private void CliSiTef_ConfiguraIntSiTefInterativo()
        {
            if (String.IsNullOrEmpty(ip))
                throw new Exception("TEF IP não configurado!");
            if (String.IsNullOrEmpty(idLoja))
                throw new Exception("TEF ID não configurado!");
            if (this.objImpressora == null)
                throw new Exception("TEF impressora não configurada");

            String parametros = "[ParmsClient=1=" + Configuracao.objUser.Cpf_cli + ";2=" + Configuracao.CNPJ_WELTALOR + "]";
            int ret = CliSiTef.ConfiguraIntSiTefInterativoEx(this.ip, this.idLoja, this.idTerminal, 0, parametros);
            switch (ret)
            {
                case 1: throw new Exception("TEF Endereço IP inválido ou não resolvido");
                case 2: throw new Exception("TEF Código da loja inválido");
                case 3: throw new Exception("TEF Código de terminal inválido");
                case 6: throw new Exception("TEF Erro na inicialização do Tcp/Ip");
                case 7: throw new Exception("TEF Falta de memória");
                case 8: throw new Exception("TEF Não encontrou a CliSiTef ou ela está com problemas");
                case 9: throw new Exception("TEF Configuração de servidores SiTef foi excedida");
                case 10: throw new Exception("TEF Erro de acesso na pasta CliSiTef (possível falta de permissão para escrita)");
                case 11: throw new Exception("TEF Dados inválidos passados pela automação");
                case 12: throw new Exception("TEF Modo seguro não ativo (possível falta de configuração no servidor SiTef do arquivo .cha)");
                case 13: throw new Exception("TEF Caminho DLL inválido (o caminho completo das bibliotecas está muito grande)");
                default: configura = true; break;
            }
        }


        /// <summary>
        /// The operator label is the operator's code, " - " and name. Totems use the AA call, which
        /// also takes the product list.
        /// </summary>
        private void CliSiTef_IniciaFuncaoSiTefInterativo(int funcao, String valor, String data, String hora, String produtos)
        {
            int ret;
            String nomeOperador = objCaixa.getOperadorCaixa().Cod_cli + " - " + objCaixa.getOperadorCaixa().Nome_cli;
            String dadosAutomacao = "";
            if (totem)
                ret = CliSiTef.IniciaFuncaoAASiTefInterativo(funcao, valor, this.sequencia.ToString(), data, hora, nomeOperador, dadosAutomacao, produtos);
            else
                ret = CliSiTef.IniciaFuncaoSiTefInterativo(funcao, valor, this.sequencia.ToString(), data, hora, nomeOperador, dadosAutomacao);
            CliSiTef.verificaRetornoSiTefInterativo(ret);
        }

        /// <summary>
        /// Each call that returns 10000 publishes the decoded message through Interativo, handles
        /// the command and copies any answer into the buffer for the next call. The final return
        /// code is also published before it is checked.
        /// </summary>
        private void CliSiTef_ContinuaFuncaoSiTefInterativo()
        {
            int ret = 0;
            try
            {
                while ((ret = CliSiTef.ContinuaFuncaoSiTefInterativo(ref objEvent.comando, ref objEvent.tipoCampo, ref objEvent.tamMinimo, ref objEvent.tamMaxixmo,
                        objEvent.buffer, objEvent.BufferLength, objEvent.continua)) == 10000)
                {
                    setRetornoInterativo(ret);
                    setComando();
                    objEvent.CopyRespostaToBuffer();
                }
                setRetornoInterativo(ret);
                CliSiTef.verificaRetornoSiTefInterativo(ret);
            }
            catch (Exception ex)
            {
                // If nothing was recorded, the sequence is dropped so the next transaction
                // allocates a new one. If records exist, it is kept so they can still be confirmed
                // or reversed.
                if (objListTransacao == null || objListTransacao.Count == 0)
                    sequencia = 0;
                throw ex;
            }
            // Payments stay open here, so the caller can add more payments or confirm.
            // Cancellations are confirmed and printed at once. Administrative operations are first
            // recorded from the collected fields, then confirmed and printed.
            switch (getOperacao())
            {
                case sitef.operacoes.Cancelamento:
                    this.setConfirma(false); this.setImprimir(); break;
                case sitef.operacoes.Gerencial:
                    this.setAddTransacao(); this.setConfirma(false); this.setImprimir(); break;
            }
        }

        /// <summary>
        /// The buffer is decoded into the message before the event is raised, so handlers see this
        /// step's text.
        /// </summary>
        private void setRetornoInterativo(int retorno)
        {
            objEvent.Retorno = retorno;
            objEvent.decodeMensagem();
            Interativo(this, objEvent);
        }

        /// <summary>
        /// Command 0 stores the returned field and records a transaction when its type is 1.
        /// Commands 20, 21, 22, 30 and 34 block until the UI calls notify. For the supervisor
        /// password prompt, any answer other than codigoSupervisor raises the event again and waits
        /// again, recursively, until it matches.
        /// </summary>
        private void setComando()
        {
            switch (objEvent.comando)
            {
                case 0:
                    objEvent.addCampo();
                    if (objEvent.tipoCampo == 1)
                        this.setAddTransacao();
                    break;
                case 20:
                case 21:
                case 22:
                case 30:
                case 34: objEvent.wait(); break;
            }
            if (objEvent.comando == 30 && objEvent.tipoCampo == 500 && objEvent.Resposta != codigoSupervisor) //*solicitar senha de supervisor
            {
                Interativo(this, objEvent);
                setComando();
            }
        }

        /// <summary>
        /// Builds the record from the current sequence, sale and fields collected so far. It is
        /// saved only if getGravaTransacao allows, but it is always appended to the list.
        /// </summary>
        private void setAddTransacao()
        {
            sitef objSitef = new sitef(sequencia, objMov, objMovMoeda, objEvent.Campos);
            if (objSitef.getGravaTransacao())
                sitefDAO.Save(objSitef, true);
            objListTransacao.Add(objSitef);
        }

        private void CliSiTef_FinalizaFuncaoSiTefInterativo(Finaliza finaliza, String data, String hora)
        {
            // The flag sent is 1 for CONFIRMA and 0 for ESTORNA, chosen explicitly rather than
            // from the enum's numeric values.
            CliSiTef.verificaRetornoSiTefInterativo(CliSiTef.FinalizaFuncaoSiTefInterativo((short)(finaliza == Finaliza.CONFIRMA ? 1 : 0), sequencia.ToString(), data, hora, String.Empty));
        }

        private enum Finaliza
        {
            CONFIRMA = 0,
            ESTORNA = 1
        }
        
    }
}
