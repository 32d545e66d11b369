/*
 * Makes a quote at the register for a customer with an email address, opens it from the
 * pending-quotes list into the report, and mails it from there. The test captures the window
 * title, the attachment, the send result and the delivered message. The responders are nested: the
 * list's one opens the report, and the report's one registers the mail form's one and then clicks
 * the email button. CaixaPostal.Recebidas collects whatever is delivered while the list dialog
 * runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using Tests.CTRL;
using Xunit;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class OrcamentoTests
    {
        [Fact]
        public void Orcamento_da_lista_aberto_no_relatorio_e_enviado_por_email()
        {
            // a quote made at the register (Orçamento on a tab with one item, for a customer)
            CaixaTests.Produto(360, "BOLO ORCADO", 30m);
            var c = new global::BLL.cliente { Nome_cli = "CARLOS DO ORCAMENTO", Email_cli = "carlos@orcamento.teste", Cliente_cli = true, Ativo_cli = true };
            clienteDAO.Insert(c);
            pdvDAO.retornaComanda(170, true);
            var caixa = CaixaTests.AbreCaixa(8, new Observador());
            caixa.setComanda("170");
            caixa.setCliente(clienteDAO.retornaCliente(c.Cod_cli.ToString()));
            caixa.setDigitacao("360");
            caixa.setOrcamento();
            // The highest movement code of type 14 is taken as the quote just saved.
            string mov = Banco.Valor("select max(cod_mov) from movimento where cod_tipo_mov = 14").ToString();

            ProdutoTests.Logar();
            string titulo = null, anexo = null, resultado = null;
            Janela.Responder<global::Telas.frmOrcamentosPendentes>(x =>
            {
                var lista = (DataGridView)Janela.Campo(x, "dtgOrcamentos");
                // The row is located by the text of its "Mov." cell, so other pending quotes in
                // the list do not matter.
                lista.CurrentCell = lista.Rows.Cast<DataGridViewRow>().First(r => r.Cells["Mov."].Value.ToString() == mov).Cells[0];
                Janela.Chama(x, "dtgOrcamentos_DoubleClick");
                x.Close();
            });
            Janela.Responder<global::Telas.frmRelatorio>(r =>
            {
                titulo = r.Text;
                // awaited from here, so no mail form shown before the report's is taken for it
                Janela.Responder<global::Telas.frmMalaDireta>(m =>
                {
                    anexo = ((ListBox)Janela.Campo(m, "lstAnexos")).Items.Cast<object>().Single().ToString();
                    resultado = m.Enviar();
                    m.Close();
                    // the report never disposes the mail form it opens
                    GC.SuppressFinalize(m);
                });
                ((Button)Janela.Campo(r, "btnEmail")).PerformClick();
            });
            var msgs = CaixaPostal.Recebidas(() =>
            {
                using (var f = new global::Telas.frmOrcamentosPendentes())
                    f.ShowDialog();
            });

            Assert.Equal("Orçamento - Weltalor", titulo);
            // The attachment's file name ends with the movement code, so movement 37 gives "
            // 37.pdf".
            Assert.EndsWith(" " + mov + ".pdf", anexo);
            Assert.True(File.Exists(anexo), anexo);
            Assert.Equal("Email enviado com sucesso!", resultado);
            Assert.Contains("To: carlos@orcamento.teste", Assert.Single(msgs));
            Assert.Contains("application/pdf", msgs[0]);
        }
    }
}
