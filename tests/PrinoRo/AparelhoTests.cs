/*
 * Drives the handheld's command protocol end to end: each test seeds its products and tabs,
 * licenses one device through Aparelho, and sends pipe-separated commands through Comando, or
 * through Vende for a PEDIDO_V5 order. It then checks the JSON answers against the database with
 * Banco.Valor, against the PC printer's PDF with PerifericosTests.ProximoPdf, or against the
 * cloud's admin calls. Aparelho and the cloud test change Configuracao in place, so every test
 * reloads the settings with Configuracao.Carregar in its finally block. The class is in the
 * "Banco" xUnit collection, so it never runs in parallel with the other tests of that collection.
 */
using System;
using System.Linq;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Newtonsoft.Json.Linq;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.PrinoRo
{
    /// <summary>
    /// The waiters' handheld's commands as PrinoRo's ServidorWeltalorDeBolso hands them to
    /// ControlerCaixaApp.Comando (licensed for one device).
    /// </summary>
    [Collection("Banco")]
    public class AparelhoTests
    {
        /// <summary>
        /// Appended by Comando as the last pipe-separated field of every command, after the
        /// command's own fields.
        /// </summary>
        const string ID = "ANDIDtst06";

        internal static JObject Comando(ControlerCaixaApp app, string comando)
        {
            var r = JObject.Parse(app.Comando(new APIConexao("10.0.0.60", comando + "|" + ID)));
            Assert.Equal("ok", (string)r["retorno"]);
            return r;
        }

        /// <summary>
        /// Replaces Configuracao.adminUser with a licence for one device before the controller is
        /// created. The licence stays in place until the calling test's Configuracao.Carregar;
        /// ServicoTests shows that a controller without it refuses the device.
        /// </summary>
        internal static ControlerCaixaApp Aparelho()
        {
            Configuracao.adminUser = new AdminUser { smartphone_number = 1 };
            return new ControlerCaixaApp();
        }

        /// <summary>
        /// Writes one JSON item per tuple, on seat 0, with no split, add-ons or linked items, for
        /// salesperson 3, under a fresh Guid uuid. The unit value uses the invariant culture, so
        /// (604, 2, 9.50m) is written as "produto":604,"quantidade":2,"valor_unitario":9.50 and not
        /// with the decimal comma that other fields use (as in "40,00").
        /// </summary>
        internal static void Vende(ControlerCaixaApp app, int comanda, params (int produto, int quantidade, decimal valor)[] itens)
        {
            string json = string.Join(",", itens.Select(i => "{\"cadeira\":0,\"descricao\":\"\",\"produto\":" + i.produto + ",\"produtoCombo\":0,\"quantidade\":" + i.quantidade + ",\"tabela\":0,\"valor_unitario\":" + i.valor.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"vinculados\":[],\"adicionais\":[],\"comandasDividir\":[]}"));
            Comando(app, "PEDIDO_V5|{\"uuid\":\"" + Guid.NewGuid() + "\",\"comanda\":" + comanda + ",\"identificador\":\"\",\"vendedor\":3,\"caixa\":0,\"viagem\":false,\"items\":[" + json + "]}");
        }

        /// <summary>
        /// Returns the statement line whose product cod matches, or null when there is none.
        /// SingleOrDefault throws if two lines carry the same product, so each check assumes one
        /// line per product on the tab.
        /// </summary>
        static JToken Item(JObject extrato, int produto)
        {
            return extrato["pedido"]["pedidoItems"].SingleOrDefault(i => (int)i["produto"]["cod"] == produto);
        }

        [Fact]
        public void Extrato_transferencia_e_exclusao_de_itens()
        {
            // Each test first seeds its products and calls pdvDAO.retornaComanda with true on
            // every tab it will use, before any command is sent.
            CaixaTests.Produto(600, "SUCO DE LARANJA", 8m);
            CaixaTests.Produto(601, "PASTEL DE CARNE", 7m);
            pdvDAO.retornaComanda(600, true);
            pdvDAO.retornaComanda(601, true);
            try
            {
                var app = Aparelho();
                Vende(app, 600, (600, 1, 8m), (601, 2, 7m));

                var extrato = Comando(app, "EXTRATO|600");
                Assert.Equal(2, extrato["pedido"]["pedidoItems"].Count());
                Assert.Equal(2m, (decimal)Item(extrato, 601)["quantidade"]);
                // TRANSFERIR and DELETAR take these line ids in their bracketed list, not product
                // codes.
                int suco = (int)Item(extrato, 600)["id"], pastel = (int)Item(extrato, 601)["id"];

                // the pastel goes to tab 601: the answer is tab 600's statement without it
                extrato = Comando(app, "TRANSFERIR|3|600|601|[" + pastel + "]");
                Assert.Null(Item(extrato, 601));
                // The moved line keeps its quantity of 2 on tab 601.
                Assert.Equal(2m, (decimal)Item(Comando(app, "EXTRATO|601"), 601)["quantidade"]);

                // the juice is deleted: tab 600's statement is empty
                extrato = Comando(app, "DELETAR|3|600|[" + suco + "]");
                Assert.Empty(extrato["pedido"]["pedidoItems"]);
                // The deleted line stays in itens with deleta_it set to 1. Convert.ToInt64 accepts
                // whichever integer type the driver returns.
                Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select deleta_it from itens where id = ?0", suco)));
            }
            finally
            {
                Configuracao.Carregar();
            }
        }

        [Fact]
        public void Pedido_com_item_dividido_e_item_sem_divisao()
        {
            CaixaTests.Produto(606, "CAFE EXPRESSO", 5m);
            CaixaTests.Produto(607, "PAO DE QUEIJO", 4m);
            pdvDAO.retornaComanda(606, true);
            pdvDAO.retornaComanda(607, true);
            try
            {
                var app = Aparelho();
                // the coffee is split to tab 607 only; the cheese bread is not split, so it stays on the order's tab 606
                // (the kitchen tickets, printed here, take each item's copy in its tab)
                Comando(app, "PEDIDO_V5|{\"uuid\":\"" + Guid.NewGuid() + "\",\"comanda\":606,\"identificador\":\"\",\"vendedor\":3,\"caixa\":0,\"viagem\":false,\"items\":["
                    + "{\"cadeira\":0,\"descricao\":\"\",\"produto\":606,\"produtoCombo\":0,\"quantidade\":1,\"tabela\":0,\"valor_unitario\":5,\"vinculados\":[],\"adicionais\":[],\"comandasDividir\":[{\"comanda\":607}]},"
                    + "{\"cadeira\":0,\"descricao\":\"\",\"produto\":607,\"produtoCombo\":0,\"quantidade\":2,\"tabela\":0,\"valor_unitario\":4,\"vinculados\":[],\"adicionais\":[],\"comandasDividir\":[]}]}");

                var extrato = Comando(app, "EXTRATO|606");
                // Each tab receives only the other product: 606 keeps the 2 unsplit cheese breads,
                // and 607 gets the single coffee. The coffee's whole quantity leaves the order's
                // own tab.
                Assert.Null(Item(extrato, 606));
                Assert.Equal(2m, (decimal)Item(extrato, 607)["quantidade"]);
                extrato = Comando(app, "EXTRATO|607");
                Assert.Null(Item(extrato, 607));
                Assert.Equal(1m, (decimal)Item(extrato, 606)["quantidade"]);
            }
            finally
            {
                Configuracao.Carregar();
            }
        }

        [Fact]
        public void Cliente_identificado_na_comanda()
        {
            pdvDAO.retornaComanda(603, true);
            try
            {
                // The fields after the tab are the client JSON (cod_cli 0), then 4 and 3. The 4 is
                // checked below as the tab's numero_pessoas_cmd.
                var r = Comando(Aparelho(), "CLIENTE_IDENTIFICA|603|{\"cod_cli\":0,\"nome_fantasia\":\"JOANA DO APARELHO\",\"telefone1\":\"11977776666\"}|4|3");
                var comanda = r["comandas"].Single(c => (int)c["cod"] == 603);
                Assert.Equal("JOANA DO APARELHO", (string)comanda["nome"]);
                // The phone comes back with a space after its first two digits: 11977776666
                // becomes "11 977776666".
                Assert.Equal("11 977776666", (string)comanda["tel"]);
                Assert.Equal(4, Convert.ToInt32(Banco.Valor("select numero_pessoas_cmd from comanda where cod_cmd = 603")));
            }
            finally
            {
                Configuracao.Carregar();
            }
        }

        [Fact]
        public void Conferencia_no_aparelho_e_na_impressora_do_PC()
        {
            CaixaTests.Produto(604, "TORTA DE LIMAO", 9.50m);
            pdvDAO.retornaComanda(604, true);
            PerifericosTests.ConfiguraImpressora();
            try
            {
                var app = Aparelho();
                Vende(app, 604, (604, 2, 9.50m));

                // IMPRIMIR: the check as an image for the handheld's printer; the tab is in conference
                var r = Comando(app, "IMPRIMIR|604|2|12345678909|0");
                Assert.NotEmpty((string)r["comprovanteBase64"]);
                // Status 2 on the tab and the CPF 12345678909 stored on its order both come from
                // this single IMPRIMIR.
                Assert.Equal(2, (int)r["comandas"].Single(c => (int)c["cod"] == 604)["stt"]);
                Assert.Equal("12345678909", Banco.Valor("select p.cpf_cnpj from pedido p join comanda c on c.num_seq_ped = p.num_seq_ped where c.cod_cmd = 604"));

                // IMPRIMIR_PC: the same check on the PC's printer 1
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                // The start time is taken a second before the command. This gives ProximoPdf a
                // margin below the moment the command writes its PDF.
                Comando(app, "IMPRIMIR_PC|1|604|0|0");
                string texto = PerifericosTests.ProximoPdf(inicio);
                Assert.Contains("TORTA DE LIMAO", texto);
                // 19,00 is the total of 2 × 9,50.
                Assert.Contains("19,00", texto);
            }
            finally
            {
                Configuracao.Carregar();
            }
        }

        [Fact]
        public void Caixa_do_aparelho_fechado_com_o_troco()
        {
            PerifericosTests.ConfiguraImpressora();
            try
            {
                var app = Aparelho();
                // Closes any open register of employee 3 that has no num_cx, so that CXABRIR below
                // opens a new one with its own opening number.
                clsAcessoDados.executar("update caixas set stt_cx = 1 where cod_func = 3 and num_cx is null and stt_cx = 0");
                // Opens with a float of 40,00. The answer's caixa.abertura is the opening number
                // that CXFECHAR takes.
                int abertura = (int)Comando(app, "CXABRIR|3|40,00")["caixa"]["abertura"];

                DateTime inicio = DateTime.Now.AddSeconds(-1);
                // Sends 15,00 as the change for the next register and 25,00 for currency 1. After
                // the close, caixa is JSON null, stt_cx is 1, and 25 is stored both as informed
                // and as counted for that currency.
                var r = Comando(app, "CXFECHAR|" + abertura + "|15,00|1|25,00");
                Assert.Equal(JTokenType.Null, r["caixa"].Type);
                Assert.Equal(1, Convert.ToInt32(Banco.Valor("select stt_cx from caixas where num_abt_cx = ?0", abertura)));
                Assert.Equal(25m, Convert.ToDecimal(Banco.Valor("select valor_informado from caixas_informado where cod_moeda = 1 and num_abt_cx = ?0", abertura)));
                Assert.Equal(25m, Convert.ToDecimal(Banco.Valor("select valor_contabilizado from caixas_contabilizado where cod_moeda = 1 and num_abt_cx = ?0", abertura)));
                string texto = PerifericosTests.ProximoPdf(inicio);
                // The closing report printed to the PC's printer carries the 15,00 of change under
                // "Troco Prox. CX".
                Assert.Contains("Troco Prox. CX", texto);
                Assert.Contains("15,00", texto);
            }
            finally
            {
                Configuracao.Carregar();
            }
        }

        [Fact]
        public void Codigo_do_cardapio_digital_da_mesa()
        {
            string email = Nuvem.Email("auth");
            // Creates the account as Nuvem.NovaConta does, but also sets appDeliveryUri. The
            // answer's url is that address plus "?localAuth=" and the cloud token.
            int lojaId = (int)Nuvem.Admin("admin/contas", new { email, senha = "segredo", loja = new { nome_fantasia = "LOJA AUTH", cnpj = "11222333000181", cidade = "São Paulo", appDeliveryUri = "http://127.0.0.1/cardapio" } })["lojaId"];
            Configuracao.nuvemEmail = email;
            Configuracao.nuvemSenha = "segredo";
            Configuracao.nuvemDados = null;
            try
            {
                var r = Comando(Aparelho(), "AUTH_LOCAL|605");
                // Single fails unless AUTH_LOCAL wrote exactly one Local_auth record for this
                // store. Its tokenNumber is the value the url must end with.
                var nuvem = ((JArray)Nuvem.Get("admin/dados/Local_auth?loja=" + lojaId)).Single();
                Assert.Equal("605", (string)r["localAuth"]["comanda"]);
                Assert.Equal("http://127.0.0.1/cardapio?localAuth=" + (string)nuvem["tokenNumber"], (string)r["localAuth"]["url"]);
                Assert.NotEmpty((string)r["comprovanteBase64"]);
            }
            finally
            {
                Configuracao.Carregar();
            }
        }
    }
}
