using System.Linq;
using AcessoBD;
using CustomControls;
using Xunit;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class CadastrosTests
    {
        [Fact]
        public void Grupo_gravado_pela_tela()
        {
            using (var f = new global::Telas.frmGrupo())
            {
                f.Controls.Find("txtNome", true)[0].Text = "Bebidas Teste";
                f.Controls.Find("txtOrdem", true)[0].Text = "3";
                f.Gravar();
            }
            var g = grupoDAO.retornaGrupos().Single(x => x.Nome == "Bebidas Teste");
            Assert.Equal(3, g.Ordem);
            Assert.True(g.Id > 0);
        }

        [Fact]
        public void Moeda_gravada_pela_tela()
        {
            using (var f = new global::Telas.frmMoeda())
            {
                f.Controls.Find("txtDescricao", true)[0].Text = "Vale Teste";
                ((ComboBoxCustom)f.Controls.Find("cbSAT", true)[0]).setItemSubstring("10");
                f.Controls.Find("txtAlteracao", true)[0].Text = "-2,5";
                f.Gravar();
            }
            var m = moedaDAO.retornaMoedaDesc("Vale Teste");
            Assert.Equal("10", m.Cod_sat);
            Assert.Equal(-2.5m, m.Alteracao);
            Assert.True(m.Ativo);
        }
    }
}
