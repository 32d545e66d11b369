/*
 * Runs the main form only in the first running instance; a later launch asks SingleInstance to
 * show the first instance and then exits.
 */
using System;
using CustomControls;

namespace PrinoRo
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (SingleInstance.Start(string.Empty))
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                // Blocks until the main form closes, so SingleInstance.Stop runs only at shutdown.
                System.Windows.Forms.Application.Run(new frmWeltalorServico());

                //Stop listening for new instances.
                SingleInstance.Stop();
            }
            else
                SingleInstance.ShowFirstInstance();
        }
    }
}
