/*
 * Covers the waiter's handheld service from four sides. One test sends an order and its payment
 * through ControlerCaixaApp.Comando and checks them in the database. Another shows that the device
 * server on port 11000 keeps serving after a client resets its connection. A third checks that the
 * server on port 32771 hands another PC this one's id, and the last that the service window lists
 * what the production queue prints and what fails. The servers are reached by type name through
 * reflection and started with Start. Tests that change Configuracao call Configuracao.Carregar
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Tests.CTRL;
using Xunit;

namespace Tests.PrinoRo
{
    [Collection("Banco")]
    public class ServicoTests
    {
        /// <summary>
        /// Appended as the last pipe-separated field of every command sent here.
        /// </summary>
        const string ID = "ANDIDtst01";

        [Fact]
        public void Pedido_e_pagamento_do_aparelho_do_garcom()
        {
            CaixaTests.Produto(100, "REFRIGERANTE", 12.50m);
            pdvDAO.retornaComanda(130, true);

            // without a licence for devices the handheld is refused, as the code says
            var semLicenca = new ControlerCaixaApp();
            // Sent before any licence is set: the retorno of an unlicensed device ends with
            // "Número máximo de conexões!".
            Assert.EndsWith("Número máximo de conexões!", (string)Newtonsoft.Json.Linq.JObject.Parse(semLicenca.Comando(new APIConexao("10.0.0.5", "CXSTATUS|3|" + ID)))["retorno"]);

            // the tests begin behind that check: a licence for one device
            Configuracao.adminUser = new AdminUser { smartphone_number = 1 };
            try
            {
                var app = new ControlerCaixaApp();
                // a float of its own: another device's open register is closed first
                clsAcessoDados.executar("update caixas set stt_cx = 1 where cod_func = 3 and num_cx is null and stt_cx = 0");
                // The answer is checked as raw text. The opening number is then read back as the
                // highest open register of employee 3 that has no num_cx.
                string r = app.Comando(new APIConexao("10.0.0.5", "CXABRIR|3|75,50|" + ID));
                Assert.StartsWith("{\"retorno\": \"ok\"", r);
                int abertura = Convert.ToInt32(Banco.Valor("select max(num_abt_cx) from caixas where cod_func = 3 and num_cx is null and stt_cx = 0"));
                Assert.Equal(75.50m, Convert.ToDecimal(Banco.Valor("select vlr_ini_cx from caixas where num_abt_cx = ?0", abertura)));

                // Orders 3 units of product 100 at 4 each. The order's unit value is what is
                // stored, not the seeded 12.50: the quantities sum to 3 and the totals to 12.
                r = app.Comando(new APIConexao("10.0.0.5", "PEDIDO_V5|{\"uuid\":\"t-0001\",\"comanda\":130,\"identificador\":\"Mesa 7\",\"vendedor\":3,\"caixa\":0,\"viagem\":false,\"items\":[{\"cadeira\":0,\"descricao\":\"\",\"produto\":100,\"produtoCombo\":0,\"quantidade\":3,\"tabela\":0,\"valor_unitario\":4,\"vinculados\":[],\"adicionais\":[],\"comandasDividir\":[]}]}|" + ID));
                Assert.StartsWith("{\"retorno\": \"ok\"", r);
                int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 130"));
                Assert.Equal(3m, Convert.ToDecimal(Banco.Valor("select sum(qtd_it) from itens where cod_prod = 100 and num_seq_ped = ?0", nsp)));
                Assert.Equal(12m, Convert.ToDecimal(Banco.Valor("select sum(total_final_it) from itens where num_seq_ped = ?0", nsp)));

                // Pays the order on this opening: "1!12,00" is 12,00 in currency 1. Afterwards a
                // type-1 movement holds 12, and tab 130 no longer points at an order.
                r = app.Comando(new APIConexao("10.0.0.5", "PAGAMENTO|" + abertura + "|130|0|0|1!12,00|1||0|" + ID));
                Assert.StartsWith("{\"retorno\": \"ok\"", r);
                Assert.Equal(12m, Convert.ToDecimal(Banco.Valor("select valor_movimento from movimento where cod_tipo_mov = 1 and num_seq_ped = ?0", nsp)));
                Assert.Equal(DBNull.Value, Banco.Valor("select num_seq_ped from comanda where cod_cmd = 130"));
            }
            finally
            {
                Configuracao.Carregar();
            }
        }

        /// <summary>
        /// The handhelds' server on its port: a device that drops its connection (a reset) before
        /// the answer leaves it serving the next one (the answer refuses the unlicensed device).
        /// </summary>
        [Fact]
        public void Servidor_do_aparelho_segue_depois_de_conexao_derrubada()
        {
            var tipo = typeof(global::PrinoRo.frmWeltalorServico).Assembly.GetType("PrinoRo.ServidorWeltalorDeBolso");
            // The true argument lets Activator use a non-public constructor.
            var servidor = Activator.CreateInstance(tipo, true);
            tipo.GetMethod("Start").Invoke(servidor, null);
            byte[] comando = Encoding.Default.GetBytes("CXSTATUS|3|" + ID);
            // the device drops the connection while its command waits for another's to finish
            object processando = Janela.Campo(servidor, "lockProcessamento");
            // Holding the server's lockProcessamento keeps it from finishing the command, so the
            // client can go first. A linger time of 0 makes Dispose send a TCP reset instead of a
            // normal close.
            lock (processando)
                using (var c = new TcpClient("127.0.0.1", 11000))
                {
                    c.Client.Send(comando);
                    Thread.Sleep(500);
                    c.LingerState = new LingerOption(true, 0);
                }
            // After a pause, a second client must still get an answer. Being unlicensed, that
            // answer is a refusal, which still contains "retorno".
            Thread.Sleep(1000);
            using (var c = new TcpClient("127.0.0.1", 11000))
            {
                c.Client.Send(comando);
                Assert.Contains("retorno", new StreamReader(c.GetStream(), Encoding.Default).ReadToEnd());
            }
        }

        [Fact]
        public void Outro_PC_pergunta_o_id_deste()
        {
            var tipo = typeof(global::PrinoRo.frmWeltalorServico).Assembly.GetType("PrinoRo.Servidor");
            // The id "ABC123" passed to the constructor is what the server must send back.
            object servidor = Activator.CreateInstance(tipo, "ABC123");
            tipo.GetMethod("Start").Invoke(servidor, null);
            try
            {
                string resposta = null;
                // Connections are refused until the listener is up, so the test retries up to 50
                // times, 100 ms apart, which is about 5 seconds.
                for (int i = 0; i < 50 && resposta == null; i++)
                {
                    try
                    {
                        using (var c = new TcpClient("127.0.0.1", 32771))
                        using (var s = new StreamReader(c.GetStream(), Encoding.ASCII))
                            resposta = s.ReadToEnd();
                    }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                // The whole stream, read until the server closes it, must equal the id exactly.
                Assert.Equal("ABC123", resposta);
            }
            finally
            {
                // Close runs even when the assertion fails.
                tipo.GetMethod("Close").Invoke(servidor, null);
            }
        }

        [Fact]
        public void Janela_lista_o_que_a_producao_imprime_e_o_que_falha()
        {
            using (var f = new global::PrinoRo.frmWeltalorServico())
            {
                f.Show();
                var eventos = (System.Windows.Forms.ListView)Janela.Campo(f, "lvEventos");
                ((System.Collections.Generic.Dictionary<int, object>)Configuracao.dicImpressoras)[2] = Configuracao.getParamsImpressora("COZINHA 11 FILA_QUE_NAO_EXISTE  48 0 Lucida_Console 8,25  1 1 64 0 1");
                Tests.Perifericos.PerifericosTests.ConfiguraImpressora();
                var p = new pedido { Cmd_ped = 77 };
                p.setAddItem(Tests.Perifericos.PerifericosTests.Item("101", "X-BURGUER", "1", "19,90"));
                var m = new movimento(7, "CAIXA 1");
                // Builds one conference document for each of printers 1 and 2, both for tab 77.
                var docs = new[] { 1, 2 }.Select(n => ImpressaoDoc.getCaixaConferencia(global::Perifericos.Impressora.getImpressora(n), p, m)).ToList();
                docs.ForEach(d => d.Comanda = 77);
                ControlerProducao.getInstance().AddRange(docs);
                Func<string, bool> listado = t => eventos.Items.Cast<System.Windows.Forms.ListViewItem>().Any(i => i.SubItems[2].Text.StartsWith(t));
                // Waits up to 30 seconds for both outcomes to appear. DoEvents lets the form,
                // created on this thread, process its messages meanwhile.
                for (var fim = DateTime.Now.AddSeconds(30); !(listado("Comanda 77 em PDF: impresso") && listado("Comanda 77 em COZINHA: erro")) && DateTime.Now < fim; Thread.Sleep(100))
                    System.Windows.Forms.Application.DoEvents();
                // Joins columns 1 and 2 of each row with ": ", the form the assertions below
                // expect.
                var textos = eventos.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.SubItems[1].Text + ": " + i.SubItems[2].Text).ToList();
                Assert.Contains("Impressão: 2 documento(s) na fila", textos);
                Assert.Contains("Impressão: Comanda 77 em PDF: impresso", textos);
                Assert.Contains(textos, t => t.StartsWith("Impressão: Comanda 77 em COZINHA: erro"));
                f.Close();
            }
            Configuracao.Carregar();
        }
    }
}
