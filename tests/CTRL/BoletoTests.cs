/*
 * Drives titles for an Itaú CNAB400 issuer through ControlerBoletoNet. The e-mail test sends the
 * PDFs; the other test takes titles from PDF to remittance file and then reads back a hand-written
 * bank return file. Titulos sets up a fresh issuer and two customers with one pending title each,
 * and returns them as the issue search finds them. Estado reads a title's status, nosso_numero and
 * issuer straight from the table so that each stage can be checked. Because the database is
 * shared, rows are kept apart by unique issuer names, random due dates and customer codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AcessoBD;
using BLL;
using CTRL;
using Tests.Telas;
using Xunit;

namespace Tests.CTRL
{
    [Collection("Banco")]
    public class BoletoTests
    {
        /// <summary>
        /// An Itaú issuer (CNAB400) and two customers' titles as frmTitulos creates them, found
        /// as frmTituloEmitir's search finds the titles not yet issued.
        /// </summary>
        static List<cliente> Titulos(out cedente objCedente, bool email)
        {
            // A random six-character suffix makes the issuer name unique, so Last finds the row
            // just inserted among issuers left by earlier runs.
            string nome = "ITAU " + Guid.NewGuid().ToString("N").Substring(0, 6);
            cedenteDAO.Insert(new cedente("0", moedaDAO.retornaMoeda("1"), "1", "2.50", "5", nome, "1234", "56789", "123456",
                ((int)cedente.Bancos.Itau).ToString(), "109", string.Empty, "CNAB400", string.Empty));
            objCedente = cedenteDAO.getAllList().Last(c => c.Nome_c == nome);
            // The due date lies 20 to 319 days ahead and is used as both ends of the emitirTitulos
            // search; the result is still filtered by the customer codes collected below.
            DateTime vencimento = DateTime.Today.AddDays(20 + new Random().Next(300));
            var codigos = new List<int>();
            foreach (var d in new[] { new { nome = "DORA DO BOLETO", cpf = "52998224725" }, new { nome = "EDU DO BOLETO", cpf = "11144477735" } })
            {
                var c = new cliente
                {
                    Nome_cli = d.nome, Cpf_cli = d.cpf, Email_cli = d.cpf + "@boleto.teste", Cliente_cli = true, Ativo_cli = true,
                    Endereco_cli = "RUA B", Num_end_cli = "10", Bairro_cli = "CENTRO", Cidade_cli = "SAO PAULO", Estado_cli = "SP", Cep_cli = "01001000",
                    Enviar_titulos_email = email
                };
                clienteDAO.Insert(c);
                // Each customer gets one title of 150, typed FichaFinanceira.
                tituloDAO.InsereNTitulos(c.Cod_cli, null, vencimento, 150m, 1, 0, titulo.tipoDocumento.FichaFinanceira, 0);
                codigos.Add(c.Cod_cli);
            }
            return tituloDAO.emitirTitulos(vencimento, vencimento, 0, (int)titulo.situacaoTitulo.PENDENTE).Where(c => codigos.Contains(c.Cod_cli)).ToList();
        }

        [Fact]
        public void Boletos_por_email_com_o_PDF()
        {
            List<cliente> clientes = Titulos(out cedente objCedente, true);
            var boleto = new ControlerBoletoNet(objCedente);
            clientes.ForEach(boleto.addCliente);
            // CaixaPostal.Recebidas returns the raw text of the messages sent while the action
            // runs; each message is checked for its "To: " header and a PDF part.
            var msgs = CaixaPostal.Recebidas(() => boleto.EnviaEmails("Extrato correntista", "Segue o boleto.", false));
            Assert.Equal("Emails enviados com sucesso!", boleto.ObjEmail.Resultado);
            // Both sides are sorted, so the order of sending does not matter.
            Assert.Equal(clientes.Select(c => "To: " + c.Email_cli).OrderBy(t => t), msgs.Select(m => m.Split('\n').First(l => l.StartsWith("To: ")).Trim()).OrderBy(t => t));
            Assert.All(msgs, m => Assert.Contains("application/pdf", m));
        }

        static string Estado(titulo t)
        {
            // Fields are joined with single spaces, so an empty nosso_numero shows as two spaces
            // in a row, as in the expected strings after the PDF and remittance stages.
            return string.Join(" ", Banco.Tabela("select status, nosso_numero, cod_c from titulo where cod_t = ?0", t.Cod_t).Rows[0].ItemArray);
        }

        /// <summary>A CNAB400 return detail at the columns LeArquivoRetorno reads.</summary>
        static string Retorno(titulo t, string ocorrencia)
        {
            // Builds a 400-character line of spaces and writes fields at zero-based offsets:
            // record type 1, the title code padded to 11 digits at 70, the occurrence at 108,
            // dates as ddMMyy at 110 and 295, and amounts as 13 digits with two implied decimals.
            char[] l = new string(' ', 400).ToCharArray();
            void poe(int i, string v) => v.CopyTo(0, l, i, v.Length);
            poe(0, "1");
            poe(70, t.Cod_t.ToString().PadLeft(11, '0'));
            poe(108, ocorrencia);
            poe(110, DateTime.Today.ToString("ddMMyy"));
            poe(152, "0000000015000");
            // Only the paid occurrence "06" carries a received amount, 0000000015000 = 150.00; the
            // other occurrences carry zero.
            poe(253, ocorrencia == "06" ? "0000000015000" : "0000000000000");
            poe(295, DateTime.Today.ToString("ddMMyy"));
            return new string(l);
        }

        [Fact]
        public void Titulos_vao_do_PDF_a_remessa_e_ao_retorno()
        {
            List<cliente> clientes = Titulos(out cedente objCedente, true);
            Assert.Equal(2, clientes.Count);
            // Each customer has exactly one title, the one created in Titulos.
            titulo a = clientes[0].ObjTitulos[0], b = clientes[1].ObjTitulos[0];
            var boleto = new ControlerBoletoNet(objCedente);
            clientes.ForEach(boleto.addCliente);

            boleto.SavePDF(false, ControlerBoletoNet.ModoEmissao.Email.ToString(), string.Empty);
            // After the PDF, the title is BOLETO_GERADO with nosso_numero still empty.
            Assert.Equal((int)titulo.situacaoTitulo.BOLETO_GERADO + "  " + objCedente.Cod_c, Estado(a));
            boleto.GeraArquivoRemessa();
            // The remittance moves the titles on to EM_ANALISE, with nosso_numero still empty.
            Assert.Equal((int)titulo.situacaoTitulo.EM_ANALISE + "  " + objCedente.Cod_c, Estado(b));

            // the bank confirms a, rejects b, then a is paid
            string arquivo = Path.Combine(ControlerBoletoNet.getPath(), "retorno-" + a.Cod_t + ".ret");
            // The file name carries a's code, so runs do not overwrite each other's return file;
            // the lines are processed in order, so a is confirmed (02) before it is paid (06).
            File.WriteAllLines(arquivo, new[] { Retorno(a, "02"), Retorno(b, "03"), Retorno(a, "06") });
            var retorno = new ControlerBoletoNet(objCedente);
            // LeArquivoRetorno turns the file into records, and each record is applied through a
            // new controller for the same issuer.
            foreach (var r in retorno.LeArquivoRetorno(arquivo))
                retorno.ProcessaRetorno(r);
            // The return sets nosso_numero to the title code written at offset 70, and the 06 line
            // liquidates a with 150 received.
            Assert.Equal((int)titulo.situacaoTitulo.Liquidado + " " + a.Cod_t + " " + objCedente.Cod_c, Estado(a));
            Assert.Equal((int)titulo.situacaoTitulo.Entrada_rejeitada + " " + b.Cod_t + " " + objCedente.Cod_c, Estado(b));
            Assert.Equal(150m, Convert.ToDecimal(Banco.Valor("select vlr_recebido_t from titulo where cod_t = ?0", a.Cod_t)));
        }
    }
}
