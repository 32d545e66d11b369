/*
 * Runs a self-service sale station on top of the cashier controller, in two steps driven through
 * iCommand. While locked, set_iCommand_Execute checks the station: it opens the cashier if none is
 * open, prints a test page, queries the SAT and the catraca, and unlocks only if no error was
 * collected. Once unlocked, the same call finalizes the sale with a fiscal coupon, prints it,
 * releases the catraca and resets. Any error during finalizing locks the station again and is
 * appended to LOG_TOTEM.txt; the error flags choose the message shown while locked.
 */
using AcessoBD;
using CustomControls;
using System;
using System.Linq;

namespace CTRL
{
    public class ControlerTotem : ControlerCaixa, iCommand
    {
        /// <summary>
        /// Set when issuing or printing the fiscal note fails; cleared at the start of each
        /// finalize.
        /// </summary>
        protected bool erroImprimirNotaFiscal;
        /// <summary>
        /// True while set_iCommand_Execute runs; totemPodeFinalizar returns false during that time.
        /// </summary>
        protected bool executandoAsync;
        /// <summary>
        /// Starts true so the first Execute runs the device checks; finalizaTotem sets it again on
        /// any error.
        /// </summary>
        protected bool totemBloqueado;

        public ControlerTotem() : 
            base(false, false, 0, true)
        {
            totemBloqueado = true;
        }

        public bool ComandaCaixaAberta()
        {
            // True only when the loaded tab is the cashier's own tab; false when none is loaded.
            return objComanda != null && objComanda.Cod_cmd == comandaCaixa;
        }

        public void TotemAbreAcaixa()
        {
            // Reads the open session number first and opens the cashier under the logged-in user
            // only when none is found, then reads it again.
            TotemGetAbt();
            if (num_abt_cx == 0)
            {
                caixaDAO.setAbrir(numeroCaixa, Configuracao.objUser.Cod_cli, 0);
                TotemGetAbt();
            }
        }

        void TotemGetAbt()
        {
            BLL.caixa c = caixaDAO.getCaixaAbertoPorNumero(numeroCaixa);
            // When no open cashier is found, num_abt_cx keeps its value instead of being set to 0.
            if (c != null)
                num_abt_cx = Convert.ToInt32(c.Num_abt_cx);
        }

        public override string getComanda()
        {
            // Requires a loaded tab.
            return objComanda.Cod_cmd.ToString();
        }

        public BLL.moeda getMoedaDebito()
        {
            // Debit is the first currency with SAT code 04 and function 2 or SmartTEF, or null;
            // credit and Pix below follow the same pattern with codes 03 and 17, 18 or 99.
            BLL.moeda m = objMoedas.Where(x => x.Cod_sat == "04").FirstOrDefault(x => x.SitefFuncao == "2" || x.SitefFuncao == "SmartTEF");
            return m;
        }

        public BLL.moeda getMoedaCredito()
        {
            BLL.moeda m = objMoedas.Where(x => x.Cod_sat == "03").FirstOrDefault(x => x.SitefFuncao == "3" || x.SitefFuncao == "SmartTEF");
            return m;
        }

        public BLL.moeda getMoedaPix()
        {
            BLL.moeda m = objMoedas.Where(x => x.Cod_sat == "17" || x.Cod_sat == "18" || x.Cod_sat == "99").FirstOrDefault(x => x.SitefFuncao == "122" || x.SitefFuncao == "PIX" || x.SitefFuncao == "SmartTEF");
            return m;
        }

        public bool getCPFPergunta()
        {
            // The CPF question is asked only when SAT by USB, SAT by queue or NFC-e is enabled.
            return SATUsb || SATFila || NFCe;
        }

        public void setCPF(string cpf)
        {
            objMovimento.ObjPedido.Cpf_cnpj = cpf;
        }

        public void setPagamentoTotem(BLL.moeda moeda)
        {
            // Earlier payment lines are cleared so the sale holds only the chosen method.
            objMovimento.ObjListMovimentoMoeda.Clear();
            setPagamento(moeda, string.Empty);
        }

        public bool totemPodeFinalizar()
        {
            if (executandoAsync)
                return false;
            // Only non-pending payments count toward the altered order total: a 50.00 total with
            // 30.00 paid and 20.00 pending stays false until the pending part settles.
            return objMovimento.ObjListMovimentoMoeda.Where(mm => !mm.PagamentoPendente()).Sum(mm => mm.Valor) >= objMovimento.ObjPedido.Total_alt_ped;
        }
#region iCommand
        public bool get_iCommand_Wait() { return true; }

