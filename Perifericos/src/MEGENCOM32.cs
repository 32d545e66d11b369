using System.Runtime.InteropServices;

namespace Perifericos
{
    /// <summary>
    /// Declarations of the Diebold communication library MEGENCOM32.dll (ImpressoraDiebold). The
    /// device is named by its port ("COM1", "USB", ...); each call returns 0 on success or an
    /// error code.
    /// </summary>
    static class MEGENCOM32
    {
        private const string DLL = "MEGENCOM32.dll";

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int MEGENCOM32_AbrirDispositivo(string dispositivo, int velocidade, char paridade, int bitsDados, int bitsParada, int controleFluxo);

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int MEGENCOM32_EscrevernoDispositivo(string dispositivo, string dados, int tamanho, ref int bytesEnviados);

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int MEGENCOM32_FecharDispositivo(string dispositivo);
    }
}
