/*
 * Runs the cloud sync's senders against a test cloud account and checks that sales, register
 * closings, deleted items, open tabs and kitchen display items arrive there. Conta creates the
 * account and reads its cached credentials. Vendas builds the sales senders with the dependencies
 * passed between them, and Envia repeats sync passes until a condition on the local database
 * holds. Paga records a cash sale after marking earlier sales as sent. The last test also shows a
 * database restored from an older backup being refused, and the resend that recovers from it.
 */
using System;
using System.Collections.Generic;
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
    /// <summary>
    /// The sync window's lists of senders (frmNuvem.TrocaStatus builds them, each pass runs them as
    /// EnviaVendas, EnviaCMDAbertas and EnviaKDS do) against the cloud stand-in.
    /// </summary>
    [Collection("Banco")]
    public class EnvioNuvemTests
    {
        /// <summary>
        /// Creates a fresh account for the prefix and returns the token, store and equipment that
        /// the API caches for it.
        /// </summary>
        static nuvemDados Conta(string prefixo)
        {
            Nuvem.NovaConta(Nuvem.Email(prefixo), "segredo");
            return new nuvemAPI().VerificaDadosCache().GetAwaiter().GetResult();
        }

        /// <summary>The sales list as TrocaStatus builds it.</summary>
        static List<sender> Vendas(nuvemDados d, bool reiniciaBancoAtrasado)
        {
            DateTime ini = Configuracao.nuvemInicio;
            var end = new senderClienteEndereco(d.Token, d.Loja, ini);
            var cli = new senderCliente(d.Token, d.Loja, ini, end);
            var moe = new senderMoeda(d.Token, d.Loja, ini);
            var cx = new senderCaixa(d.Token, d.Loja, d.Equipamento, ini, cli, moe);
            return new List<sender> { new senderMovimento(d.Token, d.Loja, d.Equipamento, ini, cli, moe, cx, reiniciaBancoAtrasado), new senderCaixaFechado(d.Token, d.Loja, d.Equipamento, ini, moe), new senderItemDeletado(d.Token, d.Loja, ini, cli), cli, end, moe, cx };
        }

        /// <summary>Passes of the sync loop until the condition holds.</summary>
        static void Envia(List<sender> lista, Func<bool> pronto)
        {
            // At most 80 passes; on each pass the sequential senders reload their last sent
            // position first, and then each sender sends only when Send allows it for that pass
            // number.
            for (int n = 0; n < 80 && !pronto(); n++)
            {
                foreach (senderSequential s in lista.OfType<senderSequential>())
                    s.carregaUltimo().GetAwaiter().GetResult();
                foreach (sender s in lista)
                    if (s.Send(n))
                        s.sendQuery().GetAwaiter().GetResult();
            }
            // Fails when 80 passes were not enough for the condition.
            Assert.True(pronto());
        }

        /// <summary>
        /// The tab, ordered on the handheld, paid in cash at the register; the cloud account is
        /// new, so the sales before it count as sent (the last sent sale, as movimento_nuvem
        /// records it).
        /// </summary>
        static int Paga(ControlerCaixa caixa, int comanda, string digitacao = null)
        {
            // Records the current highest movement as sent with cloud id 0, so only sales made
            // after this point are sent; the HAVING clause skips this on an empty table, and
            // IGNORE tolerates a row that is already there.
            clsAcessoDados.executar("insert ignore into movimento_nuvem select max(cod_mov), 0 from movimento having max(cod_mov) is not null");
            caixa.setComanda(comanda.ToString());
            if (digitacao != null)
                caixa.setDigitacao(digitacao);
            caixa.setPagamento(caixa.getDinheiro(), "10000");
            // Pays with cash against 10000 and closes the tab; the movement this creates is the
            // newest one, which is what gets returned.
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar);
            return Convert.ToInt32(Banco.Valor("select max(cod_mov) from movimento"));
        }

        [Fact]
        public void Fechamento_do_caixa_e_item_deletado_chegam_na_nuvem()
        {
            var d = Conta("fechamento");
            CaixaTests.Produto(610, "CAFE COADO", 5m);
            CaixaTests.Produto(611, "PAO DE QUEIJO", 4m);
            // the registers closed under the earlier tests' cloud accounts are not this store's
            clsAcessoDados.executar("update caixas set nuvemFechado = 1 where stt_cx > 0 and nuvemFechado = 0");
            int deletado;
            var caixa = CaixaTests.AbreCaixa(60, new Observador());
            int abertura = Convert.ToInt32(caixaDAO.getCaixaAbertoPorNumero(60).Num_abt_cx);
            pdvDAO.retornaComanda(610, true);
            var licenca = Configuracao.adminUser;
            // The handheld helpers may change the license settings, so the original object is put
            // back afterwards.
            try
            {
                var app = Tests.PrinoRo.AparelhoTests.Aparelho();
                Tests.PrinoRo.AparelhoTests.Vende(app, 610, (610, 2, 5m), (611, 1, 4m));
                deletado = Convert.ToInt32(Banco.Valor("select max(id) from itens where cod_prod = 611"));
                // Deletes the cheese bread item through the handheld's command, which records it
                // as a deleted item to be synced.
                Tests.PrinoRo.AparelhoTests.Comando(app, "DELETAR|3|610|[" + deletado + "]");
            }
            finally
            {
                Configuracao.adminUser = licenca;
            }
            Paga(caixa, 610);
            // Closes the register declaring 60 in currency 1, the value checked in the cloud
            // afterwards.
            caixa.setCaixaFecha(0m, new List<Tuple<int, decimal>> { Tuple.Create(1, 60m) });

            // Passes continue until the closing is flagged as sent and the deleted item has
            // received its cloud id.
            Envia(Vendas(d, false), () => Convert.ToInt32(Banco.Valor("select nuvemFechado from caixas where num_abt_cx = ?0", abertura)) == 1
                && Banco.Valor("select nuvemId from itens where id = ?0", deletado) != DBNull.Value);

            var fechado = ((JArray)Nuvem.Get("admin/dados/Caixas?loja=" + d.Loja.id)).Single(c => (int)c["abertura"] == abertura);
            Assert.Equal(1, (int)fechado["status"]);
            // The declared value is found under the cloud id of local currency 1.
            Assert.Equal(60m, (decimal)fechado["valores"].Single(v => (int)v["moedaId"] == Convert.ToInt32(Banco.Valor("select nuvemId from moeda where cod_moeda = 1")))["valor_informado"]);
            var item = ((JArray)Nuvem.Get("admin/dados/Movimento_produto_deletados?loja=" + d.Loja.id)).Single(i => (string)i["descricao"] == "PAO DE QUEIJO");
            Assert.Equal((int)item["id"], Convert.ToInt32(Banco.Valor("select nuvemId from itens where id = ?0", deletado)));
        }

        [Fact]
        public void Comandas_abertas_e_itens_do_KDS_chegam_na_nuvem()
        {
            var d = Conta("comandas");
            CaixaTests.Produto(612, "CALDO VERDE", 6m);
            pdvDAO.retornaComanda(612, true);
            try
            {
                // ordered on the handheld with the kitchen display licensed
                var app = Tests.PrinoRo.AparelhoTests.Aparelho();
                // The kitchen display license is switched on before ordering, so the item also
                // goes to the kds table; Carregar in the finally block restores the configuration.
                Configuracao.adminUser.kds = true;
                Tests.PrinoRo.AparelhoTests.Vende(app, 612, (612, 2, 6m));
                int item = Convert.ToInt32(Banco.Valor("select max(id) from itens where cod_prod = 612"));

                // EnviaCMDAbertas: one send of every tab that changed
                new senderComandasAbertas(d.Token, d.Loja, d.Equipamento, Configuracao.nuvemInicio).sendQuery().GetAwaiter().GetResult();
                var comanda = ((JArray)Nuvem.Get("admin/dados/pdv_local?loja=" + d.Loja.id)).Single()["comandas"].Single(c => (int)c["cod_cmd"] == 612);
                Assert.Equal("CALDO VERDE", (string)comanda["itens"].Single()["desc_prod"]);
                Assert.Equal(2m, (decimal)comanda["itens"].Single()["qtd_it"]);

                // EnviaKDS
                var kds = new List<sender> { new senderKDS(d.Token, d.Loja, d.Equipamento, Configuracao.nuvemInicio), new senderKDSDeletado(d.Token, d.Loja, d.Equipamento, Configuracao.nuvemInicio) };
                // Passes continue until the kds row of the ordered item has its sent flag set.
                Envia(kds, () => Banco.Valor("select enviado from kds where id = ?0", item) != DBNull.Value);
                // The cloud keeps KDS items keyed by the local item id, as text.
                var itemKds = ((JArray)Nuvem.Get("admin/dados/Kds?loja=" + d.Loja.id)).Single()["itens"][item.ToString()];
                Assert.Equal("CALDO VERDE", (string)itemKds["descricao"]);
                Assert.Equal(2m, (decimal)itemKds["qtd"]);
            }
            finally
            {
                Configuracao.Carregar();
            }
        }

        [Fact]
        public void Backup_antigo_para_as_vendas_e_o_reenvio_retoma()
        {
            // this PC sends its first sales to this store
            Configuracao.nuvemEquipIdFixo = 0;
            var d = Conta("backup");
            CaixaTests.Produto(613, "AGUA COM GAS", 3m);
            pdvDAO.retornaComanda(613, true);
            var caixa = CaixaTests.AbreCaixa(61, new Observador());
            int mov1 = Paga(caixa, 613, "613");
            Envia(Vendas(d, false), () => Banco.Tabela("select nuvemId from movimento_nuvem where nuvemId > 0 and cod_mov = ?0", mov1).Rows.Count > 0);

            // the PC's database is restored from an older backup: the cloud has a sale it lacks
            Nuvem.Admin("admin/dados/Movimentos", new { lojaId = d.Loja.id, equipamentoId = d.Equipamento.id, mov = mov1 + 1000, nsp = 1, valor_movimento = 3m, tipoMovimentoId = 1 });
            int mov2 = Paga(caixa, 613, "613");
            // The condition is never true, so the passes run until the movement sender throws the
            // outdated-database error.
            var erro = Assert.ThrowsAny<Exception>(() => Envia(Vendas(d, false), () => false));
            // The error begins with the sender's outdated-database code and names the cloud
            // movement that is ahead.
            Assert.StartsWith(senderMovimento.ERRO_BD_ATRASADO, erro.Message);
            Assert.Contains("NUVEM MOV: " + (mov1 + 1000), erro.Message);

            // the resend (reiniciaBancoAtrasado) goes on from the last sale sent from here
            Envia(Vendas(d, true), () => Banco.Tabela("select nuvemId from movimento_nuvem where nuvemId > 0 and cod_mov = ?0", mov2).Rows.Count > 0);
            Assert.Contains((JArray)Nuvem.Get("admin/dados/Movimentos?loja=" + d.Loja.id), m => (int)m["mov"] == mov2 && (decimal)m["valor_movimento"] == 3m);
        }
    }
}
