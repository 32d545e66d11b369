/*
 * Declares stdcall entry points of the native CliSiTef32I.dll for configuring the TEF client and
 * for starting, continuing and finishing interactive functions, and turns their integer return
 * codes into exceptions. The error texts describe the order of calls: configure first, then start
 * a function, then call the continue entry point repeatedly while it returns 10000, then finish.
 * Calls out of that order come back as -1, -9 or -12. verificaRetornoSiTefInterativo is the single
 * place where a code becomes a message, and it returns normally only for 0 and 10000.
 */
using System;
using System.Runtime.InteropServices;

namespace CTRL
{
    class CliSiTef
    {
        /// <summary>
        /// No CharSet is given, so string arguments use the default ANSI marshalling. The int
        /// result is a status code meant for verificaRetornoSiTefInterativo.
        /// </summary>
        [DllImport("CliSiTef32I.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ConfiguraIntSiTefInterativoEx")]
        public static extern int ConfiguraIntSiTefInterativoEx(
            string IPSiTef,
            string IdLoja,
            string IdTerminal,
            short Reservado,
            string ParametrosAdicionais);

        [DllImport("CliSiTef32I.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "IniciaFuncaoSiTefInterativo")]
        public static extern int IniciaFuncaoSiTefInterativo(
            int Funcao,
            string Valor,
            string CupomFiscal,
            string DataFiscal,
            string HoraFiscal,
            string Operador,
            string ParamAdic);

        /// <summary>
        /// Takes the same arguments as IniciaFuncaoSiTefInterativo plus a Produtos string after
        /// ParamAdic. Marshalling is positional, so the argument order must match the native
        /// signature exactly.
        /// </summary>
        [DllImport("CliSiTef32I.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "IniciaFuncaoAASiTefInterativo")]
        public static extern int IniciaFuncaoAASiTefInterativo(
            int Funcao,
            string Valor,
            string CupomFiscal,
            string DataFiscal,
            string HoraFiscal,
            string Operador,
            string ParamAdic,
            string Produtos);

        /// <summary>
        /// The four ref parameters are written back by the native call for the caller to act on.
        /// Buffer belongs to the caller and its size goes in TamBuffer, so the array must be at
        /// least TamBuffer bytes long.
        /// </summary>
        [DllImport("CliSiTef32I.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ContinuaFuncaoSiTefInterativo")]
        public static extern int ContinuaFuncaoSiTefInterativo(
            ref int Comando,
            ref int TipoCampo,
            ref short TamMinimo,
            ref short TamMaximo,
            byte[] Buffer,
            int TamBuffer,
            int Continua);

        /// <summary>
        /// Confirma is declared short, so callers pass a numeric flag, not a bool.
        /// </summary>
        [DllImport("CliSiTef32I.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "FinalizaFuncaoSiTefInterativo")]
        public static extern int FinalizaFuncaoSiTefInterativo(
            short Confirma,
            string CupomFiscal,
            string DataFiscal,
            string HoraFiscal,
            string ParamAdic);

        /// <summary>
        /// Maps a return code to an exception with a Portuguese message, so callers can check a
        /// native result with one call and let the exception propagate.
        /// </summary>
        public static void verificaRetornoSiTefInterativo(int retorno)
        {
            switch (retorno)
            {
                case -1:
                    throw new Exception("Módulo não inicializado. O PDV tentou chamar alguma rotina sem antes executar a função configura.");
                case -2:
                    throw new Exception("Operação cancelada pelo operador.");
                case -3:
                    throw new Exception("O parâmetro função / modalidade é inválido.");
                case -4:
                    throw new Exception("Falta de memória no PDV.");
                case -5:
                    throw new Exception("Sem comunicação com o SiTef.");
                case -6:
                    throw new Exception("Operação cancelada pelo usuário (no pinpad).");
                case -7:
                    // Codes -7 and -42 are marked reserved but still throw.
                    throw new Exception("Reservado");
                case -8:
                    throw new Exception("A CliSiTef não possui a implementação da função necessária, provavelmente está desatualizada (a CliSiTefI é mais recente).");
                case -9:
                    throw new Exception("A automação chamou a rotina ContinuaFuncaoSiTefInterativo sem antes iniciar uma função iterativa.");
                case -10:
                    throw new Exception("Algum parâmetro obrigatório não foi passado pela automação comercial.");
                case -50:
                    throw new Exception("Transação não segura.");
                case -100:
                    throw new Exception("Erro interno do módulo.");
                case -12:
                    throw new Exception("Erro na execução da rotina iterativa. Provavelmente o processo iterativo anterior não foi finalizado até o final (enquanto o retorno for igual a 10000).");
                // These thirteen codes share one generic message that embeds the code, e.g. -22
                // gives text ending in "(-22).".
                case -13:
                case -14:
                case -16:
                case -17:
                case -18:
                case -19:
                case -22:
                case -23:
                case -24:
                case -26:
                case -27:
                case -28:
                case -29:
                    throw new Exception("Erros detectados internamente pela rotina (" + retorno + ").");
                case -15:
                    throw new Exception("Operação cancelada pela automação comercial.");
                case -20:
                    throw new Exception("Parâmetro inválido passado para a função.");
                case -21:
                    throw new Exception("Utilizada uma palavra proibida, por exemplo SENHA, para coletar dados em aberto no pinpad. Por exemplo na função ObtemDadoPinpadDiretoEx.");
                case -25:
                    throw new Exception("Erro no Correspondente bancário: Deve realizar sangria.");
                case -30:
                    throw new Exception("Erro de acesso ao arquivo. Certifique-se que o usuário que roda a aplicação tem direitos de leitura/escrita.");
                case -40:
                    throw new Exception("Transação negada pelo SiTef.");
                case -41:
                    throw new Exception("Dados inválidos.");
                case -42:
                    throw new Exception("Reservado");
                case -43:
                    throw new Exception("Problema na execução de alguma das rotinas no pinpad.");
                // Success and the 10000 continue code both pass without throwing. The method
                // returns void, so the caller must still compare the value itself to decide
                // whether to keep looping.
                case 0:
                case 10000:
                    break;
                default:
                    // Unlisted codes are split by sign. A positive code such as 5 becomes "Negada
                    // pelo autorizador (5).", and a negative one such as -31 gets the generic text
                    // used for the -13 group.
                    if (retorno > 0)
                        throw new Exception("Negada pelo autorizador (" + retorno + ").");
                    else
                        throw new Exception("Erros detectados internamente pela rotina (" + retorno + ").");
            }
        }
    }
}
