using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CTRL;
using Tests.CTRL;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The correction letter (CC-e) of an authorised NF-e from the back office's NF-e screen
    /// (frmNotaFiscalEletronica → ControlerNFe.CartaCorrecaoNFe) against the SEFAZ stand-in, and
    /// its report (frmRelatorio, report 6).
    /// </summary>
    [Collection("Banco")]
    public class CartaCorrecaoTests
    {
        [Fact]
        public void Carta_de_correcao_registrada_em_sequencia_e_impressa()
        {
            try { CartaCorrecao(); } finally { Fiscal.Limpa(); }
        }

        static void CartaCorrecao()
        {
            Fiscal.Loja(false);
            CaixaTests.Produto(430, "CESTA DE NATAL", 89.90m);
            CaixaTests.Produto(431, "PANETONE", 24.00m);
            cliente dest = Fiscal.Destinatario();
            typeof(global::Telas.frmCliente).Assembly.GetType("Telas.clsParametros").GetProperty("Stt").SetValue(null, 0);

            nfe objNFe = null;
            Exception erro = null;
            string curta = null, pdf = null;
            using (var f = new global::Telas.frmNotaFiscalEletronica(false))
            {
                Janela.Responder<global::Telas.frmNotaFiscalEletronica>(x =>
                {
                    try
                    {
                        ((Control)Janela.Campo(x, "txtDestinatario")).Text = dest.Cod_cli.ToString();
                        x.GetType().GetMethod("txtDestinatario_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x, new object[] { null, EventArgs.Empty });
                        ((Control)Janela.Campo(x, "txtProduto")).Text = "430";
                        ((Control)Janela.Campo(x, "txtQtd")).Text = "1";
                        x.AdicionaItem();
                        ((Control)Janela.Campo(x, "txtProduto")).Text = "431";
                        x.AdicionaItem();
                        x.Transmite();
                        objNFe = (nfe)Janela.Campo(x, "objNFe");
                        // the authority refuses a text too short, its reason shown; no sequence is used
                        curta = Assert.Throws<Exception>(() => x.CartaCorrecao("CEP ERRADO")).Message;
                        x.CartaCorrecao("ENDERECO DE ENTREGA: RUA DAS PALMEIRAS, 20");
                        pdf = x.CartaCorrecao("VOLUMES: 3 CAIXAS E NAO 2 COMO INDICADO");
                    }
                    catch (Exception ex) { erro = ex; }
                    x.Close();
                });
                f.ShowDialog();
            }
            Assert.Null(erro);
            Assert.Contains("225 - ", curta);
            Assert.Contains("xCorrecao", curta);

            // the second letter went under sequence 2 and replaces the first
            nfe nota = nfeDAO.retornaNFe(objNFe.ObjIdent.NNF);
            Assert.Equal(2, nota.Sequencia_cc_nfe);
            Assert.Equal("VOLUMES: 3 CAIXAS E NAO 2 COMO INDICADO", nota.Carta_correcao_nfe);
            var proc = new System.Xml.XmlDocument();
            proc.Load(objNFe.getPathProcCCe(ControlerNF.getPathProcNFe(string.Empty)).Replace('\\', '/'));
            Assert.Equal("135", ControlerNF.getValueNode(proc, "cStat"));
            Assert.Equal("110110", ControlerNF.getValueNode(proc, "tpEvento"));
            Assert.Equal("2", ControlerNF.getValueNode(proc, "nSeqEvento"));
            Assert.Equal(nota.Carta_correcao_nfe, ControlerNF.getValueNode(proc, "xCorrecao"));

            var p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf.Replace('\\', '/') + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string texto = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Contains("VOLUMES: 3 CAIXAS E NAO 2 COMO INDICADO", texto);
            Assert.Contains(objNFe.ObjIdent.NNF, texto);
        }
    }
}
