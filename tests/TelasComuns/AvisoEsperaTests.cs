using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using TelasComuns;
using Xunit;

namespace Tests.TelasComuns
{
    public class AvisoEsperaTests
    {
        /// <summary>
        /// The kiosk's merge (frmToten.lblJuntar_Click, frmToten shown modal): the wait notice is
        /// shown and the scan box keeps the focus; the code, typed through the X server as a
        /// scanner does, must reach the box, whose handler closes the notice (juntaComandaFecha).
        /// </summary>
        [Fact]
        public void Aviso_de_espera_deixa_a_leitura_na_caixa_e_fecha_sobre_janela_modal()
        {
            var janela = new Form { Text = "Totem Comanda", WindowState = FormWindowState.Maximized };
            var caixa = new TextBox();
            janela.Controls.Add(caixa);
            string lido = null;
            caixa.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Return)
                    return;
                lido = caixa.Text;
                ReportaUsuario.CloseWait();
            };
            int passo = 0;
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                passo++;
                if (passo == 2)
                {
                    ReportaUsuario.ShowWait("", "Passe no leitor de codigo de barras\na comanda que deseja juntar o consumo.");
                    caixa.Focus();
                }
                if (passo == 5)
                    Process.Start("bash", "-c \"xdotool type --delay 20 '**102' && xdotool key Return\"");
                if (lido != null || passo > 30)
                {
                    timer.Stop();
                    janela.Close();
                }
            };
            janela.Shown += (s, e) => timer.Start();
            janela.ShowDialog();
            janela.Dispose();

            Assert.Equal("**102", lido);
            Assert.DoesNotContain(Application.OpenForms.OfType<ReportaUsuario>(), f => f.Visible);
        }
    }
}
