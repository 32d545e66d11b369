/*
 * Product form tests: a grid product is created in a fresh database, given two size variants,
 * reopened and cloned, and a product is imported from a CSV through the spreadsheet import form.
 * Parametro sets the internal clsParametros hand-over by reflection, and Abrir uses it to open
 * frmProduto in a given mode with a sequence of steps ending in Close. Logar signs in first and is
 * also reused by other test classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcessoBD;
using CustomControls;
using Tests.CustomControls;
using Xunit;
using static BLL.privilegios;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class ProdutoTests
    {
        /// <summary>
        /// Casts Janela.Campo's result to Control, so any named field's Text can be set.
        /// </summary>
        static Control Campo(Form f, string nome)
        {
            return (Control)Janela.Campo(f, nome);
        }

        /// <summary>The back office's hand-over between forms (clsParametros is internal).</summary>
        public static void Parametro(string nome, object valor)
        {
            var tipo = typeof(global::Telas.frmProduto).Assembly.GetType("Telas.clsParametros");
            var p = tipo.GetProperty(nome, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // Enum properties take the value's text through Enum.Parse, so names and numbers both
            // work: "Nada" parses by name, and an int 0 becomes "0" and then the enum member whose
            // value is 0.
            p.SetValue(null, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, valor.ToString()) : valor);
        }

        public static void Logar()
        {
            Janela.Responder<frmLogin>(f => LoginTests.Digitar(f, "admin", "admin"));
            // The responder is queued before logout, so the login form that call brings up is
            // answered with admin/admin. The call must return true.
            Assert.True(frmLogin.logout(privilegiosIndex.Existe));
        }

        static void Abrir(int stt, string codigo, params Action<global::Telas.frmProduto>[] passos)
        {
            // The three hand-over values are set before the form is built. In these tests Stt 0
            // creates a product, 1 opens the given code and 2 clones it.
            Parametro("Efetuando_psq", "Nada");
            Parametro("Stt", stt);
            Parametro("Codigo_pesquisado", codigo);
            using (var f = new global::Telas.frmProduto())
            {
                // Close is appended after the caller's steps, so the dialog always ends and
                // ShowDialog returns.
                Janela.Responder(passos.Concat(new Action<global::Telas.frmProduto>[] { x => x.Close() }).ToArray());
                f.ShowDialog();
            }
        }

        [Fact]
        public void Produto_com_grade_gravado_reaberto_e_clonado_num_banco_novo()
        {
            // a new database: the NF-e settings (parameter 50) were never saved
            Assert.Equal(0, Convert.ToInt32(Banco.Valor("select count(*) from parametros where cod_param = 50")));
            Logar();
            string codigo = null, clone = null;
            var mensagens = new List<string>();
            int variantes = 0;
            Abrir(0, null, x =>
            {
                Janela.Chama(x, "btnProxProd_Click");
                codigo = Campo(x, "txtCodigo").Text;
                Campo(x, "txtDescricao").Text = "CAMISETA TESTE";
                Campo(x, "txtVenda1").Text = "50,00";
                ((CheckBox)Campo(x, "ckbGrade")).Checked = true;
                Campo(x, "txtCfopEstadual").Text = "5102";
                Campo(x, "txtNCM").Text = "21069090";
                // NCM's Leave handler is called with the field as sender, because setting Text
                // moves no focus.
                Janela.Chama(x, "txtCadastro_Leave", Campo(x, "txtNCM"));
                // One message is expected from the save, and it is captured and asserted right
                // after this Abrir.
                Janela.FecharMensagens(1, mensagens);
                Janela.Chama(x, "btnGravar_Click");
            }, x =>
            {
                // the new grid root is reopened on its sizes tab: two of them become variants
                Assert.True(produtoDAO.retornaProduto(codigo).Grade_raiz_prod);
                var tamanhos = (DataGridView)Campo(x, "dtgGradeTamanho");
                tamanhos.Rows[0].Cells[1].Value = true;
                tamanhos.Rows[1].Cells[1].Value = true;
                Janela.Chama(x, "btnGravarGrade_Click");
            });
            Assert.Single(mensagens);

            // Mode 1 lists the variants in dtgGrade, and the two sizes ticked earlier give two
            // rows.
            Abrir(1, codigo, x => variantes = ((DataGridView)Campo(x, "dtgGrade")).Rows.Count);
            Assert.Equal(2, variantes);
            var grade = produtoDAO.retornaGrade(codigo);
            Assert.Equal(new[] { "P", "M" }, grade.Select(p => p.Desc_grade_prod.Trim()).ToArray());
            Assert.All(grade, p => Assert.Equal(1, p.ObjEmbalagem.Cod_emb));

            // the clone is the same product under the next code
            mensagens.Clear();
            Abrir(2, codigo, x =>
            {
                clone = Campo(x, "txtCodigo").Text;
                ((CheckBox)Campo(x, "ckbGrade")).Checked = false;
                Janela.FecharMensagens(1, mensagens);
                Janela.Chama(x, "btnGravar_Click");
            });
            Assert.Single(mensagens);
            Assert.NotEqual(codigo, clone);
            var p2 = produtoDAO.retornaProduto(clone);
            Assert.Equal("CAMISETA TESTE", p2.Desc_prod);
            Assert.Equal(50m, p2.Preco_vnd_prod);
            Assert.Equal("00", p2.ObjFisco.ObjICMS.CST);
        }

        [Fact]
        public void Produto_importado_de_csv_no_grupo_e_embalagem_padrao()
        {
            Logar();
            string arquivo = Path.Combine(Path.GetTempPath(), "produtos-teste.csv");
            File.WriteAllText(arquivo, "Código;Código Auxiliar;Descrição;Grupo;R$ Custo;R$ Venda 1;ICMS CST;PIS CST;COFINS CST;CFOP Estadual;NCM\r\n" +
                "777001;;SUCO IMPORTADO;;2,00;5,00;00;01;01;5102;22021000\r\n");
            var tipo = typeof(global::Telas.frmProduto).Assembly.GetType("Telas.frmFromExcelProduto");
            using (var f = (global::Telas.frmFromExcel)Activator.CreateInstance(tipo, true))
            {
                // the file is chosen in the open dialog; then the standard sheet is saved
                Janela.Escolher(arquivo);
                // The import form loads the file after it is shown, so a timer polls every 150 ms
                // until the form is visible and its grid has rows. The timer stops first, so the
                // tick does not fire again while the save runs.
                var timer = new Timer { Interval = 150 };
                timer.Tick += (s, e) =>
                {
                    var grade = (DataGridView)Campo(f, "dtgCSV");
                    if (f.Visible && grade.Rows.Count > 0)
                    {
                        timer.Stop();
                        ((ToolStripComboBox)Janela.Campo(f, "cbConfig")).SelectedIndex = 0;
                        Janela.FecharMensagens(1);
                        Janela.Chama(f, "btnGravar_Click");
                        f.Close();
                    }
                };
                timer.Start();
                f.ShowDialog();
            }
            var p = produtoDAO.retornaProduto("777001");
            // The all-caps description is stored title-cased, and the empty group column gives
            // group 1.
            Assert.Equal("Suco Importado", p.Desc_prod);
            Assert.Equal(5m, p.Preco_vnd_prod);
            Assert.Equal(1, p.ObjGrupo.Id);
            Assert.Equal(1, p.ObjEmbalagem.Cod_emb);
        }
    }
}
