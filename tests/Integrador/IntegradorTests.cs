using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AcessoBD;
using CustomControls;
using Integrador;
using Newtonsoft.Json.Linq;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Integrador
{
    /// <summary>
    /// Tests in the Banco collection do not run in parallel with one another, because they share
    /// the database and the static Configuracao.
    /// </summary>
    [Collection("Banco")]
    public class IntegradorTests
    {
        /// <summary>An iFood order of two items of the given code and note, paid online, put into the cloud.</summary>
        static string PedidoIfood(int lojaId, global::BLL.moeda moeda, string referencia, string codigo, string observacao = "")
        {
            // Each order has one line of 2 × 12.50, so the subtotal, the total and the single
            // prepaid payment all equal 25. The payment is named after the given currency's
            // description, and the cloud's answer gives the order id.
            return (string)Nuvem.Admin("admin/ifood/pedidos", new
            {
                lojaId,
                shortReference = referencia,
                customer = new { id = "cli-1", name = "Ana Maria Souza", phone = "11987654321", taxPayerIdentificationNumber = "" },
                inLocoLocation = "",
                deliveryMethod = new { mode = "DELIVERY", deliveredBy = "MERCHANT", id = "DEFAULT" },
                deliveryAddress = new { streetName = "Rua das Flores", streetNumber = "10", neighborhood = "Centro", city = "São Paulo", state = "SP", postalCode = "01001-000", complement = "", reference = "" },
                items = new[] { new { index = "1", name = "REFRIGERANTE", quantity = 2, price = 12.50m, externalCode = codigo, observations = observacao } },
                subTotal = 25m, deliveryFee = 0m, totalPrice = 25m,
                total = new { subTotal = 25m, deliveryFee = 0m, orderAmount = 25m, additionalFees = 0m },
                deliveryDateTime = DateTime.UtcNow.AddMinutes(40),
                payments = new[] { new { name = moeda.Desc_moeda, value = 25m, prepaid = true, changeFor = 0m } },
                benefits = new object[0]
            })["id"];
        }

        [Fact]
        public void Janela_confirma_e_despacha_pedido_e_mostra_produto_nao_vinculado()
        {
            // A fresh account gives a store whose order list holds only this test's order, which
            // is why situacao can read element [0].
            int lojaId = Nuvem.NovaConta(Nuvem.Email("janela"), "segredo");
            var moeda = moedaDAO.retornaMoedas()[0];
            Configuracao.iFoodMoeda = moeda.Cod_moeda;
            PerifericosTests.ConfiguraImpressora();
            try
            {
                var caixa = CaixaTests.AbreCaixa(8, new Observador());
                // This test creates no product with code 99999, and the final assert expects the
                // order to be reported as unlinked.
                string id = PedidoIfood(lojaId, moeda, "7002", "99999");
                var f = new frmIntegrador(caixa);
                var lista = (BrightIdeasSoftware.ObjectListView)Janela.Campo(f, "lvPedidos");
                Func<string> situacao = () => (string)((JArray)Nuvem.Get("admin/dados/Pedido_ifood?loja=" + lojaId))[0]["situacao"];
                // A disabled button makes the step return false, so the click is tried again on a
                // later pass instead of being lost.
                Func<string, bool> clica = botao =>
                {
                    var b = (System.Windows.Forms.Button)Janela.Campo(f, botao);
                    if (!b.Enabled)
                        return false;
                    b.PerformClick();
                    return true;
                };
                string descricao = null;
                // A step that returns false stays at the head of the queue and is retried, so each
                // step runs only after the one before it has succeeded. The last step disposes the
                // window once the order is DISPATCHED.
                var passos = new Queue<Func<bool>>(new Func<bool>[]
                {
                    // no event is posted by hand: the order arrives integrated, and is shown unlinked
                    () => { if (lista.Items.Count == 0) return false; lista.SelectedIndex = 0; return clica("btnConfirmar"); },
                    () => { descricao = ((PedidoDecoration)((BrightIdeasSoftware.OLVListSubItem)lista.Items[0].SubItems[0]).Decoration).Description; return true; },
                    () => clica("btnPronto"),
                    () => situacao() == "READY_TO_DELIVER" && clica("btnDespachar"),
                    () => { if (situacao() != "DISPATCHED") return false; f.Dispose(); return true; }
                });
                f.Show();
                // DoEvents pumps the window's messages on this thread, which lets its timers and
                // updates run between the checks made every 500 ms. The loop gives up after 120 s.
                for (var fim = DateTime.Now.AddSeconds(120); passos.Count > 0 && DateTime.Now < fim; Thread.Sleep(500))
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (passos.Peek()())
                        passos.Dequeue();
                }
                // If a step never succeeded within the time limit, it is still queued, and the
                // test fails here.
                Assert.Empty(passos);
                Assert.StartsWith("Produto não vinculado.", descricao);
            }
            finally
            {
                // Reloading Configuracao undoes the iFood currency and printer set above.
                Configuracao.Carregar();
            }
        }

        /// <summary>
        /// A table order of the store's app, kept without customer nor address: its events are
        /// read all the same, and it shows no address.
        /// </summary>
        [Fact]
        public void Pedido_sem_cliente_nem_endereco_guarda_os_eventos()
        {
            string app = ((int)global::BLL.pedidoIntegrador.Parceiro.WELTALOR).ToString();
            // The order JSON has a null customer and a null address. The event JSON is a single
            // object, and it must still come back as a list holding one event.
            var p = new global::BLL.pedidoIntegrador("1", "0", app, app, "9001", "9001", "", "10", "0", "0", "0",
                "{\"shortReference\":\"9001\",\"customer\":null,\"deliveryAddress\":null,\"items\":[]}", "{\"code\":\"CONFIRMED\",\"createdAt\":\"2026-01-01T12:00:00Z\"}", "0", "0", "0", "10", "");
            Assert.Equal("CONFIRMED", Assert.Single(p.Order.events).code);
            Assert.True(string.IsNullOrEmpty(p.endereco));
        }

        [Fact]
        public void Pedido_do_iFood_vira_comanda_e_cancelamento_cancela()
        {
            int lojaId = Nuvem.NovaConta(Nuvem.Email("integ"), "segredo");
            CaixaTests.Produto(100, "REFRIGERANTE", 12.50m);
            var moeda = moedaDAO.retornaMoedas()[0];
            Configuracao.iFoodMoeda = moeda.Cod_moeda;
            PerifericosTests.ConfiguraImpressora();
            Configuracao.pdvNumeroViasProducao = 1;
            try
            {
                var caixa = CaixaTests.AbreCaixa(7, new Observador());
                var ifood = new iFoodController { Caixa = caixa };
                var pedidos = new List<IntegradorPedido>();
                // The handler swaps the whole list under a lock, so the pedido lookup sees either
                // the old snapshot or the new one, never a half-filled list.
                ifood.OnAtualizaPedidos += l => { lock (pedidos) { pedidos.Clear(); pedidos.AddRange(l); } };
                new Integradores(new List<itegradorController> { ifood });

                // The note travels as the item's observations and must not be taken for a product
                // code.
                string id = PedidoIfood(lojaId, moeda, "7001", "100", "bem passada");
                Func<IntegradorPedido> pedido = () => { lock (pedidos) return pedidos.FirstOrDefault(p => p.order.reference == id); };

                // the platform's events are polled and acknowledged; the cloud integrates the order
                Assert.True(Janela.Espera(() => ((JArray)Nuvem.Get("admin/dados/Evento_ifood?loja=" + lojaId)).All(e => (bool)e["ack"]), 70));
                // Waits up to 70 s for the order to be listed and waiting for confirmation.
                Assert.True(Janela.Espera(() => pedido() != null && pedido().order.UIConfirmar, 70));
                // the note is no product, so the order is not flagged unlinked
                Assert.False(pedido().order.ProdutoNaoVinculado);

                // Confirming saves the order as a tab; Num_seq_ped becomes positive only once that
                // has been written, so the test waits for it.
                pedido().Confirma();
                Assert.True(Janela.Espera(() => pedido().order.pedidoIntegrador.Num_seq_ped > 0, 30));
                int nsp = pedido().order.pedidoIntegrador.Num_seq_ped;
                // The item quantities sum to 2, and the payments sum to 25 = 2 × 12.50.
                Assert.Equal(2m, Convert.ToDecimal(Banco.Valor("select sum(qtd_it) from itens where cod_prod = 100 and num_seq_ped = ?0", nsp)));
                Assert.Equal(25m, Convert.ToDecimal(Banco.Valor("select sum(mm.valor) from movimento_moeda mm join movimento m on m.cod_mov = mm.cod_mov where m.num_seq_ped = ?0", nsp)));
                // Either state is accepted, because the cloud may already have moved the order on
                // to preparation.
                Assert.True(Janela.Espera(() => new[] { "CONFIRMED", "PREPARATION_STARTED" }.Contains((string)((JArray)Nuvem.Get("admin/dados/Pedido_ifood?loja=" + lojaId))[0]["situacao"]), 30));

                // the customer cancels on the platform
                Nuvem.Admin("admin/ifood/eventos", new { correlationId = id, code = "CANCELLED" });
                // Posting CANCELLED to the cloud must reach the order through the polling loop
                // alone.
                Assert.True(Janela.Espera(() => pedido().order.pedidoIntegrador.Cancelado, 70));
                Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select cancelado from pedido_integrador where num_seq_ped = ?0", nsp)));
                // the cancellation's movement is written after the order is marked cancelled
                string cancelamento = "select valor_movimento from movimento where cod_tipo_mov = 9 and desc_mov = ?0";
                // The test polls until the movement row exists before reading its value, which is
                // -25, the reverse of the 25 paid.
                Assert.True(Janela.Espera(() => Banco.Tabela(cancelamento, "Cancelamento pedido " + nsp).Rows.Count > 0, 30));
                Assert.Equal(-25m, Convert.ToDecimal(Banco.Valor(cancelamento, "Cancelamento pedido " + nsp)));
            }
            finally
            {
                // Restores the settings changed above for the next test.
                Configuracao.Carregar();
            }
        }
    }
}
