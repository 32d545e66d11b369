using System;
using System.Windows.Forms;
using CustomControls;

namespace Telas
{
    static class Program
    {
        /// <summary>
        /// The back office: the updater's install hooks first (they end the process), one running
        /// copy, the settings and database, then the main window, which asks for the login.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Squirrel.MainRetaguada();
            if (!SingleInstance.Start(String.Empty))
            {
                SingleInstance.ShowFirstInstance();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Configuracao.Carregar();
            Application.Run(new frmRetaguarda());
            SingleInstance.Stop();
        }
    }
}
