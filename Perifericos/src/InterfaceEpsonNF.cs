using System.Runtime.InteropServices;

namespace Perifericos
{
    /// <summary>
    /// Declarations of the Epson printer library InterfaceEpsonNF.dll (ImpressoraEpson and the
    /// models derived from it when not in RAW mode). Each call returns 1 on success;
    /// EPSON_Le_Status returns the printer's status code.
    /// </summary>
    static class InterfaceEpsonNF
    {
        private const string DLL = "InterfaceEpsonNF.dll";

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int IniciaPorta(string porta);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int FechaPorta();

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int ComandoTX(string bufTrans, int tamBufTrans);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int ConfiguraCodigoBarras(int altura, int largura, int posicaoCaracteres, int fonte, int margem);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int EPSON_Le_Status();
    }
}
