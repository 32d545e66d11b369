using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CustomControls;
using TelasComuns;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The mail relay that .ci/run starts (aiosmtpd, SERVIDOR_SMTP in Weltalor.ini): each message
    /// it receives is a file of the maildir /tmp/mailbox.
    /// </summary>
    public static class CaixaPostal
    {
        const string PASTA = "/tmp/mailbox/new";

        /// <summary>The messages that arrive while the action runs, as their raw text.</summary>
        public static List<string> Recebidas(Action acao)
        {
            var antes = Directory.Exists(PASTA) ? Directory.GetFiles(PASTA) : new string[0];
            acao();
            return Directory.GetFiles(PASTA).Except(antes).Select(File.ReadAllText).ToList();
        }

        /// <summary>
        /// Runs a job the program hands to ReportaUsuario.ShowRunBackGroundWork, from a window as
        /// the program does, and returns the message shown when it ends.
        /// </summary>
        public static string Executar(Action job)
        {
            string fim = null;
            bool terminou = false;
            BackgroundWorker visto = null;
            using (var f = new Form())
            {
                f.Shown += (s, e) => job();
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var r = Application.OpenForms.OfType<ReportaUsuario>().FirstOrDefault(x => x.Visible);
                    var bgw = r == null ? null : (BackgroundWorker)Janela.Campo(r, "objBGW");
                    if (bgw != null && bgw != visto)
                    {
                        // runs after the dialog's own handler has shown the result; a worker
                        // already done had its end handled before this tick comes again
                        visto = bgw;
                        bgw.RunWorkerCompleted += (o, a) => terminou = true;
                        return;
                    }
                    if (visto == null || (!terminou && visto.IsBusy))
                        return;
                    fim = ((Control)Janela.Campo(r, "lblMensagem")).Text;
                    timer.Stop();
                    r.Close();
                    f.Close();
                };
                timer.Start();
                f.ShowDialog();
            }
            return fim;
        }
    }

    [Collection("Banco")]
    public class EmailTests
    {
        [Fact]
        public void Fechamento_de_caixa_enviado_duas_vezes_com_o_PDF()
        {
            int abertura = Convert.ToInt32(Banco.Valor("insert into caixas (cod_func, num_cx, stt_cx, vlr_ini_cx, dt_ini_cx, dt_fim_cx) values (1, 1, 1, 100, now() - interval 1 hour, now()); select last_insert_id()"));
            Configuracao.caixaEmailRelat = "gerente@loja.teste";
            var fins = new List<string>();
            // the second send of the same closing attaches the same PDF again
            var msgs = CaixaPostal.Recebidas(() =>
            {
                fins.Add(CaixaPostal.Executar(() => global::Telas.frmRelatorio.CaixaFechamentoAcoes("(" + abertura + ")")));
                fins.Add(CaixaPostal.Executar(() => global::Telas.frmRelatorio.CaixaFechamentoAcoes("(" + abertura + ")")));
            });
            Assert.All(fins, f => Assert.Equal("Email enviado com sucesso!", f));
            Assert.Equal(2, msgs.Count);
            Assert.All(msgs, m =>
            {
                Assert.Contains("To: gerente@loja.teste", m);
                Assert.Contains("Subject: Abertura " + abertura, m);
                Assert.Contains("filename=Abertura" + abertura + ".pdf", m);
            });
        }

        static cliente Cliente(string nome, string email)
        {
            var c = new cliente { Nome_cli = nome, Email_cli = email, Cliente_cli = true, Ativo_cli = true };
            clienteDAO.Insert(c);
            return c;
        }

        [Fact]
        public void Mala_direta_aos_clientes_selecionados()
        {
            cliente a = Cliente("ANA DA MALA", "ana@mala.teste"), b = Cliente("BRUNO DA MALA", "bruno@mala.teste");
            typeof(global::Telas.frmMalaDireta).Assembly.GetType("Telas.clsParametros").GetProperty("Condicao_selecionados")
                .SetValue(null, "(" + a.Cod_cli + "," + b.Cod_cli + ")");
            string resultado = null;
            var msgs = CaixaPostal.Recebidas(() =>
            {
                using (var f = new global::Telas.frmMalaDireta())
                {
                    ((Control)Janela.Campo(f, "txtAssunto")).Text = "Promocao de dezembro";
                    ((Control)Janela.Campo(f, "txtMensagem")).Text = "Descontos para clientes.";
                    resultado = f.Enviar();
                }
            });
            Assert.Equal("Emails enviados com sucesso!", resultado);
            Assert.Equal(new[] { "To: ana@mala.teste", "To: bruno@mala.teste" },
                msgs.Select(m => m.Split('\n').First(l => l.StartsWith("To: ")).Trim()).OrderBy(t => t));
            Assert.All(msgs, m => Assert.Contains("Subject: Promocao de dezembro", m));
        }

        [Fact]
        public void Pacote_do_contador_pela_nuvem_e_por_anexo()
        {
            Nuvem.NovaConta(Nuvem.Email("contador"), "segredo");
            // the store's document names its folder in the storage
            Configuracao.objUser.Cpf_cli = "11222333000181";
            DateTime mes = new DateTime(2020, 1, 15);
            string zip = new global::CTRL.ControlerFechamentoFiscal(mes, string.Empty).get_iCommand_FilePath();

            // Enviar e-mail: the zip goes to the storage, the cloud e-mails its link
            string fim = null;
            var nuvem = CaixaPostal.Recebidas(() => fim = CaixaPostal.Executar(() => Retaguarda.EnviaArquivoContador.Envia(true, false, false, true, "contador@escritorio.teste", string.Empty, mes)));
            Assert.Contains("pela nuvem com o link", fim);
            Assert.Single(nuvem);
            Assert.Contains("To: contador@escritorio.teste", nuvem[0]);
            string texto = Nuvem.Get("admin/dados/Email").Last()["texto"].ToString();
            string link = texto.Substring(texto.IndexOf("Download: ") + 10);
            using (var wc = new WebClient())
                Assert.Equal(File.ReadAllBytes(zip), wc.DownloadData(link));

            // the storage refuses the upload: the zip goes attached by the relay
            string urlS3 = Configuracao.urlS3;
            Configuracao.urlS3 = "http://NINGUEM:nada@127.0.0.1:5083/";
            List<string> msgs;
            try
            {
                msgs = CaixaPostal.Recebidas(() => fim = CaixaPostal.Executar(() => Retaguarda.EnviaArquivoContador.Envia(true, false, false, true, "contador@escritorio.teste", string.Empty, mes)));
            }
            finally
            {
                Configuracao.urlS3 = urlS3;
            }
            Assert.Equal("Email enviado com sucesso!", fim);
            Assert.Single(msgs);
            Assert.Contains("To: contador@escritorio.teste", msgs[0]);
            Assert.Contains("filename=" + Path.GetFileName(zip.Replace('\\', '/')), msgs[0]);
        }
    }
}
