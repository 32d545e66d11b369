/*
 * Drives a fiscal sale from a handheld through the service window's SAT queue and checks its
 * outcome in the database, the message folder and the event list. Register 7 with its PDF printer,
 * the SAT settings pointing at a temporary message folder, product 320 and tab 173 are prepared
 * first. Then the handheld's commands open a register, place the order and close it. The emitted
 * CF-e, the emptied queue and the event text are checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Tests.Caixa;
using Tests.CTRL;
using Xunit;

namespace Tests.PrinoRo
{
    [Collection("Banco")]
    public class FilaSATTests
    {
        const string ID = "ANDIDtst02";

        [Fact]
        public void Venda_fiscal_do_aparelho_emitida_pela_fila_do_SAT()
        {
            // The SAT answer files are exchanged through this folder; it is created before the
            // settings name it.
            string pasta = Path.Combine(Path.GetTempPath(), "sat-mensagens");
            Directory.CreateDirectory(pasta);
            try
            {
                VendaCaixaTests.CaixaNaFilaPDF();
                SATTests.Parametros(false, true, SATTests.ATIVACAO, pasta);
                CaixaTests.Produto(320, "AGUA TONICA", 6.00m);
                pdvDAO.retornaComanda(173, true);
                var servico = new global::PrinoRo.frmWeltalorServico();
                try
                {
                    // the service PC starts: its settings, then the SAT queue among its services
                    servico.Show();
                    var eventos = (ListView)Janela.Campo(servico, "lvEventos");
                    // The queue must already be running before any sale is closed, or the closing
                    // could not be emitted through it.
                    Assert.Contains(eventos.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "SAT em fila" && i.SubItems[2].Text == "Iniciado");

                    // the handheld (licensed for one device) sells on tab 173 and closes it with
                    // notaFiscal=1: the sale is queued, emitted by the worker, and its answer file
                    // read back from the message folder
                    Configuracao.adminUser = new AdminUser { smartphone_number = 1 };
                    var app = new ControlerCaixaApp();
                    app.Comando(new APIConexao("10.0.0.6", "CXABRIR|3|50|" + ID));
                    // The handheld's opening has no register number, so the highest open one for
                    // employee 3 is the one CXABRIR just made.
                    int abertura = Convert.ToInt32(Banco.Valor("select max(num_abt_cx) from caixas where cod_func = 3 and num_cx is null and stt_cx = 0"));
                    app.Comando(new APIConexao("10.0.0.6", "PEDIDO_V5|{\"uuid\":\"t-0002\",\"comanda\":173,\"identificador\":\"\",\"vendedor\":3,\"caixa\":0,\"viagem\":false,\"items\":[{\"cadeira\":0,\"descricao\":\"\",\"produto\":320,\"produtoCombo\":0,\"quantidade\":2,\"tabela\":0,\"valor_unitario\":6,\"vinculados\":[],\"adicionais\":[],\"comandasDividir\":[]}]}|" + ID));
                    int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 173"));
                    // The 12,00 paid matches the order: 2 × 6.00 of product 320.
                    string r = app.Comando(new APIConexao("10.0.0.6", "FECHAR|" + abertura + "|173|0|0|1!12,00|1||1|" + ID));
                    Assert.StartsWith("{\"retorno\": \"ok\"", r);
                    Assert.DoesNotContain("fila do SAT", r);

                    // Only the non-cancelled CF-e row of this order counts.
                    var cfe = sat_cfe.retornaSAT_CFe(Banco.Tabela("select * from sat_cfe where cancelamento = 0 and num_seq_ped = ?0", nsp).Rows[0]);
                    Assert.Equal("12.00", cfe.ValorTotalCFe);
                    // The order's answer file is gone once read back, and no entry is left in the
                    // queue table.
                    Assert.False(File.Exists(Path.Combine(pasta, nsp + ".txt")));
                    Assert.Equal(0L, Convert.ToInt64(Banco.Valor("select count(*) from sat_fila")));

                    // the success event reaches the window
                    string esperado = "Pedido " + nsp + ": CF-e " + cfe.Cfe_numero + " emitido " + cfe.ChaveConsulta;
                    // The event reaches the list through the window's message loop, so messages
                    // are pumped for at most about 5 seconds (50 × 100 ms).
                    for (int i = 0; i < 50 && !eventos.Items.Cast<ListViewItem>().Any(x => x.SubItems[2].Text == esperado); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }
                    Assert.Contains(eventos.Items.Cast<ListViewItem>(), x => x.SubItems[2].Text == esperado);
                }
                finally
                {
                    // closing the window stops the queue and the id server
                    servico.Close();
                }
            }
            finally
            {
                SATTests.Limpa();
            }
        }
    }
}
