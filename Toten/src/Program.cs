using System;
using System.Windows.Forms;

namespace Toten
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The settings come first: frmInicio's constructor then turns touch mode on over the
            // loaded value, before it builds its controls and frmToten.
            CustomControls.Configuracao.Carregar();
            Application.Run(new frmInicio());
            // The PIX status loop (ControlerPagamento) never ends; under Mono a cloud call it has under
            // way when the window closes keeps the process waiting for it.
            Environment.Exit(0);
        }
    }
}
