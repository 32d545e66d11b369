/*
 * Runs single card or PIX payments and communication tests for an app order through CliSiTef. All
 * settings come from Configuracao, and outcomes are reported through the callback given at
 * construction. setTransacao or setTesteComunicacao configures the library and opens a function,
 * then the continue loop raises Interativo for the UI. The loop records the transaction when a
 * field of type 1 arrives and confirms automatically at the end. Errors before the loop reach the
 * callback with a null transaction; the loop clears its state in finally.
 */
using System;
using BLL;
using System.IO;
using CustomControls;

namespace CTRL
{
    public class ControllerSiTefCDP
    {
        private sitef transacao;
        private SiTefEventArgs objEvent;

        /// <summary>
        /// On success it receives the confirmed sitef with a null exception. On failure it receives
        /// the exception with whatever transaction was recorded, possibly null.
        /// </summary>
        private Action<sitef, Exception> callback;
        private bool configura;
        private string ip, idLoja, idTerminal, codigoSupervisor, diretorioViaLoja;
        private int sequencia;
        private long appPedidoId;
        /// <summary>
        /// valor is in currency units, derived from the cents text.
        /// </summary>
        private decimal valor;

        private event System.EventHandler Interativo;

        public ControllerSiTefCDP(Action<sitef, Exception> callback)
        {
            ip = Configuracao.tefIpServidor;
            idLoja = Configuracao.tefIdLoja;
            codigoSupervisor = Configuracao.tefCodigoSupervisor;
            idTerminal = "CX" + Configuracao.num_cx.ToString().PadLeft(6, '0');
            diretorioViaLoja = Directory.GetCurrentDirectory() + "\\TEF\\Via Loja\\" + DateTime.Now.ToString("yyyyMM") + "\\";
            Util.DiretorioCria(diretorioViaLoja);
            this.callback = callback;
        }

        public void addEventHandlerInterativo(System.EventHandler Interativo)
        {
            this.Interativo += Interativo;
        }

        /// <summary>
        /// Maps the app's payment name to a CliSiTef function code; "debit" and "voucher" share
        /// code 2. setTransacao passes the exception for an unknown name to the callback.
        /// </summary>
        private int getFuncao(string selectedPayment)
        {
            switch (selectedPayment)
            {
                case "pix": return 122;
                case "debit": return 2;
                case "credit": return 3;
                case "voucher": return 2;
                default: throw new Exception("TEF pagamento selecionado inválido " + selectedPayment);
            }
        }

        public void setTransacao(long pedidoId, string selectedPayment, string totalCents)
        {
            try
            {
                appPedidoId = pedidoId;
                // Example: totalCents "1250" gives 12.50. Non-numeric text throws and is reported
                // through the callback.
                valor = Convert.ToDecimal(totalCents) / 100;
                objEvent = new SiTefEventArgs(false);
                if (!configura)
                    CliSiTef_ConfiguraIntSiTefInterativo();

                Interativo(this, objEvent);
                // A sequence is allocated only when none is in use; the loop's finally resets it.
                if (sequencia <= 0)
                    sequencia = AcessoBD.sitefDAO.Sequencia();

                CliSiTef_IniciaFuncaoSiTefInterativo(getFuncao(selectedPayment), valor.ToString("0.00"), getData(), getHora(), string.Empty);
            }
            catch (Exception ex)
            {
                callback(null, ex);
                return;
            }
            CliSiTef_ContinuaFuncaoSiTefInterativo();
        }

        /// <summary>
        /// Takes the same path as a payment, including the automatic confirmation. If no field of
        /// type 1 arrives, transacao stays null and the callback is not called on success.
        /// </summary>
        public void setTesteComunicacao()
        {
            try
            {
                objEvent = new SiTefEventArgs(false);
                if (!configura)
                    CliSiTef_ConfiguraIntSiTefInterativo();
                Interativo(this, objEvent);
                if (sequencia <= 0)
                    sequencia = AcessoBD.sitefDAO.Sequencia();
                CliSiTef_IniciaFuncaoSiTefInterativo(111, "0", getData(), getHora(), string.Empty); //teste comunicacao
            }
            catch (Exception ex)
            {
                callback(null, ex);
                return;
            }
            CliSiTef_ContinuaFuncaoSiTefInterativo();
        }

