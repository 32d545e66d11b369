/*
 * xUnit tests that drive a ControlerCaixa on register 8 through the cashier's functions and then
 * check the rows they leave, read back with Banco.Valor and Banco.Tabela. Most tests start from
 * ComandaComSuco, a tab holding two orange juices, or from its couvert variant, and then act on
 * the controller or on the real window through MovimentosSemComandaTests.NaTela. Pago closes a tab
 * and returns its movement number, which the Pedidos Pagos tests load again. Static Configuracao
 * values such as the printer, cloud login, delivery and customer-code offset are shared by the
 * whole "Banco" collection, so every test that changes one puts it back in a finally block.
 */
using System;
using System.Linq;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Tests.CTRL;
using Xunit;

namespace Tests.Caixa
{
    /// <summary>
    /// The cashier's functions as frmPDV calls them: F7 (identification, observation, blocking,
    /// the local authentication QR), Divide Conta, the paid sales re-opened, the customer found
    /// or registered, a SmartTEF sale cancelled, and a new database's defaults.
    /// </summary>
    [Collection("Banco")]
    public class FuncoesCaixaTests
    {
        /// <summary>
        /// Registers product 300 at 8,00 and product 311 at 5,00, prepares the tab with
        /// pdvDAO.retornaComanda and opens register 8 with the given observer or a new one. Typing
        /// "2*300" sells two of product 300, so the total must be 2 x 8,00 = 16,00 before the tab
        /// is returned. Product 311 is created on every call so that the couvert variant has a
        /// product to sell.
        /// </summary>
        static ControlerCaixa ComandaComSuco(int comanda, Observador obs = null)
        {
            CaixaTests.Produto(300, "SUCO DE LARANJA", 8.00m);
            CaixaTests.Produto(311, "COUVERT ARTISTICO", 5.00m);
            pdvDAO.retornaComanda(comanda, true);
            var caixa = CaixaTests.AbreCaixa(8, obs ?? new Observador());
            caixa.setComanda(comanda.ToString());
            caixa.setDigitacao("2*300");
            Assert.Equal(16m, caixa.getTotalConta());
            return caixa;
        }

        static ControlerCaixa ComandaComCouvert(int comanda)
        {
            // The couvert code points at 311 only while the tab is being built, and finally sets
            // it back to 0 even when an assertion inside fails, so later tests in the collection
            // run without it.
            Configuracao.pdvCodigoCouvert = 311;
            try { return ComandaComSuco(comanda); }
            finally { Configuracao.pdvCodigoCouvert = 0; }
        }

        static int Pago(ControlerCaixa caixa, int comanda)
        {
            // The order number is read before closing, because the movement saved by the close is
            // found through it afterwards.
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = ?0", comanda));
            // An empty value pays whatever is still owed in the F9 currency: after "1000" has
            // already been paid on 16,00, this call pays the remaining 6,00, which the SmartTEF
            // test relies on.
            caixa.setPagamento(caixa.getMoedaF9(), string.Empty);
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, caixa.getCPFCliente());
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            return Convert.ToInt32(Banco.Valor("select cod_mov from movimento where num_seq_ped = ?0", nsp));
        }

        [Fact]
        public void F7_nome_e_pessoas_vende_o_couvert()
        {
            var caixa = ComandaComCouvert(150);
            // F7 with NaoImprime stores the name and the number of people on the tab, and the
            // people count sets the quantity of the couvert line: 16,00 + 3 x 5,00 = 31,00.
            caixa.setIdentificaF7(ControlerPDV.Impressao.NaoImprime, "Ana", 3);
            Assert.Equal("Ana", Banco.Valor("select identificador_cmd from comanda where cod_cmd = 150"));
            Assert.Equal(3, Convert.ToInt32(Banco.Valor("select numero_pessoas_cmd from comanda where cod_cmd = 150")));
            Assert.Equal(3m, caixa.getItens().OfType<item>().Single(i => i.Cod_prod == 311).getQtd());
            Assert.Equal(31m, caixa.getTotalConta());
            // Clears the controller's current tab so that the next test opens its own.
            caixa.setInicializa();
        }

