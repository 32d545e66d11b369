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
    [Collection("Banco")]
    public class IntegradorTests
    {
        static void Espera(Func<bool> condicao, int segundos)
        {
            var fim = DateTime.Now.AddSeconds(segundos);
            while (!condicao())
            {
                Assert.True(DateTime.Now < fim, "tempo esgotado");
                Thread.Sleep(500);
            }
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
                ifood.OnAtualizaPedidos += l => { lock (pedidos) { pedidos.Clear(); pedidos.AddRange(l); } };
                new Integradores(new List<itegradorController> { ifood });

                string id = (string)Nuvem.Admin("admin/ifood/pedidos", new
                {
                    lojaId,
                    shortReference = "7001",
                    customer = new { id = "cli-1", name = "Ana Maria Souza", phone = "11987654321", taxPayerIdentificationNumber = "" },
                    inLocoLocation = "",
                    deliveryMethod = new { mode = "DELIVERY", deliveredBy = "MERCHANT", id = "DEFAULT" },
                    deliveryAddress = new { streetName = "Rua das Flores", streetNumber = "10", neighborhood = "Centro", city = "São Paulo", state = "SP", postalCode = "01001-000", complement = "", reference = "" },
                    items = new[] { new { index = "1", name = "REFRIGERANTE", quantity = 2, price = 12.50m, externalCode = "100", observations = "" } },
                    subTotal = 25m, deliveryFee = 0m, totalPrice = 25m,
                    total = new { subTotal = 25m, deliveryFee = 0m, orderAmount = 25m, additionalFees = 0m },
                    deliveryDateTime = DateTime.UtcNow.AddMinutes(40),
                    payments = new[] { new { name = moeda.Desc_moeda, value = 25m, prepaid = true, changeFor = 0m } },
                    benefits = new object[0]
                })["id"];
                Func<IntegradorPedido> pedido = () => { lock (pedidos) return pedidos.FirstOrDefault(p => p.order.reference == id); };

                // the platform's events are polled and acknowledged; the order becomes confirmable
                Espera(() => ((JArray)Nuvem.Get("admin/dados/Evento_ifood?loja=" + lojaId)).All(e => (bool)e["ack"]), 70);
                Nuvem.Admin("admin/ifood/eventos", new { correlationId = id, code = "INTEGRATED" });
                Espera(() => pedido() != null && pedido().order.UIConfirmar, 70);

                pedido().Confirma();
                Espera(() => pedido().order.pedidoIntegrador.Num_seq_ped > 0, 30);
                int nsp = pedido().order.pedidoIntegrador.Num_seq_ped;
                Assert.Equal(2m, Convert.ToDecimal(Banco.Valor("select sum(qtd_it) from itens where cod_prod = 100 and num_seq_ped = " + nsp)));
                Assert.Equal(25m, Convert.ToDecimal(Banco.Valor("select sum(mm.valor) from movimento_moeda mm join movimento m on m.cod_mov = mm.cod_mov where m.num_seq_ped = " + nsp)));
                Espera(() => new[] { "CONFIRMED", "PREPARATION_STARTED" }.Contains((string)((JArray)Nuvem.Get("admin/dados/Pedido_ifood?loja=" + lojaId))[0]["situacao"]), 30);

                // the customer cancels on the platform
                Nuvem.Admin("admin/ifood/eventos", new { correlationId = id, code = "CANCELLED" });
                Espera(() => pedido().order.pedidoIntegrador.Cancelado, 70);
                Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select cancelado from pedido_integrador where num_seq_ped = " + nsp)));
                Assert.Equal(-25m, Convert.ToDecimal(Banco.Valor("select valor_movimento from movimento where cod_tipo_mov = 9 and desc_mov = 'Cancelamento pedido " + nsp + "'")));
            }
            finally
            {
                Configuracao.Carregar();
            }
        }
    }
}
