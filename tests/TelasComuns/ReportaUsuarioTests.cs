using System.Windows.Forms;
using CustomControls;
using TelasComuns;
using Xunit;

namespace Tests.TelasComuns
{
    public class ReportaUsuarioTests
    {
        /// <summary>
        /// The POS's question with an empty title (ControlerPDV.setTabelaPrecoManual) answered by a
        /// mouse click on Sim, sent through the X server as a user's click: it must reach the button,
        /// not the bottom bar. Unanswered, the dialog closes itself after 15 s and returns None.
        /// </summary>
        [Fact]
        public void Pergunta_respondida_com_clique_no_botao_Sim()
        {
            Janela.Responder<ReportaUsuario>(f => { }, f => { }, f =>
            {
                Janela.Tocar(Janela.Controle<ButtonPDV>(f, b => b.Text == "Sim"));
            });
            Assert.Equal(DialogResult.Yes, ReportaUsuario.Show(string.Empty, "Aplica a tabela Tabela 2 para os itens existentes?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 15000));
        }
    }
}
