/*
 * Saves SAT-by-USB settings with the activation code, opens the parameters screen and checks that
 * it shows them. It then presses Testar and checks that the single message reports the device in
 * operation along with its serial. SATTests.Limpa runs in a finally, so the saved settings never
 * leak.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Tests.CTRL;
using Xunit;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class ParametrosSATTests
    {
        [Fact]
        public void Botao_testar_do_SAT_consulta_o_status_operacional()
        {
            var mensagens = new List<string>();
            bool usb = false;
            string codigo = null;
            // the S@T tab saved for this PC: SAT by USB, its activation code and signature
            Tests.Caixa.VendaCaixaTests.CaixaNaFilaPDF();
            SATTests.Parametros(true, false, SATTests.ATIVACAO, "");
            try
            {
                using (var f = new global::Telas.frmParametros())
                {
                    Janela.Responder<global::Telas.frmParametros>(x =>
                    {
                        // the screen shows what was saved; Testar asks the SAT with it
                        usb = ((CheckBox)Janela.Campo(x, "ckbSAT")).Checked;
                        codigo = ((Control)Janela.Campo(x, "txtSATCodigoAtivacao")).Text;
                        Janela.FecharMensagens(1, mensagens);
                        // The click handler is reached by reflection with a null sender.
                        // FecharMensagens is set up first, so the resulting message box is closed
                        // and its text captured.
                        x.GetType().GetMethod("btnSATTestar_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, new object[] { null, EventArgs.Empty });
                        x.Close();
                    });
                    f.ShowDialog();
                }
            }
            finally
            {
                SATTests.Limpa();
            }
            Assert.True(usb);
            Assert.Equal(SATTests.ATIVACAO, codigo);
            Assert.Single(mensagens);
            Assert.Contains("S@T em operação.", mensagens[0]);
            Assert.Contains("NSERIE: 900004019", mensagens[0]);
        }
    }
}