        private void setInicializa()
        {
            sequencia = 0;
            appPedidoId = 0;
            valor = 0;
            transacao = null;
            objEvent = null;
        }

        private String getData()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        private String getHora()
        {
            return DateTime.Now.ToString("HHmmss");
        }

        private void CliSiTef_ConfiguraIntSiTefInterativo()
        {
            if (String.IsNullOrEmpty(ip))
                throw new Exception("TEF IP não configurado!");
            if (String.IsNullOrEmpty(idLoja))
                throw new Exception("TEF ID não configurado!");
            if (callback == null)
                throw new Exception("TEF função de callback não definida");

            String parametros = "[ParmsClient=1=" + Configuracao.objUser.Cpf_cli + ";2=" + Configuracao.CNPJ_WELTALOR + "]";
            int ret = CliSiTef.ConfiguraIntSiTefInterativoEx(ip, idLoja, idTerminal, 0, parametros);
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

        private void CliSiTef_IniciaFuncaoSiTefInterativo(int funcao, String valor, String data, String hora, String produtos)
        {
            String nomeOperador = "";
            String dadosAutomacao = "";
            // Unlike the register controller, the AA call is always used here, with an empty
            // operator name and product list.
            CliSiTef.verificaRetornoSiTefInterativo(CliSiTef.IniciaFuncaoAASiTefInterativo(funcao, valor, sequencia.ToString(), data, hora, nomeOperador, dadosAutomacao, String.Empty));
        }

        private void CliSiTef_ContinuaFuncaoSiTefInterativo()
        {
            try
            {
                int ret;
                while ((ret = CliSiTef.ContinuaFuncaoSiTefInterativo(ref objEvent.comando, ref objEvent.tipoCampo, ref objEvent.tamMinimo, ref objEvent.tamMaxixmo,
                        objEvent.buffer, objEvent.BufferLength, objEvent.continua)) == 10000)
                {
                    setRetornoInterativo(ret);
                    // A menu whose text starts with "1:A Vista" is answered with "1" without
                    // raising Interativo, so the UI never sees it.
                    if (objEvent.comando == 21 && objEvent.Mensagem.StartsWith("1:A Vista")) //debito
                    {
                        objEvent.Resposta = "1";
                        objEvent.CopyRespostaToBuffer();
                    }
                    else
                    {
                        Interativo(this, objEvent);
                        setComando();
                        objEvent.CopyRespostaToBuffer();
                    }
                }
                setRetornoInterativo(ret);
                // Raised once more after the final decode so the UI can show the closing message.
                Interativo(this, objEvent); //finaliza comprovante
                CliSiTef.verificaRetornoSiTefInterativo(ret);
                //Confirmação automática
                ret = CliSiTef.FinalizaFuncaoSiTefInterativo(1, sequencia.ToString(), getData(), getHora(), String.Empty);
                CliSiTef.verificaRetornoSiTefInterativo(ret);
                // With no recorded transaction, nothing is stored and the callback is not invoked
                // on success.
                if (transacao != null)
                {
                    AcessoBD.sitefDAO.ConfirmaCDP(appPedidoId, transacao);
                    callback(transacao, null);
                }
            }
            catch (Exception ex)
            {
                // Failures in the loop, the confirmation or ConfirmaCDP all reach the callback.
                callback(transacao, ex);
                return;
            }
            finally
            {
                setInicializa();
            }
        }

        private void setRetornoInterativo(int retorno)
        {
            objEvent.Retorno = retorno;
            objEvent.decodeMensagem();
        }

        /// <summary>
        /// Builds a sitef from the app order id and value when a field of type 1 arrives, and saves
        /// it at once with SaveCDP; a later field of type 1 replaces transacao. Blocking commands
        /// and the supervisor password retry work as in ControllerSiTef.
        /// </summary>
        private void setComando()
        {
            switch (objEvent.comando)
            {
                case 0:
                    objEvent.addCampo();
                    if (objEvent.tipoCampo == 1)
                    {
                        transacao = new sitef(sequencia, appPedidoId, valor, objEvent.Campos);
                        AcessoBD.sitefDAO.SaveCDP(appPedidoId, transacao, true);
                    }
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
    }
}
