/*
 * Drives frmRetaguarda's list sections against the shared database. Lista completes the store's
 * own customer record, reloads the configuration, answers the login, selects a menu node, runs
 * each step on the form and its dtgrdLista grid, and then closes the form. The tests use it to
 * open a till record, add rows through the grid's last empty row, check what typing and Enter do
 * on the customer list, and edit a state's tax rates. Dialogs that a step opens are answered by
 * actions queued beforehand with Janela.Responder, and their results are copied to locals that are
 * asserted after the form closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using CustomControls;
using Tests.CustomControls;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The back office's lists (frmRetaguarda): a section picked in the menu tree, its rows, the
    /// toolbar and the inline grid.
    /// </summary>
    [Collection("Banco")]
    public class ListasTests
    {
        /// <summary>
        /// The queued actions run in turn as frmRetaguarda shows: the first does nothing, the
        /// second selects the node named secao, each step then receives the form and its list grid,
        /// and the last closes the form so that ShowDialog returns.
        /// </summary>
        internal static void Lista(string secao, params Action<global::Telas.frmRetaguarda, DataGridView>[] passos)
        {
            // the store's own record complete, so the back office does not ask for it first
            clsAcessoDados.executar("update cliente set rg_cli = '111111111111', cep_cli = '01001000', cod_municipio_cli = '3550308', endereco_cli = 'RUA A', num_end_cli = '1', bairro_cli = 'CENTRO', cidade_cli = 'SAO PAULO', estado_cli = 'SP', razao_social_cli = 'LOJA TESTE LTDA' where cod_cli = 1");
            // Reloaded after the update and before the form is created.
            Configuracao.Carregar();
            using (var f = new global::Telas.frmRetaguarda())
            {
                Janela.Responder<frmLogin>(x => LoginTests.Digitar(x, "admin", "admin"));
                Janela.Responder(new Action<global::Telas.frmRetaguarda>[]
                {
                    x => { },
                    x =>
                    {
                        var menu = (TreeView)Janela.Campo(x, "treeMenu");
                        // Nodes.Find searches the node names at every level, and [0] throws when
                        // secao matches none.
                        menu.SelectedNode = menu.Nodes.Find(secao, true)[0];
                    }
                }.Concat(passos.Select(p => new Action<global::Telas.frmRetaguarda>(x => p(x, (DataGridView)Janela.Campo(x, "dtgrdLista")))))
                .Concat(new Action<global::Telas.frmRetaguarda>[] { x => x.Close() }).ToArray());
                f.ShowDialog();
            }
        }

        static void Selecionar(DataGridView lista, string texto)
        {
            lista.ClearSelection();
            // First throws when no cell in any row has exactly this text.
            var linha = lista.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.Value) == texto));
            // The row's second cell is made current and the row alone is selected, since the
            // selection was cleared above.
            lista.CurrentCell = linha.Cells[1];
            linha.Selected = true;
        }

        /// <summary>
        /// PerformClick raises the button's Click as a user click would.
        /// </summary>
        static void Abrir(global::Telas.frmRetaguarda x)
        {
            ((ToolStripButton)Janela.Campo(x, "btnAbrir")).PerformClick();
        }

        [Fact]
        public void Caixa_aberto_pelo_botao_Abrir_da_lista()
        {
            // A till record for register 7, started two hours ago and ended now, inserted
            // directly; last_insert_id gives its code so the row can be found in the list.
            int abertura = Convert.ToInt32(Banco.Valor("insert into caixas (cod_func, num_cx, stt_cx, vlr_ini_cx, dt_ini_cx, dt_fim_cx) values (1, 7, 1, 50, now() - interval 2 hour, now()); select last_insert_id()"));
            ProdutoTests.Parametro("Condicao_selecionados", string.Empty);
            string dados = null;
            Janela.Responder<global::Telas.frmConferenciaCaixa>(c =>
            {
                dados = ((Label)Janela.Campo(c, "lblDados")).Text;
                c.Close();
                // the list never disposes the forms it opens; their finalizer would meet images
                // already finalized
                GC.SuppressFinalize(c);
            });
            // The till row is picked by its code and opened, and the queued frmConferenciaCaixa
            // action then reads lblDados.
            Lista("ndCaixas", (x, lista) =>
            {
                Selecionar(lista, abertura.ToString());
                Abrir(x);
            });
            Assert.Contains("Caixa: 7", dados);
            // The trailing \r keeps a code such as 12 from matching inside 123.
            Assert.Contains("Abertura: " + abertura + "\r", dados);
        }

        [Fact]
        public void Centro_de_custo_incluido_na_linha_nova_da_lista_do_banco_novo()
        {
            // the empty row at the end: click, type, Enter
            Lista("ndCentroCusto", (x, lista) => Incluir(lista, "OBRAS"));
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from centro_custo where nome = 'OBRAS'")));
        }

        internal static void Incluir(DataGridView lista, string texto)
        {
            // The last row is the grid's empty new row; EditingControl below exists only if making
            // this cell current put the grid into edit mode.
            lista.CurrentCell = lista[1, lista.Rows.Count - 1];
            lista.EditingControl.Text = texto;
            // EndEdit commits the typed text to the cell.
            lista.EndEdit();
        }

        [Fact]
        public void Reserva_incluida_na_lista_de_uma_linha_e_a_lista_deixada()
        {
            // Precondition: the database starts with exactly one reserve.
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from reserva")));
            string registros = null;
            Lista("ndReserva", (x, lista) => Incluir(lista, "COFRE LOJA"), (x, lista) =>
            {
                // the menu tree clicked: the grid is left
                ((TreeView)Janela.Campo(x, "treeMenu")).Focus();
                // The grid still ends with its empty new row after the insert.
                Assert.Equal(new[] { "Cofre Interno", "COFRE LOJA", "" }, lista.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)));
                registros = ((ToolStripStatusLabel)Janela.Campo(x, "lblNumReg")).Text;
            });
            Assert.Equal(1L, Convert.ToInt64(Banco.Valor("select count(*) from reserva where desc_reserva = 'COFRE LOJA'")));
            Assert.Equal("Nº de Registros: 2", registros);
        }

        [Fact]
        public void Texto_digitado_e_Enter_na_ultima_linha_de_Clientes_nada_grava()
        {
            // Inserted so that the customer list has a known last record.
            clienteDAO.Insert(new global::BLL.cliente { Nome_cli = "CLIENTE DA ULTIMA LINHA", Cliente_cli = true, Ativo_cli = true });
            object codigo = null, nome = null;
            bool cadastro = false;
            // Enter passes to the grid's new row, which opens a blank record
            Janela.Responder<global::Telas.frmCliente>(c =>
            {
                cadastro = true;
                c.Close();
            });
            Lista("ndCliente", (x, lista) =>
            {
                // the last customer's name clicked and XX typed, through the X server
                DataGridViewRow linha = lista.Rows[lista.Rows.Count - 2];
                // Code and name are kept to show afterwards that the stored name did not change.
                codigo = linha.Cells[0].Value;
                nome = linha.Cells[1].Value;
                Rectangle celula = lista.GetCellDisplayRectangle(1, linha.Index, false);
                // Waiting for the Tocar process keeps the next step from starting before the keys
                // have been sent.
                Janela.Tocar(lista, new Point(celula.X + celula.Width / 2, celula.Y + celula.Height / 2), "X X").WaitForExit();
            }, (x, lista) =>
            {
                // Enter from a short step, so the form's own loop takes it as a user's key (the
                // keys Application.DoEvents passes never reach the grid's ProcessDialogKey)
                Process.Start("xdotool", "key Return");
            }, (x, lista) => Janela.Espera(() =>
            {
                // Messages are pumped while Janela.Espera polls cadastro, with a limit of 15.
                Application.DoEvents();
                return cadastro;
            }, 15));
            // The typed text never reached the database: the stored name equals the one read
            // before typing.
            Assert.Equal(nome, Banco.Valor("select nome_cli from cliente where cod_cli = ?0", codigo));
            Assert.True(cadastro);
        }

        [Fact]
        public void Depois_da_linha_nova_a_lista_recarregada_mostra_todos_os_clientes()
        {
            clienteDAO.Insert(new global::BLL.cliente { Nome_cli = "CLIENTE DEPOIS DA LINHA NOVA", Cliente_cli = true, Ativo_cli = true });
            string[] antes = null, depois = null;
            string registros = null;
            bool ultimaNova = false;
            // Names of the real rows, leaving out the grid's new row.
            Func<DataGridView, string[]> nomes = l => l.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[1].Value)).ToArray();
            // the new row's blank record closed, and the list reloaded
            Janela.Responder<global::Telas.frmCliente>(c => c.Close());
            Lista("ndCliente", (x, lista) =>
            {
                antes = nomes(lista);
                // the new row entered (Mono's grid adds its record then), then double-clicked
                lista.CurrentCell = lista[1, lista.NewRowIndex];
                // The double-click handler is called directly, with the grid as sender.
                Janela.Chama(x, "dtgrdLista_DoubleClick", lista);
            }, (x, lista) =>
            {
                depois = nomes(lista);
                // After the reload the grid still ends with its empty new row.
                ultimaNova = lista.Rows[lista.Rows.Count - 1].IsNewRow;
                registros = ((ToolStripStatusLabel)Janela.Campo(x, "lblNumReg")).Text;
            });
            Assert.Contains("CLIENTE DEPOIS DA LINHA NOVA", antes);
            Assert.Equal(antes, depois);
            Assert.True(ultimaNova);
            // The status count equals the number of rows read before the double-click.
            Assert.Equal("Nº de Registros: " + antes.Length, registros);
        }

        [Fact]
        public void Estado_do_banco_novo_aberto_e_gravado()
        {
            // Precondition: the state table is already filled before the form is used.
            Assert.Equal(27L, Convert.ToInt64(Banco.Valor("select count(*) from estado")));
            Janela.Responder<global::Telas.frmEstado>(e =>
            {
                ((Control)Janela.Campo(e, "txtInter")).Text = "12,00";
                ((Control)Janela.Campo(e, "txtIntra")).Text = "18,00";
                // One message box from the save is closed.
                Janela.FecharMensagens(1);
                Janela.Chama(e, "btnGravar_Click");
                e.Close();
                // As with frmConferenciaCaixa above, the list does not dispose this form, so its
                // finalizer is suppressed.
                GC.SuppressFinalize(e);
            });
            Lista("ndEstados", (x, lista) =>
            {
                Selecionar(lista, "SP");
                Abrir(x);
            });
            // Read back as numbers; the form took 12,00 and 18,00 typed with a decimal comma.
            var sp = clsAcessoDados.executar("select icms_interestadual, icms_interno from estado where uf = 'SP'").Rows[0];
            Assert.Equal(12m, Convert.ToDecimal(sp[0]));
            Assert.Equal(18m, Convert.ToDecimal(sp[1]));
        }
    }
}
