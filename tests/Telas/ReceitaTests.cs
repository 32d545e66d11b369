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

        /// <summary>
        /// Análise de custos (frmAnaliseReceita): the bolo's recipe, 2 of recheio, comes before the
        /// recheio's own recipe (2 of creme at R$ 3,00), and the creme's recipe has no items yet. The
        /// recheio still pending counts at its cost price R$ 4,00: the bolo's new cost is R$ 8,00.
        /// </summary>
        [Fact]
        public void Analise_de_custos_com_subreceita_pendente_e_receita_sem_itens()
        {
            CaixaTests.Produto(96210, "BOLO EXP", 20m);
            CaixaTests.Produto(96211, "RECHEIO EXP", 10m);
            CaixaTests.Produto(96212, "CREME EXP", 5m);
            try
            {
                Banco.Tabela("update produto set preco_cst_prod = case cod_prod when 96210 then 1 when 96211 then 4 else 3 end where cod_prod in (96210, 96211, 96212)");
                Banco.Tabela("insert into receita (cod_prod, qtd_receita) values (96210, 1), (96211, 1), (96212, 1)");
                // the bolo's recipe takes 2 of recheio, the recheio's 2 of creme
                Banco.Tabela("insert into receita_itens (cod_receita, cod_prod, qtd_prod_receita_itens) select cod_receita, cod_prod + 1, 2 from receita where cod_prod in (96210, 96211)");
                var mensagens = new List<string>();
                System.Data.DataTable analise;
                using (var f = new global::Telas.frmAnaliseReceita())
                {
                    // the analysis runs as the form is shown; an error of it is shown in a box
                    Janela.FecharMensagens(1, mensagens);
                    f.Shown += (s, e) => f.Close();
                    f.ShowDialog();
                    analise = (System.Data.DataTable)Janela.Campo(f, "dtAnalise");
                }
                Assert.Empty(mensagens);
                Assert.Equal(8m, Convert.ToDecimal(analise.Select("[Codigo Produto] = 96210")[0]["Custo Novo R$"]));
            }
            finally
            {
                Banco.Tabela("delete ri, r from receita r left join receita_itens ri on ri.cod_receita = r.cod_receita where r.cod_prod in (96210, 96211, 96212)");
            }
        }
    }
}
