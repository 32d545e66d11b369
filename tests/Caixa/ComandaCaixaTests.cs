/*
 * Works tabs through ControlerCaixa and reads the results back from the controller, the database
 * and the printed PDF text. The Caixa helper resets a tab, opens register 70 and loads that tab;
 * Item and Pedido look up a line and its order. Many tests change static Configuracao or pedido
 * values and restore them in finally, because the "Banco" collection shares them. Printouts are
 * read by taking a timestamp just before the print call and fetching the next PDF from that point.
 */
using System;
using System.Linq;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using MySql.Data.MySqlClient;
using Tests.CTRL;
using Xunit;
using Pdf = Tests.Perifericos.PerifericosTests;

namespace Tests.Caixa
{
    /// <summary>
    /// A tab at the cashier as frmPDV works it through ControlerCaixa: an item deleted with its
    /// reason and slip, the discounts and the service charge, the price table, marked items taken
    /// to another tab and the check split by seat, the check print, and a delivery with its
    /// neighbourhood fee. Register 70, tabs 700-749, products 96300-96399.
    /// </summary>
    [Collection("Banco")]
    public class ComandaCaixaTests
    {
        /// <summary>
        /// retornaComanda with true runs before the register opens, so the tab is ready when
        /// setComanda loads it.
        /// </summary>
        static ControlerCaixa Caixa(int comanda, Observador obs = null)
        {
            pdvDAO.retornaComanda(comanda, true);
            var caixa = CaixaTests.AbreCaixa(70, obs ?? new Observador());
            caixa.setComanda(comanda.ToString());
            return caixa;
        }

        static item Item(ControlerCaixa caixa, long codigo)
        {
            // Single throws when there is no line with that code, or when there is more than one,
            // so each product must appear on exactly one line.
            return caixa.getItens().OfType<item>().Single(i => i.Cod_prod == codigo);
        }

        static int Pedido(int comanda)
        {
            // If the tab has no order, the column is NULL and Convert.ToInt32 throws.
            return Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = ?0", comanda));
        }

        [Fact]
        public void Item_deletado_com_motivo_imprime_o_cancelamento()
        {
            CaixaTests.Produto(96300, "CMD31 PORCAO FRITAS", 25m);
            CaixaTests.Produto(96301, "CMD31 REFRIGERANTE", 6m);
            // Only the fries are flagged for kitchen printing, which is why only they bring up the
            // table prompt.
            clsAcessoDados.executar("update produto set imp_prod = 1 where cod_prod = 96300");
            Pdf.ConfiguraImpressora();
            Configuracao.pdvExigeMotivoDeletar = true;
            try
            {
                var caixa = Caixa(701);
                // The fries go to the kitchen printer, so the table is asked; the slip is printed
                // when the tab is left.
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                caixa.setDigitacao("96300");
                Assert.Equal(ControlerPDV.Fase.Mesa, caixa.getFaseAtual());
                // Answers the table prompt with table 9.
                caixa.setDigitacao("9");
                caixa.setDigitacao("96301");
                int nsp = Pedido(701);
                caixa.setInicializa();
                Assert.Contains("CMD31 PORCAO FRITAS", Pdf.ProximoPdf(inicio));

                caixa.setComanda("701");
                // Taken without the one-second margin, so the search starts after the order slip
                // that was already read.
                inicio = DateTime.Now;
                caixa.setDeletaItem(Item(caixa, 96300));
                Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
                // 25 + 6 is reduced to 6 once the fries are deleted.
                Assert.Equal(6m, caixa.getTotalConta());
                string slip = Pdf.ProximoPdf(inicio);
                Assert.NotNull(slip);
                Assert.Contains("CANCELADO", slip);
                Assert.Contains("OPERADOR: Administrador", slip);
                Assert.Contains("CMD31 PORCAO FRITAS", slip);
                Assert.DoesNotContain("CMD31 REFRIGERANTE", slip);
                // The row is kept as deleted, by whom, with the reason the cashier typed.
                var del = Banco.Tabela("select i.func_del_it, d.motivo from itens i join itens_deletados d on d.id_item = i.id where i.deleta_it = 1 and i.num_seq_ped = ?0 and i.cod_prod = 96300", nsp);
                Assert.Equal(1, del.Rows.Count);
                // 3 is the code of the operator that AbreCaixa logs in with.
                Assert.Equal(3, Convert.ToInt32(del.Rows[0][0]));
                Assert.Equal("teste", del.Rows[0][1]);
                caixa.setInicializa();
            }
            finally
            {
                // Both flags are cleared so that later tests neither ask for a reason nor print.
                Configuracao.pdvExigeMotivoDeletar = false;
                Configuracao.caixa_impressora_cupom = false;
            }
        }

