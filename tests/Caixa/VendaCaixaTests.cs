using System;
using System.Linq;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using MySql.Data.MySqlClient;
using Tests.CTRL;
using Xunit;

namespace Tests.Caixa
{
    [Collection("Banco")]
    public class VendaCaixaTests
    {
        /// <summary>
        /// This PC registered as machine 7 with register 7 printing its receipts on printer 1, the
        /// CUPS queue PDF, as the back office saves them (maquinas; parametros 3 and 7); the settings
        /// are then loaded again as the program loads them at its start.
        /// </summary>
        public static void CaixaNaFilaPDF()
        {
            clsAcessoDados.executar("delete from maquinas where numero = 7");
            var cmd = new MySqlCommand("insert into maquinas values (null, 7, ?mac, 'CAIXA 7')");
            cmd.Parameters.AddWithValue("?mac", Configuracao.macAdress);
            clsAcessoDados.executar(cmd);
            clsAcessoDados.executar("delete from parametros where (numero = 7 and cod_param = 7) or (numero = 1 and cod_param = 3)");
            clsAcessoDados.executar("insert into parametros values (1, 3, 'PDF 1 PDF  48 0 Lucida_Console 8,25  1 0 64 0 0')");
            // caixa, register 7, no counter tab, no backup, backup hour, receipt printer on, printer 1
            clsAcessoDados.executar("insert into parametros values (7, 7, '1 7 0 0 0000 1 1')");
            Configuracao.Carregar();
            Configuracao.pdvNumeroViasCControle = 1;
            Configuracao.pdvConfirmaVenda = 10000m;
        }

        [Fact]
        public void Venda_no_caixa_como_a_tela_faz()
        {
            try { Venda(); }
            finally
            {
                clsAcessoDados.executar("delete from maquinas where numero = 7");
                clsAcessoDados.executar("delete from parametros where (numero = 7 and cod_param = 7) or (numero = 1 and cod_param = 3)");
                Configuracao.Carregar();
            }
        }

        static void Venda()
        {
            CaixaNaFilaPDF();
            Assert.True(Configuracao.caixa);
            Assert.Equal(7, Configuracao.num_cx);
            CaixaTests.Produto(300, "SUCO DE LARANJA", 8.00m);
            CaixaTests.Produto(301, "PASTEL DE QUEIJO", 9.50m);
            pdvDAO.retornaComanda(130, true);

            // Program.Main: the operator logs in, then the controller, the register opened with the
            // counted float (frmCedulas).
            Janela.Responder<frmLogin>(f => Tests.CustomControls.LoginTests.Digitar(f, "admin", "admin"));
            Assert.True(frmLogin.logout(privilegios.privilegiosIndex.OperaCaixa));
            var operador = frmLogin.ObjCliente;
            var caixa = new ControlerCaixa(false, false, 0);
            caixa.setLogin(operador);
            if (caixaDAO.getCaixaAbertoPorNumero(7) == null)
                caixa.setCaixaAbrir(operador.Cod_cli, 100m);
            caixa.setNumeroAberturaCaixa(Convert.ToInt32(caixaDAO.getCaixaAbertoPorNumero(7).Num_abt_cx));
            // frmPDV: it observes the controller and starts it once shown.
            var obs = new Observador();
            caixa.adicionaObservador(obs);
            caixa.setInicializa();
            Assert.Equal(ControlerPDV.Fase.Comanda, caixa.getFaseAtual());

            // The tab number and the items typed with Enter (frmPDV.enter → setDigitacao).
            caixa.setDigitacao("130");
            caixa.setDigitacao("300");
            caixa.setDigitacao("2*301");
            Assert.Equal(27.00m, caixa.getTotalConta());

            // Desconto Item on the selected item, then the value the prompt asks (as a negative
            // amount "D$").
            item pastel = caixa.getItens().OfType<item>().Single(i => i.Cod_prod == 301);
            caixa.setDescontoItem(pastel);
            caixa.operarDescontoItem("D$", -1.90m);
            Assert.Equal(25.10m, caixa.getTotalConta());

            // "3000" typed, the Dinheiro (F9) key: R$ 30,00 in cash, the sale complete.
            caixa.setPagamento(caixa.getMoedaF9(), "3000");
            Assert.Equal(ControlerPDV.Fase.PagamentoCompleto, caixa.getFaseAtual());
            Assert.Equal(4.90m, caixa.getTroco());

            // The "Não Fiscal" closing key.
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 130"));
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.CupomNaoFiscal, caixa.getCPFCliente());
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Equal(ControlerPDV.Fase.Comanda, caixa.getFaseAtual());

            int mov = Convert.ToInt32(Banco.Valor("select cod_mov from movimento where num_seq_ped = ?0", nsp));
            Assert.Equal(25.10m, Convert.ToDecimal(Banco.Valor("select valor_movimento from movimento where cod_mov = ?0", mov)));
            Assert.Equal(30.00m, Convert.ToDecimal(Banco.Valor("select valor from movimento_moeda where cod_mov = ?0 and valor > 0", mov)));
            Assert.Equal(-4.90m, Convert.ToDecimal(Banco.Valor("select valor from movimento_moeda where cod_mov = ?0 and valor < 0", mov)));
            Assert.Equal(-1.90m, Convert.ToDecimal(Banco.Valor("select valor_alt_it from itens where num_seq_ped = ?0 and cod_prod = 301", nsp)));

            string texto = Tests.Perifericos.PerifericosTests.ProximoPdf(inicio);
            Assert.NotNull(texto);
            Assert.Contains("PASTEL DE QUEIJO", texto);
            Assert.Contains("SUCO DE LARANJA", texto);
            Assert.Contains("25,10", texto);
            Assert.Contains("TROCO", texto);
            Assert.Contains("4,90", texto);
            Assert.Contains("MOV: " + mov, texto);
        }
    }
}
