using System.Runtime.InteropServices;
using System.Text;

namespace Perifericos
{
    /// <summary>
    /// Declarations of the Sweda printer library SI300.dll (ImpressoraSweda). Each call returns 1
    /// on success; rConsultaStatusImpressora writes the answer to the queried item into the
    /// buffer.
    /// </summary>
    static class SI300
    {
        private const string DLL = "SI300.dll";

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int SI300_eBuscarPortaVelocidade();

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int SI300_fecharPorta();

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int SI300_iImprimirTexto(string texto, int tamanho);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int SI300_iAcionarGaveta();

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int SI300_rConsultaStatusImpressora(int indice, int tipo, StringBuilder retorno);
    }
}
