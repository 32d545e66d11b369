/*
 * Logs into the back office as the admin, opens the customer list from the menu tree and filters
 * it by typing a name and pressing Enter. Three queued handlers on the window capture the license
 * label, the row counts before and after filtering, and the row that matched. The assertions then
 * check the login state, the license date and the filter's result.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcessoBD;
using CustomControls;
using Tests.CustomControls;
using Xunit;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class RetaguardaTests
    {
        /// <summary>
        /// Counts the data rows only, leaving out the grid's blank new-row placeholder.
        /// </summary>
        static int Linhas(DataGridView g)
        {
            return g.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
        }

        [Fact]
        public void Login_menu_e_filtro_da_lista_de_clientes()
        {
            // the store's own record complete, so the back office does not ask for it first
            clsAcessoDados.executar("update cliente set rg_cli = '111111111111', cep_cli = '01001000', cod_municipio_cli = '3550308', endereco_cli = 'RUA A', num_end_cli = '1', bairro_cli = 'CENTRO', cidade_cli = 'SAO PAULO', estado_cli = 'SP', razao_social_cli = 'LOJA TESTE LTDA' where cod_cli = 1");
            // Reloaded after the store record is completed, so the window does not ask for that
            // record before its menu.
            Configuracao.Carregar();
            clienteDAO.Insert(new global::BLL.cliente { Nome_cli = "ZULMIRA FILTRADA", Cliente_cli = true, Ativo_cli = true });
            clienteDAO.Insert(new global::BLL.cliente { Nome_cli = "ANTONIO OUTRO", Cliente_cli = true, Ativo_cli = true });

            int todos = 0, filtrados = 0;
            string licenca = null, cliente = null;
            using (var f = new global::Telas.frmRetaguarda())
            {
                Janela.Responder<frmLogin>(x => LoginTests.Digitar(x, "admin", "admin"));
                // Three handlers are queued for the back office window and run in order; the first
                // does nothing, and the last closes the window, which ends ShowDialog.
                Janela.Responder<global::Telas.frmRetaguarda>(
                    x => { },
                    x =>
                    {
                        licenca = ((ToolStripItem)Janela.Campo(x, "lblDataLicenca")).Text;
                        var menu = (TreeView)Janela.Campo(x, "treeMenu");
                        // Find searches the whole tree by node name; indexing with [0] fails if
                        // the customer node is missing.
                        menu.SelectedNode = menu.Nodes.Find("ndCliente", true)[0];
                    },
                    x =>
                    {
                        var lista = (DataGridView)Janela.Campo(x, "dtgrdLista");
                        todos = Linhas(lista);
                        var filtro = (TextBox)Janela.Campo(x, "txtFiltro");
                        filtro.Text = "ZULMIRA";
                        // Calls the filter box's key handler by reflection with Return, which is
                        // the key that applies the typed filter.
                        x.GetType().GetMethod("txtFiltro_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, new object[] { filtro, new KeyEventArgs(Keys.Return) });
                        filtrados = Linhas(lista);
                        // From the first remaining row, takes whichever cell's text contains the
                        // filtered name.
                        cliente = lista.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).FirstOrDefault(v => v.Contains("ZULMIRA"));
                        x.Close();
                    });
                f.ShowDialog();
            }
            Assert.True(frmLogin.isLoged);
            Assert.Equal("admin", frmLogin.ObjCliente.Usuario_cli);
            // The license label shows the configured end date as dd/MM/yyyy.
            Assert.Equal(Configuracao.usuarioDataTermino.ToString("dd/MM/yyyy"), licenca);
            // Filtering must shrink the list to exactly the one matching customer.
            Assert.True(todos > filtrados, todos + " > " + filtrados);
            Assert.Equal(1, filtrados);
            Assert.Equal("ZULMIRA FILTRADA", cliente);
        }
    }
}
