using System;
using System.Windows;

namespace ZalnoNo
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // The settings (printer, TEF, cloud sign-in) are loaded once, before MainWindow
            // reads them; without them the kiosk cannot work, so it does not open.
            try
            {
                CustomControls.Configuracao.Carregar();
            }
            catch(Exception ex)
            {
                BLL.Log.Append("LOG","kiosk.txt",ex,"Erro ao carregar as configurações");
                MessageBox.Show("Não foi possível carregar as configurações:\n\n"+ex.Message,"ZalnoNo",MessageBoxButton.OK,MessageBoxImage.Stop);
                this.StartupUri=null;
                this.Shutdown();
                return;
            }
            base.OnStartup(e);
        }
    }
}