        [Fact]
        public void Comanda_lida_com_prefixo_e_digito_verificador()
        {
            string prefixo = Configuracao.comanda_prefixo;
            bool digito = Configuracao.comanda_digito_verificador, invisivel = Configuracao.comanda_digito_invisivel;
            // Cards read "C" + tab + check digit, the digit kept as part of the tab's number: tab
            // 71 has digit 0, so the card C710 opens tab 710.
            Configuracao.comanda_prefixo = "C";
            Configuracao.comanda_digito_verificador = true;
            Configuracao.comanda_digito_invisivel = false;
            try
            {
                pdvDAO.retornaComanda(710, true);
                var caixa = CaixaTests.AbreCaixa(70, new Observador());
                caixa.setDigitacao("C710");
                Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
                // With ?. a tab that failed to open gives null and fails the assertion instead of
                // throwing.
                Assert.Equal(710, caixa.getComandaAtual()?.Cod_cmd);
                caixa.setInicializa();
            }
            finally
            {
                Configuracao.comanda_prefixo = prefixo;
                Configuracao.comanda_digito_verificador = digito;
                Configuracao.comanda_digito_invisivel = invisivel;
            }
        }

        [Fact]
        public void Descontos_e_taxa_de_servico_na_tela_e_no_cupom()
        {
            CaixaTests.Produto(96302, "CMD31 PICANHA", 40m);
            CaixaTests.Produto(96303, "CMD31 CERVEJA", 10m);
            clsAcessoDados.executar("update produto set dsct_max_prod = 50 where cod_prod = 96302");
            // Saved so the static percentage can be put back in finally.
            decimal servico = pedido.ServicoPorcentagem;
            Pdf.ConfiguraImpressora();
            Configuracao.cobra_porcentagem = true;
            pedido.ServicoPorcentagem = 0.10m;
            // the preset discount: 10% on the picanha
            Configuracao.pdvDescontoCodigosProdutos = "96302";
            Configuracao.pdvDesconto = 10;
            try
            {
                var caixa = Caixa(702);
                caixa.setDigitacao("96302");
                caixa.setDigitacao("2*96303");
                // 40 + 2 × 10 = 60 of products, plus 10% service = 66.
                Assert.Equal(66m, caixa.getTotalConta());

                caixa.setDescontoPreconfigurado(0);
                // The preset 10% takes the picanha from 40 to 36.
                Assert.Equal(36m, Item(caixa, 96302).getValorTotalAlterado());
                // Desconto Total typed as "5%": 5% of the 56,00 of products.
                caixa.setAlteracaoTotal("D%", 5m);
                // Products are now 36 + 20 = 56. The discount is 5% of 56 = 2.80 and the service
                // is 10% of 56 = 5.60, so 56 − 2.80 + 5.60 = 58.80.
                Assert.Equal(58.80m, caixa.getTotalConta());
                string tela = string.Join("; ", caixa.getItensTotaisPagamentos().Select(i => i.get_iItemPdv_Descricao().Trim() + " " + i.get_iItemPdv_ValorTotal()));
                // The screen lines use a comma as the decimal separator.
                Assert.Equal("Total Produtos 56,00; Desconto -2,80; Serviço 5,60; Total 58,80", tela);

                int nsp = Pedido(702);
                caixa.setPagamento(caixa.getMoedaF9(), "6000");
                // "6000" pays 60.00, so 60 − 58.80 = 1.20.
                Assert.Equal(1.20m, caixa.getTroco());
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                caixa.setFinalizaConta(ControlerCaixa.finalizaConta.CupomNaoFiscal, caixa.getCPFCliente());
                Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
                Assert.Equal(58.80m, Convert.ToDecimal(Banco.Valor("select valor_movimento from movimento where num_seq_ped = ?0", nsp)));
                string cupom = Pdf.ProximoPdf(inicio);
                Assert.NotNull(cupom);
                Assert.Contains("CMD31 PICANHA", cupom);
                Assert.Contains("36,00", cupom);
                // \s+ allows any spacing between a label and its value in the printed columns.
                Assert.Matches(@"DESCONTO\s+-2,80", cupom);
                Assert.Matches(@"SERVICO\s+5,60", cupom);
                Assert.Matches(@"TOTAL\s+58,80", cupom);
            }
            finally
            {
                Configuracao.cobra_porcentagem = false;
                pedido.ServicoPorcentagem = servico;
                Configuracao.pdvDescontoCodigosProdutos = string.Empty;
                Configuracao.pdvDesconto = 0;
                Configuracao.caixa_impressora_cupom = false;
            }
        }

