/*
 * Drives the NF-e form end to end through a responder: a note for a registered recipient with two
 * items and insurance is transmitted, queried, cancelled and queried again, and then its processed
 * XML, its cancellation file and its stored status are checked. After that the void form is run
 * twice over overlapping ranges, and the taxpayer registry lookup is tried with a known and an
 * unknown CNPJ. Fiscal.Limpa runs in a finally, so the fiscal setup never leaks into other tests
 * of the shared "Banco" collection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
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
    /// The back office's NF-e (frmNotaFiscalEletronica) and number void (frmNotaFiscalEletronicaInut)
    /// against the SEFAZ stand-in, with the store's self-signed certificate.
    /// </summary>
    [Collection("Banco")]
    public class NFeTests
    {
        /// <summary>
        /// Casts Janela.Campo's result to Control, so Text can be set on any named field of the
        /// form.
        /// </summary>
        static Control Campo(Form f, string nome)
        {
            return (Control)Janela.Campo(f, nome);
        }

        [Fact]
        public void NFe_autorizada_cancelada_e_numeracao_inutilizada()
        {
            try { NFe(); } finally { Fiscal.Limpa(); }
        }

        static void NFe()
        {
            Fiscal.Loja(false);
            // Checks that the configured authority address equals Fiscal.SEFAZ before anything is
            // transmitted.
            Assert.Equal(Fiscal.SEFAZ, Configuracao.urlSefaz);
            CaixaTests.Produto(400, "CAIXA DE BOMBOM", 15.00m);
            CaixaTests.Produto(401, "GARRAFA DE VINHO", 42.50m);
            cliente dest = Fiscal.Destinatario();
            // Stt on the internal clsParametros is set to 0 by reflection before the form is
            // built.
            typeof(global::Telas.frmCliente).Assembly.GetType("Telas.clsParametros").GetProperty("Stt").SetValue(null, 0);

            nfe objNFe = null;
            Exception erro = null;
            string consulta = null, consultaCancelada = null;
            using (var f = new global::Telas.frmNotaFiscalEletronica(false))
            {
                // All steps run inside the responder while the modal dialog is up, and results and
                // any exception go to the outer locals. Close always runs, so ShowDialog returns
                // and the asserts below can report the failure.
                Janela.Responder<global::Telas.frmNotaFiscalEletronica>(x =>
                {
                    try
                    {
                        Campo(x, "txtDestinatario").Text = dest.Cod_cli.ToString();
                        // Setting Text raises no Leave, so the handler is invoked directly.
                        Janela.Chama(x, "txtDestinatario_Leave");
                        Campo(x, "txtProduto").Text = "400";
                        Campo(x, "txtQtd").Text = "2";
                        x.AdicionaItem();
                        Campo(x, "txtProduto").Text = "401";
                        Campo(x, "txtQtd").Text = "1";
                        x.AdicionaItem();
                        Campo(x, "txtSeguro").Text = "5,00";
                        x.Transmite();
                        objNFe = (nfe)Janela.Campo(x, "objNFe");
                        Assert.Equal(NFeStatus.Autorizada, objNFe.Status);
                        // "Consultar": the authority has it authorised
                        var ctrl = new ControlerNFe();
                        ctrl.ResolveDocumento(objNFe);
                        consulta = ctrl.MensagemStatus;
                        // Cancela acts on the same objNFe, so the second query below reads the
                        // cancelled state of the note that was just authorised.
                        x.Cancela("DESISTENCIA DO COMPRADOR APOS A EMISSAO");
                        ctrl = new ControlerNFe();
                        ctrl.ResolveDocumento(objNFe);
                        consultaCancelada = ctrl.MensagemStatus;
                    }
                    catch (Exception ex) { erro = ex; }
                    x.Close();
                });
                f.ShowDialog();
            }
            Assert.Null(erro);
            Assert.StartsWith("100 - ", consulta);
            Assert.StartsWith("101 - ", consultaCancelada);
            Assert.NotEmpty(objNFe.ObjIdent.NProt);
            string pathProc = ControlerNF.getPathProcNFe(string.Empty);
            var proc = new System.Xml.XmlDocument();
            // The processed file's path is built from the base path and the note, and backslashes
            // become forward slashes before loading.
            proc.Load(objNFe.getPathProcNFe(pathProc).Replace('\\', '/'));
            // products 72,50 plus insurance 5,00
            Assert.Equal("77.50", ControlerNF.getValueNode(proc, "vNF"));
            // There is one det element for each AdicionaItem call.
            Assert.Equal(2, proc.GetElementsByTagName("det").Count);
            Assert.Equal(objNFe.ObjIdent.NProt, ControlerNF.getValueNode(proc, "nProt"));
            Assert.True(System.IO.File.Exists(objNFe.getPathProcCancelamento(pathProc).Replace('\\', '/')));
            // The status is read back from the database by note number, not from the in-memory
            // object.
            nfe nota = nfeDAO.retornaNFe(objNFe.ObjIdent.NNF);
            Assert.Equal(NFeStatus.Cancelada, nota.getSituacao());

            // the void of a range with the number just used is refused, its reason shown; the
            // next two numbers are voided
            int numero = int.Parse(objNFe.ObjIdent.NNF);
            // For note 12, for example, the ranges sent are 12 to 13 and then 13 to 14.
            Assert.Equal("241", Inutiliza(numero, numero + 1));
            Assert.Equal("102", Inutiliza(numero + 1, numero + 2));

            // frmCliente's "Consultar CNPJ": the recipient is a taxpayer the authority knows now
            cliente cadastro = new ControlerNFe().ConsultaCadastro("11.444.777/0001-61");
            Assert.Equal("11444777000161", cadastro.Cpf_cli);
            Assert.Equal("01310100", cadastro.Cep_cli);
            Assert.Equal("AV PAULISTA", cadastro.Endereco_cli);
            // An unknown CNPJ surfaces as an exception whose message carries the rejection code
            // and its text.
            var desconhecido = Assert.Throws<Exception>(() => new ControlerNFe().ConsultaCadastro("11444777000242"));
            Assert.Contains("259 - Rejeição", desconhecido.Message);
        }

        /// <summary>
        /// frmNotaFiscalEletronicaInut: the range typed and sent; the answer's status code.
        /// </summary>
        static string Inutiliza(int inicial, int final)
        {
            using (var f = new global::Telas.frmNotaFiscalEletronicaInut(false))
            {
                Campo(f, "txtNumeroInicial").Text = inicial.ToString();
                Campo(f, "txtNumeroFinal").Text = final.ToString();
                Campo(f, "txtJustificativa").Text = "NUMERACAO PULADA POR FALHA DO SISTEMA";
                // Any exception from Inutiliza is swallowed, and the outcome is judged only by the
                // status label.
                try { f.Inutiliza(); } catch (Exception) { }
                string status = Campo(f, "lblStatus").Text;
                Assert.NotEqual(string.Empty, status);
                // The first three characters are the code, so "241 - ..." gives "241". The
                // NotEqual above keeps Substring from running on an empty label.
                return status.Substring(0, 3);
            }
        }
    }
}
