/*
 * Declares the functions of MP2032.DLL for platform invoke, each bound by its own name with the
 * stdcall convention. Strings are passed as ANSI copies and integers by value. The library is
 * loaded on the first call, so a missing DLL fails only at that call.
 */
using System.Runtime.InteropServices;

namespace Perifericos
{
    /// <summary>
    /// Declarations of the Bematech printer library MP2032.DLL (ImpressoraBematech). Each call
    /// returns 1 on success; Le_Status returns the printer's status code.
    /// </summary>
    static class MP2032
    {
        private const string DLL = "MP2032.DLL";

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int IniciaPorta(string porta);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int FechaPorta();

        /// <summary>
        /// tamBufTrans is passed unchanged; nothing here computes it from bufTrans.
        /// </summary>
        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int ComandoTX(string bufTrans, int tamBufTrans);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int ConfiguraModeloImpressora(int modeloImpressora);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int ConfiguraCodigoBarras(int altura, int largura, int posicaoCaracteres, int fonte, int margem);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int Le_Status();
    }
}
