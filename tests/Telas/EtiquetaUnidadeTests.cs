using System;
using System.Windows.Forms;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class EtiquetaUnidadeTests
    {
        /// <summary>
        /// Produtos Específicos → two products selected → Etiquetas, three labels of the second,
        /// Imprimir with the shipped template "Produto.zpl".
        /// </summary>
        [Fact]
        public void Etiquetas_dos_produtos_selecionados_na_fila_Etiqueta()
        {
            CaixaTests.Produto(421, "ARROZ TIPO 1 5KG", 27.90m);
            CaixaTests.Produto(422, "FEIJAO CARIOCA 1KG", 8.49m);
            var parametros = typeof(global::Telas.frmEtiquetaUnidade).Assembly.GetType("Telas.clsParametros").GetProperty("Condicao_selecionados");
            parametros.SetValue(null, "(421, 422)");
            try
            {
                using (var f = new global::Telas.frmEtiquetaUnidade())
                {
                    var grade = (DataGridView)Janela.Campo(f, "dtgProdutos");
                    foreach (DataGridViewRow linha in grade.Rows)
                        if (Convert.ToInt64(linha.Cells[1].Value) == 422)
                            linha.Cells[grade.Columns.Count - 1].Value = 3;
                    int enviadas = 0;
                    string etiqueta = ImpressoraRawTests.NaFilaEtiqueta(() => enviadas = f.Imprimir());
                    Assert.Equal(4, enviadas);
                    // the last job: the second product's label, three copies
                    Assert.Contains("^FDFEIJAO CARIOCA 1KG^FS", etiqueta);
                    Assert.Contains("Por unidade 8,49", etiqueta);
                    Assert.Contains("^FD00000422^FS", etiqueta);
                    Assert.Contains("^PQ3", etiqueta);
                }
            }
            finally
            {
                parametros.SetValue(null, "");
            }
        }
    }
}
