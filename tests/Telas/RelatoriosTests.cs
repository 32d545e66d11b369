/*
 * Builds known data and runs back office report code on it, then checks the totals. The data comes
 * from register sales through ControlerCaixa, customers, movements and fiscal rows written in SQL,
 * and integrator orders. The reports run either through frmRelatorio, whose ReportViewer data
 * sources are read back as dadosRelat1 rows, or directly through pesquisaDAO queries. The report
 * filter goes in the static clsParametros.Condicao_selecionados property. Because that property is
 * shared, each test that sets it resets it to an empty string in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CTRL;
using Microsoft.Reporting.WinForms;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The back office's reports (frmRelatorio) and the cash conference on a register closing of
    /// known data: register 31, two of product 500 at R$ 10,00 paid in cash on a float of R$ 50,00.
    /// </summary>
    [Collection("Banco")]
    public class RelatoriosTests
    {
        /// <summary>
        /// The property holds the parenthesised codes a report filters by, for example "(57)"; it
        /// is looked up once by reflection and set statically.
        /// </summary>
        static readonly PropertyInfo Condicao = typeof(global::Telas.frmRelatorio).Assembly.GetType("Telas.clsParametros").GetProperty("Condicao_selecionados");

        /// <summary>
        /// A sale to the customer on the tab, then the register closed with R$ 60,00 counted in
        /// cash; the opening's number.
        /// </summary>
        public static int Fechamento(int comanda, cliente c)
        {
            // The product is created at R$ 10,00, so two of it make the R$ 20,00 sale that the
            // reports check.
            CaixaTests.Produto(500, "SUCO DE UVA", 10.00m);
            pdvDAO.retornaComanda(comanda, true);
            var caixa = CaixaTests.AbreCaixa(31, new Observador());
            caixa.setComanda(comanda.ToString());
            caixa.setCliente(clienteDAO.retornaCliente(c.Cod_cli.ToString()));
            caixa.setDigitacao("2*500");
            // The amount is typed as digits without a separator: "2000" is R$ 20,00, the exact
            // total.
            caixa.setPagamento(caixa.getDinheiro(), "2000");
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar);
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            // The opening number is read while register 31 is still open, before setCaixaFecha
            // closes it.
            int abertura = Convert.ToInt32(caixaDAO.getCaixaAbertoPorNumero(31).Num_abt_cx);
            // Currency 1 is counted at R$ 60,00 at the closing.
            caixa.setCaixaFecha(0, new List<Tuple<int, decimal>> { Tuple.Create(1, 60m) });
            return abertura;
        }

        public static cliente Cliente(string nome)
        {
            // Callers use Cod_cli after Insert, as their filters and lookups are built from it.
            var c = new cliente { Nome_cli = nome, Cliente_cli = true, Ativo_cli = true };
            clienteDAO.Insert(c);
            return c;
        }

        /// <summary>The rows the report binds to the data set of that name.</summary>
        public static List<dadosRelat1> Dados(global::Telas.frmRelatorio f, string dataSet)
        {
            var viewer = (ReportViewer)Janela.Campo(f, "reportViewer1");
            // Single throws unless exactly one data source has that name; its Value is cast to
            // dadosRelat1 rows.
            return ((IEnumerable<dadosRelat1>)viewer.LocalReport.DataSources.Single(d => d.Name == dataSet).Value).ToList();
        }

        [Fact]
        public void Historico_do_cliente_pelo_Buscar()
        {
            cliente c = Cliente("CLIENTE DO HISTORICO");
            Fechamento(500, c);
            // The filter is the customer's code, for example "(57)".
            Condicao.SetValue(null, "(" + c.Cod_cli + ")");
            try
            {
                using (var f = new global::Telas.frmRelatorio(0))
                {
                    // Report 0 fills its data only when Buscar is clicked.
                    Janela.Chama(f, "btnBuscar_Click");
                    var linha = Assert.Single(Dados(f, "DataSet1"));
                    Assert.Equal(c.Cod_cli + " - CLIENTE DO HISTORICO", linha.str1);
                    // flt1 is 2 × 10,00 = 20.
                    Assert.Equal(20m, (decimal)linha.flt1);
                    // str2 starts with today's date in dd/MM/yyyy.
                    Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), linha.str2.Substring(0, 10));
                }
            }
            finally
            {
                Condicao.SetValue(null, "");
            }
        }

        static decimal Valor(string texto)
        {
            // pt-BR reads a comma as the decimal separator, so "70,00" parses to 70.
            return decimal.Parse(texto, new System.Globalization.CultureInfo("pt-BR"));
        }

        [Fact]
        public void Fechamento_de_caixa_com_os_totais()
        {
            int abertura = Fechamento(501, Cliente("CLIENTE DO FECHAMENTO"));
            Condicao.SetValue(null, "(" + abertura + ")");
            try
            {
                // "Fechamento completo" of the conference: the report runs as it opens
                using (var f = new global::Telas.frmRelatorio(9))
                {
                    var resultado = Dados(f, "DataSet5");
                    // one sale of R$ 20,00
                    Assert.Equal(1m, Valor(resultado.Single(r => r.str2 == "Total Produtos").str3));
                    Assert.Equal(20m, Valor(resultado.Single(r => r.str2 == "Total Produtos").str4));
                    var moedas = Dados(f, "DataSet1");
                    // the cash drawer: the float and the sale
                    Assert.Equal(50m, Valor(moedas.Single(r => r.str2 == "Troco Inic. CX").str4));
                    // The cash row with an empty str2 is the float plus the sale: 50 + 20 = 70.
                    Assert.Contains(moedas, r => r.str1 == "Dinheiro" && r.str2 == "" && Valor(r.str4) == 70m);
                    var produtos = Dados(f, "DataSet2");
                    Assert.Contains(produtos, r => r.str2.Contains("SUCO DE UVA") && Valor(r.str4) == 20m);
                }
            }
            finally
            {
                Condicao.SetValue(null, "");
            }
        }

        [Fact]
        public void Conferencia_de_caixa_com_o_comprovante_da_diferenca()
        {
            int abertura = Fechamento(502, Cliente("CLIENTE DA CONFERENCIA"));
            var parametros = typeof(global::Telas.frmRelatorio).Assembly.GetType("Telas.clsParametros");
            Condicao.SetValue(null, "(" + abertura + ")");
            parametros.GetProperty("Stt").SetValue(null, 1);
            PerifericosTests.ConfiguraImpressora();
            string diferenca = null, comprovante = null;
            var mensagens = new List<string>();
            try
            {
                using (var f = new global::Telas.frmConferenciaCaixa())
                {
                    Janela.Responder<global::Telas.frmConferenciaCaixa>(x =>
                    {
                        // the cash counted again: R$ 65,00 of the R$ 70,00 the system has
                        var grade = (DataGridView)Janela.Campo(x, "dataGrid");
                        // The row whose first cell is currency 1, the cash row.
                        int linha = grade.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt32(r.Cells[0].Value) == 1).Index;
                        grade[2, linha].Value = "65";
                        // Setting Value in code raises no CellEndEdit event, so the handler is
                        // invoked by reflection with a null sender; 65 − 70 gives −5,00.
                        x.GetType().GetMethod("dtgValoresRestantes_CellEndEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, new object[] { null, new DataGridViewCellEventArgs(2, linha) });
                        diferenca = ((Control)Janela.Campo(x, "lblDiferenca")).Text;
                        ((Control)Janela.Campo(x, "txtJustificativa")).Text = "FALTOU TROCO";
                        Janela.FecharMensagens(1, mensagens);
                        // This is the start time for ProximoPdf, set one second back.
                        DateTime inicio = DateTime.Now.AddSeconds(-1);
                        Janela.Chama(x, "btnImprimir_Click");
                        comprovante = PerifericosTests.ProximoPdf(inicio);
                        x.Close();
                    });
                    f.ShowDialog();
                }
            }
            finally
            {
                Condicao.SetValue(null, "");
            }
            Assert.Equal("Diferença: -5,00", diferenca);
            Assert.Contains("Conferência de Caixa realizada com sucesso!", Assert.Single(mensagens));
            Assert.NotNull(comprovante);
            Assert.Contains("REIMPRESSAO", comprovante);
            Assert.Contains("-5,00", comprovante);
            // After the conference, stt_cx is 2 and obs_cx holds the justification typed.
            Assert.Equal(2, Convert.ToInt32(Banco.Valor("select stt_cx from caixas where num_abt_cx = ?0", abertura)));
            Assert.Equal("FALTOU TROCO", Banco.Valor("select obs_cx from caixas where num_abt_cx = ?0", abertura));
        }

        static pedidoIntegrador Pedido(pedidoIntegrador.Parceiro integrador, pedidoIntegrador.Parceiro origem, string referencia, DateTime data, decimal valor, decimal taxa, decimal descontoLoja)
        {
            // ReferenciaCliente is the reference's first four characters, e.g. "5001-IFOOD-A"
            // gives "5001", which the reports list in str1.
            var p = new pedidoIntegrador
            {
                Integrador = integrador, Origem = origem, Referencia = referencia, ReferenciaCliente = referencia.Substring(0, 4),
                Data = data, Agendamento = data, Valor = valor, Taxa = taxa, TaxaEntrega = 7m, DescontoLoja = descontoLoja,
                SubTotal = valor, Pagamento = "CREDITO", PagamentoOnline = true, Json = "{}"
            };
            // The order is stored and then returned, so the caller can pass it to Cancela.
            pedidoIntegradorDAO.Cria(p);
            return p;
        }

        /// <summary>
        /// The tab balance of the financial report in a month of payments only: they are settled,
        /// nothing marked, and each customer's balance at the month's end is on its side.
        /// </summary>
        [Fact]
        public void Balanco_dos_correntistas_num_mes_so_de_pagamentos()
        {
            cliente a = Cliente("CORRENTISTA DEVEDOR"), b = Cliente("CORRENTISTA COM CREDITO");
            DateTime abril = new DateTime(2012, 4, 20);
            // Inserts a movement with the balance in valor1, then a currency-1 row for the highest
            // cod_mov, which is the movement just inserted.
            Action<cliente, int, DateTime, decimal, decimal> movimento = (c, tipo, data, valor, saldo) =>
            {
                Banco.Tabela("insert into movimento (cod_tipo_mov, cod_cli, valor_movimento, valor1, dt_hr_rec) values (?0, ?1, ?2, ?3, ?4)", tipo, c.Cod_cli, valor, saldo, data);
                Banco.Tabela("insert into movimento_moeda (cod_mov, cod_moeda, valor) select max(cod_mov), 1, ?0 from movimento", valor);
            };
            // a: type 2 of 30 on 20 Apr (balance −30), then type 3 of 10 on 11 May (−20).
            movimento(a, 2, abril, 30m, -30m);
            movimento(a, 3, abril.AddDays(21), 10m, -20m);
            // b: type 3 of 20 on 12 May (+20), then type 2 of 50 on 9 Jun, outside May. May gives
            // settled 10 + 20 = 30, negative −20, positive 20.
            movimento(b, 3, abril.AddDays(22), 20m, 20m);
            movimento(b, 2, abril.AddDays(50), 50m, -30m);
            pesquisaDAO.balancoCorrentista(new DateTime(2012, 5, 1), new DateTime(2012, 5, 31), out decimal marcado, out decimal quitado, out decimal negativo, out decimal positivo);
            Assert.Equal(new[] { 0m, 30m, -20m, 20m }, new[] { marcado, quitado, negativo, positivo });
        }

        /// <summary>
        /// The fiscal summary by currency of two days' NFC-e and CF-e: a credit sale paid in part
        /// with two currencies counts its financed part once, and each day's return makes that
        /// day's TROCA row.
        /// </summary>
        [Fact]
        public void Resumo_fiscal_por_moeda_com_crediario_e_trocas_em_dois_dias()
        {
            DateTime dia = new DateTime(2011, 3, 1);
            // Order 97001 is a credit sale of 100 with 40 paid on day 1; order 97002 is a cash
            // sale of 20 on day 2.
            foreach (var (ped, data, tipo, valor, pago, numero) in new[] { (97001, dia, 10, 100m, 40m, 701), (97002, dia.AddDays(1), 1, 20m, 0m, 702) })
            {
                Banco.Tabela("insert into pedido (num_seq_ped, dt_ped) values (?0, ?1)", ped, data);
                Banco.Tabela("insert into movimento (cod_mov, cod_tipo_mov, num_seq_ped, valor_movimento, valor1, dt_hr_rec) values (?0, ?1, ?0, ?2, ?3, ?4)", ped, tipo, valor, pago, data);
                Banco.Tabela("insert into nfce (num_seq_ped, numero, status, dhEmi) values (?0, ?1, 'Autorizada', ?2)", ped, numero, data.AddHours(10));
                Banco.Tabela("insert into sat_cfe (num_seq_ped, cfe_numero, data_emissao) values (?0, ?1, ?2)", ped, numero, data.AddHours(10));
                // Each order gets a returned item (qty −1, total −5), which makes that day's TROCA
                // 5.00 row.
                Banco.Tabela("insert into itens (num_seq_ped, qtd_it, total_final_it) values (?0, -1, -5)", ped);
            }
            // 97001's 40 is paid as 25 in currency 1 and 15 in currency 2, so Crediario is 100 −
            // 40 = 60.
            Banco.Tabela("insert into movimento_moeda (cod_mov, cod_moeda, valor) values (97001, 1, 25), (97001, 2, 15), (97002, 1, 20)");
            var esperado = new[] { "1 Cartao de Credito 15.00", "1 Crediario 60.00", "1 Dinheiro 25.00", "1 TROCA 5.00", "2 Dinheiro 20.00", "2 TROCA 5.00" };
            // NFC-e and SAT must give the same rows, each formatted as "day name value" and sorted
            // ordinally.
            foreach (var tabela in new[] { pesquisaDAO.NFCe_Moeda(dia, dia.AddDays(1)), pesquisaDAO.SAT_Moeda(dia, dia.AddDays(1)) })
                Assert.Equal(esperado, tabela.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToDateTime(r["str1"]).Day + " " + r["str2"] + " " + Convert.ToDecimal(r["flt1"]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).OrderBy(l => l, StringComparer.Ordinal));
        }

        /// <summary>
        /// The integrator's reports of a day: 44 (iFood commission) lists its orders, a cancelled
        /// one marked; 46 (the store's own app) lists its live orders only.
        /// </summary>
        [Fact]
        public void Relatorios_do_integrador_44_e_46()
        {
            DateTime dia = new DateTime(2021, 3, 10);
            var ifood = pedidoIntegrador.Parceiro.IFOOD;
            var app = pedidoIntegrador.Parceiro.WELTALOR;
            // For report 44, orders 5001 and 5002 (cancelled) fall on the day; 5006 is on the next
            // day.
            Pedido(ifood, ifood, "5001-IFOOD-A", dia.AddHours(12), 50m, 6m, 0m);
            pedidoIntegradorDAO.Cancela(Pedido(ifood, ifood, "5002-IFOOD-B", dia.AddHours(13), 30m, 3m, 0m));
            // For report 46, only 5003 counts: 5004 is cancelled and 5005 has iFood as its origin.
            Pedido(app, app, "5003-APP-C", dia.AddHours(19), 40m, 0m, 5m);
            pedidoIntegradorDAO.Cancela(Pedido(app, app, "5004-APP-D", dia.AddHours(20), 25m, 0m, 0m));
            Pedido(app, ifood, "5005-APP-E", dia.AddHours(21), 15m, 0m, 0m);
            Pedido(ifood, ifood, "5006-IFOOD-F", dia.AddDays(1).AddHours(12), 99m, 9m, 0m);

            // The period runs from midnight to 23:59:59 of the same day.
            using (var f = new global::Telas.frmRelatorio(44, dia, dia.AddDays(1).AddSeconds(-1)))
            {
                Janela.Chama(f, "btnBuscar_Click");
                var linhas = Dados(f, "DataSet1").OrderBy(d => d.str1).ToList();
                Assert.Equal(new[] { "5001", "5002" }, linhas.Select(d => d.str1));
                // int2 is 1 only for the cancelled order, 5002.
                Assert.Equal(new[] { 0, 1 }, linhas.Select(d => d.int2));
                Assert.Equal(new[] { 6m, 3m }, linhas.Select(d => (decimal)d.flt5));
                Assert.Equal(new[] { 50m, 30m }, linhas.Select(d => (decimal)d.flt6));
                // str2 shows the order time as dd/MM HH:mm.
                Assert.Equal("10/03 12:00", linhas[0].str2);
            }
            using (var f = new global::Telas.frmRelatorio(46, dia, dia.AddDays(1).AddSeconds(-1)))
            {
                Janela.Chama(f, "btnBuscar_Click");
                var linha = Assert.Single(Dados(f, "DataSet1"));
                Assert.Equal("5003", linha.str1);
                Assert.Equal(40m, (decimal)linha.flt1);
                // flt2 is the store discount of 5 given to 5003.
                Assert.Equal(5m, (decimal)linha.flt2);
            }
        }
    }
}