        public string get_iCommand_Mensagem()
        {
            // The text matches the step Execute will run: checks while locked, confirmation while
            // unlocked, with catraca and SAT lines only when those devices are present.
            string msg;
            if (totemBloqueado)
            {
                msg = "Testando Impressora\r\n\r\n";
                if (possuiCatraca)
                    msg += "Testando Catraca\r\n\r\n\t";
                if (SATUsb || SATFila)
                    msg += "Testando SAT";
            }
            else
            {
                msg = "Confirmando transação\r\n\r\n";
                if (possuiCatraca)
                    msg += "Liberando Catraca\r\n\r\n";
                if (SATUsb || SATFila)
                    msg += "Imprimindo nota fiscal";
            }
            return msg;
        }

        public string get_iCommand_Resultado() { return string.Empty; }
        public string get_iCommand_FilePath() { return string.Empty; }

        /// <summary>
        /// The flag is reset in a finally block, so it is cleared even if an exception is thrown here.
        /// </summary>
        public void set_iCommand_Execute()
        {
            executandoAsync = true;
            try
            {
                if (totemBloqueado)
                    totemStatus();
                else
                    finalizaTotem();
            }
            finally
            {
                executandoAsync = false;
            }
        }
#endregion
        public string getBloqueadoMensagem()
        {
            // A failed payment takes priority; otherwise the text names the catraca failure, the
            // printing failure or both, e.g. both give "não consegui liberar a catraca e imprimir
            // a nota fiscal".
            if (erroMovimento)
                return "O pagamento não foi realizado, você pode tentar em outro totem ou no caixa.";
            if (erroCatraca || erroImprimirNotaFiscal)
                return "O pagamento foi realizado, mas não consegui" + (erroCatraca ? " liberar a catraca" : string.Empty) + (erroImprimirNotaFiscal ? (erroCatraca ? " e imprimir a nota fiscal" : " imprimir a nota fiscal") : string.Empty )+ ", por favor chame um funcionário. Obrigado!";
            return "Por favor chame um funcionário. Obrigado!";
        }

        void finalizaTotem()
        {
            // Clears the previous outcome flags before finalizing.
            erroMovimento = erroCatraca = erroImprimirNotaFiscal = false;
            setFinaliza(finalizaConta.CupomFiscal);
            // Printing, release and reset happen only when pendenciaNaoExiste reports nothing
            // pending after setFinaliza.
            if (pendenciaNaoExiste())
            {
                imprimirCupomFiscal();
                setCatraca(objComanda.Cod_cmd.ToString(), EstadoComanda.Liberada);
                inicializaVariaveisCaixa();
                inicializaSemNotificar();
            }
            // Any collected error locks the station and appends a timestamp line padded with '='
            // to 80 characters, followed by the error text, to LOG_TOTEM.txt in the working
            // directory.
            if (erro.Length > 0)
            {
                totemBloqueado = true;                
                System.IO.File.AppendAllText("LOG_TOTEM.txt", (BLL.util.FormtaDataHoraTela(DateTime.Now) + " ").PadRight(80, '=') + "\r\n\r\n" + erro.ToString() + "\r\n\r\n");                
            }
        }

        void imprimirCupomFiscal()
        {
            // Both steps share one handler, so a failed issue skips printing; the error is
            // recorded and flagged, not thrown, so finalizaTotem still releases the catraca.
            try
            {
                notaFiscalEmitir(objMovimento);
                imprimirCupomFiscal(objMovimento);
            }
            catch (Exception ex)
            {
                erroImprimirNotaFiscal = true;
                setErro(ex);
            }
        }

        void totemStatus()
        {
            // Each check has its own handler so one failing device does not skip the others;
            // errors are only collected.
            try
            {
                TotemAbreAcaixa();
            }
            catch (Exception ex)
            {
                setErro(ex);
            }

            try
            {
                // Low paper is shown as a message, not an error, so it does not keep the station
                // locked.
                getImpressora().paginaTeste();
                if (getImpressora().verificaStatus_Papel())
                    setMensagem("Papel acabando!");
            }
            catch (Exception ex)
            {
                setErro(ex);
            }

            try
            {
                if (SATUsb)
                    objSAT.consultarStatusOperacional();
            }
            catch (Exception ex)
            {
                setErro(ex);
            }

            try
            {
                if (possuiCatraca)
                    Perifericos.Catraca.xmlCatraca("0", "C");
            }
            catch (Exception ex)
            {
                setErro(ex);
            }

            // The station unlocks only when the collected error text is empty.
            if (erro.Length == 0)
                totemBloqueado = false;
        }
    }
}
