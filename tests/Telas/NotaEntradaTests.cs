/*
 * Imports a purchase NF-e through the entry form from an XML written to the temp folder. One line
 * is linked to an existing product and the other is left for automatic registration, and then the
 * stored note and its items are checked. Two responders are queued: the item form's one picks the
 * products, and the entry form's one loads the XML, saves and closes. The note is found through
 * the supplier's CNPJ joined to the cliente table, and its two items are checked in order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AcessoBD;
using Xunit;

namespace Tests.Telas
{
    [Collection("Banco")]
    public class NotaEntradaTests
    {
        /// <summary>
        /// Builds one det element for the XML. vProd gets the unit value as passed, not quantity
        /// times value, so item 1 (2 × 10.00) contributes 10.00 and the total vProd of 14.50 is
        /// 10.00 + 4.50.
        /// </summary>
        static string Item(int n, string codigo, string descricao, string qtd, string valor)
        {
            return "<det nItem=\"" + n + "\"><prod><cProd>" + codigo + "</cProd><cEAN>SEM GTIN</cEAN><xProd>" + descricao + "</xProd><NCM>21069090</NCM><CFOP>5102</CFOP>" +
                "<uCom>UN</uCom><qCom>" + qtd + "</qCom><vUnCom>" + valor + "</vUnCom><vProd>" + valor + "</vProd><cEANTrib>SEM GTIN</cEANTrib><uTrib>UN</uTrib><qTrib>" + qtd + "</qTrib></prod>" +
                "<imposto><ICMS><ICMSSN102><orig>0</orig><CSOSN>102</CSOSN></ICMSSN102></ICMS></imposto></det>";
        }

        [Fact]
        public void Nota_de_compra_com_produto_conhecido_e_produto_novo()
        {
            ProdutoTests.Logar();
            string xml = Path.Combine(Path.GetTempPath(), "nfe-entrada-teste.xml");
            File.WriteAllText(xml, "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe><infNFe Id=\"NFe35250111222333000181550010000004561000004566\">" +
                "<ide><nNF>456</nNF><serie>1</serie><dhEmi>2025-01-10T10:00:00-03:00</dhEmi></ide>" +
                "<emit><CNPJ>44555666000177</CNPJ><xNome>DISTRIBUIDORA TESTE LTDA</xNome><enderEmit><xMun>SAO PAULO</xMun><UF>SP</UF></enderEmit><IE>123456789</IE></emit>" +
                Item(1, "A1", "ESPECIAL DO FORNECEDOR", "2.0000", "10.00") + Item(2, "B2", "BOLACHA NOVA", "3.0000", "4.50") +
                "<total><ICMSTot><vProd>14.50</vProd><vNF>14.50</vNF></ICMSTot></total></infNFe></NFe></nfeProc>");

            var f = new global::Telas.frmEntradaNotaFiscal();
            string codigoNovo = null;
            // neither line has a product: the first is linked to the product already registered,
            // the second stays for automatic registration under the next code
            Janela.Responder<global::Telas.frmEntradaNotaFiscalQtd>(q =>
            {
                var grade = (DataGridView)Janela.Campo(q, "dtgItens");
                int coluna = ((DataGridViewColumn)Janela.Campo(q, "colProduto")).Index;
                // Row 1's product cell is read before any edit, to check what the form offers for
                // an unlinked line.
                codigoNovo = Convert.ToString(grade[coluna, 1].Value);
                grade.CurrentCell = grade[coluna, 0];
                grade.CurrentCell.Value = "9999";
                // Setting Value in code raises no CellEndEdit, so the private handler is invoked
                // by reflection with the same cell coordinates.
                q.GetType().GetMethod("dtgItens_CellEndEdit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(q, new object[] { grade, new DataGridViewCellEventArgs(coluna, 0) });
                Janela.Chama(q, "btnConfirma_Click");
            });
            Janela.Responder<global::Telas.frmEntradaNotaFiscal>(x =>
            {
                x.CarregaXML(xml);
                x.Gravar();
                x.Close();
            });
            f.ShowDialog();
            f.Dispose();

            Assert.Equal("Próximo código", codigoNovo);
            // cod_forn points into the cliente table, so the supplier is matched by its CNPJ in
            // cpf_cli.
            var nota = clsAcessoDados.executar("select nf.cod_nf from nota_fiscal nf inner join cliente c on nf.cod_forn = c.cod_cli where c.cpf_cli = '44555666000177' and nf.numero_nf = '456'");
            Assert.Equal(1, nota.Rows.Count);
            var itens = new NotaFiscal().RetornaItens(nota.Rows[0][0].ToString());
            Assert.Equal(2, itens.Rows.Count);
            // Items come back in XML order: row 0 is the linked line, and row 1 is the newly
            // registered product with its quantity of 3.
            Assert.Equal("9999", itens.Rows[0]["cod_prod"].ToString());
            var novo = produtoDAO.retornaProduto(itens.Rows[1]["cod_prod"].ToString());
            Assert.Equal("BOLACHA NOVA", novo.Desc_prod.ToUpper());
            Assert.Equal(3m, Convert.ToDecimal(itens.Rows[1]["qtd_it"]));
        }
    }
}
