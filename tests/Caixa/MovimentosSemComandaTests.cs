/*
 * Tests of the Movimentos functions run on register 8 with no tab open: sangria, supplier payment,
 * vale, correntista receipt, crediário receipt and courier payment, plus a correntista payment
 * inside a sale. Each test triggers one movement, then finds its row through Movimento(tipo), the
 * highest cod_mov of that movement type, and checks its values and its payment lines. Finaliza
 * pays in the F9 currency, closes with CupomNaoFiscal and asserts that no tab is left. NaTela,
 * also used by the other test classes, shows the real frmPDVTouch2 window and answers its dialogs
 * from a WinForms timer while the window's modal loop runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CTRL;
using global::Caixa;
using TelasComuns;
using Tests.CTRL;
using Xunit;

namespace Tests.Caixa
{
    /// <summary>
    /// The Movimentos pad with no tab open (frmPDV.movimentoCaixa and the Entregador key): each
    /// movement runs on a negative tab opened for it and is saved.
    /// </summary>
    [Collection("Banco")]
    public class MovimentosSemComandaTests
    {
        /// <summary>
        /// Opens register 8 and asserts that no tab is open, so each movement must open and close
        /// its own.
        /// </summary>
        static ControlerCaixa CaixaSemComanda()
        {
            var caixa = CaixaTests.AbreCaixa(8, new Observador());
            Assert.Null(caixa.getComandaAtual());
            return caixa;
        }

        static int Movimento(int tipo)
        {
            // Takes the newest movement of the type, so it is the one the test has just saved only
            // if no other movement of that type was saved after it.
            return Convert.ToInt32(Banco.Valor("select max(cod_mov) from movimento where cod_tipo_mov = ?0", tipo));
        }

        static decimal Decimal(string sql, params object[] valores)
        {
            return Convert.ToDecimal(Banco.Valor(sql, valores));
        }

        static void Finaliza(ControlerCaixa caixa, string valor)
        {
            // The typed value is in cents: "3000" pays 30,00.
            caixa.setPagamento(caixa.getMoedaF9(), valor);
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.CupomNaoFiscal, caixa.getCPFCliente());
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            // Once the movement is saved, the tab opened for it must be gone.
            Assert.Null(caixa.getComandaAtual());
        }

        static cliente Correntista(string nome)
        {
            // Creates an active customer with a credit limit of 500, inserted at once so that
            // Cod_cli is available.
            var c = new cliente { Nome_cli = nome, Cliente_cli = true, Ativo_cli = true, Limite_cred_cli = 500 };
            clienteDAO.Insert(c);
            return c;
        }

        /// <summary>
        /// The cashier's window (frmPDVTouch2, as Program.Main opens it) on the controller: the keys
        /// pressed in passos, each prompt answered with the next of respostas (the last one again
        /// when they run out) and Ok, each question with Sim, the messages shown kept; then the
        /// window is closed, the register left open (the question on closing it answered Não).
        /// </summary>
        public static List<string> NaTela(ControlerCaixa caixa, Action<Form> passos, params string[] respostas)
        {
            var mensagens = new List<string>();
            int resposta = 0;
            bool passando = true;
            // A WinForms timer ticks on the UI thread, so it keeps running inside ShowDialog's
            // message loop and can act on dialogs that block the window.
            var dialogos = new Timer { Interval = 100 };
            dialogos.Tick += (s, e) =>
            {
                // The open forms are copied with ToList, because clicking or closing a dialog
                // changes Application.OpenForms while the loop runs.
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToList())
                    if (d is ReportaUsuario)
                    {
                        // The message is recorded before the dialog is answered or closed, so
                        // every dialog shown is kept.
                        mensagens.Add(((Control)Janela.Campo(d, "lblMensagem")).Text);
                        var sim = Janela.Controle<Button>(d, b => b.Text == "Sim");
                        // Sim is clicked only while the steps are still running. After that, the
                        // dialog is closed without an answer, which is how the question on closing
                        // the register is refused.
                        if (sim != null && passando)
                            sim.PerformClick();
                        else
                            d.Close();
                    }
                    else if (d is frmDivideConta || d.GetType().Name == "frmEntrada")
                    {
                        // Each prompt takes the next answer, and Math.Min keeps the index on the
                        // last one: with two answers, the third prompt gets index min(2, 1) = 1
                        // again.
                        Janela.Controle<TextBox>(d).Text = respostas[Math.Min(resposta++, respostas.Length - 1)];
                        Janela.Clicar(d, "Ok");
                    }
            };
            dialogos.Start();
            try
            {
                using (var f = new frmPDVTouch2(caixa))
                {
                    // The steps run on the shown window, and passando is cleared before Close so
                    // that the closing question is not answered Sim.
                    Janela.Responder<frmPDVTouch2>(x => { passos(x); passando = false; x.Close(); });
                    f.ShowDialog();
                }
            }
            finally { dialogos.Stop(); }
            // The timer was stopped in finally even if the window threw, so it cannot act on later
            // tests' dialogs.
            return mensagens;
        }

        [Fact]
        public void Codigo_de_correntista_que_nao_existe_na_tela()
        {
            var caixa = CaixaSemComanda();
            comanda aberta = null;
            // Funções → Movimentos → Vale, the code 999 that no customer has.
            var mensagens = NaTela(caixa, f =>
            {
                Janela.Clicar(f, "Funções");
                Janela.Clicar(f, "Movimentos");
                Janela.Clicar(f, "Vale");
                // The tab is read inside the steps, while the window is still open, because
                // closing it would change the state.
                aberta = caixa.getComandaAtual();
            }, "999");
            // Answering "999" to the customer prompt must show the message and open no tab.
            Assert.Contains("Cliente 999 não existe!", mensagens);
            Assert.Null(aberta);
        }

        [Fact]
        public void Sangria()
        {
            var caixa = CaixaSemComanda();
            // A sangria of 25,00 is saved as a type 7 movement with -25,00 both in the movement
            // and in its payment line.
            caixa.setSangria(25m);
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            int mov = Movimento(7);
            Assert.Equal(-25m, Decimal("select valor_movimento from movimento where cod_mov = ?0", mov));
            Assert.Equal(-25m, Decimal("select valor from movimento_moeda where cod_mov = ?0", mov));
            Assert.Null(caixa.getComandaAtual());
        }

        [Fact]
        public void Pagamento_de_fornecedor_pela_classificacao()
        {
            var caixa = CaixaSemComanda();
            caixa.setPagamentoFornecedor();
            Assert.Equal(ControlerPDV.Fase.PagamentoFornecedor, caixa.getFaseAtual());
            // Classification 0 with "Gas" gives the description "Geral Gas", which the movement
            // and the newest conta row both carry.
            caixa.setClassificacaoConta(0, "Gas");
            Finaliza(caixa, "3000");
            int mov = Movimento(8);
            Assert.Equal("Geral Gas", Banco.Valor("select desc_mov from movimento where cod_mov = ?0", mov));
            // Paying 30,00 to the supplier is saved as a type 8 movement of -30,00, and as a conta
            // of 30,00.
            Assert.Equal(-30m, Decimal("select valor_movimento from movimento where cod_mov = ?0", mov));
            Assert.Equal(30m, Decimal("select valor_total_conta from conta where desc_conta = 'Geral Gas' order by cod_conta desc limit 1"));
        }

        [Fact]
        public void Vale_e_recebimento_do_correntista()
        {
            cliente c = Correntista("CORRENTISTA DO VALE");
            var caixa = CaixaSemComanda();
            // A vale of 20,00 to the correntista is saved as type 6, with -20,00 in valor1.
            caixa.setVale(c.Cod_cli);
            Finaliza(caixa, "2000");
            int vale = Movimento(6);
            Assert.Equal(-20m, Decimal("select valor1 from movimento where cod_mov = ?0", vale));

            caixa.setRecebimentoCorrentista(c.Cod_cli);
            // The receipt brings the 20,00 of the vale as the amount due; once paid, it is saved
            // as type 3 for the customer with valor1 at 0.
            Assert.Equal(20m, caixa.getTotalConta());
            Finaliza(caixa, "2000");
            int recebimento = Movimento(3);
            Assert.Equal(c.Cod_cli, Convert.ToInt32(Banco.Valor("select cod_cli from movimento where cod_mov = ?0", recebimento)));
            Assert.Equal(0m, Decimal("select valor1 from movimento where cod_mov = ?0", recebimento));
        }

        [Fact]
        public void Correntista_com_limite_diario_marca_o_valor_digitado()
        {
            cliente c = Correntista("CORRENTISTA COM LIMITE");
            // Gives the customer a daily limit of 50,00 and sells a lunch of 40,00 on tab 808.
            Banco.Tabela("update cliente set limite_dia = 50 where cod_cli = ?0", c.Cod_cli);
            CaixaTests.Produto(96800, "MOV31 ALMOCO", 40m);
            pdvDAO.retornaComanda(808, true);
            var caixa = CaixaTests.AbreCaixa(8, new Observador());
            caixa.setComanda("808");
            caixa.setDigitacao("96800");
            caixa.setCliente(c);
            // The order number is read before closing, so the movement can be found by it
            // afterwards.
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 808"));
            // "1000" typed, Movimentos → Correntista, "Deseja utilizar o correntista?" Sim:
            // R$ 10,00 on the account, under the 50,00 of the day.
            caixa.setPagamentoCorrentista("1000");
            // Only the 10,00 typed goes on the account; Finaliza then pays 30,00 of the rest in
            // the F9 currency.
            Assert.Equal(10m, caixa.getTotalPago());
            Finaliza(caixa, "3000");
            // The order's movement must carry 10,00, the value typed for the correntista.
            Assert.Equal(10m, Decimal("select valor_movimento from movimento where num_seq_ped = ?0", nsp));
        }

        [Fact]
        public void Recebimento_de_crediario()
        {
            cliente c = Correntista("CLIENTE DO CREDIARIO");
            // A crediário title of 35,00 due in ten days; InsereTitulo fills Cod_t, which the list
            // selection uses.
            var t = new titulo(c.Cod_cli, DateTime.Today.AddDays(10), 35m, "Crediario parcela 1/1", titulo.tipoDocumento.Crediario, 0);
            tituloDAO.InsereTitulo(t);
            var caixa = CaixaSemComanda();
            caixa.setRecebimentoCrediario(c.Cod_cli);
            // The title chosen in the list (frmPDV: double click → setTab).
            caixa.setTab(caixa.getItensCliente().OfType<titulo>().Single(x => x.Cod_t == t.Cod_t));
            Assert.Equal(35m, caixa.getTotalConta());
            Finaliza(caixa, "3500");
            int mov = Movimento(12);
            // The receipt is saved as type 12, and the title's pagamento_t points to that
            // movement.
            Assert.Equal(mov, Convert.ToInt32(Banco.Valor("select pagamento_t from titulo where cod_t = ?0", t.Cod_t)));
        }

        [Fact]
        public void Pagamento_do_entregador()
        {
            var caixa = CaixaSemComanda();
            // Pays 15,00 to courier 3 with no tab open; it is saved as type 8, like the supplier
            // payment, with the courier's name in the description.
            caixa.setPagamentoEntregador(15m, pdvDAO.retornaEntregador(3));
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            int mov = Movimento(8);
            Assert.Equal("Entregador Administrador", Banco.Valor("select desc_mov from movimento where cod_mov = ?0", mov));
            Assert.Equal(-15m, Decimal("select valor from movimento_moeda where cod_mov = ?0", mov));
            Assert.Null(caixa.getComandaAtual());
        }
    }
}
