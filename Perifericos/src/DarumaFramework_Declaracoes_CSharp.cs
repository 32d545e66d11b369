/*
 * Declares entry points of DarumaFrameWork.dll for platform invoke, all with the stdcall
 * convention and entry names equal to the method names. Windows loads the library on the first
 * call, so a missing DLL raises DllNotFoundException at that call and not when the class is first
 * used. String parameters are passed as ANSI copies, so characters outside the system code page
 * are mapped or replaced.
 */
using System.Runtime.InteropServices;

namespace Perifericos
{
    /// <summary>
    /// Declarations of the Daruma library DarumaFrameWork.dll for the DUAL printer
    /// (ImpressoraDaruma). Each call returns 1 on success, or a negative error code.
    /// </summary>
    static class DarumaFramework_Declaracoes_CSharp
    {
        /// <summary>
        /// Every declaration below shares this name, which is resolved through the normal Windows
        /// DLL search.
        /// </summary>
        private const string DLL = "DarumaFrameWork.dll";

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int eBuscarPortaVelocidade_DUAL_DarumaFramework();

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int regPortaComunicacao_DUAL_DarumaFramework(string stParametro);

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int regVelocidade_DUAL_DarumaFramework(string stParametro);

        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int eDefinirProduto_Daruma(string szProduto);

        /// <summary>
        /// iTam is passed as given; nothing here derives it from stTexto.
        /// </summary>
        [DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int iImprimirTexto_DUAL_DarumaFramework(string stTexto, int iTam);

        [DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int iAcionarGaveta_DUAL_DarumaFramework();
    }
}