        [Fact]
        public void Divide_conta_imprime_a_conferencia_pelas_partes()
        {
            // Turns the receipt printer on, and ProximoPdf then reads the next PDF printed after a
            // given moment; finally switches the printer off again.
            Tests.Perifericos.PerifericosTests.ConfiguraImpressora();
            try
            {
                var caixa = ComandaComCouvert(151);
                // One second is taken off so that a PDF written within the same second still
                // counts as newer.
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                // The tab typed again, then Funções → Divide Conta by 3: the cover of the 3 sold
                // before the check (16,00 + 3 x 5,00).
                var mensagens = MovimentosSemComandaTests.NaTela(caixa, f =>
                {
                    caixa.setDigitacao("151");
                    Janela.Clicar(f, "Funções");
                    Janela.Clicar(f, "Divide Conta");
                }, "3");
                // The "3" passed to NaTela answers the frmDivideConta prompt, and 31,00 / 3 =
                // 10,333... is shown as 10,33 per part, both on screen and on the printed check.
                Assert.Contains("3 x R$ 10,33", mensagens);
                string texto = Tests.Perifericos.PerifericosTests.ProximoPdf(inicio);
                Assert.Contains("NUMERO DE PESSOAS: 3", texto);
                Assert.Contains("TOTAL POR PESSOA: 10,33", texto);
            }
            finally
            {
                Configuracao.caixa_impressora_cupom = false;
            }
        }

        [Fact]
        public void F7_observacao_do_pedido()
        {
            var caixa = ComandaComSuco(152);
            caixa.setObservacao("sem gelo");
            // The observation is saved on the pedido row, found through the tab's num_seq_ped.
            Assert.Equal("sem gelo", Banco.Valor("select p.observacao from comanda c join pedido p on p.num_seq_ped = c.num_seq_ped where c.cod_cmd = 152"));
            caixa.setInicializa();
        }

        [Fact]
        public void F7_bloqueia_e_desbloqueia_a_comanda()
        {
            var caixa = ComandaComSuco(153);
            // Bloqueia sets the bloqueada column to 1 and Desbloqueia sets it back to 0 on the
            // same tab.
            caixa.setIdentificaF7(ControlerPDV.Impressao.Bloqueia);
            Assert.Equal(1, Convert.ToInt32(Banco.Valor("select bloqueada from comanda where cod_cmd = 153")));
            caixa.setIdentificaF7(ControlerPDV.Impressao.Desbloqueia);
            Assert.Equal(0, Convert.ToInt32(Banco.Valor("select bloqueada from comanda where cod_cmd = 153")));
            caixa.setInicializa();
        }

        [Fact]
        public void F7_QR_da_autenticacao_local_impresso()
        {
            // Creates a cloud account with a store whose delivery address is local, and logs the
            // register into it. nuvemDados is cleared so that no cloud data left by an earlier
            // test is used.
            string email = Nuvem.Email("qr");
            Nuvem.Admin("admin/contas", new { email, senha = "s", loja = new { nome_fantasia = "LOJA QR", appDeliveryUri = "http://127.0.0.1/cardapio" } });
            Configuracao.nuvemEmail = email;
            Configuracao.nuvemSenha = "s";
            Configuracao.nuvemDados = null;
            Tests.Perifericos.PerifericosTests.ConfiguraImpressora();
            try
            {
                var obs = new Observador();
                var caixa = ComandaComSuco(154, obs);
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                caixa.setIdentificaF7(ControlerPDV.Impressao.LocalAuth);
                // printed once the cloud answers: the check a test printed just before may be read first
                string texto = null;
                // Polls up to 20 times, 500 ms apart (about 10 seconds). Because the sleep sits in
                // the increment, the first read happens at once, and the loop stops as soon as a
                // PDF containing "MESA 154" is found.
                for (int i = 0; i < 20 && (texto == null || !texto.Contains("MESA 154")); i++, System.Threading.Thread.Sleep(500))
                    texto = Tests.Perifericos.PerifericosTests.ProximoPdf(inicio);
                // On failure the message shows the observer's messages and the controller's
                // message, so it reveals why nothing was printed.
                Assert.True(texto != null, string.Join("; ", obs.mensagens) + caixa.getMensagem());
                Assert.Contains("MESA 154", texto);
                caixa.setInicializa();
            }
            finally
            {
                Configuracao.caixa_impressora_cupom = false;
                // The chained assignment clears the e-mail and the password in one statement.
                Configuracao.nuvemEmail = Configuracao.nuvemSenha = string.Empty;
                Configuracao.nuvemDados = null;
            }
        }

