using System;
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
        [Fact]
        public void Unidades_de_venda_e_de_embalagem_incluidas_na_linha_nova_abaixo_das_existentes()
        {
            // the empty row below the units the database ships: click, type, Enter
            ListasTests.Lista("nodeUnidadeVenda", (x, lista) => { Assert.True(lista.Rows.Count >= 3); ListasTests.Incluir(lista, "FARDO"); });
            ListasTests.Lista("nodeUnidadeEmbalagem", (x, lista) => { Assert.True(lista.Rows.Count >= 3); ListasTests.Incluir(lista, "CAIXA12"); });
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from unidade_venda where desc_uv = 'FARDO'")));
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from unidade_embalagem where desc_uni = 'CAIXA12'")));
        }
    }
}
