using System;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using CustomControls;
using Tests.CustomControls;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The back office's unit lists (Unidade Venda, Unidade Embalagem), edited in the grid: a unit
    /// added in the empty row below the units the database ships.
    /// </summary>
    [Collection("Banco")]
    public class ListaUnidadeTests
    {
        static Action<global::Telas.frmRetaguarda>[] Incluir(string secao, string texto)
        {
            return new Action<global::Telas.frmRetaguarda>[]
            {
                x =>
                {
                    var menu = (TreeView)Janela.Campo(x, "treeMenu");
                    menu.SelectedNode = menu.Nodes.Find(secao, true)[0];
                },
                // the click on the empty row, then the text typed and Enter
                x =>
                {
                    var lista = (DataGridView)Janela.Campo(x, "dtgrdLista");
                    Assert.True(lista.Rows.Count >= 3);
                    lista.CurrentCell = lista[1, lista.Rows.Count - 1];
                },
                x =>
                {
                    var lista = (DataGridView)Janela.Campo(x, "dtgrdLista");
                    lista.EditingControl.Text = texto;
                    lista.EndEdit();
                }
            };
        }

        [Fact]
        public void Unidades_de_venda_e_de_embalagem_incluidas_na_linha_nova_abaixo_das_existentes()
        {
            // the store's own record complete, so the back office does not ask for it first
            clsAcessoDados.executar("update cliente set rg_cli = '111111111111', cep_cli = '01001000', cod_municipio_cli = '3550308', endereco_cli = 'RUA A', num_end_cli = '1', bairro_cli = 'CENTRO', cidade_cli = 'SAO PAULO', estado_cli = 'SP', razao_social_cli = 'LOJA TESTE LTDA' where cod_cli = 1");
            Configuracao.Carregar();
            using (var f = new global::Telas.frmRetaguarda())
            {
                Janela.Responder<frmLogin>(x => LoginTests.Digitar(x, "admin", "admin"));
                Janela.Responder(new Action<global::Telas.frmRetaguarda>[] { x => { } }
                    .Concat(Incluir("nodeUnidadeVenda", "FARDO"))
                    .Concat(Incluir("nodeUnidadeEmbalagem", "CAIXA12"))
                    .Concat(new Action<global::Telas.frmRetaguarda>[] { x => x.Close() }).ToArray());
                f.ShowDialog();
            }
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from unidade_venda where desc_uv = 'FARDO'")));
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from unidade_embalagem where desc_uni = 'CAIXA12'")));
        }
    }
}
