/*
 * Runs the self-service kiosk against a SAT set up for the test. Its first command is a self-test
 * that must leave no error. A scanned product is then paid by debit card, and finishing the sale
 * must store a CF-e of 5.00 and print a receipt naming the SAT, the product and the payment. The
 * finally block puts back the command setting, the currency's payment function and the SAT
 * parameters, whatever the outcome.
 */
using System;
using AcessoBD;
using BLL;
using CustomControls;
using Tests.Caixa;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Toten
{
    [Collection("Banco")]
    public class TotemSATTests
    {
        [Fact]
        public void Autoteste_consulta_o_SAT_e_a_compra_sai_com_o_cupom_fiscal()
        {
            try
            {
                // Sends the register's printing to PDF, so the receipt text can be read back after
                // the sale.
                VendaCaixaTests.CaixaNaFilaPDF();
                SATTests.Parametros(true, false, SATTests.ATIVACAO, "");
                // Currency 3 is given payment function '2' for the duration of the test; the
                // finally block clears it.
                clsAcessoDados.executar("update moeda set sitef_funcao = '2' where cod_moeda = 3");
                CaixaTests.Produto(7891000100127, "SUCO DE UVA", 5.00m);
                var totem = TotemTests.Totem(10, 910, new ObservadorTotem());

                // the self-test asks the SAT its operating status; all well, the kiosk unlocks
                totem.set_iCommand_Execute();
                Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());

                // a product scanned and paid by debit card; the finish emits the CF-e and prints it
                totem.setDigitacao("7891000100127");
                // The order sequence is read once the product is on tab 910, and it is used to
                // find the CF-e this sale produced.
                int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = 910"));
                totem.setCPF(null);
                totem.setPagamentoTotem(totem.getMoedaDebito());
                Assert.True(totem.totemPodeFinalizar());
                // Taken a second early, so a PDF written at the very moment of finishing still
                // counts as this sale's receipt.
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                totem.set_iCommand_Execute();
                Assert.True(totem.erroEmpty(), totem.erroEmpty() ? "" : totem.getErro());
                var cfe = sat_cfe.retornaSAT_CFe(Banco.Tabela("select * from sat_cfe where num_seq_ped = ?0", nsp).Rows[0]);
                // The CF-e total is stored as text with a dot and two decimals.
                Assert.Equal("5.00", cfe.ValorTotalCFe);
                string texto = PerifericosTests.ProximoPdf(inicio);
                Assert.Contains("CUPOM FISCAL ELETRONICO - SAT", texto);
                Assert.Contains("SUCO DE UVA", texto);
                Assert.Contains("Cartão de Débito", texto);
            }
            finally
            {
                // Puts back the command setting that creating the kiosk may have changed.
                Configuracao.cmd_cx = 0;
                clsAcessoDados.executar("update moeda set sitef_funcao = '' where cod_moeda = 3");
                SATTests.Limpa();
            }
        }
    }
}
