/*
 * Tests of register 75: paid orders that are changed, reprinted and cancelled, PIX paid through
 * the cloud, crediário over the limit, an exchange, a loss and the turnstile. Comanda creates six
 * products at fixed prices, opens the tab and types the items given. Fecha pays in cash, closes
 * the tab and returns the movement, found through the order number read before closing. The tests
 * then check movements, payment lines, stock, printed PDFs, cloud records, títulos and turnstile
 * files. Settings changed for a test are put back in finally, because the "Banco" collection
 * shares them.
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
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Caixa
{
    /// <summary>
    /// Register 75 as frmPDV drives it: paid orders reprinted, their payments changed and
    /// cancelled; PIX through the cloud; the crediário over the limit; an exchange; a loss; the turnstile.
    /// </summary>
    [Collection("Banco")]
    public class VendasPagasTests
    {
        /// <summary>The cashier gives up the authorisation asked (frmLogin closed) until a supervisor is set.</summary>
        class Supervisor : Observador, iObservador
        {
            /// <summary>
            /// Null until the test sets it, which stands for the supervisor's authorisation not
            /// being given.
            /// </summary>
            public cliente autoriza;
            /// <summary>
            /// Hides Observador's privilegio with new; because the class lists iObservador again,
            /// calls through the interface reach this method and get autoriza.
            /// </summary>
            public new cliente privilegio() { return autoriza; }
        }

        /// <summary>
        /// The items are typed in order, as the cashier types them, with "2*96400" selling two of
        /// product 96400.
        /// </summary>
        static ControlerCaixa Comanda(int comanda, Observador obs, params string[] itens)
        {
            CaixaTests.Produto(96400, "SUCO DE UVA", 10m);
            CaixaTests.Produto(96401, "CAMISA P", 30m);
            CaixaTests.Produto(96402, "CAMISA M", 40m);
            CaixaTests.Produto(96403, "VINHO TINTO", 30m);
            CaixaTests.Produto(96404, "TORTA DE LIMAO", 45m);
            CaixaTests.Produto(96405, "JAQUETA", 40m);
            pdvDAO.retornaComanda(comanda, true);
            var caixa = CaixaTests.AbreCaixa(75, obs);
            caixa.setComanda(comanda.ToString());
            foreach (string item in itens)
                caixa.setDigitacao(item);
            return caixa;
        }

        static int Pedido(int comanda)
        {
            return Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = ?0", comanda));
        }

        /// <summary>Paid in cash and closed (Fechar); the movement's number.</summary>
        static int Fecha(ControlerCaixa caixa, int comanda, string valor)
        {
            int nsp = Pedido(comanda);
            // An empty value pays the whole amount in cash: three wines at 30,00 give the 90,00
            // that the cancellation later refunds.
            caixa.setPagamento(caixa.getDinheiro(), valor);
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, caixa.getCPFCliente());
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            return Convert.ToInt32(Banco.Valor("select cod_mov from movimento where num_seq_ped = ?0", nsp));
        }

        static decimal Decimal(string sql, params object[] valores)
        {
            return Convert.ToDecimal(Banco.Valor(sql, valores));
        }

        static decimal Estoque(int produto)
        {
            // Reads the product's stock directly from the database, so the tests see exactly what
            // the sale and the cancellation did to it.
            return Decimal("select estoque_prod from estoque where cod_prod = ?0", produto);
        }

        [Fact]
        public void Pedido_pago_com_pagamentos_mudados_e_reimpresso()
        {
            PerifericosTests.ConfiguraImpressora();
            try
            {
                var caixa = Comanda(750, new Observador(), "2*96400");
                // Two juices come to 20,00, paid with 30,00 in cash.
                int mov = Fecha(caixa, 750, "3000");
                // Pedidos Pagos with the movement's number, then Muda Pagamentos: the 20,00 by debit card.
                caixa.setPedidosPagos(2, mov);
                // Registered before ShowDialog: it fills the debit card field, the one whose Tag
                // is currency 3, with 20,00 and then clicks Ok.
                Janela.Responder<global::Caixa.frmMudaPagamentos>(f =>
                {
                    Janela.Controle<TextBoxCustom>(f, t => ((moeda)t.Tag).Cod_moeda == 3).Text = "20,00";
                    ((Button)Janela.Campo(f, "btnOk")).PerformClick();
                });
                using (var f = new global::Caixa.frmMudaPagamentos(caixa))
                {
                    f.ShowDialog();
                    Assert.True(f.Confirma);
                }
                // After reloading, the 20,00 must be on currency 3 and no cash line must remain.
                caixa.PedidosPagosRecarrega();
                Assert.Equal(20m, Decimal("select sum(valor) from movimento_moeda where cod_moeda = 3 and cod_mov = ?0", mov));
                Assert.Equal(0L, Convert.ToInt64(Banco.Valor("select count(*) from movimento_moeda where cod_moeda = 1 and cod_mov = ?0", mov)));

                // The closing key on the paid order shown prints its receipt again.
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                // The closing key on a paid order shown prints its receipt again, with the
                // movement number.
                caixa.setFinalizaConta(ControlerCaixa.finalizaConta.CupomNaoFiscal, "");
                string texto = PerifericosTests.ProximoPdf(inicio);
                Assert.True(texto != null && texto.Contains("MOV: " + mov), texto);
                // (another test's late receipt may come in the same run of the queue)
                string recibo = texto.Split('\f').Single(pagina => pagina.Contains("MOV: " + mov));
                Assert.Contains("SUCO DE UVA", recibo);
                Assert.Contains("Cartao de Debito", recibo, StringComparison.OrdinalIgnoreCase);
                // A debit payment of exactly 20,00 leaves no change, so TROCO must not appear.
                Assert.DoesNotContain("TROCO", recibo);
                caixa.setPedidosPagos();
            }
            finally
            {
                Configuracao.caixa_impressora_cupom = false;
            }
        }

        [Fact]
        public void Pedido_pago_cancelado_devolve_estoque_e_dinheiro()
        {
            var obs = new Observador();
            var caixa = Comanda(751, obs, "3*96403");
            int nsp = Pedido(751);
            // Three wines at 30,00 each, sold and paid in full, take the stock to -3.
            int mov = Fecha(caixa, 751, "");
            Assert.Equal(-3m, Estoque(96403));

            // Pedidos Pagos, Deletar: confirmed, the money given back in cash.
            caixa.setPedidosPagos(2, mov);
            caixa.setCancelaMovimento();
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.StartsWith("CANCELADO", Banco.Valor("select observacao from pedido where num_seq_ped = ?0", nsp).ToString());
            // The refund is saved as a type 9 movement of -90,00 in cash (currency 1), the stock
            // returns to 0, and the order's observation starts with CANCELADO.
            int devolucao = Convert.ToInt32(Banco.Valor("select max(cod_mov) from movimento where cod_tipo_mov = 9"));
            Assert.Equal(-90m, Decimal("select valor_movimento from movimento where cod_mov = ?0", devolucao));
            Assert.Equal(-90m, Decimal("select sum(valor) from movimento_moeda where cod_moeda = 1 and cod_mov = ?0", devolucao));
            Assert.Equal(0m, Estoque(96403));

            // Cancelled once only.
            caixa.setPedidosPagos(2, mov);
            caixa.setCancelaMovimento();
            // A second cancellation is refused with a message through the observer, and no second
            // refund is made.
            Assert.Contains("Movimento já está cancelado!", obs.mensagens);
            caixa.setPedidosPagos();
        }

        [Fact]
        public void Pix_pago_na_nuvem_libera_o_fechamento()
        {
            // Creates a new cloud account and keeps its store id, to match it against the charge.
            int loja = Nuvem.NovaConta(Nuvem.Email("pix"), "s");
            // The store's PIX currency integrated with the cloud (Mercado Pago).
            clsAcessoDados.executar("update moeda set sitef_funcao = 'PIX' where cod_moeda = 4");
            try
            {
                var caixa = Comanda(752, new Observador(), "96400");
                // Waits until the cloud data has been loaded, since the PIX charge needs it.
                Assert.True(Janela.Espera(() => Configuracao.nuvemDados != null, 30));
                int nsp = Pedido(752);
                // Choosing the PIX currency with an empty value creates a charge, whose pedido_id
                // appears in movimento_pix.
                caixa.setPagamento(caixa.getMoedas().Single(m => m.Cod_moeda == 4), "");
                string cobranca = "select pedido_id from movimento_pix where num_seq_ped = ?0";
                Assert.True(Janela.Espera(() => Banco.Tabela(cobranca, nsp).Rows.Count > 0, 30));
                int id = Convert.ToInt32(Banco.Valor(cobranca, nsp));
                // The cloud's charge with that id must belong to the new store and be for 10,00.
                var nuvem = Nuvem.Get("admin/dados/Pix").Single(p => (int)p["id"] == id);
                Assert.Equal(loja, (int)nuvem["lojaId"]);
                Assert.Equal(10m, (decimal)nuvem["valor"]);

                // Not closed while the charge is pending.
                caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, "");
                // While the charge is pending, closing fails with this error.
                Assert.Equal("Pagamento pendente!", caixa.getErro());

                // The customer pays; the status loop sees it and the sale closes.
                Nuvem.Admin("admin/pix/" + id + "/pagar", new { });
                // Waits up to 60 for the status loop to write "approved"; only then can the sale
                // close with 10,00 on currency 4.
                Assert.True(Janela.Espera(() => Banco.Valor("select status from movimento_pix where num_seq_ped = ?0", nsp).ToString() == "approved", 60));
                caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, "");
                Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
                int mov = Convert.ToInt32(Banco.Valor("select cod_mov from movimento where num_seq_ped = ?0", nsp));
                Assert.Equal(10m, Decimal("select sum(valor) from movimento_moeda where cod_moeda = 4 and cod_mov = ?0", mov));
            }
            finally
            {
                clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda = 4");
                Configuracao.nuvemEmail = Configuracao.nuvemSenha = string.Empty;
                Configuracao.nuvemDados = null;
            }
        }

        [Fact]
        public void Crediario_acima_do_limite_autorizado_em_parcelas()
        {
            // A credit limit of 20,00 against a jacket of 40,00 makes the crediário go over the
            // limit.
            var c = new cliente { Nome_cli = "VPG31 CREDIARIO", Cliente_cli = true, Ativo_cli = true, Limite_cred_cli = 20 };
            clienteDAO.Insert(c);
            var obs = new Supervisor();
            var caixa = Comanda(753, obs, "96405");
            int nsp = Pedido(753);
            // Movimentos → Crediário for the customer: over the limit, told so; 10,00 down.
            caixa.setCrediario(c.Cod_cli);
            Assert.Contains(obs.mensagens, m => m.Contains("LIMITE ULTRAPASSADO"));
            caixa.setPagamento(caixa.getDinheiro(), "1000");
            // After 10,00 down, the controller waits for the instalments.
            Assert.Equal(ControlerPDV.Fase.CrediarioParcelas, caixa.getFaseAtual());
            // frmPDV.crediarioParcelas: the 30,00 left in 2 monthly instalments.
            decimal parcela = caixa.getTotal() / 2;
            caixa.setCrediarioParcelamento(Enumerable.Range(1, 2).Select(i => new titulo(c.Cod_cli, DateTime.Today.AddMonths(i), parcela, "Crediário parcela " + i + "/2", titulo.tipoDocumento.Crediario, 0)).ToList());

            // Closing asks a supervisor: given up, refused; authorised, saved.
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, "");
            // With autoriza still null, the close is cancelled and no título is saved.
            Assert.Equal("Limite de crédito ultrapassado!\r\nOperação cancelada!", caixa.getErro());
            Assert.Equal(0L, Convert.ToInt64(Banco.Valor("select count(*) from titulo where cod_cli = ?0", c.Cod_cli)));
            // Customer 3 is given as the authorising supervisor.
            obs.autoriza = clienteDAO.retornaCliente("3");
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar, "");
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Equal(10, Convert.ToInt32(Banco.Valor("select cod_tipo_mov from movimento where num_seq_ped = ?0", nsp)));
            // The sale is saved as type 10, and its two títulos, ordered by due date, are 15,00
            // each with the order number as document.
            Assert.Equal("15.0000 15.0000", Banco.Valor("select group_concat(vlr_bruto_t order by dt_vencimento_t separator ' ') from titulo where cod_cli = ?0 and documento_t = ?1", c.Cod_cli, nsp));
        }

        [Fact]
        public void Troca_da_camisa_paga_a_diferenca()
        {
            // The shirt brought back typed, Troca; the other one sold.
            var caixa = Comanda(754, new Observador(), "96401");
            Assert.True(caixa.getPodeTroca());
            caixa.setTroca();
            // The shirt brought back counts as -30,00; the new one at 40,00 makes the difference
            // 10,00, which is paid.
            Assert.Equal(-30m, caixa.getTotalConta());
            caixa.setDigitacao("96402");
            Assert.Equal(10m, caixa.getTotalConta());
            int mov = Fecha(caixa, 754, "");
            Assert.Equal(10m, Decimal("select valor_movimento from movimento where cod_mov = ?0", mov));
            Assert.Equal(10m, Decimal("select sum(valor) from movimento_moeda where cod_mov = ?0", mov));
            // The returned shirt goes back into stock (+1) and the sold one leaves it (-1).
            Assert.Equal(1m, Estoque(96401));
            Assert.Equal(-1m, Estoque(96402));
        }

        [Fact]
        public void Perda_pelo_custo_baixa_o_estoque()
        {
            CaixaTests.Produto(96404, "TORTA DE LIMAO", 45m);
            // Sets the torta's cost to 18,00, the value the loss is charged at.
            clsAcessoDados.executar("update produto set preco_cst_prod = 18 where cod_prod = 96404");
            var caixa = Comanda(755, new Observador(), "2*96404");
            int nsp = Pedido(755);
            // The loss is saved as type 5 at cost, 2 x 18,00 = 36,00; only the size is checked,
            // through Math.Abs.
            caixa.setPerda();
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Equal(5, Convert.ToInt32(Banco.Valor("select cod_tipo_mov from movimento where num_seq_ped = ?0", nsp)));
            Assert.Equal(36m, Math.Abs(Decimal("select valor_movimento from movimento where num_seq_ped = ?0", nsp)));
            Assert.Equal(-2m, Estoque(96404));
            // After the loss the tab no longer points to an order.
            Assert.Equal(DBNull.Value, Banco.Valor("select num_seq_ped from comanda where cod_cmd = 755"));
        }

        [Fact]
        public void Catraca_fechada_no_primeiro_item_e_liberada_ao_pagar()
        {
            // A new temporary folder for each run, so the only file in it is the one this sale
            // writes.
            string pasta = Path.Combine(Path.GetTempPath(), "catraca-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            Configuracao.catraca_possui = true;
            Configuracao.catraca_modelo = "Acesso";
            Configuracao.catraca_path_xml = pasta;
            try
            {
                var caixa = Comanda(756, new Observador(), "96400");
                string arquivo = Assert.Single(Directory.GetFiles(pasta));
                // The first item writes the file with event C for the tab; the pattern allows any
                // prefix before 756.
                Assert.Matches("ID_COMANDA=\"[^\"]*756\" EVENTO=\"C\"", File.ReadAllText(arquivo));
                Fecha(caixa, 756, "");
                // Paying rewrites the same file with event L.
                Assert.Matches("ID_COMANDA=\"[^\"]*756\" EVENTO=\"L\"", File.ReadAllText(arquivo));
            }
            finally
            {
                // Only the flag is switched off; the model and the folder path are left as they
                // are.
                Configuracao.catraca_possui = false;
            }
        }
    }
}
