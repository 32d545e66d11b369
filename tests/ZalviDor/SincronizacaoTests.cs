/*
 * Runs one sale and one cloud product through the sync in both directions. In the first test, a
 * cash sale with a customer is sent by the senders the sync timer uses, and the cloud ids must
 * come back to the customer and the movement. In the second test, a product created through the
 * cloud's admin endpoints is pulled by SincProdutos from the pending event, and once the event is
 * marked complete nothing is left pending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AcessoBD;
using API;
using BLL;
using CTRL;
using CustomControls;
using Newtonsoft.Json.Linq;
using Tests.CTRL;
using Xunit;
using ZalviDor;

namespace Tests.ZalviDor
{
    [Collection("Banco")]
    public class SincronizacaoTests
    {
        [Fact]
        public void Venda_chega_na_nuvem_e_o_id_volta()
        {
            Nuvem.NovaConta(Nuvem.Email("vendas"), "segredo");
            var api = new nuvemAPI();
            // Reads the account's token, store and equipment that the senders and the assertions
            // below need.
            nuvemDados d = api.VerificaDadosCache().GetAwaiter().GetResult();

            // a sale with its customer, recorded at the register after the store came to the cloud
            CaixaTests.Produto(100, "REFRIGERANTE", 12.50m);
            pdvDAO.retornaComanda(150, true);
            var cliente = new cliente { Nome_cli = "CLIENTE DA NUVEM", Cliente_cli = true, Ativo_cli = true, Tel_cli = "11988887777" };
            clienteDAO.Insert(cliente);
            var caixa = CaixaTests.AbreCaixa(5, new Observador());
            caixa.setComanda("150");
            caixa.setCliente(clienteDAO.retornaCliente(cliente.Cod_cli.ToString()));
            caixa.setDigitacao("2*100");
            // Pays 2500 in cash for two units at 12.50, then closes the tab, so the movement
            // carries both the customer and a cash receipt.
            caixa.setPagamento(caixa.getDinheiro(), "2500");
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar);
            // The sale is the newest movement of this customer.
            int mov = Convert.ToInt32(Banco.Valor("select max(cod_mov) from movimento where cod_cli = ?0", cliente.Cod_cli));

            // the senders as the timer builds and runs them
            DateTime ini = Configuracao.nuvemInicio;
            var end = new senderClienteEndereco(d.Token, d.Loja, ini);
            var cli = new senderCliente(d.Token, d.Loja, ini, end);
            var moe = new senderMoeda(d.Token, d.Loja, ini);
            var cx = new senderCaixa(d.Token, d.Loja, d.Equipamento, ini, cli, moe);
            // Dependent senders receive the senders they rely on, and those are also in the list,
            // so the customer, currency and register reach the cloud in the same passes as the
            // sale.
            var lista = new List<sender> { new senderMovimento(d.Token, d.Loja, d.Equipamento, ini, cli, moe, cx, false), cli, end, moe, cx };
            // Up to 20 passes, stopping as soon as movimento_nuvem has a row for the sale.
            for (int n = 0; n < 20 && Banco.Tabela("select nuvemId from movimento_nuvem where cod_mov = ?0", mov).Rows.Count == 0; n++)
            {
                foreach (senderSequential s in lista.OfType<senderSequential>())
                    s.carregaUltimo().GetAwaiter().GetResult();
                foreach (sender s in lista)
                    if (s.Send(n))
                        s.sendQuery().GetAwaiter().GetResult();
            }

            // The customer must have been given a cloud id, and the cloud sale must point to it as
            // parceiroId.
            var nuvemCliente = Banco.Valor("select nuvemIdCliente from cliente where cod_cli = ?0", cliente.Cod_cli);
            Assert.NotEqual(DBNull.Value, nuvemCliente);
            var movimentos = (JArray)Nuvem.Get("admin/dados/Movimentos?loja=" + d.Loja.id);
            var venda = movimentos.Single(m => (int)m["mov"] == mov);
            Assert.Equal(Convert.ToInt32(nuvemCliente), (int)venda["parceiroId"]);
            Assert.Equal(Convert.ToInt32(Banco.Valor("select nuvemId from moeda where cod_moeda = 1")), (int)venda["recebimentos"][0]["moedaId"]);
            // The cloud's id for the sale is written back into movimento_nuvem.
            Assert.Equal((int)venda["id"], Convert.ToInt32(Banco.Valor("select nuvemId from movimento_nuvem where cod_mov = ?0", mov)));
        }

        [Fact]
        public void Produto_da_nuvem_chega_na_tabela_local()
        {
            int lojaId = Nuvem.NovaConta(Nuvem.Email("menu"), "segredo");
            var api = new nuvemAPI();
            nuvemDados d = api.VerificaDadosCache().GetAwaiter().GetResult();

            // The group, unit and tax are created first, because the product refers to their cloud
            // ids.
            int grupo = (int)Nuvem.Admin("admin/dados/Grupo", new { lojaId, nome = "LANCHES", android = true, categoria = false, remove_prod = "", cor = "", ordem = 1 })[0]["id"];
            int unidade = (int)Nuvem.Admin("admin/dados/Unidade", new { lojaId, nome = "UN" })[0]["id"];
            int imposto = (int)Nuvem.Admin("admin/dados/Imposto", new { lojaId, icms_cst = "102", icms_alq = 0, icms_st_mva = 0, icms_red_bc = 0, ipi_cst = "99", ipi_alq = 0, pis_cst = "49", pis_alq = 0, cofins_cst = "49", cofins_alq = 0, cfop_estadual = "5102", cfop_federal = "6102" })[0]["id"];
            Nuvem.Admin("admin/dados/Produto", new
            {
                lojaId, cod_prod = 200, desc_prod = "X-SALADA DA NUVEM", grupoId = grupo, unidadeId = unidade, impostoId = imposto, ncmId = 21069090,
                preco_vnd_prod = 23.9, promocao_de = "2026-01-01T00:00:00Z", promocao_ate = "2026-01-01T00:00:00Z",
                stt_prod = true, balanca_prod = false, paga_servico_prod = true, adicional = false, materia_prima_prod = false, combo = false, promocao_todas_condicoes = false,
                dia_segunda = true, dia_terca = true, dia_quarta = true, dia_quinta = true, dia_sexta = true, dia_sabado = true, dia_domingo = true
            });

            // Starts from the last completed event saved in the configuration, when there is one.
            var completo = new Evento();
            var salvo = configDAO.getConfigSistema(configDAO.ChaveConfig.UltimoEventoEnviadoNuvem);
            if (!string.IsNullOrEmpty(salvo))
                util.JSONpopulate(salvo, completo);
            var pendente = api.getEvento(d.Token, d.Loja, d.Equipamento).GetAwaiter().GetResult();
            // Applies the pending event's product changes to the local tables, then marks that
            // event as complete in the cloud.
            new SincProdutos(d.Loja, completo).start(api, d.Token, pendente).GetAwaiter().GetResult();
            api.setEventoCompleto(d.Token, d.Loja, pendente).GetAwaiter().GetResult();

            Assert.Equal("X-SALADA DA NUVEM", Banco.Valor("select desc_prod from produto where cod_prod = 200").ToString());
            Assert.Equal(23.9m, Convert.ToDecimal(Banco.Valor("select preco_vnd_prod from produto where cod_prod = 200")));
            // The synced product also gets exactly one stock row.
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from estoque where cod_prod = 200")));
            // After completion the cloud has no pending event left for this equipment.
            Assert.Null(api.getEvento(d.Token, d.Loja, d.Equipamento).GetAwaiter().GetResult());
        }
    }
}
