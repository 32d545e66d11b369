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
        internal static void Retaguarda(string usuario, string senha, params Func<global::Telas.frmRetaguarda, bool>[] passos)
        {
            // the store's own record complete, so the back office does not ask for it first
            clsAcessoDados.executar("update cliente set rg_cli = '111111111111', cep_cli = '01001000', cod_municipio_cli = '3550308', endereco_cli = 'RUA A', num_end_cli = '1', bairro_cli = 'CENTRO', cidade_cli = 'SAO PAULO', estado_cli = 'SP', razao_social_cli = 'LOJA TESTE LTDA' where cod_cli = 1");
            Configuracao.Carregar();
            Exception erro = null;
            // The steps run inside f.ShowDialog, so the using block disposes the form only after
            // the last step or an error has closed it.
            using (var f = new global::Telas.frmRetaguarda())
            {
                // The login answer is arranged before ShowDialog, since ShowDialog blocks this
                // thread until the back office closes.
                Janela.Responder<frmLogin>(x => LoginTests.Digitar(x, usuario, senha));
                // Index of the next step, shared with the tick handler and reported in the timeout
                // message.
                int i = 0;
                // One deadline covers the login and every step together, not each step separately.
                DateTime limite = DateTime.Now.AddSeconds(60);
                // A WinForms Timer ticks on the UI thread, so steps may read and set controls
                // directly.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    if (DateTime.Now > limite)
                    {
                        timer.Stop();
                        // The message names the step that did not finish and every visible form,
                        // for example "passo 1: frmRetaguarda …, frmCapturaInfo …".
                        erro = new TimeoutException("passo " + i + ": " + string.Join(", ", Application.OpenForms.Cast<Form>().Where(x => x.Visible).Select(x => x.GetType().Name + " " + x.Text)));
                        // ToList snapshots OpenForms first, because closing forms changes that
                        // collection while it is enumerated. Other forms close before f so any
                        // modal loop stacked on it unwinds.
                        foreach (var x in Application.OpenForms.Cast<Form>().Where(x => x != f && x.Visible).ToList())
                            x.Close();
                        f.Close();
                        return;
                    }
                    // Nothing runs while the form is not yet shown, a login form is visible, or
                    // the login flag is unset.
                    if (!f.Visible || Application.OpenForms.OfType<frmLogin>().Any(x => x.Visible) || !frmLogin.isLoged)
                        return;
                    // a step's own dialogs run in its message loop: no tick until it returns
                    timer.Stop();
                    try
                    {
                        // a step that returns false is tried again at the next tick
                        if (passos[i](f))
                            i++;
                        // With two steps, once the second returns true i becomes 2, which is not
                        // below 2, so control falls through to f.Close.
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
            // The new exception keeps the step's message and carries the original as its inner
            // exception.
            if (erro != null)
                throw new Exception(erro.Message, erro);
        }

        internal static bool Seleciona(global::Telas.frmRetaguarda f, string no)
        {
            var menu = (TreeView)Janela.Campo(f, "treeMenu");
            // Nodes.Find searches every level by node Name. When no node has that name, the first
            // node whose Text matches is used; if none matches, First throws and the step fails.
            // Setting SelectedNode raises the tree's selection events, as a user's click would.
            menu.SelectedNode = menu.Nodes.Find(no, true).FirstOrDefault() ?? Todos(menu.Nodes).First(n => n.Text == no);
            return true;
        }

        static IEnumerable<TreeNode> Todos(TreeNodeCollection nos)
        {
            // Pre-order walk: each node comes before its descendants, at any depth.
            return nos.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Todos(n.Nodes)));
        }

        /// <summary>A column of the list's rows, as text.</summary>
        internal static List<string> Coluna(global::Telas.frmRetaguarda f, string coluna)
        {
            var lista = (DataGridView)Janela.Campo(f, "dtgrdLista");
            // The grid's new-row placeholder is skipped, and Convert.ToString turns null cells
            // into empty strings.
            return lista.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[coluna].Value)).ToList();
        }

        [Fact]
        public void Filtro_dos_aniversariantes_do_mes()
        {
            // Two active customers born in different months. Filtering by month 2 must keep only
            // the February one.
            var fev = new cliente { Nome_cli = "ANIVERSARIANTE DE FEVEREIRO", Cliente_cli = true, Ativo_cli = true };
            var jul = new cliente { Nome_cli = "ANIVERSARIANTE DE JULHO", Cliente_cli = true, Ativo_cli = true };
            clienteDAO.Insert(fev);
            clienteDAO.Insert(jul);
            // The birth dates are written with SQL using the codes the inserts leave on the
            // objects.
            Banco.Tabela("update cliente set dt_nasci_cli = '1980-02-14' where cod_cli = ?0", fev.Cod_cli);
            Banco.Tabela("update cliente set dt_nasci_cli = '1975-07-02' where cod_cli = ?0", jul.Cod_cli);
            List<string> todos = null, filtrados = null;
            // Selecting the node and reading the list are separate steps, so the list is filled
            // between two ticks.
            Retaguarda("admin", "admin",
                f => Seleciona(f, "ndCliente"),
                f =>
                {
                    todos = Coluna(f, "Nome");
                    // Opções → Aniversáriantes, month 2 typed in the prompt
                    Janela.Responder<global::Telas.frmCapturaInfo>(x =>
                    {
                        ((Control)Janela.Campo(x, "textBox")).Text = "2";
                        // button1_Click is non-public, so reflection calls it as if the prompt's
                        // button were pressed.
                        x.GetType().GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, new object[] { null, EventArgs.Empty });
                    });
                    ((ToolStripComboBox)Janela.Campo(f, "cbOpcoes")).Text = "Aniversáriantes";
                    // The prompt's answer is registered before btnExe_Click, because the prompt it
                    // opens is modal.
                    Janela.Chama(f, "btnExe_Click");
                    filtrados = Coluna(f, "Nome");
                    return true;
                });
            Assert.Contains("ANIVERSARIANTE DE FEVEREIRO", todos);
            Assert.Contains("ANIVERSARIANTE DE JULHO", todos);
            Assert.Contains("ANIVERSARIANTE DE FEVEREIRO", filtrados);
            Assert.DoesNotContain("ANIVERSARIANTE DE JULHO", filtrados);
            // Besides July, the filtered list must also leave out "admin".
            Assert.DoesNotContain("admin", filtrados);
        }

        /// <summary>
        /// Notas Fiscais → NFCe → Pendentes lists the NFC-e not authorised, cancelled or voided;
        /// NFCe lists those.
        /// </summary>
        [Fact]
        public void Lista_das_NFCe_pendentes()
        {
            // Closes a register session with a sale to a new customer and returns that session's
            // opening number. The sale's order number is then taken from its movement.
            int abertura = RelatoriosTests.Fechamento(504, RelatoriosTests.Cliente("CLIENTE DA NFCE"));
            object nsp = Banco.Valor("select num_seq_ped from movimento where num_abt_cx = ?0", abertura);
            // Both NFC-e rows hang on the same order: 95001 in contingency, 95002 authorised. Each
            // must show in exactly one of the two lists.
            Banco.Tabela("insert into nfce (num_seq_ped, serie, numero, status, dhEmi) values (?0, 1, 95001, 'Contingencia', now()), (?1, 1, 95002, 'Autorizada', now())", nsp, nsp);
            List<string> pendentes = null, autorizadas = null;
            Retaguarda("admin", "admin",
                f => Seleciona(f, "Pendentes"),
                f => { pendentes = Coluna(f, "Numero"); return true; },
                f => Seleciona(f, "NFCe"),
                f => { autorizadas = Coluna(f, "Numero"); return true; });
            Assert.Contains("95001", pendentes);
            Assert.DoesNotContain("95002", pendentes);
            Assert.Contains("95002", autorizadas);
            Assert.DoesNotContain("95001", autorizadas);
        }

        /// <summary>
        /// An employee who may enter the back office and the invoices, but not the bills, the
        /// calendar nor the statistics, logs in: the menu has only what is left. Deleting
        /// movements after the invoices asks for the movements' right, not the invoices'.
        /// </summary>
        [Fact]
        public void Funcionario_entra_com_o_menu_dos_seus_privilegios()
        {
            // The employee is inserted only when code 510 does not exist yet, so a rerun reuses
            // it.
            if (clienteDAO.retornaCliente("510") == null)
            {
                var privilegio = new string('0', 100).ToCharArray();
                // The privilege string has one character per right, and the enum values count from
                // 1. Right n therefore sits at index n - 1; every other right stays '0'.
                privilegio[(int)privilegiosIndex.AcessarRetaguarda - 1] = '1';
                privilegio[(int)privilegiosIndex.EntradaNFe - 1] = '1';
                clienteDAO.Insert(new cliente { Cod_cli = 510, Nome_cli = "MARTA DO ESCRITORIO", Funcionario = true, Ativo_cli = true, Usuario_cli = "marta", Senha_cli = "510", Privilegio_cli = new string(privilegio) });
            }
            List<string> menu = null;
            string func = null, autorizacao = null;
            Retaguarda("marta", "510", f =>
            {
                func = ((ToolStripItem)Janela.Campo(f, "lblFunc")).Text;
                // Names of every node at every depth, captured before any other step can change
                // the tree.
                menu = Todos(((TreeView)Janela.Campo(f, "treeMenu")).Nodes).Select(n => n.Name).ToList();
                return true;
            },
            f => Seleciona(f, "Entrada NFe"),
            f => Seleciona(f, "Movimentos"),
            f =>
            {
                // the administrator authorises; the confirmation is answered No
                Janela.Responder<frmLogin>(x => { autorizacao = x.Text; LoginTests.Digitar(x, "admin", "admin"); });
                Janela.FecharMensagens(1);
                // Deleting asks for an authorisation login. Its title is captured in autorizacao
                // and checked to be "Autorização".
                Janela.Chama(f, "btnExcluir_Click");
                return true;
            });
            Assert.Equal("Autorização", autorizacao);
            Assert.Equal("Func: 510 - MARTA DO ESCRITORIO", func);
            Assert.Contains("ndCliente", menu);
            Assert.Contains("ndNotasFiscais", menu);
            Assert.Contains("ndCaixas", menu);
            Assert.DoesNotContain("ndContas", menu);
            Assert.DoesNotContain("ndContasAPagar", menu);
            Assert.DoesNotContain("ndCalendario", menu);
            Assert.DoesNotContain("ndEstatistica", menu);
        }

        /// <summary>
        /// A quote made at the register shows in Orçamentos pendentes until its contact is
        /// recorded; then it is under "Contato realizado", with the note and who called.
        /// </summary>
        [Fact]
        public void Lista_dos_orcamentos_e_o_contato()
        {
            Tests.Perifericos.PerifericosTests.ConfiguraImpressora();
            global::Tests.CTRL.CaixaTests.Produto(500, "SUCO DE UVA", 10.00m);
            cliente c = RelatoriosTests.Cliente("CLIENTE DO ORCAMENTO");
            pdvDAO.retornaComanda(505, true);
            var caixa = global::Tests.CTRL.CaixaTests.AbreCaixa(31, new global::Tests.CTRL.Observador());
            caixa.setComanda("505");
            caixa.setCliente(clienteDAO.retornaCliente(c.Cod_cli.ToString()));
            // Three units of product 500 at 10.00 give the 30,00 asserted as the quote's total.
            caixa.setDigitacao("3*500");
            caixa.setOrcamento();
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Janela.Responder<frmLogin>(x => LoginTests.Digitar(x, "admin", "admin"));
            Assert.True(frmLogin.logout(privilegiosIndex.Existe));

            string realizado = null, total = null, pendentes = null, registros = null;
            Exception erro = null;
            // The answer runs once frmOrcamentosPendentes is shown. Its exceptions are caught so
            // x.Close always runs and ShowDialog returns; the error is asserted null afterwards.
            using (var f = new global::Telas.frmOrcamentosPendentes())
            {
                Janela.Responder<global::Telas.frmOrcamentosPendentes>(x =>
                {
                    try { 
                    var grade = (DataGridView)Janela.Campo(x, "dtgOrcamentos");
                    var linha = grade.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["Cliente"].Value) == "CLIENTE DO ORCAMENTO");
                    // Formatting with "0.00" gives "30,00" only under a culture whose decimal
                    // separator is a comma.
                    total = Convert.ToDecimal(linha.Cells["Total"].Value).ToString("0.00");
                    grade.CurrentCell = linha.Cells["Cliente"];
                    ((Control)Janela.Campo(x, "txtObservacao")).Text = "LIGAR AMANHA";
                    // The count is read before RegistrarContato and again after. The final assert
                    // parses the number past the 12 characters of "Orçamentos: ", so "Orçamentos:
                    // 4" must become "Orçamentos: 3".
                    pendentes = ((Control)Janela.Campo(x, "lblRegistros")).Text;
                    x.RegistrarContato();
                    registros = ((Control)Janela.Campo(x, "lblRegistros")).Text;
                    Assert.DoesNotContain(grade.Rows.Cast<DataGridViewRow>(), r => Convert.ToString(r.Cells["Cliente"].Value) == "CLIENTE DO ORCAMENTO");
                    ((ComboBox)Janela.Campo(x, "cbSituacao")).SelectedIndex = 1;
                    x.Pesquisar();
                    linha = grade.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["Cliente"].Value) == "CLIENTE DO ORCAMENTO");
                    realizado = linha.Cells["Oberservacao"].Value + " / " + linha.Cells["Contato por"].Value;
                    } catch (Exception ex) { erro = ex; }
                    x.Close();
                });
                f.ShowDialog();
            }
            Assert.Null(erro);
            Assert.Equal("30,00", total);
            Assert.Equal("LIGAR AMANHA / Administrador", realizado);
            // the pending count is one fewer once the contact is recorded
            Assert.Equal("Orçamentos: " + (int.Parse(pendentes.Substring(12)) - 1), registros);
        }

        /// <summary>
        /// Outros → Comandas: a tab left open is selected and freed by Opções → Liberar; Liberar
        /// Catraca asks the tab's number and hands it to the turnstile (model Acesso: a file
        /// in its folder with event L).
        /// </summary>
        [Fact]
        public void Comanda_liberada_e_catraca()
        {
            pdvDAO.retornaComanda(506, true);
            // Tab 506 is marked open with stt_cmd = 1. After Liberar it must read 0.
            clsAcessoDados.executar("update comanda set stt_cmd = 1 where cod_cmd = 506");
            // A fresh temporary folder for each run, so Assert.Single sees only this run's
            // turnstile file.
            string pasta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "catraca-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(pasta);
            string aberta = null;
            try
            {
                Retaguarda("admin", "admin",
                    f =>
                    {
                        // The turnstile settings are set inside the first step, after the
                        // Configuracao.Carregar call that Retaguarda makes before opening the
                        // form.
                        Configuracao.catraca_possui = true;
                        Configuracao.catraca_modelo = "Acesso";
                        Configuracao.catraca_path_xml = pasta;
                        return Seleciona(f, "Comandas");
                    },
                    f =>
                    {
                        var lista = (DataGridView)Janela.Campo(f, "dtgrdLista");
                        var linha = lista.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["Comanda"].Value) == "506");
                        aberta = Convert.ToString(linha.Cells["Aberta"].Value);
                        lista.ClearSelection();
                        linha.Selected = true;
                        ((ToolStripComboBox)Janela.Campo(f, "cbOpcoes")).Text = "Liberar";
                        Janela.Chama(f, "btnExe_Click");
                        // The prompt for the tab number is answered before the second btnExe_Click
                        // opens it.
                        Janela.Responder<global::Telas.frmCapturaInfo>(x =>
                        {
                            ((Control)Janela.Campo(x, "textBox")).Text = "506";
                            x.GetType().GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, new object[] { null, EventArgs.Empty });
                        });
                        ((ToolStripComboBox)Janela.Campo(f, "cbOpcoes")).Text = "Liberar Catraca";
                        Janela.Chama(f, "btnExe_Click");
                        return true;
                    });
            }
            finally
            {
                // The turnstile flag is reset even when the run fails, so later tests do not see
                // it.
                Configuracao.catraca_possui = false;
            }
            Assert.Equal("Aberta 1", aberta);
            Assert.Equal(0, Convert.ToInt32(Banco.Valor("select stt_cmd from comanda where cod_cmd = 506")));
            string xml = System.IO.File.ReadAllText(Assert.Single(System.IO.Directory.GetFiles(pasta)));
            // The pattern allows other characters around 506 inside ID_COMANDA, followed by event
            // L.
            Assert.Matches("ID_COMANDA=\"[^\"]*506[^\"]*\" EVENTO=\"L\"", xml);
        }
    }
}
