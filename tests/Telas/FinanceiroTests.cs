/*
 * Drives the back office's finance screens against the shared database: each test seeds a sale,
 * bills or titles marked FIN31, works the forms through RetaguardaListasTests.Retaguarda or
 * ShowDialog, and copies labels, chart tables and grid text into locals that are asserted once the
 * forms have closed. The static helpers read named private controls through Janela.Campo. Semana
 * puts the calendar on a fixed past week and clears lblNumReg before refreshing. Each step passed
 * to Retaguarda returns a bool, and the steps here return false while the chart data or count they
 * wait for is still absent, so the next step begins only once the screen has caught up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Calendar;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Tests.CTRL;
using Tests.CustomControls;
using TelasComuns;
using Xunit;
using static BLL.privilegios;

namespace Tests.Telas
{
    /// <summary>
    /// The back office's money: the statistics panel and the calendar, a supplier's bill paid in
    /// instalments, and a customer's titles on the customer form.
    /// </summary>
    [Collection("Banco")]
    public class FinanceiroTests
    {
        /// <summary>
        /// Thin casts over Janela.Campo for the kinds of private field these tests read.
        /// </summary>
        static Control Campo(Form f, string nome)
        {
            return (Control)Janela.Campo(f, nome);
        }

        static DataTable Grafico(Form f, string nome)
        {
            // The as cast yields null while the chart has no DataTable source yet, and the steps
            // below treat that null as not ready.
            return ((System.Windows.Forms.DataVisualization.Charting.Chart)Janela.Campo(f, nome)).DataSource as DataTable;
        }

        static ToolStripItem Rotulo(Form f, string nome)
        {
            return (ToolStripItem)Janela.Campo(f, nome);
        }

        /// <summary>
        /// The week of 09/02/2020 in the date boxes, then the refresh button; the calendar's count
        /// is emptied first, so its new text tells that the refresh ended.
        /// </summary>
        static bool Semana(Form f)
        {
            ((DateTimePicker)Janela.Campo(f, "dtCalendarStart")).Value = new DateTime(2020, 2, 9);
            ((DateTimePicker)Janela.Campo(f, "dtCalendarEnd")).Value = new DateTime(2020, 2, 15);
            Rotulo(f, "lblNumReg").Text = string.Empty;
            // The button itself is passed as the handler's sender.
            Janela.Chama(f, "btnCalendarRefresh_Click", Janela.Campo(f, "btnCalendarRefresh"));
            // Always true, so that the call can end a step's && chain.
            return true;
        }

        static string Linha(DataTable t, string coluna, string valor, string outra)
        {
            // Takes the first row whose coluna text equals valor and formats its outra value with
            // two decimals in the current culture, so 30 becomes 30,00 as the assertions expect;
            // returns null when no row matches, which the polling steps use to wait.
            var linha = t.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToString(r[coluna]) == valor);
            return linha == null ? null : Convert.ToDecimal(linha[outra]).ToString("0.00");
        }

        /// <summary>
        /// A sale of four FIN31 CAFE at R$ 7,50 on Monday 10/02/2020, a supplier's bill of R$ 45,00
        /// and a customer's title of R$ 100,00 due on 12/02/2020: Estatísticas shows the sale in its
        /// four charts; Calendário shows the bill and the title with the day's totals and balance,
        /// and the bill's double-click opens it.
        /// </summary>
        [Fact]
        public void Painel_e_item_do_calendario()
        {
            CaixaTests.Produto(96100, "FIN31 CAFE", 7.50m);
            pdvDAO.retornaComanda(640, true);
            // The register's steps in the order it needs them: comanda, then the item typed as
            // quantity*code, then payment, then closing; 4 × 7,50 comes to 30,00.
            var caixa = CaixaTests.AbreCaixa(64, new Observador());
            caixa.setComanda("640");
            caixa.setDigitacao("4*96100");
            caixa.setPagamento(caixa.getDinheiro(), "3000");
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar);
            // The failure message carries the register's error only when there is one.
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            // the sale moved to a day no other test sells on, so the charts show it alone
            object pedido = Banco.Valor("select max(num_seq_ped) from itens where cod_prod = 96100");
            // Both the item rows and the receipt movement are moved, so that every chart sees the
            // sale on 10/02/2020, a Monday.
            Banco.Tabela("update itens set dt_hr_it = '2020-02-10 12:00:00' where num_seq_ped = ?0", pedido);
            Banco.Tabela("update movimento set dt_hr_rec = '2020-02-10 12:00:00' where num_seq_ped = ?0", pedido);
            cliente fornecedor = RelatoriosTests.Cliente("FIN31 FORNECEDOR DO ALUGUEL");
            // A one-instalment bill of 45 due on 12/02/2020, inside the week that Semana asks for.
            var conta = new conta { ObjFornecedor = fornecedor, Desc_conta = "FIN31 ALUGUEL", Numero_parcelas_conta = 1, Data_emissao_conta = new DateTime(2020, 2, 1) };
            conta.ObjItens.Add(new conta_itens("1", "ALUG", "45", "", "") { Data_vencimento_ci = new DateTime(2020, 2, 12) });
            contaDAO.save(conta);
            // A title of 100 for another customer, due the same day; that day's balance then comes
            // to 100 − 45 = 55.
            tituloDAO.InsereNTitulos(RelatoriosTests.Cliente("FIN31 CLIENTE DA AGENDA").Cod_cli, null, new DateTime(2020, 2, 12), 100m, 1, 0, titulo.tipoDocumento.FichaFinanceira, 0);

            // Filled inside the form steps and asserted only after Retaguarda returns.
            DataTable ticket = null, produtos = null, vendas = null, fluxo = null;
            List<string> itens = null;
            string registros = null, saldo = null, aberta = null;
            RetaguardaListasTests.Retaguarda("admin", "admin",
                f => RetaguardaListasTests.Seleciona(f, "ndEstatistica"),
                // the panel's own refresh of this week done, the week of the sale asked for
                f => Grafico(f, "chartEntradaSaida") != null && Semana(f),
                f =>
                {
                    fluxo = Grafico(f, "chartEntradaSaida");
                    // The step returns false until the 10/02 row shows an Entrada value, that is,
                    // until the requested week has loaded.
                    if (Linha(fluxo, "Data", "10/02", "Entrada") == null)
                        return false;
                    ticket = Grafico(f, "chartTicketMedio");
                    produtos = Grafico(f, "chartProdutosMaisVendidos");
                    vendas = Grafico(f, "chartVendasDelFunc");
                    // Cleared again before moving to the calendar, so the next step passes only
                    // once the calendar has written its own count.
                    Rotulo(f, "lblNumReg").Text = string.Empty;
                    return RetaguardaListasTests.Seleciona(f, "ndCalendario");
                },
                f => Rotulo(f, "lblNumReg").Text != string.Empty && Semana(f),
                f =>
                {
                    // Waits until the refresh that Semana started has written the count.
                    if (Rotulo(f, "lblNumReg").Text == string.Empty)
                        return false;
                    registros = Rotulo(f, "lblNumReg").Text;
                    saldo = Rotulo(f, "lblRegSelect").Text;
                    var calendario = (Calendar)Janela.Campo(f, "calendar");
                    // Each item's text is flattened to one line so that it can be matched against
                    // strings such as '1/1 name -45,00'.
                    itens = calendario.Items.Select(i => i.Text.Replace("\r\n", " ")).ToList();
                    // Single fails unless exactly one account item with a positive Id is in the
                    // week.
                    var item = calendario.Items.OfType<CalendarItemCuston>().Single(i => i.Tipo == CalendarItemCuston.TipoItem.Conta && i.Id > 0);
                    // Queued before the double-click, so the frmConta it opens is read and closed
                    // as soon as it shows.
                    Janela.Responder<global::Telas.frmConta>(x =>
                    {
                        aberta = Rotulo(x, "lblCodigo").Text + " " + Campo(x, "txtDescricao").Text;
                        x.Close();
                    });
                    // Invoked by reflection with the calendar as sender and the item wrapped in
                    // event args.
                    f.GetType().GetMethod("calendar_ItemDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { calendario, new CalendarItemEventArgs(item) });
                    return true;
                });
            // Only one ticket row, for Monday, holding 30,00: the single sale of 4 × 7,50.
            Assert.Equal("Segunda 30,00", Assert.Single(ticket.Rows.Cast<DataRow>()).Field<string>("Dia") + " " + Linha(ticket, "Dia", "Segunda", "Valor"));
            Assert.Equal("4,00", Linha(produtos, "Produto", "FIN31 CAFE", "Quantidade"));
            Assert.Equal("30,00", Convert.ToDecimal(Assert.Single(vendas.Rows.Cast<DataRow>())["Venda"]).ToString("0.00"));
            // On 10/02 the 30,00 sale comes in and nothing goes out, because the bill falls on
            // 12/02.
            Assert.Equal("30,00 0,00", Linha(fluxo, "Data", "10/02", "Entrada") + " " + Linha(fluxo, "Data", "10/02", "Saida"));
            Assert.Contains("1/1 FIN31 FORNECEDOR DO ALUGUEL -45,00", itens);
            Assert.Contains(itens, i => i.StartsWith("1/1 ") && i.EndsWith("FIN31 CLIENTE DA AGENDA +100,00"));
            Assert.Contains("Total -45,00", itens);
            Assert.Contains("Total +100,00", itens);
            // The day's balance: +100,00 − 45,00 = +55,00.
            Assert.Contains("Saldo +55,00", itens);
            Assert.Equal("Nº de Registros: 2", registros);
            Assert.Equal("Saldo: 55,00", saldo);
            Assert.Equal("Conta Nº " + conta.Cod_conta + " FIN31 ALUGUEL", aberta);
        }

        /// <summary>
        /// Contas → Incluir: a bill of R$ 90,00 in three instalments, the first paid from the safe
        /// through frmContaBaixar with R$ 25,00 typed in its value; back in the list the other two,
        /// and a bill of a description without a supplier, are selected and paid by Pagamento Rápido.
        /// </summary>
        [Fact]
        public void Conta_paga_pela_baixa_e_pelo_pagamento_rapido()
        {
            cliente fornecedor = RelatoriosTests.Cliente("FIN31 FORNECEDOR DE ENERGIA");
            // A bill without a supplier, due today, whose document ALV640 also ends in 640, so the
            // list step below picks it up with the new bill.
            var taxa = new conta { Desc_conta = "FIN31 TAXA DO ALVARA", Numero_parcelas_conta = 1, Data_emissao_conta = DateTime.Today };
            taxa.ObjItens.Add(new conta_itens("1", "ALV640", "12", "", "") { Data_vencimento_ci = DateTime.Today });
            contaDAO.save(taxa);
            // Texts of every message box closed during the test, for the success check at the end.
            var textos = new List<string>();
            string codigo = null, primeira = null;
            List<string> antes = null, depois = null;
            RetaguardaListasTests.Retaguarda("admin", "admin",
                f => RetaguardaListasTests.Seleciona(f, "ndContas"),
                f =>
                {
                    Janela.Responder<global::Telas.frmConta>(x =>
                    {
                        Campo(x, "txtFornecedor").Text = fornecedor.Cod_cli.ToString();
                        // Leave is raised after typing the code, as leaving the box would, so that
                        // the form fetches the supplier.
                        Janela.Chama(x, "txtFornecedor_Leave");
                        Campo(x, "txtDescricao").Text = "FIN31 ENERGIA";
                        Campo(x, "txtDocumento").Text = "NF640";
                        Campo(x, "txtValorTotal").Text = "90,00";
                        ((NumericUpDown)Campo(x, "nudParcelas")).Value = 3;
                        // due 40 and 10 days ago and in 20 days: all in the list's 30 days
                        ((DateTimePicker)Campo(x, "dtPrimeiroVencimento")).Value = DateTime.Today.AddDays(-40);
                        // The instalments are generated from the total, the count and the first
                        // due date: 90,00 / 3 = 30,00 each.
                        Janela.Chama(x, "btnGerarParcelas_Click");
                        // Arms Janela to close and record one message box before the save runs.
                        Janela.FecharMensagens(1, textos, true);
                        Janela.Chama(x, "btnGravar_Click");
                        var parcelas = (DataGridView)Campo(x, "dtgParcelas");
                        // The first instalment is made current so that Pagar pays that one.
                        parcelas.CurrentCell = parcelas.Rows[0].Cells[1];
                        Janela.Responder<global::Telas.frmContaBaixar>(b =>
                        {
                            var origem = (ComboBox)Campo(b, "cbOrigem");
                            // The paying source is picked by its exact text rather than by a fixed
                            // index.
                            origem.SelectedIndex = origem.FindStringExact("Cofre Interno");
                            // R$ 25,00 typed and Pagar clicked at once: the tool strip takes no focus, the box is not left
                            Campo(b, "txtValor").Text = "25,00";
                            Janela.FecharMensagens(1, textos, true);
                            Janela.Chama(b, "btnBaixar_Click");
                        });
                        // Opens frmContaBaixar, which the action queued above fills in and
                        // confirms.
                        Janela.Chama(x, "btnPagar_Click");
                        codigo = Rotulo(x, "lblCodigo").Text;
                        // The first instalment's cells joined by spaces, checked below as number,
                        // document, due date, amount, payment date and source.
                        primeira = string.Join(" ", parcelas.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
                        x.Close();
                    });
                    // Incluir opens frmConta, and the action queued above runs once it shows.
                    Janela.Chama(f, "btnIncluir_Click");
                    return true;
                },
                f =>
                {
                    var lista = (DataGridView)Janela.Campo(f, "dtgrdLista");
                    // linhas is a deferred query: the instalments of both bills, found by a
                    // document ending in 640.
                    var linhas = lista.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToString(r.Cells["Documento"].Value).EndsWith("640"));
                    // Each instalment as 'parcela paid?', taken before the quick payment.
                    antes = linhas.Select(r => r.Cells["Parcela"].Value + " " + (Convert.ToString(r.Cells["Pagamento"].Value) != string.Empty)).ToList();
                    lista.ClearSelection();
                    // Only unpaid rows are selected, so Pagamento Rápido never meets the
                    // instalment already paid.
                    foreach (var r in linhas.Where(r => Convert.ToString(r.Cells["Pagamento"].Value) == string.Empty))
                        r.Selected = true;
                    ((ToolStripComboBox)Janela.Campo(f, "cbOpcoes")).Text = "Pagamento Rápido";
                    // Two message boxes from the quick payment are closed and recorded.
                    Janela.FecharMensagens(2, textos, true);
                    Janela.Chama(f, "btnExe_Click");
                    // Enumerating linhas again re-reads the grid as it stands after the quick
                    // payment.
                    depois = linhas.Select(r => r.Cells["Parcela"].Value + " " + (Convert.ToString(r.Cells["Pagamento"].Value) != string.Empty)).ToList();
                    return true;
                });
            // The bill's code is looked up by its description and compared with the form's label.
            int cod = Convert.ToInt32(Banco.Valor("select cod_conta from conta where desc_conta = 'FIN31 ENERGIA'"));
            Assert.Equal("Conta Nº " + cod, codigo);
            Assert.Equal("1 NF640 " + DateTime.Today.AddDays(-40).ToString("dd/MM/yyyy") + " 30,00 " + DateTime.Today.ToString("dd/MM/yyyy") + " Cofre Interno", primeira);
            // The rows follow the due dates −40 days, −10 days, today and +20 days.
            Assert.Equal(new[] { "1/3 True", "2/3 False", "1/1 False", "3/3 False" }, antes);
            Assert.Equal(new[] { "1/3 True", "2/3 True", "1/1 True", "3/3 True" }, depois);
            Assert.Contains(textos, t => t.StartsWith("Contas pagas com sucesso!"));
            // All three instalments are counted as paid today against reserve 1.
            Assert.Equal(3L, Convert.ToInt64(Banco.Valor("select count(*) from conta_itens where cod_reserva = 1 and date(data_pagamento_ci) = curdate() and cod_conta = ?0", cod)));
            // the first paid by the R$ 25,00 typed, the other two by their R$ 30,00
            Assert.Equal(-85m, Convert.ToDecimal(Banco.Valor("select sum(valor_mr) from movimento_reserva where cod_reserva = 1 and desc_mr = 'FIN31 FORNECEDOR DE ENERGIA NF640'")));
            // The supplier-less bill's movement is described by its document alone and carries its
            // full 12.
            Assert.Equal(-12m, Convert.ToDecimal(Banco.Valor("select valor_mr from movimento_reserva where cod_reserva = 1 and desc_mr = 'ALV640'")));
        }

        /// <summary>The titles in the customer's list: description, situation and amount received.</summary>
        static string Titulos(ListView lista)
        {
            // Each item is read as subitems 14, 4 and 8 and the lines are sorted, so each snapshot
            // is one string whatever order the list shows.
            return string.Join(", ", lista.Items.Cast<ListViewItem>().Select(i => i.SubItems[14].Text + " " + i.SubItems[4].Text + " " + i.SubItems[8].Text).OrderBy(t => t));
        }

        static void Seleciona(ListView lista, string descricao)
        {
            // Selects the matching title and deselects every other, so the next action works on
            // that one title only.
            foreach (ListViewItem i in lista.Items)
                i.Selected = i.SubItems[14].Text == descricao;
        }

        /// <summary>
        /// The customer's Ficha Financeira: three titles of R$ 50,00 generated, the first received,
        /// the second written off, then the first's receipt cancelled.
        /// </summary>
        [Fact]
        public void Titulos_do_cliente_gerados_baixados_recebidos_e_cancelados()
        {
            cliente c = RelatoriosTests.Cliente("FIN31 CLIENTE MENSALISTA");
            // The login answer is queued first for the frmLogin that the logout brings up, and the
            // test stops unless logout returns true.
            Janela.Responder<frmLogin>(x => LoginTests.Digitar(x, "admin", "admin"));
            Assert.True(frmLogin.logout(privilegiosIndex.Existe));
            // clsParametros is looked up by name in the forms' assembly, and its static properties
            // are set by reflection; Codigo_pesquisado carries this customer's code to frmCliente.
            var parametros = typeof(global::Telas.frmCliente).Assembly.GetType("Telas.clsParametros");
            parametros.GetProperty("Stt").SetValue(null, 1);
            parametros.GetProperty("Codigo_pesquisado").SetValue(null, c.Cod_cli.ToString());
            var textos = new List<string>();
            var passos = new List<string>();
            // An exception inside the dialog is caught and kept here, so the form still closes and
            // the failure is asserted after ShowDialog returns.
            Exception erro = null;
            using (var f = new global::Telas.frmCliente())
            {
                Janela.Responder<global::Telas.frmCliente>(x =>
                {
                    try
                    {
                        var lista = (ListView)Campo(x, "lstTitulos");
                        ((TabControl)Campo(x, "tabControl1")).SelectedTab = (TabPage)Campo(x, "tabPageFinanceiro");
                        Janela.Responder<global::Telas.frmTitulos>(t =>
                        {
                            Campo(t, "txtValor").Text = "50,00";
                            ((NumericUpDown)Campo(t, "nudQuantidade")).Value = 3;
                            // Two message boxes from generating the titles are closed and
                            // recorded.
                            Janela.FecharMensagens(2, textos, true);
                            Janela.Chama(t, "btnGerar_Click");
                        });
                        Janela.Chama(x, "btnGerarTitulos_Click");
                        // One snapshot after each action; the four are compared at the end.
                        passos.Add(Titulos(lista));
                        Seleciona(lista, "1/3");
                        Janela.Responder<global::Telas.frmTituloReceber>(r =>
                        {
                            Janela.FecharMensagens(1, textos, true);
                            Janela.Chama(r, "btnGravar_Click");
                        });
                        Janela.Chama(x, "btnReceber_Click");
                        passos.Add(Titulos(lista));
                        Seleciona(lista, "2/3");
                        Janela.Responder<global::Telas.frmTituloBaixar>(b =>
                        {
                            Campo(b, "txtMotivo").Text = "FIN31 ACORDO";
                            Janela.FecharMensagens(1, textos, true);
                            Janela.Chama(b, "btnGravar_Click");
                        });
                        Janela.Chama(x, "btnBaixar_Click");
                        passos.Add(Titulos(lista));
                        Seleciona(lista, "1/3");
                        // One message box from cancelling the receipt is closed and recorded, and
                        // its text is checked at the end.
                        Janela.FecharMensagens(1, textos, true);
                        Janela.Chama(x, "btnCancelarRecebimento_Click");
                        passos.Add(Titulos(lista));
                    }
                    catch (Exception ex) { erro = ex; }
                    // Outside the try, so ShowDialog returns even after a failure.
                    x.Close();
                });
                f.ShowDialog();
            }
            Assert.Null(erro);
            // The list shows amounts with four decimals; after the cancel the first title is back
            // to A_Receber with nothing received, while the second stays Baixado.
            Assert.Equal(new[]
            {
                "1/3 A_Receber 0,0000, 2/3 A_Receber 0,0000, 3/3 A_Receber 0,0000",
                "1/3 Pago 50,0000, 2/3 A_Receber 0,0000, 3/3 A_Receber 0,0000",
                "1/3 Pago 50,0000, 2/3 Baixado 0,0000, 3/3 A_Receber 0,0000",
                "1/3 A_Receber 0,0000, 2/3 Baixado 0,0000, 3/3 A_Receber 0,0000",
            }, passos);
            // The reason typed in frmTituloBaixar is stored on the second title.
            Assert.Equal("FIN31 ACORDO", Banco.Valor("select motivo_baixa_t from titulo where descricao_t = '2/3' and cod_cli = ?0", c.Cod_cli));
            Assert.Contains(textos, t => t.StartsWith("Cancelamento do Recebimento realizado com Sucesso!"));
        }
    }
}