        [Fact]
        public void Pedidos_pagos_venda_duplicada()
        {
            var caixa = ComandaComSuco(155);
            // The first argument 2 is the one used with a movement number in every call of this
            // document.
            int mov = Pago(caixa, 155);
            caixa.setPedidosPagos(2, mov);
            // A paid sale is not offered for Resgatar, unlike the saved orçamento in the next
            // test.
            Assert.False(caixa.getExibeResgatarOrcamentoPedidosPagos());
            // The paid movement is kept before setInicializa, because the duplication below needs
            // its number and its customer.
            movimento pago = caixa.ObjMovimentoPago;
            caixa.setInicializa();
            caixa.setDuplicarMovimento(pago.Cod_mov, pago.ObjCliente);
            // Without delivery, the copy goes to a negative tab number with the same 16,00 total,
            // identified as "Duplicado".
            Assert.True(caixa.getComandaAtual().Cod_cmd < 0);
            Assert.Equal(16m, caixa.getTotalConta());
            Assert.Equal("Duplicado", Banco.Valor("select identificador_cmd from comanda where cod_cmd = ?0", caixa.getComandaAtual().Cod_cmd));
            caixa.setInicializa();

            // With delivery on, the walk-in sale with the customer taken for it (as frmPDV asks him)
            // is that customer's delivery order on his delivery tab.
            Configuracao.pdvDelivery = true;
            // With the offset of 5000, a delivery tab is numbered 5000 plus the customer code, so
            // customer 42 would get tab 5042.
            Configuracao.soma_codigo_cliente = 5000;
            try
            {
                var cli = new cliente { Nome_cli = "CLIENTE DA DUPLICADA", Tel_cli = "12988881234", Cliente_cli = true, Ativo_cli = true };
                clienteDAO.Insert(cli);
                // A new controller is opened on register 8 for the delivery case.
                caixa = CaixaTests.AbreCaixa(8, new Observador());
                caixa.setDuplicarMovimento(pago.Cod_mov, cli);
                Assert.Equal(5000 + cli.Cod_cli, caixa.getComandaAtual().Cod_cmd);
                Assert.Equal(cli.Cod_cli, caixa.getComandaAtual().ObjCliente?.Cod_cli);
                // Row 0 holds the tab's cod_cli and the order's delivery_ped; the delivery flag
                // must be 1.
                var delivery = Banco.Tabela("select c.cod_cli, p.delivery_ped from comanda c join pedido p on p.num_seq_ped = c.num_seq_ped where c.cod_cmd = ?0", 5000 + cli.Cod_cli).Rows[0];
                Assert.Equal(cli.Cod_cli, Convert.ToInt32(delivery[0]));
                Assert.Equal(1, Convert.ToInt32(delivery[1]));
                caixa.setInicializa();
            }
            finally
            {
                Configuracao.pdvDelivery = false;
                Configuracao.soma_codigo_cliente = 0;
            }
        }

        [Fact]
        public void Pedidos_pagos_orcamento_resgatado()
        {
            var caixa = ComandaComSuco(156);
            comanda c = caixa.getComandaAtual();
            caixa.setInicializa();
            // Saves the tab read before setInicializa as an orçamento movement; its cod_mov is
            // what Pedidos Pagos loads.
            movimento orcamento = caixaDAO.gravaOrcamentoPDV(c, 0);
            caixa.setPedidosPagos(2, orcamento.Cod_mov);
            // A saved orçamento is offered for Resgatar, and rescuing it opens the tab again with
            // the same 16,00.
            Assert.True(caixa.getExibeResgatarOrcamentoPedidosPagos());
            caixa.setResgatarOrcamentoPedidosPagos();
            Assert.NotNull(caixa.getComandaAtual());
            Assert.Equal(16m, caixa.getTotalConta());
            caixa.setInicializa();
        }

