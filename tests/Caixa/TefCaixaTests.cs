using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using TelasComuns;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Caixa
{
    /// <summary>
    /// Card payments by TEF at the POS, through the CliSiTef stand-in (libclisitef.so, which
    /// refuses the amounts of CLISITEF_RECUSA) or the Gerenciador Padrão stand-in that .ci/run
    /// starts on /tmp/tefgp (refusing R$ 13,13). TEF is a licensed switch: the licence stand-in
    /// refuses, so each test sets it in its own process as a licensed store's licence answer would.
    /// </summary>
    [Collection("Banco")]
    public class TefCaixaTests : IDisposable
    {
        const string CARTAO = "4111111111111111";

        /// <summary>
        /// Register 7 on the PDF queue with the TEF settings as the back office's Parâmetros saves
        /// them (code 90: SiTef address, store, supervisor code, Gerenciador Padrão and its folder),
        /// Crédito and Débito flagged as SiTef functions 3 and 2, the licence's TEF right set, and
        /// the register opened with the prompts joined to frmTEFIterativo as frmPDV joins them.
        /// </summary>
        static ControlerCaixa CaixaComTef(bool gerenciadorPadrao, Observador obs)
        {
            configDAO.gravaConfigSistema(90, config.getParamToSave("127.0.0.1", "00000001", "1234", gerenciadorPadrao, "/tmp/tefgp"));
            clsAcessoDados.executar("update moeda set sitef_funcao = '3' where cod_moeda = 2");
            clsAcessoDados.executar("update moeda set sitef_funcao = '2' where cod_moeda = 3");
            VendaCaixaTests.CaixaNaFilaPDF();
            Configuracao.adminUser.tef = true;
            var caixa = CaixaTests.AbreCaixa(7, obs);
            Assert.True(caixa.getTEF());
            JanelaTefNestaThread();
            caixa.setSiTEF_EventHandler_Iterativo(frmTEFIterativo.getEventHandler());
            return caixa;
        }

        /// <summary>
        /// The slips, drawer and receipts these tests print leave the queue before the next test
        /// looks for its own PDF (a PDF of the last second counts as the next one's).
        /// </summary>
        internal static void AguardaFilaPdf()
        {
            for (int i = 0; i < 50; i++)
            {
                var p = Process.Start(new ProcessStartInfo("lpstat", "-o") { UseShellExecute = false, RedirectStandardOutput = true });
                string fila = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (fila.Trim().Length == 0)
                    break;
                Thread.Sleep(200);
            }
            Thread.Sleep(1500);
        }

        public void Dispose()
        {
            AguardaFilaPdf();
            Environment.SetEnvironmentVariable("CLISITEF_RECUSA", null);
            clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda in (2, 3)");
            clsAcessoDados.executar("delete from parametros where cod_param = 90 or (numero = 7 and cod_param = 7) or (numero = 1 and cod_param = 3)");
            clsAcessoDados.executar("delete from maquinas where numero = 7");
            Configuracao.Carregar();
        }

        /// <summary>
        /// The TEF window of the programs lives on their one UI thread; xunit may run each test on
        /// another thread, so the test's own thread gets a fresh window (with its handle) first.
        /// </summary>
        internal static void JanelaTefNestaThread()
        {
            var form = (Form)Activator.CreateInstance(typeof(frmTEFIterativo), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { false }, null);
            var handle = form.Handle;
            typeof(frmTEFIterativo).GetField("objForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, form);
        }

        /// <summary>
        /// Answers the questions of the TEF window in turn, as the operator does: a menu option by
        /// its number, a typed value with Ok.
        /// </summary>
        internal static void Responder(params string[] respostas)
        {
            Janela.Responder<frmTEFIterativo>(respostas.Select(r => (Action<frmTEFIterativo>)(f =>
            {
                var menu = Janela.Controle<FlowLayoutPanel>(f);
                if (menu.Visible)
                {
                    ((Button)menu.Controls.Cast<Control>().First(b => (string)((ButtonPDV)b).Valor == r)).PerformClick();
                    return;
                }
                Janela.Controle<TextBox>(f).Text = r;
                Janela.Clicar(f, "Ok");
            })).ToArray());
        }

        static moeda Credito()
        {
            return caixaDAO.getMoedasAtivas().Single(m => m.Cod_moeda == 2);
        }

        static string Diario()
        {
            return File.Exists("CliSiTef.log") ? File.ReadAllText("CliSiTef.log") : string.Empty;
        }

        [Fact]
        public void Cartao_de_credito_pelo_SiTef_recusado_e_depois_aprovado_confirma_ao_fechar()
        {
            var obs = new Observador();
            var caixa = CaixaComTef(false, obs);
            CaixaTests.Produto(350, "PIZZA BROTO", 13.13m);
            CaixaTests.Produto(351, "REFRIGERANTE", 7.00m);
            pdvDAO.retornaComanda(160, true);
            caixa.setDigitacao("160");
            caixa.setDigitacao("350");

            // the host refuses R$ 13,13: no payment and no transaction kept
            Environment.SetEnvironmentVariable("CLISITEF_RECUSA", "1313");
            Responder(CARTAO, "1230", "123", "1");
            caixa.setPagamento(Credito(), string.Empty);
            Assert.Contains("Negada pelo autorizador", caixa.getErro());
            Assert.Equal(0m, caixa.getTotalPago());
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 160"));
            Assert.Equal(0L, Convert.ToInt64(Banco.Valor("select count(*) from sitef where num_seq_ped = ?0", nsp)));

            // R$ 20,13 in 3 instalments approved: the transaction is stored pending
            caixa.setDigitacao("351");
            Responder(CARTAO, "1230", "123", "2", "3");
            caixa.setPagamento(Credito(), string.Empty);
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Equal(ControlerPDV.Fase.PagamentoCompleto, caixa.getFaseAtual());
            var transacao = sitef.retornaSitefList(Banco.Tabela("select s.*, m.* from sitef s left join moeda m on s.cod_moeda = m.cod_moeda where num_seq_ped = ?0", nsp)).Single();
            Assert.Equal(20.13m, transacao.Valor);
            Assert.Equal(0, transacao.Finaliza_sitef_interativo);
            Assert.Equal("CREDITO PARCELADO 3X", transacao.Descritivo_modalidade);
            Assert.Matches("^[0-9]{6}$", transacao.Codigo_autorizacao);

            // "Fechar": the transaction confirmed before the sale is saved, the customer's slip
            // printed and the store's filed
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, caixa.getCPFCliente());
            Assert.Equal(1, Convert.ToInt32(Banco.Valor("select finaliza_sitef_interativo from sitef where id = ?0", transacao.Id)));
            Assert.Contains("CONFIRMADA nsu=" + transacao.Nsu_host, Diario());
            Assert.Equal(20.13m, Convert.ToDecimal(Banco.Valor("select valor_movimento from movimento where num_seq_ped = ?0", nsp)));
            string slip = PerifericosTests.ProximoPdf(inicio);
            Assert.Contains("VIA CLIENTE", slip);
            Assert.Contains("NSU: " + transacao.Nsu_host, slip);
            Assert.Contains("20,13", slip);
            Assert.True(Directory.GetFiles("TEF", "nsp " + nsp + " - nsu host " + transacao.Nsu_host + ".txt", SearchOption.AllDirectories).Any());
        }

        [Fact]
        public void Pagamento_cancelado_antes_de_fechar_desfaz_a_transacao()
        {
            var obs = new Observador();
            var caixa = CaixaComTef(false, obs);
            CaixaTests.Produto(352, "CAFE", 5.50m);
            pdvDAO.retornaComanda(161, true);
            caixa.setDigitacao("161");
            caixa.setDigitacao("352");
            Responder("5555555555554444", "0131", "321", "1");
            caixa.setPagamento(Credito(), string.Empty);
            var pagamento = caixa.getItens().OfType<movimento_moeda>().Single(m => m.ObjMoeda.Cod_moeda == 2);
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 161"));
            string nsu = Banco.Valor("select nsu_host from sitef where num_seq_ped = ?0", nsp).ToString();

            // Deletar on the card payment, the undo confirmed: the host undoes it, the row is
            // marked undone and the payment leaves the tab
            caixa.setDeletaItem(pagamento);
            Assert.Contains("DESFEITA nsu=" + nsu, Diario());
            Assert.Equal(-1, Convert.ToInt32(Banco.Valor("select finaliza_sitef_interativo from sitef where num_seq_ped = ?0", nsp)));
            Assert.Contains(ControllerSiTef.MSG_ESTORNO, obs.mensagens);
            Assert.Equal(0m, caixa.getTotalPago());
        }

        [Fact]
        public void Prompts_do_TEF_respondidos_pelo_teclado_com_Enter()
        {
            var obs = new Observador();
            var caixa = CaixaComTef(false, obs);
            CaixaTests.Produto(355, "AGUA", 4.00m);
            pdvDAO.retornaComanda(163, true);
            caixa.setDigitacao("163");
            caixa.setDigitacao("355");
            // the card number and the menu (A Vista, its first option, has the focus) answered by
            // Enter through the X server, as the operator does; the expiry and code as Responder
            // answers them, each once its question is shown
            var respostas = new Queue<string>(new[] { CARTAO, "1230", "123" });
            string pergunta = null;
            int menuVisto = 0;
            Action<Form> enter = f => Process.Start("xdotool", "mousemove " + (f.Left + 100) + " " + (f.Top + 100) + " key Return");
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.OfType<frmTEFIterativo>().FirstOrDefault(x => x.Visible);
                if (f == null)
                {
                    if (menuVisto > 0)
                        timer.Stop();
                    return;
                }
                var menu = Janela.Controle<FlowLayoutPanel>(f);
                if (menu.Visible)
                {
                    if (menuVisto++ == 0)
                        enter(f);
                    // Enter did nothing: cancelled, so that the test ends
                    else if (menuVisto == 30)
                        Janela.Clicar(f, "Cancelar");
                }
                else if (respostas.Count > 0 && ((Label)Janela.Campo(f, "lblMensagem")).Text != pergunta)
                {
                    pergunta = ((Label)Janela.Campo(f, "lblMensagem")).Text;
                    Janela.Controle<TextBox>(f).Text = respostas.Dequeue();
                    if (respostas.Count == 2)
                        enter(f);
                    else
                        Janela.Clicar(f, "Ok");
                }
            };
            timer.Start();
            caixa.setPagamento(Credito(), string.Empty);
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Equal(4.00m, caixa.getTotalPago());
        }

        [Fact]
        public void TEF_Gerencial_abre_o_menu_administrativo()
        {
            var obs = new Observador();
            var caixa = CaixaComTef(false, obs);
            List<string> opcoes = null;
            Janela.Responder<frmTEFIterativo>(f =>
            {
                opcoes = Janela.Controle<FlowLayoutPanel>(f).Controls.Cast<Control>().Select(b => b.Text).ToList();
                ((Button)Janela.Controle<FlowLayoutPanel>(f).Controls[0]).PerformClick();
            });
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            caixa.setSiTEF_Gerencial();
            Assert.Contains("Teste de comunicação", opcoes);
            Assert.Contains("Cancelamento de transação", opcoes);
            Assert.Contains("TESTE DE COMUNICACAO", PerifericosTests.ProximoPdf(inicio));
        }

        [Fact]
        public void Cartao_pelo_Gerenciador_Padrao_recusado_e_depois_aprovado_confirma_ao_fechar()
        {
            var obs = new Observador();
            var caixa = CaixaComTef(true, obs);
            CaixaTests.Produto(353, "SANDUICHE", 13.13m);
            CaixaTests.Produto(354, "SUCO", 6.00m);
            pdvDAO.retornaComanda(162, true);
            caixa.setDigitacao("162");
            caixa.setDigitacao("353");
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 162"));

            // refused by the manager: kept as not finished, and no payment
            caixa.setPagamento(Credito(), string.Empty);
            Assert.Contains("TRANSACAO NEGADA", caixa.getErro());
            Assert.Equal(0m, caixa.getTotalPago());
            Assert.Equal(-1, Convert.ToInt32(Banco.Valor("select finaliza_sitef_interativo from sitef where num_seq_ped = ?0", nsp)));

            caixa.setDigitacao("354");
            caixa.setPagamento(Credito(), string.Empty);
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Equal(ControlerPDV.Fase.PagamentoCompleto, caixa.getFaseAtual());
            string finalizacao = Banco.Valor("select nsu_host from sitef where num_seq_ped = ?0 and finaliza_sitef_interativo = 0", nsp).ToString();

            DateTime inicio = DateTime.Now.AddSeconds(-1);
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, caixa.getCPFCliente());
            Assert.Equal(1, Convert.ToInt32(Banco.Valor("select finaliza_sitef_interativo from sitef where nsu_host = ?0", finalizacao)));
            Assert.Contains("CONFIRMADA", File.ReadAllLines("/tmp/tefgp/gerenciador.log").Last(l => l.Contains("finalizacao=" + finalizacao)));
            string slip = PerifericosTests.ProximoPdf(inicio);
            Assert.Contains("VIA CLIENTE", slip);
            Assert.Contains("19,13", slip);
        }
    }
}
