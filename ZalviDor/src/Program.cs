/*
 * Starts the sync window only when no other copy holds the single-instance lock, and otherwise
 * hands off to the running copy and exits. Configuration is loaded before the form is built, and
 * the lock is released after the form closes.
 */
using System;
using System.Windows.Forms;
using CustomControls;

namespace ZalviDor
{
    static class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if ( CustomControls.SingleInstance.Start(String.Empty) )
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Configuracao.Carregar();
                Application.Run(new frmNuvem(false));
                CustomControls.SingleInstance.Stop();
            }
            else
            {
                CustomControls.SingleInstance.ShowFirstInstance();
            }
        }
    }
}
