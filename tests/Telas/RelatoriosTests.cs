/*
 * Report tests built on one register closing. Fechamento sells two of product 500 on a tab for a
 * new customer, pays in cash, closes the sale and the register, and returns the opening's number.
 * That number, or the customer's code, goes into Condicao, the report's selection condition on
 * clsParametros; it is always in parentheses and always reset to empty in a finally, since the
 * property is static and shared. Dados pulls a report's bound rows by data-set name, so the tests
 * assert on values rather than on rendered output. The integrator test creates its own orders
 * instead.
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
        /// Read once by reflection because clsParametros is internal, and set with a null target
        /// because the property is static.
        /// </summary>
        static readonly PropertyInfo Condicao = typeof(global::Telas.frmRelatorio).Assembly.GetType("Telas.clsParametros").GetProperty("Condicao_selecionados");

        /// <summary>
        /// A sale to the customer on the tab, then the register closed with R$ 60,00 counted in
        /// cash; the opening's number.
        /// </summary>
        public static int Fechamento(int comanda, cliente c)
        {
            CaixaTests.Produto(500, "SUCO DE UVA", 10.00m);
            pdvDAO.retornaComanda(comanda, true);
            var caixa = CaixaTests.AbreCaixa(31, new Observador());
            caixa.setComanda(comanda.ToString());
            caixa.setCliente(clienteDAO.retornaCliente(c.Cod_cli.ToString()));
            caixa.setDigitacao("2*500");
            caixa.setPagamento(caixa.getDinheiro(), "2000");
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar);
            // The error text is fetched for the failure message only when there is an error.
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            // The opening number is read while register 31 is still open, before setCaixaFecha
            // closes it.
            int abertura = Convert.ToInt32(caixaDAO.getCaixaAbertoPorNumero(31).Num_abt_cx);
            // Payment code 1 is counted at 60, and the conference test later locates that same row
            // by code 1.
            caixa.setCaixaFecha(0, new List<Tuple<int, decimal>> { Tuple.Create(1, 60m) });
            return abertura;
        }

        public static cliente Cliente(string nome)
        {
            var c = new cliente { Nome_cli = nome, Cliente_cli = true, Ativo_cli = true };
            clienteDAO.Insert(c);
            return c;
        }

        /// <summary>The rows the report binds to the data set of that name.</summary>
        public static List<dadosRelat1> Dados(global::Telas.frmRelatorio f, string dataSet)
        {
            var viewer = (ReportViewer)Janela.Campo(f, "reportViewer1");
            // Single throws when the name matches no data source or more than one, and the cast
            // assumes the report bound a sequence of dadosRelat1.
            return ((IEnumerable<dadosRelat1>)viewer.LocalReport.DataSources.Single(d => d.Name == dataSet).Value).ToList();
        }

        [Fact]
        public void Historico_do_cliente_pelo_Buscar()
        {
            cliente c = Cliente("CLIENTE DO HISTORICO");
            Fechamento(500, c);
            // The condition holds the customer's code in parentheses, so customer 42 gives "(42)".
            Condicao.SetValue(null, "(" + c.Cod_cli + ")");
            try
            {
                using (var f = new global::Telas.frmRelatorio(0))
                {
                    Janela.Chama(f, "btnBuscar_Click");
                    var linha = Assert.Single(Dados(f, "DataSet1"));
                    Assert.Equal(c.Cod_cli + " - CLIENTE DO HISTORICO", linha.str1);
                    // flt1 is the sale total, 2 × 10,00 = 20,00.
                    Assert.Equal(20m, (decimal)linha.flt1);
                    // The first ten characters of str2 hold the sale's date as dd/MM/yyyy, so the
                    // check assumes the sale and the assert fall on the same day.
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
            // Report cells are text in Brazilian format, so "70,00" parses to 70.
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
                    // Cash in the drawer is the float of 50,00 plus the 20,00 sale, which makes
                    // 70,00, on the row with an empty str2.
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
            // Stt is set to 1 before the conference form is built.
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
                        // The cash row is the one whose first cell holds payment code 1, the same
                        // code the closing used.
                        int linha = grade.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt32(r.Cells[0].Value) == 1).Index;
                        grade[2, linha].Value = "65";
                        // Setting the cell's Value raises no CellEndEdit, so the handler is
                        // invoked by reflection to recompute the difference.
                        x.GetType().GetMethod("dtgValoresRestantes_CellEndEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, new object[] { null, new DataGridViewCellEventArgs(2, linha) });
                        diferenca = ((Control)Janela.Campo(x, "lblDiferenca")).Text;
                        ((Control)Janela.Campo(x, "txtJustificativa")).Text = "FALTOU TROCO";
                        Janela.FecharMensagens(1, mensagens);
                        // The start time is taken a second early, so ProximoPdf does not miss the
                        // receipt PDF printed by the click.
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
            // 65,00 counted against the 70,00 expected gives 65 − 70 = −5,00.
            Assert.Equal("Diferença: -5,00", diferenca);
            Assert.Contains("Conferência de Caixa realizada com sucesso!", Assert.Single(mensagens));
            Assert.NotNull(comprovante);
            Assert.Contains("REIMPRESSAO", comprovante);
            Assert.Contains("-5,00", comprovante);
            // After the conference the register's stt_cx is 2, and the justification is stored in
            // obs_cx.
            Assert.Equal(2, Convert.ToInt32(Banco.Valor("select stt_cx from caixas where num_abt_cx = ?0", abertura)));
            Assert.Equal("FALTOU TROCO", Banco.Valor("select obs_cx from caixas where num_abt_cx = ?0", abertura));
        }

        static pedidoIntegrador Pedido(pedidoIntegrador.Parceiro integrador, pedidoIntegrador.Parceiro origem, string referencia, DateTime data, decimal valor, decimal taxa, decimal descontoLoja)
        {
            var p = new pedidoIntegrador
            {
                Integrador = integrador, Origem = origem, Referencia = referencia, ReferenciaCliente = referencia.Substring(0, 4),
                Data = data, Agendamento = data, Valor = valor, Taxa = taxa, TaxaEntrega = 7m, DescontoLoja = descontoLoja,
                SubTotal = valor, Pagamento = "CREDITO", PagamentoOnline = true, Json = "{}"
            };
            pedidoIntegradorDAO.Cria(p);
            return p;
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
            Pedido(ifood, ifood, "5001-IFOOD-A", dia.AddHours(12), 50m, 6m, 0m);
            // Cancela receives the order just created, so that order is stored cancelled.
            pedidoIntegradorDAO.Cancela(Pedido(ifood, ifood, "5002-IFOOD-B", dia.AddHours(13), 30m, 3m, 0m));
            Pedido(app, app, "5003-APP-C", dia.AddHours(19), 40m, 0m, 5m);
            pedidoIntegradorDAO.Cancela(Pedido(app, app, "5004-APP-D", dia.AddHours(20), 25m, 0m, 0m));
            // This order has integrator app and origin ifood, and neither report lists it.
            Pedido(app, ifood, "5005-APP-E", dia.AddHours(21), 15m, 0m, 0m);
            // Dated a day later than the window, so both reports leave it out.
            Pedido(ifood, ifood, "5006-IFOOD-F", dia.AddDays(1).AddHours(12), 99m, 9m, 0m);

            // The window spans the whole day, from midnight to one second before the next
            // midnight.
            using (var f = new global::Telas.frmRelatorio(44, dia, dia.AddDays(1).AddSeconds(-1)))
            {
                Janela.Chama(f, "btnBuscar_Click");
                var linhas = Dados(f, "DataSet1").OrderBy(d => d.str1).ToList();
                Assert.Equal(new[] { "5001", "5002" }, linhas.Select(d => d.str1));
                // int2 marks cancellation: 0 for 5001 and 1 for the cancelled 5002.
                Assert.Equal(new[] { 0, 1 }, linhas.Select(d => d.int2));
                // flt5 carries each order's Taxa, and flt6 carries its value.
                Assert.Equal(new[] { 6m, 3m }, linhas.Select(d => (decimal)d.flt5));
                Assert.Equal(new[] { 50m, 30m }, linhas.Select(d => (decimal)d.flt6));
                Assert.Equal("10/03 12:00", linhas[0].str2);
            }
            using (var f = new global::Telas.frmRelatorio(46, dia, dia.AddDays(1).AddSeconds(-1)))
            {
                Janela.Chama(f, "btnBuscar_Click");
                var linha = Assert.Single(Dados(f, "DataSet1"));
                // Report 46 keeps only 5003, because 5004 is cancelled and 5005 has another
                // origin. flt1 is its value of 40, and flt2 is the store discount of 5.
                Assert.Equal("5003", linha.str1);
                Assert.Equal(40m, (decimal)linha.flt1);
                Assert.Equal(5m, (decimal)linha.flt2);
            }
        }
    }
}
