/*
 * Prints through the Impressora path into a CUPS queue named PDF and reads the result back as
 * text, and reads a weight from a serial scale. ProximoPdf and FilaVazia watch the queue's output
 * folder and job list, ConfiguraImpressora puts printer 1 into Configuracao's printer table, and
 * LigaBalanca starts the scale's process; other test classes reuse all four. The replica test
 * saves and restores the printer entries it overwrites.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BLL;
using CustomControls;
using global::Perifericos;
using Xunit;

namespace Tests.Perifericos
{
    [Collection("Banco")]
    public class PerifericosTests
    {
        /// <summary>
        /// The text of the PDFs that the CUPS queue "PDF" (cups-pdf, .ci/cups.sh: a file a job) has
        /// written since desde, oldest first, once the queue has no job left.
        /// </summary>
        public static string ProximoPdf(DateTime desde)
        {
            // The queue writes into $HOME/PDF, so HOME must be set; with it null, Path.Combine
            // throws.
            string pasta = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // 100 tries 200 ms apart give about 20 s before giving up with null.
            for (int i = 0; i < 100; i++)
            {
                Thread.Sleep(200);
                // Only files written at or after desde count, so older PDFs in the folder are
                // ignored; a missing folder counts as nothing printed yet.
                var pdfs = Directory.Exists(pasta) ? new DirectoryInfo(pasta).GetFiles("*.pdf").Where(f => f.LastWriteTime >= desde).OrderBy(f => f.LastWriteTime).ToList() : null;
                // Waiting for the queue to empty as well ensures that a job producing several
                // files, such as a receipt and its replica, has written all of them before they
                // are read.
                if (pdfs != null && pdfs.Count > 0 && FilaVazia("PDF"))
                    return string.Concat(pdfs.Select(pdf =>
                    {
                        // -layout keeps the columns aligned and "-" sends the text to standard
                        // output, which is read to the end before waiting for exit so a full pipe
                        // cannot stall the process.
                        var p = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf.FullName + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                        string texto = p.StandardOutput.ReadToEnd();
                        p.WaitForExit();
                        return texto;
                    }));
            }
            return null;
        }

        /// <summary>
        /// Whether the CUPS queue has no job left to print.
        /// </summary>
        public static bool FilaVazia(string fila)
        {
            // lpstat -o lists the queue's pending jobs; empty output means there are none.
            var p = Process.Start(new ProcessStartInfo("lpstat", "-o " + fila) { UseShellExecute = false, RedirectStandardOutput = true });
            string pendentes = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return pendentes.Trim().Length == 0;
        }

        /// <summary>
        /// The printer number 1 as the settings load it: a system-driver printer on the CUPS queue.
        /// </summary>
        public static void ConfiguraImpressora()
        {
            ((Dictionary<int, object>)Configuracao.dicImpressoras)[1] = Configuracao.getParamsImpressora("PDF 1 PDF  48 0 Lucida_Console 8,25  1 0 64 0 0");
            // With the receipt printer on and the cashier pointed at number 1,
            // Impressora.getImpressora() resolves to the PDF queue instead of throwing, as the
            // refusal test below shows it does when the printer is off.
            Configuracao.caixa_impressora_cupom = true;
            Configuracao.caixa_num_impressora = 1;
            Configuracao.pdvNumeroViasCControle = 1;
        }

        public static item Item(string cod, string desc, string qtd, string total)
        {
            // Builds an item from positional strings: the code, description, quantity and total go
            // in their places, the total is repeated in each position that takes it, and the rest
            // are fixed defaults.
            return new item("1", "1", "0", "0", "0", "1", cod, "3", "ANA", qtd, total, "", "0", total, total, "0", "0", DateTime.Now.ToString(), "0", desc, "0", total, "0", "0", "", "UN", null, "0", "0", "0");
        }

        [Fact]
        public void Comprovante_impresso_na_fila_PDF()
        {
            ConfiguraImpressora();
            var p = new pedido { Cmd_ped = 42 };
            p.setAddItem(Item("101", "X-BURGUER ESPECIAL", "2", "39,80"));
            p.setAddItem(Item("205", "REFRIGERANTE LATA", "1", "6,50"));
            var m = new movimento(7, "CAIXA 1");
            m.ObjListMovimentoMoeda.Add(new movimento_moeda(new moeda("1", "DINHEIRO", "01"), 30m));
            m.ObjListMovimentoMoeda.Add(new movimento_moeda(new moeda("3", "CARTAO DEBITO", "04"), 16.30m));

            DateTime inicio = DateTime.Now.AddSeconds(-1);
            Impressora.getImpressora().caixaImprimeComprovantes(p, m, false, false);

            string texto = ProximoPdf(inicio);
            Assert.NotNull(texto);
            Assert.Contains("X-BURGUER ESPECIAL", texto);
            // 39,80 plus 6,50 gives 46,30, the order total, which the payments of 30 and 16,30
            // also add up to.
            Assert.Contains("46,30", texto);
            Assert.Contains("DINHEIRO", texto);
        }

        [Fact]
        public void Impressoras_replicas_uma_da_outra_imprimem_uma_vez_cada()
        {
            // printers 1 and 2 on the PDF queue, each listing the other in 'replica'
            var impressoras = (Dictionary<int, object>)Configuracao.dicImpressoras;
            // The current entries are saved, with null for absent ones, so finally can put back or
            // remove exactly what was there.
            object antes1 = impressoras.ContainsKey(1) ? impressoras[1] : null, antes2 = impressoras.ContainsKey(2) ? impressoras[2] : null;
            try
            {
                ConfiguraImpressora();
                // Compared with ConfiguraImpressora's string, the only change is the field after
                // the font size, empty there, which here names the other printer.
                impressoras[1] = Configuracao.getParamsImpressora("PDF 1 PDF  48 0 Lucida_Console 8,25 2 1 0 64 0 0");
                impressoras[2] = Configuracao.getParamsImpressora("PDF 1 PDF  48 0 Lucida_Console 8,25 1 1 0 64 0 0");
                var p = new pedido { Cmd_ped = 44 };
                p.setAddItem(Item("101", "X-BURGUER REPLICADO", "1", "19,90"));
                var m = new movimento(7, "CAIXA 1");
                m.ObjListMovimentoMoeda.Add(new movimento_moeda(new moeda("1", "DINHEIRO", "01"), 19.90m));

                DateTime inicio = DateTime.Now.AddSeconds(-1);
                Impressora.getImpressora().caixaImprimeComprovantes(p, m, false, false);

                // one receipt from printer 2 (the replica) and one from printer 1
                string texto = ProximoPdf(inicio);
                Assert.NotNull(texto);
                // Splitting on the description and subtracting one counts its occurrences; exactly
                // 2 means each printer printed once and the mutual replicas neither looped nor
                // repeated.
                Assert.Equal(2, texto.Split(new[] { "X-BURGUER REPLICADO" }, StringSplitOptions.None).Length - 1);
            }
            finally
            {
                if (antes1 == null) impressoras.Remove(1); else impressoras[1] = antes1;
                if (antes2 == null) impressoras.Remove(2); else impressoras[2] = antes2;
            }
        }

        [Fact]
        public void Sem_impressora_configurada_a_impressao_recusa()
        {
            bool antes = Configuracao.caixa_impressora_cupom;
            Configuracao.caixa_impressora_cupom = false;
            try
            {
                // With the receipt printer off, the default call refuses, and asking for an
                // unknown number refuses with its own message.
                var ex = Assert.Throws<Exception>(() => Impressora.getImpressora());
                Assert.StartsWith("Impressora não configurada no PDV!", ex.Message);
                ex = Assert.Throws<Exception>(() => Impressora.getImpressora(99));
                Assert.StartsWith("Impressora Nº 99 não existe!", ex.Message);
            }
            finally
            {
                Configuracao.caixa_impressora_cupom = antes;
            }
        }

        /// <summary>
        /// The scale: a pseudo-terminal COM9 here whose far end answers as a Toledo weighing 1,250
        /// kg does. Returns the pid that takes it away.
        /// </summary>
        public static string LigaBalanca()
        {
            // The script is resolved two folders above the working directory, so the tests must
            // run from their output folder.
            string script = Path.GetFullPath(Path.Combine("..", "..", "stubs", "Balanca", "balanca.sh"));
            // The script gets the working directory, port 9, the model and 1250, and its first
            // line of output is the pid.
            var sh = Process.Start(new ProcessStartInfo("bash", $"\"{script}\" \"{Directory.GetCurrentDirectory()}\" 9 Toledo-PRT2 1250") { UseShellExecute = false, RedirectStandardOutput = true });
            string pid = sh.StandardOutput.ReadLine();
            sh.WaitForExit();
            return pid;
        }

        [Fact]
        public void Peso_lido_da_balanca_na_serial()
        {
            string pid = LigaBalanca();
            try
            {
                var balanca = Balanca.getBalanca(new serialPC("9", 9600, 0), "Toledo-PRT2");
                // The 1250 handed to the script comes back as 1.25, a division by 1000; the model
                // name passed here matches the one the script answers as.
                Assert.Equal(1.25m, balanca.getPeso());
            }
            finally
            {
                // Killing the pid in finally frees the port even when the assert fails, so the
                // next run can take COM9 again.
                Process.Start("kill", pid).WaitForExit();
            }
        }
    }
}
