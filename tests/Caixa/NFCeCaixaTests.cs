using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Tests.CTRL;
using Xunit;

namespace Tests.Caixa
{
    /// <summary>
    /// The NFC-e of a cash sale at the POS (register 8, series 8) against the SEFAZ stand-in: the
    /// authorised receipt printed with its QR code, the sale cancelled with its NFC-e, and a sale
    /// made while the authority cannot be reached, left pending and resent from the NFC-e list.
    /// </summary>
    [Collection("Banco")]
    public class NFCeCaixaTests
    {
        [Fact]
        public void Venda_com_NFCe_autorizada_cancelada_e_pendente_reenviada()
        {
            try { Venda(); }
            finally { Fiscal.Limpa(); }
        }

        internal static ControlerCaixa Caixa(Observador obs)
        {
            var operador = clienteDAO.retornaCliente("3");
            var caixa = new ControlerCaixa(false, false, 0);
            caixa.setLogin(operador);
            if (caixaDAO.getCaixaAbertoPorNumero(8) == null)
                caixa.setCaixaAbrir(operador.Cod_cli, 100m);
            caixa.setNumeroAberturaCaixa(Convert.ToInt32(caixaDAO.getCaixaAbertoPorNumero(8).Num_abt_cx));
            caixa.adicionaObservador(obs);
            caixa.setInicializa();
            return caixa;
        }

        /// <summary>
        /// A tab with two items paid in cash, closed with the fiscal receipt key; the number of the
        /// order.
        /// </summary>
        internal static int Vende(ControlerCaixa caixa, int comanda)
        {
            pdvDAO.retornaComanda(comanda, true);
            caixa.setDigitacao(comanda.ToString());
            caixa.setDigitacao("330");
            caixa.setDigitacao("2*331");
            Assert.Equal(26.00m, caixa.getTotalConta());
            caixa.setPagamento(caixa.getMoedaF9(), "3000");
            int nsp = Convert.ToInt32(Banco.Valor("select num_seq_ped from comanda where cod_cmd = ?0", comanda));
            caixa.setFinalizaConta(ControlerCaixa.finalizaConta.CupomFiscal, caixa.getCPFCliente());
            return nsp;
        }

        internal static object Nfce(int nsp, string coluna)
        {
            return Banco.Valor("select " + coluna + " from nfce where num_seq_ped = ?0 order by id desc limit 1", nsp);
        }

        static string UltimoPdf(DateTime desde)
        {
            string pasta = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            return new DirectoryInfo(pasta).GetFiles("*.pdf").Where(f => f.LastWriteTime >= desde).OrderByDescending(f => f.LastWriteTime).First().FullName;
        }

        /// <summary>
        /// The back office's NFC-e list (pending ones) running acao; the exception it shows.
        /// </summary>
        internal static Exception Lista(Action<global::Telas.frmNotaFiscalEletronica> acao)
        {
            typeof(global::Telas.frmNotaFiscalEletronica).Assembly.GetType("Telas.clsParametros").GetProperty("Stt").SetValue(null, 0);
            Exception erro = null;
            using (var f = new global::Telas.frmNotaFiscalEletronica(true))
            {
                Janela.Responder<global::Telas.frmNotaFiscalEletronica>(x =>
                {
                    try { acao(x); }
                    catch (Exception ex) { erro = ex; }
                    x.Close();
                });
                f.ShowDialog();
            }
            return erro;
        }

        static void Venda()
        {
            Fiscal.Loja(true);
            Assert.True(Configuracao.nfce);
            CaixaTests.Produto(330, "AGUA MINERAL", 4.00m);
            CaixaTests.Produto(331, "SANDUICHE & SUCO", 11.00m);
            var obs = new Observador();
            var caixa = Caixa(obs);

            // a cash sale with its NFC-e: authorised (stored Arquivado, its nfeProc kept) and printed
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            int nsp = Vende(caixa, 160);
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Equal("Arquivado", Nfce(nsp, "status"));
            string chave = Nfce(nsp, "chave").ToString();
            string nProt = Nfce(nsp, "nProt").ToString();
            Assert.Equal(44, chave.Length);
            Assert.Equal("65", chave.Substring(20, 2));
            Assert.NotEmpty(nProt);
            string texto = Tests.Perifericos.PerifericosTests.ProximoPdf(inicio);
            Assert.NotNull(texto);
            Assert.Contains("DOCUMENTO AUXILIAR DA NOTA FISCAL DE CONSUMIDOR ELETRONICA", texto);
            Assert.Contains("Protocolo de autorizacao " + nProt, texto);
            Assert.Contains(chave.Substring(0, 4) + " " + chave.Substring(4, 4), texto);
            // the QR code is drawn as an image
            var p = Process.Start(new ProcessStartInfo("pdfimages", "-list \"" + UltimoPdf(inicio) + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string imagens = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.True(imagens.Split('\n').Count(l => l.Trim().Length > 0) > 2, imagens);

            // the sale cancelled at the POS (paid orders, the movement, cancel): its NFC-e too
            int mov = Convert.ToInt32(Banco.Valor("select cod_mov from movimento where num_seq_ped = ?0", nsp));
            pdvDAO.retornaComanda(908, true);
            // the cancellation's tab, empty (a cancellation of another test leaves its return there)
            global::AcessoBD.clsAcessoDados.executar("update comanda set num_seq_ped = null where cod_cmd = 908");
            caixa.setPedidosPagos(2, mov);
            caixa.setCancelaMovimento();
            Assert.True(caixa.erroEmpty(), caixa.erroEmpty() ? "" : caixa.getErro());
            Assert.Contains("135 - Evento registrado", string.Join(" | ", obs.mensagens));
            Assert.Equal("Cancelada", Nfce(nsp, "status"));

            // cancelling it again from the NFC-e list: the authority refuses, with its reason
            var clsParametros = typeof(global::Telas.frmNotaFiscalEletronica).Assembly.GetType("Telas.clsParametros");
            clsParametros.GetProperty("Stt").SetValue(null, 1);
            clsParametros.GetProperty("Codigo_pesquisado").SetValue(null, Nfce(nsp, "id").ToString());
            Exception recusa = null;
            using (var f = new global::Telas.frmNotaFiscalEletronica(true))
            {
                Janela.Responder<global::Telas.frmNotaFiscalEletronica>(x =>
                {
                    try { x.Cancela("CANCELAMENTO REPETIDO PELO OPERADOR"); }
                    catch (Exception ex) { recusa = ex; }
                    x.Close();
                });
                f.ShowDialog();
            }
            Assert.NotNull(recusa);
            Assert.Contains("573 - Rejeição: Duplicidade de Evento", recusa.Message);

            // a sale while the authority is down: the NFC-e stays pending (Digitacao)
            string url = Configuracao.urlSefaz;
            Configuracao.urlSefaz = "http://127.0.0.1:5089/";
            int nspPendente;
            try
            {
                caixa = Caixa(obs);
                nspPendente = Vende(caixa, 161);
            }
            finally { Configuracao.urlSefaz = url; }
            Assert.Equal("Digitacao", Nfce(nspPendente, "status"));
            Assert.Equal(DBNull.Value, Banco.Valor("select num_seq_ped from comanda where cod_cmd = 161"));

            // the NFC-e list's resend: authorised
            Assert.Null(Lista(x => x.ReenviaPendentes()));
            Assert.Equal("Arquivado", Nfce(nspPendente, "status"));
            Assert.NotEmpty(Nfce(nspPendente, "nProt").ToString());
        }
    }
}
