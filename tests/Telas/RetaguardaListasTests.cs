using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CustomControls;
using Tests.CustomControls;
using Xunit;
using static BLL.privilegios;

namespace Tests.Telas
{
    /// <summary>
    /// The back office's menu (frmRetaguarda) as its user logs in and walks it: the lists of the
    /// tree, their options, and the menu an employee's privileges leave.
    /// </summary>
    [Collection("Banco")]
    public class RetaguardaListasTests
    {
        /// <summary>
        /// Runs the back office, logged in as the user, and hands it to the steps once the login
        /// is done and each step's condition holds.
        /// </summary>
        static void Retaguarda(string usuario, string senha, params Func<global::Telas.frmRetaguarda, bool>[] passos)
        {
            // the store's own record complete, so the back office does not ask for it first
            clsAcessoDados.executar("update cliente set rg_cli = '111111111111', cep_cli = '01001000', cod_municipio_cli = '3550308', endereco_cli = 'RUA A', num_end_cli = '1', bairro_cli = 'CENTRO', cidade_cli = 'SAO PAULO', estado_cli = 'SP', razao_social_cli = 'LOJA TESTE LTDA' where cod_cli = 1");
            Configuracao.Carregar();
            Exception erro = null;
            using (var f = new global::Telas.frmRetaguarda())
            {
                Janela.Responder<frmLogin>(x => LoginTests.Digitar(x, usuario, senha));
                int i = 0;
                DateTime limite = DateTime.Now.AddSeconds(60);
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    if (DateTime.Now > limite)
                    {
                        timer.Stop();
                        erro = new TimeoutException("passo " + i + ": " + string.Join(", ", Application.OpenForms.Cast<Form>().Where(x => x.Visible).Select(x => x.GetType().Name + " " + x.Text)));
                        foreach (var x in Application.OpenForms.Cast<Form>().Where(x => x != f && x.Visible).ToList())
                            x.Close();
                        f.Close();
                        return;
                    }
                    if (!f.Visible || Application.OpenForms.OfType<frmLogin>().Any(x => x.Visible) || !frmLogin.isLoged)
                        return;
                    // a step's own dialogs run in its message loop: no tick until it returns
                    timer.Stop();
                    try
                    {
                        // a step that returns false is tried again at the next tick
                        if (passos[i](f))
                            i++;
                        if (i < passos.Length)
                        {
                            timer.Start();
                            return;
                        }
                    }
                    catch (Exception ex) { erro = ex; }
                    f.Close();
                };
                timer.Start();
                f.ShowDialog();
            }
            if (erro != null)
                throw new Exception(erro.Message, erro);
        }

        static bool Seleciona(global::Telas.frmRetaguarda f, string no)
        {
            var menu = (TreeView)Janela.Campo(f, "treeMenu");
            menu.SelectedNode = menu.Nodes.Find(no, true).FirstOrDefault() ?? Todos(menu.Nodes).First(n => n.Text == no);
            return true;
        }

        static IEnumerable<TreeNode> Todos(TreeNodeCollection nos)
        {
            return nos.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Todos(n.Nodes)));
        }

        /// <summary>A column of the list's rows, as text.</summary>
        static List<string> Coluna(global::Telas.frmRetaguarda f, string coluna)
        {
            var lista = (DataGridView)Janela.Campo(f, "dtgrdLista");
            return lista.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[coluna].Value)).ToList();
        }

        [Fact]
        public void Filtro_dos_aniversariantes_do_mes()
        {
            var fev = new cliente { Nome_cli = "ANIVERSARIANTE DE FEVEREIRO", Cliente_cli = true, Ativo_cli = true };
            var jul = new cliente { Nome_cli = "ANIVERSARIANTE DE JULHO", Cliente_cli = true, Ativo_cli = true };
            clienteDAO.Insert(fev);
            clienteDAO.Insert(jul);
            clsAcessoDados.executar("update cliente set dt_nasci_cli = '1980-02-14' where cod_cli = " + fev.Cod_cli);
            clsAcessoDados.executar("update cliente set dt_nasci_cli = '1975-07-02' where cod_cli = " + jul.Cod_cli);
            List<string> todos = null, filtrados = null;
            Retaguarda("admin", "admin",
                f => Seleciona(f, "ndCliente"),
                f =>
                {
                    todos = Coluna(f, "Nome");
                    // Opções → Aniversáriantes, month 2 typed in the prompt
                    Janela.Responder<global::Telas.frmCapturaInfo>(x =>
                    {
                        ((Control)Janela.Campo(x, "textBox")).Text = "2";
                        x.GetType().GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, new object[] { null, EventArgs.Empty });
                    });
                    ((ToolStripComboBox)Janela.Campo(f, "cbOpcoes")).Text = "Aniversáriantes";
                    RelatoriosTests.Chama(f, "btnExe_Click");
                    filtrados = Coluna(f, "Nome");
                    return true;
                });
            Assert.Contains("ANIVERSARIANTE DE FEVEREIRO", todos);
            Assert.Contains("ANIVERSARIANTE DE JULHO", todos);
            Assert.Contains("ANIVERSARIANTE DE FEVEREIRO", filtrados);
            Assert.DoesNotContain("ANIVERSARIANTE DE JULHO", filtrados);
            Assert.DoesNotContain("admin", filtrados);
        }
    }
}
