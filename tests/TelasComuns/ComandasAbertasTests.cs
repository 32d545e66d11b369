/*
 * Opens the open-tabs picker over two tabs with items, one of them blocked, and chooses the other.
 * The handler reads the blocked tab's row color and customer text, selects the other tab's cell
 * and clicks Ok. The test then asserts that the picker returns that tab's number.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using CustomControls;
using TelasComuns;
using Tests.CTRL;
using Xunit;

namespace Tests.TelasComuns
{
    [Collection("Banco")]
    public class ComandasAbertasTests
    {
        /// <summary>
        /// Single fails unless exactly one row shows that tab number in the cmd_num column.
        /// </summary>
        static DataGridViewRow Linha(DataGridView g, int comanda)
        {
            return g.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["cmd_num"].Value.ToString() == comanda.ToString());
        }

        [Fact]
        public void Escolhe_uma_das_comandas_abertas()
        {
            CaixaTests.Produto(100, "REFRIGERANTE", 12.50m);
            pdvDAO.retornaComanda(140, true);
            pdvDAO.retornaComanda(141, true);
            var caixa = CaixaTests.AbreCaixa(5, new Observador());
            // Tab 140 gets two units of product 100 and tab 141 one unit, so both show in the
            // open-tab list.
            caixa.setComanda("140"); caixa.setDigitacao("2*100"); caixa.setInicializa();
            caixa.setComanda("141"); caixa.setDigitacao("100"); caixa.setInicializa();
            // Tab 140 is blocked directly in the database; the end of the test clears this so
            // later tests see it unblocked.
            clsAcessoDados.executar("update comanda set bloqueada = 1 where cod_cmd = 140");

            // The non-touch layout is forced before the picker is created.
            Configuracao.touchScreen = false;
            Color bloqueada = Color.Empty;
            string cliente = null;
            using (var f = new frmComandasAbertas("Comanda", null))
            {
                Janela.Responder<frmComandasAbertas>(x =>
                {
                    var g = Janela.Controle<DataGridView>(x);
                    bloqueada = Linha(g, 140).DefaultCellStyle.BackColor;
                    cliente = Linha(g, 140).Cells["Cliente"].Value.ToString();
                    // The current cell is moved to tab 141 before Ok, so that tab is the one
                    // returned in Cmd.
                    g.CurrentCell = Linha(g, 141).Cells["Comanda"];
                    Janela.Clicar(x, "Ok");
                });
                f.ShowDialog();
                Assert.Equal("141", f.Cmd);
            }
            Assert.Equal(Color.Red, bloqueada);
            // A blocked tab is drawn red, and its customer column starts with "BLOQ. ".
            Assert.StartsWith("BLOQ. ", cliente);
            clsAcessoDados.executar("update comanda set bloqueada = 0 where cod_cmd = 140");
        }
    }
}