        /// <summary>
        /// The Delivery key: a customer not found by the name typed is registered there and his
        /// delivery tab opened; found again by his phone and by part of his name.
        /// </summary>
        [Fact]
        public void Cliente_do_delivery_novo_e_achado_pela_tecla_Delivery()
        {
            Configuracao.pdvDelivery = true;
            Configuracao.soma_codigo_cliente = 5000;
            try
            {
                var caixa = CaixaTests.AbreCaixa(8, new Observador());
                int[] comandas = new int[3];
                // The answers are used in order across the three clicks: the name, then the phone,
                // street, number and neighbourhood that register the new customer, then the
                // formatted phone for the second search and part of the name for the third. If
                // more prompts come, the last answer is given again.
                MovimentosSemComandaTests.NaTela(caixa, f =>
                {
                    var delivery = (System.Windows.Forms.Button)Janela.Campo(f, "btnDelivry");
                    for (int i = 0; i < 3; i++)
                    {
                        delivery.PerformClick();
                        // 0 is stored when no tab is open, so a click that opens nothing makes the
                        // sequence comparison fail.
                        comandas[i] = caixa.getComandaAtual()?.Cod_cmd ?? 0;
                        caixa.setInicializa();
                    }
                }, "ZULMIRA DO DELIVERY", "12977771234", "Rua B", "22", "Centro", "(12) 97777-1234", "zulmira do");
                cliente novo = clienteDAO.retornaClientesNome("zulmira do").Single();
                Assert.Equal("Centro", novo.Bairro_cli);
                // All three searches must land on the same tab, 5000 plus the new customer's code.
                Assert.Equal(Enumerable.Repeat(5000 + novo.Cod_cli, 3), comandas);
            }
            finally
            {
                Configuracao.pdvDelivery = false;
                Configuracao.soma_codigo_cliente = 0;
            }
        }

        /// <summary>
        /// Cancelling a sale paid partly by SmartTEF: Pedidos Pagos loads it with its SmartTEF
        /// record attached, and the cancellation hands it to the SmartTEF controller again
        /// (ControlerPagamento.setMovimento → setPixList), which must not add a second line.
        /// </summary>
        [Fact]
        public void Cancelamento_com_SmartTEF_devolve_uma_vez()
        {
            // the credit card currency as SmartTEF's while the test runs
            const int smart = 2;
            // Currency 2 is marked as SmartTEF's for this test only, and finally clears the mark.
            clsAcessoDados.executar("update moeda set sitef_funcao = 'SmartTEF' where cod_moeda = 2");
            try
            {
                var caixa = ComandaComSuco(157);
                // "1000" pays 10,00 in the F9 currency, and Pago then pays the remaining 6,00,
                // leaving two payment lines.
                caixa.setPagamento(caixa.getMoedaF9(), "1000");
                int mov = Pago(caixa, 157);
                int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from movimento where cod_mov = ?0", mov));
                // The 6,00 were taken by SmartTEF: its payment line and record.
                Banco.Tabela("update movimento_moeda set cod_moeda = ?0 where cod_mov = ?1 and valor = 6", smart, mov);
                // Adds the SmartTEF record of 6,00 for the order, which PixList reads back.
                Banco.Tabela("insert into movimento_pix values (null, ?0, ?1, 0, '', '', 6, null)", smart, nsp);

                caixa.setPedidosPagos(2, mov);
                movimento pago = caixa.ObjMovimentoPago;
                Assert.Equal(2, pago.ObjListMovimentoMoeda.Count);
                // Attaching the same records again, as the cancellation does, must leave the count
                // at 2 payment lines.
                pago.setPixList(caixaDAO.PixList(nsp));
                Assert.Equal(2, pago.ObjListMovimentoMoeda.Count);
                // The refund must total 10,00 + 6,00 = 16,00, with no SmartTEF line counted twice.
                Assert.Equal(16m, pago.getPagamentosDevolucao(null).Sum(mm => mm.Valor));
            }
            finally
            {
                clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda = 2");
            }
        }

        [Fact]
        public void Banco_novo_vende_com_os_padroes()
        {
            var caixa = ComandaComSuco(158);
            // The settings as a new database gives them (no PDV row saved for this PC).
            Configuracao.Carregar();
            Assert.Equal(1, Configuracao.pdvNumeroViasCControle);
            Assert.Equal(1, Configuracao.pdvNumeroViasProducao);
            // "5000" pays 50,00 against 16,00, which is more than the total, so the phase becomes
            // PagamentoCompleto and the sale can be closed.
            caixa.setPagamento(caixa.getMoedaF9(), "5000");
            Assert.Equal(50m, caixa.getTotalPago());
            Assert.Equal(ControlerPDV.Fase.PagamentoCompleto, caixa.getFaseAtual());
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, caixa.getCPFCliente());
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
        }
    }
}