        [Fact]
        public void Tabela_de_preco_aplicada_aos_itens_da_comanda()
        {
            CaixaTests.Produto(96304, "CMD31 CHOPP", 10m);
            clsAcessoDados.executar("update produto set preco_vnd2_prod = 8 where cod_prod = 96304");
            var obs = new Observador();
            var caixa = Caixa(703, obs);
            caixa.setDigitacao("3*96304");
            // 3 × 10 = 30 at the regular price.
            Assert.Equal(30m, caixa.getTotalConta());

            // The Tabela 2 key, its question answered Sim.
            caixa.setTabelaPrecoManual(1);
            Assert.Contains("O total da compra mudou devido a tabela selecionada.", obs.mensagens);
            Assert.Equal(24m, caixa.getTotalConta());
            Assert.Equal(8m, Convert.ToDecimal(Banco.Valor("select valor_venda_it from itens where deleta_it = 0 and num_seq_ped = ?0", Pedido(703))));
            // and what is sold next is sold at that table
            caixa.setDigitacao("96304");
            // One more unit at 8 gives 24 + 8 = 32.
            Assert.Equal(32m, caixa.getTotalConta());
            caixa.setInicializa();
        }

        [Fact]
        public void Conta_dividida_por_lugar_e_itens_marcados_levados()
        {
            CaixaTests.Produto(96305, "CMD31 RISOTO", 30m);
            CaixaTests.Produto(96306, "CMD31 SUCO DE UVA", 7m);
            // Tab 705 is reset separately, because Caixa only resets the tab it opens.
            pdvDAO.retornaComanda(705, true);
            Pdf.ConfiguraImpressora();
            try
            {
                var caixa = Caixa(704);
                caixa.setLugar(1);
                caixa.setDigitacao("96305");
                caixa.setLugar(2);
                caixa.setDigitacao("2*96306");
                // Seat 1: 30; seat 2: 2 × 7 = 14; together 44.
                Assert.Equal(44m, caixa.getTotalConta());

                // Divide Conta: the check printed with each seat's part.
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                caixa.setIdentificaF7(ControlerPDV.Impressao.ConferenciaDividida);
                string texto = Pdf.ProximoPdf(inicio);
                Assert.NotNull(texto);
                // [\s\S]* spans line breaks, so the pattern requires each seat's heading, item and
                // subtotal to appear in this order.
                Assert.Matches(@"LUGAR: 1[\s\S]*CMD31 RISOTO[\s\S]*TOTAL\s+30,00[\s\S]*LUGAR: 2[\s\S]*CMD31 SUCO DE UVA[\s\S]*TOTAL\s+14,00", texto);

                // The juices marked (Tab) and taken to tab 705 (Levar marcados para).
                caixa.setTab(Item(caixa, 96306));
                // LevarSelecionados moves only the marked juice line, leaving the risotto's 30 on
                // tab 704.
                caixa.setJuntaComandaF8("705", ControlerPDV.Transferencia.LevarSelecionados);
                Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
                Assert.Equal(30m, caixa.getTotalConta());
                Assert.Equal(96305, caixa.getItens().OfType<item>().Single().Cod_prod);
                item suco = pdvDAO.retornaComanda(705, false).ObjPedido.getItens().Single();
                Assert.Equal(96306, suco.Cod_prod);
                Assert.Equal(14m, suco.getValorTotalAlterado());
                caixa.setInicializa();
            }
            finally { Configuracao.caixa_impressora_cupom = false; }
        }

