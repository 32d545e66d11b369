/*
 * Platform-invoke bindings to functions exported by the native SAT.dll. Each takes a session
 * number, and most also take the activation code. Every call returns a raw IntPtr that the caller
 * must convert to text.
 */
using System;
using System.Runtime.InteropServices;

namespace CTRL
{
    static class SATDeclaracao
    {
        /// <summary>
        /// No CharSet or CallingConvention is given, so the defaults apply: strings are marshalled
        /// as ANSI, and the platform's default calling convention is used.
        /// </summary>
        [DllImport("SAT.dll")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml);

        [DllImport("SAT.dll")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoAtivacao, string chaveAcesso, string xml);

        [DllImport("SAT.dll")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        [DllImport("SAT.dll")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string xml);

        [DllImport("SAT.dll")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoAtivacao);

        [DllImport("SAT.dll")]
        public static extern IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int cNumeroSessao);

        [DllImport("SAT.dll")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, string codigoAtivacao);

        [DllImport("SAT.dll")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoAtivacao);

        /// <summary>
        /// The new code is passed twice, once as the value and once as its confirmation.
        /// </summary>
        [DllImport("SAT.dll")]
        public static extern IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string novoCodigoConf);
    }
}
