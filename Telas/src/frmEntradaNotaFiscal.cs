/*
 * Turns a supplier's NF-e XML into a stored purchase entry. CarregaXML reads the header and totals
 * into fields, resolves the supplier, rejects a repeated invoice and builds one NFeEntradaItem per
 * det element, matched to products by purchase package code. abreQtd lets frmEntradaNotaFiscalQtd
 * fill missing links, and finalizaItens computes costs and fills the grid, whose price cells write
 * back into the items by row index. Gravar stores the header, then each line, then copies the XML.
 * limpa resets this state whenever a load fails or is cancelled.
 */
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Telas
{
    /// <summary>
    /// Entry of a purchase invoice from the supplier's NF-e XML: the supplier is found by its
    /// document (registered from the XML when new), each line is matched to a product through
    /// its purchase package (embalagem_compra); lines without a link or a quantity per package go
    /// to frmEntradaNotaFiscalQtd. The new cost of each product is worked out from the line
    /// (NFeEntradaItem.setCalculos), the sale price can be changed, and Gravar stores the invoice
    /// and its lines (stock in, and prices when chosen) and keeps the XML with the purchase
    /// invoices of its month. An invoice already entered (Stt 1) is only shown.
    /// </summary>
    public class frmEntradaNotaFiscal : FormCustom
    {
        /// <summary>
        /// Every element lookup uses this namespace, so elements written without it are not found
        /// and read as null.
        /// </summary>
        private static readonly XNamespace ns = "http://www.portalfiscal.inf.br/nfe";

        /// <summary>
        /// Used for the duplicate check, the package lookup, both save procedures and reading a
        /// stored invoice.
        /// </summary>
        private NotaFiscal objNotaFiscal = new NotaFiscal();
        /// <summary>
        /// Lines of the current XML in document order; grid row i always shows itens[i]. Null when
        /// no invoice is loaded.
        /// </summary>
        private List<NFeEntradaItem> itens;
        private cliente objForn;
        /// <summary>
        /// The quantity dialog, kept alive between a product search and the Shown handler that
        /// reopens it; null otherwise.
        /// </summary>
        private frmEntradaNotaFiscalQtd objQtd;
        /// <summary>
        /// Package codes recorded in the quantity dialog.
        /// </summary>
        private List<int> codigosEmb = new List<int>();
        // Set when the supplier of the last XML read had to be registered.
        private bool fornecedorNovo;
        /// <summary>
        /// Header data of the loaded XML. chave is the Id attribute with the text NFe removed.
        /// </summary>
        private string arquivoXML, chave, numero, serie;
        private DateTime dhEmi;
        /// <summary>
        /// Totals from ICMSTot; each one is 0 when its tag, or the whole total block, is absent.
        /// </summary>
        private decimal vBC, vICMS, vBCST, vST, vFCPST, vProd, vFrete, vSeg, vDesc, vIPI, vOutro, vNF;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnAbrirXML;
        private ToolStripButton btnGravar;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblFornecedor;
        private Label lblNumero;
        private Label lblEmissao;
        private Label lblChave;
        private Label lblTotais;
        private CheckBox ckbAlteraPreco;
        private DataGridViewCustom dtgItens;
        private DataGridViewTextBoxColumn colCodForn;
        private DataGridViewTextBoxColumn colDescForn;
        private DataGridViewTextBoxColumn colQtdComprada;
        private DataGridViewTextBoxColumn colUnForn;
        private DataGridViewTextBoxColumn colQtdEmb;
        private DataGridViewTextBoxColumn colQtdEntrada;
        private DataGridViewTextBoxColumn colProduto;
        private DataGridViewTextBoxColumn colDescProd;
        private DataGridViewTextBoxColumn colCustoAtual;
        private DataGridViewTextBoxColumn colCustoNovo;
        private DataGridViewTextBoxColumn colVendaAtual;
        private DataGridViewTextBoxColumn colVendaNova;
        private DataGridViewTextBoxColumn colMargem;

        public frmEntradaNotaFiscal()
        {
            InitializeComponent();
        }

        private void frmEntradaNotaFiscal_Shown(object sender, EventArgs e)
        {
            try
            {
                // Back from the product search asked for in frmEntradaNotaFiscalQtd (F2): the same
                // quantity form opens again and applies the chosen product.
                if (clsParametros.Efetuando_psq == clsParametros.Pesquisando.ProdutoEspecifico && objQtd != null)
                    abreQtd();
                else if (clsParametros.Stt == 1)
                    exibeNota(clsParametros.Codigo_pesquisado);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        #region XML
        private void btnAbrirXML_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "NF-e (*.xml)|*.xml";
                // Cancelling the file dialog leaves any invoice already loaded untouched.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    CarregaXML(dlg.FileName);
                    // Only a supplier registered by this load is announced; an exception above
                    // skips the notice.
                    if (fornecedorNovo)
                        MessageBoxHelper.ShowAviso("Fornecedor " + objForn.Nome_cli + " cadastrado com o código " + objForn.Cod_cli + ".");
                }
                catch (Exception ex)
                {
                    // A partly read XML is discarded, so Gravar stays disabled.
                    limpa();
                    MessageBoxHelper.Show(ex);
                }
            }
        }

        private static string texto(XElement pai, string nome)
        {
            // Returns null when the parent or the child element is missing.
            return pai == null ? null : (string)pai.Element(ns + nome);
        }

        private static decimal valor(XElement pai, string nome)
        {
            string t = texto(pai, nome);
            decimal v;
            // XML numbers use a dot, so the invariant culture is needed: '12.3400' gives 12.34. A
            // missing or unreadable value gives 0.
            decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out v);
            return v;
        }

        private static long ean(string t)
        {
            long v;
            // Any text that is not a whole number, or no text at all, gives 0.
            long.TryParse(t, out v);
            return v;
        }

        /// <summary>
        /// Reads the invoice (nfeProc or bare NFe) and its lines, finds or registers the supplier,
        /// refuses an invoice already entered for that supplier, number and series, links the
        /// lines to products and asks for the missing links and quantities.
        /// </summary>
        public void CarregaXML(string arquivo)
        {
            // Clears the previous invoice first. itens is assigned only after all lines are read,
            // so a failure below leaves it null and Gravar refuses to run.
            limpa();
            fornecedorNovo = false;
            XDocument doc = XDocument.Load(arquivo);
            // Descendants finds infNFe both inside nfeProc and under a bare NFe root.
            XElement inf = doc.Descendants(ns + "infNFe").FirstOrDefault();
            if (inf == null)
                throw new Exception("O arquivo não é uma NF-e!");
            XElement ide = inf.Element(ns + "ide");
            XElement emit = inf.Element(ns + "emit");
            XElement tot = inf.Element(ns + "total") == null ? null : inf.Element(ns + "total").Element(ns + "ICMSTot");

            arquivoXML = arquivo;
            chave = ((string)inf.Attribute("Id") ?? string.Empty).Replace("NFe", string.Empty);
            numero = texto(ide, "nNF");
            serie = texto(ide, "serie");
            // The issuer's clock time, as printed on the invoice.
            dhEmi = DateTimeOffset.Parse(texto(ide, "dhEmi") ?? texto(ide, "dEmi"), CultureInfo.InvariantCulture).DateTime;
            vBC = valor(tot, "vBC");
            vICMS = valor(tot, "vICMS");
            vBCST = valor(tot, "vBCST");
            vST = valor(tot, "vST");
            vFCPST = valor(tot, "vFCPST");
            vProd = valor(tot, "vProd");
            vFrete = valor(tot, "vFrete");
            vSeg = valor(tot, "vSeg");
            vDesc = valor(tot, "vDesc");
            vIPI = valor(tot, "vIPI");
            vOutro = valor(tot, "vOutro");
            vNF = valor(tot, "vNF");

            // The supplier is found or registered before the duplicate check, so a new supplier
            // stays registered even when the invoice is then refused.
            objForn = getFornecedor(emit);
            if (objNotaFiscal.RetornaCodgio(objForn.Cod_cli, numero, serie).Rows.Count > 0)
                throw new Exception("Nota fiscal " + numero + " série " + serie + " de " + objForn.Nome_cli + " já foi lançada!");

            List<NFeEntradaItem> lista = new List<NFeEntradaItem>();
            foreach (XElement det in inf.Elements(ns + "det"))
                lista.Add(getItem(det));
            if (lista.Count == 0)
                throw new Exception("Nota fiscal sem itens!");
            itens = lista;
            exibeCabecalho();

            // The quantity dialog opens when any line lacks a product or a quantity per package,
            // or its link must be confirmed every time. Otherwise the costs are computed at once.
            if (itens.Any(i => i.QPorEmbalagem == 0 || i.ObjProduto == null || i.SempreVincula))
                abreQtd();
            else
                finalizaItens();
        }

        /// <summary>
        /// The supplier with the issuer's CNPJ/CPF; a new one is registered with the issuer's
        /// data from the XML.
        /// </summary>
        private cliente getFornecedor(XElement emit)
        {
            // The issuer's CNPJ, or its CPF when there is no CNPJ, is looked up among the
            // customers.
            string documento = texto(emit, "CNPJ") ?? texto(emit, "CPF");
            cliente f = clienteDAO.selectCliente(documento);
            // The stored document must equal the XML one exactly; otherwise a new supplier is
            // inserted.
            if (f != null && f.Cpf_cli == documento)
                return f;
            XElement end = emit.Element(ns + "enderEmit");
            // The name takes the trade name when present and the legal name otherwise. IE goes to
            // Rg_cli, and the supplier is a legal entity when the document has 14 digits, as a
            // CNPJ does.
            f = new cliente()
            {
                Nome_cli = string.IsNullOrEmpty(texto(emit, "xFant")) ? texto(emit, "xNome") : texto(emit, "xFant"),
                Razao_social_cli = texto(emit, "xNome"),
                Cpf_cli = documento,
                Rg_cli = texto(emit, "IE"),
                Endereco_cli = texto(end, "xLgr"),
                Num_end_cli = texto(end, "nro"),
                Comp_cli = texto(end, "xCpl"),
                Bairro_cli = texto(end, "xBairro"),
                Cod_municipio_cli = texto(end, "cMun"),
                Cidade_cli = texto(end, "xMun"),
                Estado_cli = texto(end, "UF"),
                Cep_cli = texto(end, "CEP"),
                Tel_cli = texto(end, "fone"),
                Fornecedor = true,
                Ativo_cli = true,
                Juridica_cli = documento != null && documento.Length == 14,
            };
            clienteDAO.Insert(f);
            fornecedorNovo = true;
            return f;
        }

        /// <summary>
        /// One line of the XML. The purchase package is the line's EAN, or, without one, the
        /// supplier's code with its product code (20 characters at most). Freight and insurance of
        /// the line go into the other charges, so they enter the cost.
        /// </summary>
        private NFeEntradaItem getItem(XElement det)
        {
            XElement prod = det.Element(ns + "prod");
            XElement imposto = det.Element(ns + "imposto");
            // Missing tags give null texts and 0 values; a line without CFOP gets an empty one.
            NFeEntradaItem i = new NFeEntradaItem()
            {
                CProd = texto(prod, "cProd"),
                CEAN = ean(texto(prod, "cEAN")),
                CEANTrib = ean(texto(prod, "cEANTrib")),
                XProd = texto(prod, "xProd"),
                Ncm = texto(prod, "NCM"),
                Cest = texto(prod, "CEST"),
                Cfop = texto(prod, "CFOP") ?? string.Empty,
                UCom = texto(prod, "uCom"),
                QCom = valor(prod, "qCom"),
                VUnCom = valor(prod, "vUnCom"),
                VProd = valor(prod, "vProd"),
                UTrib = texto(prod, "uTrib"),
                QTrib = valor(prod, "qTrib"),
                VDesc = valor(prod, "vDesc"),
                VOutro = valor(prod, "vOutro") + valor(prod, "vFrete") + valor(prod, "vSeg"),
            };
            if (imposto != null)
            {
                i.setICMS(imposto.Element(ns + "ICMS"));
                i.setIPI(imposto.Element(ns + "IPI"));
            }
            // Example: with no EAN, supplier 57 and product code ABC123 give 57-ABC123, which is
            // cut to its first 20 characters when longer.
            string embalagem = i.getENAProd() > 0 ? i.getENAProd().ToString() : objForn.Cod_cli + "-" + i.CProd;
            i.CEmbalagemSistema = embalagem.Length > 20 ? embalagem.Substring(0, 20) : embalagem;

            // Only the first matching package row is used.
            DataTable dt = objNotaFiscal.RetornaEmbalgemCompra(i.CEmbalagemSistema);
            if (dt.Rows.Count > 0)
            {
                embalagem_compra emb = embalagem_compra.retornaUm(dt.Rows[0]);
                i.ObjProduto = emb.ObjProd;
                // Cadastrado marks a line whose package was already linked.
                i.Cadastrado = true;
                switch (emb.ModoVincula)
                {
                    case embalagem_compra.ModoVinculacao.Sempre:
                        // Asked again on every entry.
                        i.SempreVincula = true;
                        i.QPorEmbalagem = emb.Qtd_entrada_emb_comp;
                        break;
                    case embalagem_compra.ModoVinculacao.Fixo:
                        // The stock entry is the fixed quantity whatever was bought.
                        i.QPorEmbalagem = i.QCom == 0 ? 0 : emb.Qtd_entrada_emb_comp / i.QCom;
                        break;
                    default:
                        // Multiplica and any other mode use the stored quantity per package as it
                        // is.
                        i.QPorEmbalagem = emb.Qtd_entrada_emb_comp;
                        break;
                }
            }
            return i;
        }

        /// <summary>
        /// Shows the quantity form. F2 there closes both forms for the product search (this form
        /// waits in the back office and reopens it); closing it without confirming drops the
        /// invoice.
        /// </summary>
        private void abreQtd()
        {
            // The dialog sets continua when confirmed. Resetting it first means that closing the
            // dialog any other way counts as a cancel.
            frmEntradaNotaFiscalQtd.continua = false;
            if (objQtd == null)
                objQtd = new frmEntradaNotaFiscalQtd(itens, objForn);
            objQtd.ShowDialog();
            if (!frmEntradaNotaFiscalQtd.continua)
            {
                // Ends any pending product search state before the invoice is discarded.
                clsParametros.Pesquisando_produto_especifico = false;
                clsParametros.Efetuando_psq = clsParametros.Pesquisando.Nada;
                limpa();
                MessageBoxHelper.ShowAviso("Entrada da nota fiscal cancelada!");
                return;
            }
            if (clsParametros.Efetuando_psq == clsParametros.Pesquisando.ProdutoEspecifico)
            {
                // The dialog stays in objQtd, not disposed, for the Shown handler to reopen.
                Close();
                return;
            }
            // Read before the dialog is disposed; these codes go to the header save.
            codigosEmb = objQtd.CodigosEmb;
            objQtd.Dispose();
            objQtd = null;
            finalizaItens();
        }

        private void finalizaItens()
        {
            // Cost, sale price and margin must be worked out before exibeItens, which shows them;
            // only then can the invoice be saved.
            foreach (NFeEntradaItem i in itens)
                i.setCalculos();
            exibeItens();
            btnGravar.Enabled = true;
        }
        #endregion

        #region Exibição
        /// <summary>
        /// Resets the loaded invoice and its screen and disposes a pending quantity dialog. Gravar
        /// is disabled, so the header fields left from the old XML are not saved.
        /// </summary>
        private void limpa()
        {
            itens = null;
            objForn = null;
            codigosEmb = new List<int>();
            if (objQtd != null)
            {
                objQtd.Dispose();
                objQtd = null;
            }
            dtgItens.Rows.Clear();
            lblFornecedor.Text = lblNumero.Text = lblEmissao.Text = lblChave.Text = lblTotais.Text = string.Empty;
            btnGravar.Enabled = false;
        }

        private void exibeCabecalho()
        {
            lblFornecedor.Text = objForn.Cod_cli + " - " + objForn.Nome_cli + "  (" + util.formataCNPJ_CPF(objForn.Cpf_cli) + ")";
            lblNumero.Text = numero + " / série " + serie;
            lblEmissao.Text = dhEmi.ToString("dd/MM/yyyy HH:mm");
            lblChave.Text = chave;
            lblTotais.Text = "Produtos: " + vProd.ToString("0.00") + "   Frete: " + vFrete.ToString("0.00") + "   Seguro: " + vSeg.ToString("0.00") +
                "   Desconto: " + vDesc.ToString("0.00") + "   Outras: " + vOutro.ToString("0.00") + "   IPI: " + vIPI.ToString("0.00") +
                "   ICMS ST: " + vST.ToString("0.00") + "   Total: " + vNF.ToString("0.00");
        }

        private void exibeItens()
        {
            dtgItens.Rows.Clear();
            foreach (NFeEntradaItem i in itens)
            {
                // The description column shows the product's own description for an automatically
                // registered product and getDescricao otherwise. Costs use four decimals and
                // prices two.
                dtgItens.Rows.Add(i.CProd, i.XProd, i.QCom.ToString("0.####"), i.UCom, i.QPorEmbalagem.ToString("0.####"), i.QFinal.ToString("0.####"),
                    i.getCodigo(), i.CadastroAutomatico ? i.ObjProduto.Desc_prod : i.getDescricao(), i.ObjProduto.Preco_cst_prod.ToString("0.0000"),
                    i.Custo_novo.ToString("0.0000"), i.ObjProduto.Preco_vnd_prod.ToString("0.00"), i.Venda_nova.ToString("0.00"), i.Margem_nova.ToString("0.00"));
            }
        }

        private void dtgItens_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Also ignores edits when no invoice is loaded, as in the read-only view of a stored
            // invoice.
            if (itens == null || e.RowIndex >= itens.Count)
                return;
            NFeEntradaItem i = itens[e.RowIndex];
            object v = dtgItens.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            decimal d;
            // Text that is not a positive number keeps the previous price.
            if (v != null && decimal.TryParse(v.ToString(), out d) && d > 0)
            {
                // Only Venda Nova and Margem are editable; the other columns are read-only.
                if (e.ColumnIndex == colVendaNova.Index)
                    i.Venda_nova = d;
                else if (e.ColumnIndex == colMargem.Index)
                    i.Margem_nova = d;
            }
            // Both cells are rewritten from what the item now holds, so rejected text is replaced
            // by the kept value.
            dtgItens.Rows[e.RowIndex].Cells[colVendaNova.Index].Value = i.Venda_nova.ToString("0.00");
            dtgItens.Rows[e.RowIndex].Cells[colMargem.Index].Value = i.Margem_nova.ToString("0.00");
        }

        /// <summary>
        /// An invoice already entered, read-only.
        /// </summary>
        private void exibeNota(string cod_nf)
        {
            // An unknown code leaves the form empty.
            DataTable nota = objNotaFiscal.RetornaNota(cod_nf);
            if (nota.Rows.Count == 0)
                return;
            DataRow r = nota.Rows[0];
            // The supplier columns of the XML are not stored, so those grid cells stay empty, and
            // the key label shows the entry date instead.
            lblFornecedor.Text = r["cod_forn"] + " - " + r["nome_cli"];
            lblNumero.Text = r["numero_nf"] + " / série " + r["serie_nf"];
            lblEmissao.Text = r["dt_emissao_nf"].ToString();
            lblChave.Text = "Entrada em " + r["dt_entrada_nf"];
            lblTotais.Text = "Produtos: " + Convert.ToDecimal(r["total_prod_nf"]).ToString("0.00") + "   Desconto: " + Convert.ToDecimal(r["total_desconto_nf"]).ToString("0.00") +
                "   IPI: " + Convert.ToDecimal(r["vlr_ipi_nf"]).ToString("0.00") + "   ICMS ST: " + Convert.ToDecimal(r["vlr_icms_st_nf"]).ToString("0.00") +
                "   Total: " + Convert.ToDecimal(r["vlr_total_nf"]).ToString("0.00");
            dtgItens.Rows.Clear();
            foreach (DataRow i in objNotaFiscal.RetornaItens(cod_nf).Rows)
            {
                dtgItens.Rows.Add(string.Empty, string.Empty, Convert.ToDecimal(i["qtd_emb_it"]).ToString("0.####"), string.Empty,
                    Convert.ToDecimal(i["qtd_por_emb_it"]).ToString("0.####"), Convert.ToDecimal(i["qtd_it"]).ToString("0.####"), i["cod_prod"],
                    i["desc_final_prod"], Convert.ToDecimal(i["custo_antigo"]).ToString("0.0000"), Convert.ToDecimal(i["custo_novo"]).ToString("0.0000"),
                    Convert.ToDecimal(i["venda_antigo"]).ToString("0.00"), Convert.ToDecimal(i["venda_novo"]).ToString("0.00"), string.Empty);
            }
            // Nothing can be edited or saved in this view.
            dtgItens.ReadOnly = true;
            btnAbrirXML.Enabled = btnGravar.Enabled = ckbAlteraPreco.Enabled = false;
        }
        #endregion

        #region Gravação
        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Confirma a entrada da nota fiscal " + numero + "?", "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                Gravar();
                MessageBox.Show("Nota fiscal gravada com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Stores the header with the package links made in the quantity form, then each line
        /// (stock in with its cost; the new cost and sale price go to the product when
        /// ckbAlteraPreco is checked), and copies the XML to the purchase invoices of its month.
        /// The taxes added to the invoice total are IPI, ICMS ST and FCP ST.
        /// </summary>
        public void Gravar()
        {
            // Commits a price cell still being edited, so CellEndEdit applies it to the item
            // before saving.
            dtgItens.EndEdit();
            if (itens == null || itens.Count == 0)
                throw new Exception("Abra o XML da nota fiscal!");
            int cod_nf;
            // The header is saved first because its out cod_nf ties every line saved below. Number
            // and series must be numeric text, or Convert throws before anything is written.
            objNotaFiscal.sp_grava_NF(Convert.ToInt32(numero), Convert.ToInt32(serie), objForn.Cod_cli, vBCST, vST, vBC, vICMS, vIPI, vFrete, vSeg, vOutro,
                vProd, vIPI + vST + vFCPST, vDesc, vNF, dhEmi, out cod_nf, codigosEmb);
            foreach (NFeEntradaItem i in itens)
            {
                // The old cost and sale price are read from the product as loaded, before this
                // save changes them. The price flag is 1 when ckbAlteraPreco is checked.
                objNotaFiscal.sp_grava_item(dhEmi, cod_nf, i.ObjProduto.Cod_prod.ToString(), i.Cest, i.Ncm, objForn.Cod_cli, i.QCom, i.QPorEmbalagem, i.QFinal,
                    i.VUnCom, i.VProd, i.VBC, i.PICMS, i.VICMS, i.AlqIPI, i.VIPI, i.VDesc, ckbAlteraPreco.Checked ? 1 : 0, i.Custo_novo, i.Venda_nova,
                    i.VBCST, i.VICMSST, i.VFCPST, i.ObjProduto.Preco_cst_prod, i.ObjProduto.Preco_vnd_prod, "Entrada NF " + numero, frmLogin.ObjUltimoCliente,
                    i.VICMSDeson);
            }
            // The folder is chosen by the emission year and month in yyyyMM form, so an invoice
            // issued in March gives a name ending in 03.
            string pasta = ControlerNF.getPathEntrada(dhEmi.ToString("yyyyMM"));
            Util.DiretorioCria(pasta);
            // The copy is named by the access key plus -procNFe.xml, or by the source file name
            // when there is no key, and an existing file is overwritten. A failure here comes
            // after the invoice is already stored.
            File.Copy(arquivoXML, Path.Combine(pasta, (string.IsNullOrEmpty(chave) ? Path.GetFileNameWithoutExtension(arquivoXML) : chave) + "-procNFe.xml"), true);
            btnGravar.Enabled = false;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // Also releases a quantity dialog kept for a pending product search.
                if (objQtd != null)
                    objQtd.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gravar starts disabled and the price update box starts checked. Only the last two grid
        /// columns are editable, and rows cannot be added, deleted or sorted.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnAbrirXML = new ToolStripButton();
            this.btnGravar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.lblFornecedor = new Label();
            this.lblNumero = new Label();
            this.lblEmissao = new Label();
            this.lblChave = new Label();
            this.lblTotais = new Label();
            this.ckbAlteraPreco = new CheckBox();
            this.dtgItens = new DataGridViewCustom();
            this.colCodForn = new DataGridViewTextBoxColumn();
            this.colDescForn = new DataGridViewTextBoxColumn();
            this.colQtdComprada = new DataGridViewTextBoxColumn();
            this.colUnForn = new DataGridViewTextBoxColumn();
            this.colQtdEmb = new DataGridViewTextBoxColumn();
            this.colQtdEntrada = new DataGridViewTextBoxColumn();
            this.colProduto = new DataGridViewTextBoxColumn();
            this.colDescProd = new DataGridViewTextBoxColumn();
            this.colCustoAtual = new DataGridViewTextBoxColumn();
            this.colCustoNovo = new DataGridViewTextBoxColumn();
            this.colVendaAtual = new DataGridViewTextBoxColumn();
            this.colVendaNova = new DataGridViewTextBoxColumn();
            this.colMargem = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dtgItens).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnAbrirXML, this.btnGravar });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnAbrirXML.Name = "btnAbrirXML";
            this.btnAbrirXML.Text = "&Abrir XML";
            this.btnAbrirXML.Click += new EventHandler(btnAbrirXML_Click);
            this.btnGravar.Enabled = false;
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 52);
            this.label1.Text = "Fornecedor:";
            this.lblFornecedor.Location = new Point(90, 52);
            this.lblFornecedor.Name = "lblFornecedor";
            this.lblFornecedor.Size = new Size(460, 16);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(560, 52);
            this.label2.Text = "Número:";
            this.lblNumero.Location = new Point(620, 52);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new Size(180, 16);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 74);
            this.label3.Text = "Chave:";
            this.lblChave.Location = new Point(90, 74);
            this.lblChave.Name = "lblChave";
            this.lblChave.Size = new Size(460, 16);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(560, 74);
            this.label4.Text = "Emissão:";
            this.lblEmissao.Location = new Point(620, 74);
            this.lblEmissao.Name = "lblEmissao";
            this.lblEmissao.Size = new Size(180, 16);
            this.lblTotais.Location = new Point(12, 96);
            this.lblTotais.Name = "lblTotais";
            this.lblTotais.Size = new Size(900, 16);
            this.ckbAlteraPreco.AutoSize = true;
            this.ckbAlteraPreco.Checked = true;
            this.ckbAlteraPreco.Location = new Point(12, 118);
            this.ckbAlteraPreco.Name = "ckbAlteraPreco";
            this.ckbAlteraPreco.Text = "Atualizar custo e preço de venda dos produtos";
            this.dtgItens.AllowUserToAddRows = false;
            this.dtgItens.AllowUserToDeleteRows = false;
            this.dtgItens.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgItens.Columns.AddRange(new DataGridViewColumn[] { this.colCodForn, this.colDescForn, this.colQtdComprada, this.colUnForn, this.colQtdEmb,
                this.colQtdEntrada, this.colProduto, this.colDescProd, this.colCustoAtual, this.colCustoNovo, this.colVendaAtual, this.colVendaNova, this.colMargem });
            this.dtgItens.Location = new Point(12, 142);
            this.dtgItens.Name = "dtgItens";
            this.dtgItens.RowHeadersVisible = false;
            this.dtgItens.Size = new Size(1040, 330);
            this.dtgItens.TabIndex = 0;
            this.dtgItens.CellEndEdit += new DataGridViewCellEventHandler(dtgItens_CellEndEdit);
            setColuna(this.colCodForn, "colCodForn", "Cód. Forn.", 70, true);
            setColuna(this.colDescForn, "colDescForn", "Descrição Forn.", 180, true);
            setColuna(this.colQtdComprada, "colQtdComprada", "Qtd. Comprada", 70, true);
            setColuna(this.colUnForn, "colUnForn", "Un.", 40, true);
            setColuna(this.colQtdEmb, "colQtdEmb", "Qtd. Embalagem", 70, true);
            setColuna(this.colQtdEntrada, "colQtdEntrada", "Qtd. Entrada", 70, true);
            setColuna(this.colProduto, "colProduto", "Produto", 90, true);
            setColuna(this.colDescProd, "colDescProd", "Descrição", 180, true);
            setColuna(this.colCustoAtual, "colCustoAtual", "Custo Atual", 70, true);
            setColuna(this.colCustoNovo, "colCustoNovo", "Custo Novo", 70, true);
            setColuna(this.colVendaAtual, "colVendaAtual", "Venda Atual", 70, true);
            setColuna(this.colVendaNova, "colVendaNova", "Venda Nova", 70, false);
            setColuna(this.colMargem, "colMargem", "Margem %", 60, false);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1064, 484);
            this.Controls.AddRange(new Control[] { this.dtgItens, this.ckbAlteraPreco, this.lblTotais, this.lblEmissao, this.label4, this.lblChave, this.label3,
                this.lblNumero, this.label2, this.lblFornecedor, this.label1, this.tlsMenu });
            this.Name = "frmEntradaNotaFiscal";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Entrada de Nota Fiscal - Weltalor";
            this.Shown += new EventHandler(frmEntradaNotaFiscal_Shown);
            ((ISupportInitialize)this.dtgItens).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static void setColuna(DataGridViewTextBoxColumn coluna, string nome, string titulo, int largura, bool somenteLeitura)
        {
            coluna.Name = nome;
            coluna.HeaderText = titulo;
            coluna.Width = largura;
            coluna.ReadOnly = somenteLeitura;
            // Disabling sorting keeps grid rows in the order of itens, which CellEndEdit indexes
            // by row.
            coluna.SortMode = DataGridViewColumnSortMode.NotSortable;
        }
    }
}
