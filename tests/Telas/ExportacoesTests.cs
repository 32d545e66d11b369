/*
 * Drives the back office's import and export screens end to end against the shared database: a
 * customer CSV read by frmFromExcel, a product CSV written by frmRetaguarda's private export
 * method, the cloud export files written by frmParametros, and the accountant's zip built by
 * frmEnviarContabilidade. Each test seeds its own rows or files marked EXP31, works the form
 * through Janela's reflection and message helpers, and then checks the files, grid rows or
 * database rows the form left behind. Modal forms are driven from outside their loop, by a
 * WinForms Timer that polls for the import form or by actions queued with Janela.Responder before
 * a dialog shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Tests.CTRL;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// Tests in the Banco collection never run in parallel with each other, since they share one
    /// database.
    /// </summary>
    [Collection("Banco")]
    public class ExportacoesTests
    {
        [Fact]
        public void Clientes_importados_de_csv_um_novo_e_um_atualizado()
        {
            var antigo = new cliente { Nome_cli = "EXP31 ANTIGO", Cliente_cli = true, Ativo_cli = true };
            // The CSV below and the final check both read antigo.Cod_cli after this insert.
            clienteDAO.Insert(antigo);
            // the standard sheet: its header line, a customer on file by its code, a new one without
            string arquivo = Path.Combine(Path.GetTempPath(), "clientes-exp31.csv");
            // Eleven semicolon-separated fields per line, matching the header; the existing
            // customer's row carries only its code and e-mail, and the new one only its name,
            // birth date and e-mail.
            File.WriteAllText(arquivo, "Código;Nome;Razão Social;CPF/CNPJ;RG/IE;Data Nascimento;Telefone;Telefone 2;Telefone 3;Telefone 4;Email\r\n" +
                antigo.Cod_cli + ";;;;;;;;;;antigo@exp31.teste\r\n" +
                ";EXP31 NOVA;;;;15/03/1990;;;;;nova@exp31.teste\r\n", Encoding.Default);
            var mensagens = new List<string>();
            List<string> restantes = null;
            // Deadline for the Tick handler: after 60 seconds it stops waiting for the grid to
            // fill and goes on even with an empty grid.
            DateTime limite = DateTime.Now.AddSeconds(60);
            // The assertions after Show(0) read values this handler sets, so the handler must have
            // run and closed the form by the time Show(0) returns; this Timer ticks every 150 ms
            // on the UI thread.
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // Only a visible import form counts; while none exists, or its dtgCSV grid is
                // still empty before the deadline, the tick returns and waits.
                var f = Application.OpenForms.OfType<global::Telas.frmFromExcel>().FirstOrDefault(x => x.Visible);
                if (f == null || (((DataGridView)Janela.Campo(f, "dtgCSV")).Rows.Count == 0 && DateTime.Now < limite))
                    return;
                // Stopped first so that no later tick drives the same form again while the save
                // and its message boxes run.
                timer.Stop();
                ((ToolStripComboBox)Janela.Campo(f, "cbConfig")).SelectedIndex = 0;
                // Arms Janela to close one message box and record its text; the import's summary
                // must land in mensagens for the 'Erros: 1' check.
                Janela.FecharMensagens(1, mensagens);
                Janela.Chama(f, "btnGravar_Click");
                var grade = (DataGridView)Janela.Campo(f, "dtgCSV");
                // The first grid row is skipped, and each remaining real row becomes 'first cell:
                // last column'.
                restantes = grade.Rows.Cast<DataGridViewRow>().Skip(1).Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + ": " + r.Cells[grade.Columns.Count - 1].Value).ToList();
                f.Close();
            };
            timer.Start();
            // Queues the CSV path as the answer to the file dialog the import opens.
            Janela.Escolher(arquivo);
            // the menu's "Importar clientes CSV"
            global::Telas.frmFromExcel.Show(0);

            // the header line stays on the grid with its error
            Assert.StartsWith("Código: ", Assert.Single(restantes));
            Assert.Contains("Erros: 1", Assert.Single(mensagens));
            // The existing customer got the CSV's e-mail through its code rather than as a second
            // record.
            Assert.Equal("antigo@exp31.teste", clienteDAO.retornaCliente(antigo.Cod_cli.ToString()).Email_cli);
            // Looked up by name because the CSV gave this customer no code; exactly one row shows
            // it was inserted once.
            var nova = clsAcessoDados.executar("select email_cli, dt_nasci_cli from cliente where nome_cli = 'EXP31 NOVA'");
            Assert.Equal(1, nova.Rows.Count);
            Assert.Equal("nova@exp31.teste", nova.Rows[0][0]);
            // The CSV's 15/03/1990 read as day/month/year.
            Assert.Equal(new DateTime(1990, 3, 15), Convert.ToDateTime(nova.Rows[0][1]).Date);
        }

        [Fact]
        public void Site_Mercado_exportado_com_os_produtos()
        {
            // Product 96210 at 27,90 is seeded so that the export has a known line.
            CaixaTests.Produto(96210, "EXP31 ARROZ", 27.90m);
            var mensagens = new List<string>();
            // "Exportar Site Mercado" is offered with the delivery apps' licence: the job begins behind it
            using (var f = new global::Telas.frmRetaguarda())
            {
                // Two message boxes are expected and recorded: the success notice first, then one
                // more.
                Janela.FecharMensagens(2, mensagens);
                // SiteMercado is private, so it is invoked by reflection on the form.
                f.GetType().GetMethod("SiteMercado", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
            }
            Assert.Equal(2, mensagens.Count);
            Assert.Contains("Arquivo exportado com sucesso!", mensagens[0]);
            // Fields are read by position: field 7 holds the product code, and Single fails if
            // that code is on more than one line.
            var campos = File.ReadAllLines(Configuracao.pathData + @"\SiteMercado.csv").Select(l => l.Split(';')).Single(c => c[7] == "96210");
            Assert.Equal("EXP31 ARROZ", campos[8]);
            Assert.Equal(27.90m, decimal.Parse(campos[11]));
            Assert.Equal("S", campos[16]);
        }

        [Fact]
        public void Dados_para_a_nuvem_exportados_com_produto_e_bairro()
        {
            CaixaTests.Produto(96211, "EXP31 FEIJAO", 8.50m);
            // insert ignore leaves an existing row with this neighbourhood's key in place instead
            // of failing.
            clsAcessoDados.executar("insert ignore into bairros (bairro, valor) values ('EXP31 VILA', 7.5)");
            // the "Exportar dados" button of the Acesso Nuvem tab
            using (var f = new global::Telas.frmParametros())
                Janela.Chama(f, "btnNuvemExportat_Click");
            // Column positions are taken from the header line, so these checks hold whatever order
            // the export writes its columns in.
            var produtos = File.ReadAllLines(@"Exportacao\1 produtos.csv", Encoding.UTF8);
            var colunas = produtos[0].Split(';').ToList();
            var feijao = produtos.Select(l => l.Split(';')).Single(c => c[colunas.IndexOf("cod_prod")] == "96211");
            Assert.Equal("EXP31 FEIJAO", feijao[colunas.IndexOf("desc_prod")]);
            Assert.Equal(8.50m, decimal.Parse(feijao[colunas.IndexOf("preco_vnd_prod")]));
            // The line starts with the name, a 1, an empty field and the value 7,5 written with a
            // decimal comma.
            Assert.Contains(File.ReadAllLines(@"Exportacao\3 bairros.csv"), l => l.StartsWith("EXP31 VILA;1;;7,5"));
            // A UTF-8 byte-order mark at the start, if present, is stripped before the header is
            // compared.
            Assert.StartsWith("id;descricao;", File.ReadAllLines(@"Exportacao\2 perguntas.csv")[0].TrimStart('\uFEFF'));
        }

        [Fact]
        public void Pacote_do_contador_salvo_na_pasta_com_os_XMLs_do_mes()
        {
            // February of last year (no other test's XML), with one XML of each kind the store keeps
            DateTime mes = new DateTime(DateTime.Now.Year - 1, 2, 1);
            // The month key that the controllers' path helpers and the XML file names share.
            string data = mes.AnoMes();
            var pastas = new Dictionary<string, string>
            {
                { ControlerNF.getPathProcNFe(data), "NFe Venda" },
                { ControlerNFCe.getPathProcNFCe(data), "NFCe Venda" },
                { ControlerNF.getPathEntrada(data), "NFe Compra" },
                { ControlerSAT.getPathRetorno(data), "SAT Venda" },
            };
            // One XML per folder, named from the month key so that the zip's entry names can be
            // predicted.
            foreach (var p in pastas)
            {
                Directory.CreateDirectory(p.Key);
                File.WriteAllText(Path.Combine(p.Key, "35" + data + "-exp31.xml"), "<nfeProc/>");
            }
            // A fresh zip name per run, so a file left by an earlier run cannot satisfy the
            // checks.
            string destino = Path.Combine(Path.GetTempPath(), "exp31-" + Guid.NewGuid().ToString("N") + ".zip");
            // The returned text is checked below for the 'Salvo em' notice with the chosen path.
            string fim = CaixaPostal.Executar(() =>
            {
                using (var f = new global::Telas.frmEnviarContabilidade())
                {
                    // Queued before ShowDialog, it picks the first year and the second month,
                    // which the test expects to be the February set above, and then saves to
                    // destino.
                    Janela.Responder<global::Telas.frmEnviarContabilidade>(x =>
                    {
                        ((ComboBox)Janela.Campo(x, "cbAno")).SelectedIndex = 0;
                        ((ComboBox)Janela.Campo(x, "cbMes")).SelectedIndex = 1;
                        Janela.Escolher(destino);
                        Janela.Chama(x, "btnSalvar_Click");
                        x.Close();
                    });
                    f.ShowDialog();
                }
            });
            Assert.Contains("Salvo em " + destino, fim);
            // Every file entry must match: each folder's XML under that folder's label, plus one
            // CFOP PDF for the month; directory entries ending in / are ignored, and both sides
            // are sorted.
            using (var zip = Ionic.Zip.ZipFile.Read(destino))
                Assert.Equal(pastas.Values.Select(v => v + "/35" + data + "-exp31.xml").Concat(new[] { "CFOP " + data + ".pdf" }).OrderBy(n => n),
                    zip.EntryFileNames.Where(n => !n.EndsWith("/")).OrderBy(n => n));
        }
    }
}
