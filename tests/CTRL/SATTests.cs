/*
 * Runs cashier sales that end in a CF-e issued by the SAT. Parametros writes the issuer's identity
 * into customer 1 and the SAT settings for machine 7, then reloads Configuracao. Limpa blanks
 * those same rows and reloads again, and each test calls it in finally. The first test pays a
 * sale, finalises it as CupomFiscal, checks the stored sat_cfe row and the printed receipt, and
 * then cancels it. The second test uses an activation code that differs from ATIVACAO and expects
 * a refusal with nothing stored.
 */
using System;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using MySql.Data.MySqlClient;
using Tests.Caixa;
using Tests.Perifericos;
using Xunit;

namespace Tests.CTRL
{
    [Collection("Banco")]
    public class SATTests
    {
        /// <summary>The activation code the SAT stand-in (stubs/SAT) comes with.</summary>
        public const string ATIVACAO = "12345678";

        /// <summary>
        /// The store's CNPJ, IE and state (customer 1, the issuer of the CF-e), and the S@T tab of
        /// machine 7 as frmParametros saves it (parametros 4 and 18); the settings are then loaded
        /// again.
        /// </summary>
        public static void Parametros(bool usb, bool fila, string codigo, string pasta)
        {
            // Named ?parameters are bound by MySqlCommand below.
            var cmd = new MySqlCommand("update cliente set cpf_cli = ?cnpj, rg_cli = ?ie, estado_cli = ?uf where cod_cli = 1");
            cmd.Parameters.AddWithValue("?cnpj", "11222333000181");
            cmd.Parameters.AddWithValue("?ie", "111111111111");
            cmd.Parameters.AddWithValue("?uf", "SP");
            clsAcessoDados.executar(cmd);
            // usb, fila, codigo and pasta fill the fifth to eighth arguments; the rest are written
            // as fixed values.
            configDAO.gravaConfigMaquina(7, 4, config.getParamToSave("", "", "", "", usb, fila, codigo, pasta, "0.08",
                false, false, false, false, false, false, "", "", "", "", false, "", false));
            configDAO.gravaConfigMaquina(7, 18, "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT");
            // Reloads so the values just written reach the static Configuracao.
            Configuracao.Carregar();
            // Set after Carregar, so these are the values in effect whatever the reload reads.
            Configuracao.pdvNumeroViasCControle = 1;
            Configuracao.pdvConfirmaVenda = 10000m;
        }

        public static void Limpa()
        {
            clsAcessoDados.executar("update cliente set cpf_cli = '', rg_cli = '', estado_cli = '' where cod_cli = 1");
            clsAcessoDados.executar("delete from maquinas where numero = 7");
            // Also removes parameter 3 of machine 1, along with everything stored for machine 7.
            clsAcessoDados.executar("delete from parametros where numero = 7 or (numero = 1 and cod_param = 3)");
            Configuracao.Carregar();
        }

        [Fact]
        public void Venda_com_SAT_USB_e_seu_cancelamento()
        {
            try
            {
                VendaCaixaTests.CaixaNaFilaPDF();
                Parametros(true, false, ATIVACAO, "");
                CaixaTests.Produto(340, "CAFE EXPRESSO", 6.00m);
                pdvDAO.retornaComanda(171, true);
                var obs = new Observador();
                var caixa = CaixaTests.AbreCaixa(7, obs);
                // The tab is opened by typing its number at the prompt, not through setComanda.
                caixa.setDigitacao("171");
                // 2 × 6.00 = 12.00, the CF-e total checked below; paying "2000" (20.00) leaves the
                // 8.00 change that must appear on the receipt.
                caixa.setDigitacao("2*340");
                // Read before finalising, since the order number is what links sat_cfe and
                // movimento to this sale.
                int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 171"));
                caixa.setPagamento(caixa.getMoedaF9(), "2000");

                // the Fiscal key: the CF-e emitted by the SAT, stored and printed
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                caixa.setFinalizaConta(ControlerCaixa.finalizaConta.CupomFiscal, "");
                Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
                var venda = sat_cfe.retornaSAT_CFe(Banco.Tabela("select * from sat_cfe where cancelamento = 0 and num_seq_ped = ?0", nsp).Rows[0]);
                Assert.StartsWith("CFe35", venda.ChaveConsulta);
                // The 14 characters after "CFe", the two state digits and four more are the CNPJ
                // written by Parametros.
                Assert.Equal("11222333000181", venda.ChaveConsulta.Substring(9, 14));
                Assert.Equal("12.00", venda.ValorTotalCFe);
                string texto = PerifericosTests.ProximoPdf(inicio);
                Assert.Contains("CUPOM FISCAL ELETRONICO - SAT", texto);
                Assert.Contains("Extrato No." + venda.Cfe_numero, texto);
                Assert.Contains("CAFE EXPRESSO", texto);
                Assert.Contains("8.00", texto);

                // the paid sale shown and Deletar: the SAT cancels it (its receipt is printed
                // before the return's, which cups-pdf writes over it)
                int mov = Convert.ToInt32(Banco.Valor("select cod_mov from movimento where num_seq_ped = ?0", nsp));
                caixa.setPedidosPagos(2, mov);
                caixa.setCancelaMovimento();
                Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
                // A cancellation is stored as a second sat_cfe row with cancelamento = 1, and the
                // original sale row is flagged cancelado.
                Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from sat_cfe where cancelamento = 1 and num_seq_ped = ?0", nsp)));
                Assert.Equal(1, Convert.ToInt32(Banco.Valor("select cancelado from sat_cfe where cancelamento = 0 and num_seq_ped = ?0", nsp)));
            }
            finally
            {
                Limpa();
            }
        }

        [Fact]
        public void Codigo_de_ativacao_errado_recusado_pelo_SAT()
        {
            try
            {
                VendaCaixaTests.CaixaNaFilaPDF();
                // Any code other than ATIVACAO should be refused.
                Parametros(true, false, "87654321", "");
                CaixaTests.Produto(340, "CAFE EXPRESSO", 6.00m);
                pdvDAO.retornaComanda(172, true);
                var caixa = CaixaTests.AbreCaixa(7, new Observador());
                caixa.setDigitacao("172");
                caixa.setDigitacao("340");
                int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 172"));
                // 6.00 pays the one coffee exactly.
                caixa.setPagamento(caixa.getMoedaF9(), "600");
                caixa.setFinalizaConta(ControlerCaixa.finalizaConta.CupomFiscal, "");
                Assert.Contains("Código de ativação inválido", caixa.getErro());
                // A refused emission leaves no sat_cfe row, not even a partial one.
                Assert.Equal(0L, Convert.ToInt64(Banco.Valor("select count(*) from sat_cfe where num_seq_ped = ?0", nsp)));
            }
            finally
            {
                Limpa();
            }
        }
    }
}
