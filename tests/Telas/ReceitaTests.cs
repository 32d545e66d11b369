using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AcessoBD;
using CTRL;
using Tests.CTRL;
using Xunit;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class ReceitaTests
    {
        static decimal Estoque(long codigo)
        {
            return Convert.ToDecimal(Banco.Valor("select estoque_prod from estoque where cod_prod = ?0", codigo));
        }

        [Fact]
        public void Receita_com_baixa_na_venda_baixa_os_ingredientes_do_vendido_no_caixa()
        {
            CaixaTests.Produto(96200, "PAO DE QUEIJO EXP", 1.50m);
            CaixaTests.Produto(96201, "POLVILHO EXP", 0m);
            CaixaTests.Produto(96202, "QUEIJO EXP", 0m);
            clsAcessoDados.executar("update estoque set estoque_prod = 10 where cod_prod = 96201");
            clsAcessoDados.executar("update estoque set estoque_prod = 3 where cod_prod = 96202");

            // the Receitas list opens the product's recipe: 2 of polvilho and 0,5 of queijo make 10
            ProdutoTests.Parametro("Stt", 1);
            ProdutoTests.Parametro("Codigo_pesquisado", "96200");
            var mensagens = new List<string>();
            using (var f = new global::Telas.frmReceita())
            {
                Janela.Responder<global::Telas.frmReceita>(x =>
                {
                    // an ingredient refused shows its error, and the recipe is not saved
                    Janela.FecharMensagens(2, mensagens);
                    foreach (var (codigo, qtd) in new[] { ("96201", "2"), ("96202", "0,5") })
                    {
                        ((Control)Janela.Campo(x, "txtItemProduto")).Text = codigo;
                        ((Control)Janela.Campo(x, "txtItemQtd")).Text = qtd;
                        Janela.Chama(x, "btnAdicionar_Click");
                    }
                    ((Control)Janela.Campo(x, "txtRendimento")).Text = "10";
                    ((CheckBox)Janela.Campo(x, "ckbBaixaVenda")).Checked = true;
                    if (mensagens.Count == 0)
                    {
                        Janela.FecharMensagens(1, mensagens);
                        Janela.Chama(x, "btnGravar_Click");
                    }
                    x.Close();
                });
                f.ShowDialog();
            }
            Assert.Contains("Receita gravada com sucesso!", Assert.Single(mensagens));

            // five sold on a tab at the register
            pdvDAO.retornaComanda(660, true);
            var caixa = CaixaTests.AbreCaixa(66, new Observador());
            caixa.setComanda("660");
            caixa.setDigitacao("5*96200");
            caixa.setPagamento(caixa.getDinheiro(), "750");
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.Fechar);
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());

            Assert.Equal(9m, Estoque(96201));
            Assert.Equal(2.75m, Estoque(96202));
            Assert.Equal(0m, Estoque(96200));
        }
    }
}