        [Fact]
        public void Conferencia_da_comanda_impressa()
        {
            CaixaTests.Produto(96307, "CMD31 FILE PARMEGIANA", 52m);
            CaixaTests.Produto(96308, "CMD31 AGUA COM GAS", 4.50m);
            Pdf.ConfiguraImpressora();
            try
            {
                var caixa = Caixa(706);
                caixa.setDigitacao("96307");
                caixa.setDigitacao("2*96308");
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                caixa.setIdentificaF7(ControlerPDV.Impressao.Conferencia);
                string texto = Pdf.ProximoPdf(inicio);
                Assert.NotNull(texto);
                Assert.Contains("CONFERÊNCIA", texto);
                Assert.Contains("CMD: 706", texto);
                Assert.Matches(@"1\s+CMD31 FILE PARMEGIANA\s+52,00", texto);
                // The printed line shows the quantity and the line total: 2 × 4.50 = 9,00.
                Assert.Matches(@"2\s+CMD31 AGUA COM GAS\s+9,00", texto);
                Assert.Contains("3 ITENS", texto);
                // 52 + 9 = 61 across 3 units.
                Assert.Matches(@"TOTAL\s+61,00", texto);
                // The tab is marked as checked, still open with its order.
                Assert.Equal(1, Convert.ToInt32(Banco.Valor("select conferencia_mesa_ped from pedido where num_seq_ped = ?0", Pedido(706))));
                caixa.setInicializa();
            }
            finally { Configuracao.caixa_impressora_cupom = false; }
        }

        [Fact]
        public void Entrega_soma_a_taxa_do_bairro()
        {
            CaixaTests.Produto(96309, "CMD31 TAXA DE ENTREGA", 5m);
            CaixaTests.Produto(96310, "CMD31 PIZZA GRANDE", 45m);
            // The neighbourhood's fee as frmBairrosAdm keeps it: on top of the delivery product's.
            var cmd = new MySqlCommand("replace into bairros (bairro, valor) values (?bairro, 3)");
            cmd.Parameters.AddWithValue("?bairro", "BAIRRO31 JARDIM DAS FLORES");
            clsAcessoDados.executar(cmd);
            // A new customer code each run; the neighbourhood is written in different capitals
            // from the bairros row, and the fee is still found.
            var cli = new cliente { Cod_cli = Convert.ToInt32(clienteDAO.proximoCodigo()), Nome_cli = "CMD31 ENTREGA", Tel_cli = "12977773131", Endereco_cli = "Rua C", Num_end_cli = "31", Bairro_cli = "Bairro31 Jardim das Flores", Ativo_cli = true, Cliente_cli = true };
            clienteDAO.Insert(cli);
            // Private static field of ControlerBairrosEntrega, reached through reflection.
            var bairros = typeof(ControlerBairrosEntrega).GetField("objControler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Configuracao.pdvDelivery = true;
            Configuracao.pdvCodigoEntrega = 96309;
            // this customer's delivery tab is his code plus 90000
            Configuracao.soma_codigo_cliente = 90000;
            int tab = 90000 + cli.Cod_cli;
            // the fees are loaded once, as at the program's start
            bairros.SetValue(null, null);
            try
            {
                var caixa = CaixaTests.AbreCaixa(70, new Observador());
                Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
                caixa.setCliente(cli);
                Assert.Equal(tab, caixa.getComandaAtual().Cod_cmd);
                // The delivery product's 5 plus the neighbourhood's 3 give 8.
                Assert.Equal(8m, Item(caixa, 96309).getValorTotalAlterado());
                caixa.setDigitacao("96310");
                // 8 + 45 = 53, and the saved item rows must add up to the same amount.
                Assert.Equal(53m, caixa.getTotalConta());
                Assert.Equal(53m, Convert.ToDecimal(Banco.Valor("select sum(total_alt_it) from itens where deleta_it = 0 and num_seq_ped = ?0", Pedido(tab))));
                caixa.setInicializa();
            }
            finally
            {
                Configuracao.pdvDelivery = false;
                Configuracao.pdvCodigoEntrega = 0;
                Configuracao.soma_codigo_cliente = 0;
                bairros.SetValue(null, null);
            }
        }
    }
}
