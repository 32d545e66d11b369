/*
 * Edits, saves and sends NF-e invoices, or lists and handles pending NFC-e receipts, depending on
 * the flag passed to the constructor. In NF-e mode one nfe object is shared by every method: exibe
 * copies it to the controls, and leTela copies the controls back. Every action that saves,
 * recalculates or sends calls leTela first, and exibe refreshes the screen afterwards. The Shown
 * handler chooses a new, loaded or copied invoice from clsParametros, or takes back the customer
 * picked in a search started by the "..." button. In NFC-e mode the grid is loaded from nfceDAO,
 * and each action builds a ControlerNFCe for the series of the selected row.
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
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Electronic invoices. For NF-e (model 55) it is the invoice itself: identification,
    /// recipient, products (taxes per item in frmNotaFiscalEletronicaICMS), totals, freight,
    /// payment and additional data, saved while in typing (nfeDAO.save) and sent, queried or
    /// cancelled through ControlerNFe. Opened from the back-office list with clsParametros (Stt 0
    /// new, 1 the invoice numbered Codigo_pesquisado, 2 a copy under the next number). With nfce
    /// it lists the consumer receipts (model 65) still pending with the authority, plus the one
    /// chosen in the list, and resends them, resolves one or cancels one through
    /// ControlerNFCe.
    /// </summary>
    public class frmNotaFiscalEletronica : FormCustom
    {
        /// <summary>
        /// Each entry has the form "code - description". codigo() takes the code before the first
        /// space, and leTela takes the description after the first hyphen.
        /// </summary>
        private static readonly string[] PAGAMENTOS = { "01 - Dinheiro", "02 - Cheque", "03 - Cartão de Crédito", "04 - Cartão de Débito", "05 - Crédito Loja",
            "15 - Boleto Bancário", "17 - PIX", "90 - Sem pagamento", "99 - Outros" };

        /// <summary>
        /// This value is set once in the constructor and decides which controls are visible and
        /// which branch each shared button takes.
        /// </summary>
        private bool nfce;
        /// <summary>
        /// This is the NF-e being edited. It is replaced by novo or carrega, and every other NF-e
        /// method reads or changes it in place.
        /// </summary>
        private nfe objNFe;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnNovo;
        private ToolStripButton btnGravar;
        private ToolStripButton btnTransmitir;
        private ToolStripButton btnConsultar;
        private ToolStripButton btnCancelar;
        private ToolStripButton btnCartaCorrecao;
        private ToolStripButton btnAtualizar;
        private ToolStripButton btnReenviarPendentes;
        private ToolStripLabel lblStatus;
        private Panel panelNFe;
        private Label lblNumero;
        private TextBoxCustom txtSerie;
        private DateTimePickerCustom dtEmissao;
        private DateTimePickerCustom dtSaida;
        private ComboBoxCustom cbTipo;
        private ComboBoxCustom cbFinalidade;
        private TextBoxCustom txtNatOp;
        private ComboBoxCustom cbDestino;
        private CheckBox ckbConsumidorFinal;
        private ComboBoxCustom cbPresenca;
        private TextBoxCustom txtRefNFe;
        private TextBoxCustom txtDestinatario;
        private Button btnDestinatario;
        private Label lblDestinatario;
        private ComboBoxCustom cbIEDest;
        private TextBoxCustom txtProduto;
        private TextBoxCustom txtQtd;
        private TextBoxCustom txtValorUnit;
        private TextBoxCustom txtCFOP;
        private Button btnAdicionar;
        private Button btnRemover;
        private Button btnImpostos;
        private DataGridViewCustom dtgItens;
        private TextBoxCustom txtDesconto;
        private TextBoxCustom txtFrete;
        private TextBoxCustom txtSeguro;
        private TextBoxCustom txtOutras;
        private ComboBoxCustom cbModFrete;
        private TextBoxCustom txtVolumes;
        private ComboBoxCustom cbPagamento;
        private TextBoxCustom txtInfo;
        private Label lblTotal;
        private DataGridViewCustom dtgNFCe;

        public frmNotaFiscalEletronica(bool nfce)
        {
            InitializeComponent();
            this.nfce = nfce;
            // The NF-e panel and the NFC-e grid share the same area of the form; only one of them
            // is visible in each mode.
            panelNFe.Visible = btnNovo.Visible = btnGravar.Visible = btnTransmitir.Visible = btnCartaCorrecao.Visible = !nfce;
            dtgNFCe.Visible = btnAtualizar.Visible = btnReenviarPendentes.Visible = nfce;
            btnCancelar.Text = nfce ? "&Cancelar NFCe" : "&Cancelar NFe";
            btnConsultar.Text = nfce ? "&Resolver" : "C&onsultar";
            Text = nfce ? "NFCe - Weltalor" : "NFe - Weltalor";
            // The combos are filled only for NF-e, since they sit inside panelNFe, which is hidden
            // in NFC-e mode.
            if (!nfce)
            {
                cbTipo.Items.AddRange(new object[] { "0 - Entrada", "1 - Saída" });
                cbFinalidade.Items.AddRange(new object[] { "1 - Normal", "2 - Complementar", "3 - Ajuste", "4 - Devolução" });
                cbDestino.Items.AddRange(new object[] { "1 - Interna", "2 - Interestadual", "3 - Exterior" });
                cbPresenca.Items.AddRange(new object[] { "0 - Não se aplica", "1 - Presencial", "2 - Internet", "3 - Teleatendimento", "4 - Entrega a domicílio", "9 - Outros" });
                cbIEDest.Items.AddRange(new object[] { "1 - Contribuinte ICMS", "2 - Contribuinte isento", "9 - Não contribuinte" });
                cbModFrete.Items.AddRange(new object[] { "0 - Emitente", "1 - Destinatário", "2 - Terceiros", "3 - Próprio remetente", "4 - Próprio destinatário", "9 - Sem frete" });
                cbPagamento.Items.AddRange(PAGAMENTOS);
            }
        }

        private void frmNotaFiscalEletronica_Shown(object sender, EventArgs e)
        {
            try
            {
                // Efetuando_psq is checked before Stt, so a return from the customer search keeps
                // the invoice already on the form instead of loading a new one.
                if (nfce)
                    CarregaNFCe();
                else if (clsParametros.Efetuando_psq == clsParametros.Pesquisando.Cliente)
                {
                    // Back from the customer search; everything else was kept on the form.
                    if (clsParametros.Codigo_pesquisado != "0")
                        txtDestinatario.Text = clsParametros.Codigo_pesquisado;
                    // setDestinatario also runs when the search returned "0", so the recipient is
                    // looked up again from whatever text is in the box.
                    setDestinatario();
                }
                else
                {
                    switch (clsParametros.Stt)
                    {
                        case 1:
                            carrega(clsParametros.Codigo_pesquisado, false);
                            break;
                        case 2:
                            carrega(clsParametros.Codigo_pesquisado, true);
                            break;
                        default:
                            novo();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            // The search flag is cleared even when loading fails, so the next Shown does not treat
            // the form as a return from the customer search.
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Nada;
        }

        private static string codigo(ComboBox cb)
        {
            // Example: "2 - Interestadual" gives "2". An empty combo gives an empty string.
            return cb.Text.Split(' ')[0];
        }

        /// <summary>
        /// This selects the first item whose code matches. With no match the current selection is
        /// left unchanged, so a code missing from the list keeps the previous value on screen.
        /// </summary>
        private static void selecionaCodigo(ComboBox cb, string codigo)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (cb.Items[i].ToString().Split(' ')[0] == codigo)
                {
                    cb.SelectedIndex = i;
                    return;
                }
            }
        }

        #region NF-e
        /// <summary>
        /// A sale in typing under the next number and the last series used, issued by the store,
        /// to a final consumer in person, payment in cash.
        /// </summary>
        private void novo()
        {
            // The second argument is 0 and the store configuration is passed as the issuer.
            objNFe = new nfe(Configuracao.objUser, 0);
            // The first field is a random eight-digit number; Random.Next excludes the upper
            // bound, so it ranges from 10000000 to 99999998.
            objNFe.ObjIdent = new NFeIdent(new Random().Next(10000000, 99999999).ToString(), "VENDA",
                "55", nfeDAO.Serie(), nfeDAO.ProximoNumero(), DateTime.Now, DateTime.Now, "1", "1", "1", "1", "1", "1",
                string.Empty, string.Empty, string.Empty, string.Empty);
            // The transport object must exist, because exibe and leTela read ModFrete and QVol
            // from it without a null check.
            objNFe.ObjTransp = new transp() { ModFrete = 9 };
            objNFe.Identificador_ie_dest_nfe = "9";
            objNFe.Status = NFeStatus.Digitacao;
            objNFe.PagamentosPipe = string.Empty;
            txtDestinatario.Text = string.Empty;
            exibe();
        }

        /// <summary>
        /// The invoice numbered numero; a copy goes back to typing under the next number, without
        /// key, protocol, correction or cancellation.
        /// </summary>
        private void carrega(string numero, bool copia)
        {
            // The loaded invoice gets the current store configuration as its issuer, replacing
            // whatever was stored with it.
            objNFe = nfeDAO.retornaNFe(numero);
            objNFe.ObjForn = Configuracao.objUser;
            if (copia)
            {
                // A zero code is what exibe uses to keep Consultar disabled until the copy is
                // saved.
                objNFe.Cod_nfe = 0;
                objNFe.ObjIdent.NNF = nfeDAO.ProximoNumero();
                objNFe.ObjIdent.DhEmi = objNFe.ObjIdent.DhSaiEnt = DateTime.Now;
                objNFe.ObjIdent.ChaveAcesso = objNFe.ObjIdent.NProt = objNFe.Carta_correcao_nfe = objNFe.Cancelamento_nfe = string.Empty;
                objNFe.Sequencia_cc_nfe = 0;
                objNFe.Status = NFeStatus.Digitacao;
            }
            // setEstado runs before exibe so the recipient's state is already attached when items
            // and totals are shown.
            setEstado();
            exibe();
        }

        /// <summary>
        /// Only an invoice without protocol or cancellation can still be changed.
        /// </summary>
        private bool emDigitacao()
        {
            return string.IsNullOrEmpty(objNFe.ObjIdent.NProt) && string.IsNullOrEmpty(objNFe.Cancelamento_nfe);
        }

        private void exibe()
        {
            NFeIdent ide = objNFe.ObjIdent;
            lblNumero.Text = "Nº " + ide.NNF;
            txtSerie.Text = ide.Serie;
            // A date never set comes back as DateTime.MinValue, which the picker is given as the
            // current time instead.
            dtEmissao.Value = ide.DhEmi == DateTime.MinValue ? DateTime.Now : ide.DhEmi;
            dtSaida.Value = ide.DhSaiEnt == DateTime.MinValue ? DateTime.Now : ide.DhSaiEnt;
            selecionaCodigo(cbTipo, ide.TpNF);
            selecionaCodigo(cbFinalidade, ide.FinNFe);
            txtNatOp.Text = ide.NatOp;
            selecionaCodigo(cbDestino, ide.IdDest);
            ckbConsumidorFinal.Checked = ide.IndFinal == "1";
            selecionaCodigo(cbPresenca, ide.IndPres);
            txtRefNFe.Text = ide.RefNFe;
            if (objNFe.ObjDest != null)
                txtDestinatario.Text = objNFe.ObjDest.Cod_cli.ToString();
            lblDestinatario.Text = objNFe.ObjDest == null ? string.Empty : objNFe.ObjDest.Nome_cli + " - " + objNFe.ObjDest.Cidade_cli + "/" + objNFe.ObjDest.Estado_cli;
            selecionaCodigo(cbIEDest, objNFe.Identificador_ie_dest_nfe);
            txtDesconto.Text = objNFe.Desconto_nfe.ToString("0.00");
            txtFrete.Text = objNFe.Frete_nfe.ToString("0.00");
            txtSeguro.Text = objNFe.Seguro_nfe.ToString("0.00");
            txtOutras.Text = objNFe.Outras_despesas_nfe.ToString("0.00");
            selecionaCodigo(cbModFrete, objNFe.ObjTransp.ModFrete.ToString());
            txtVolumes.Text = objNFe.ObjTransp.QVol.ToString();
            // Only the first payment is shown, and "01" is selected when there is none.
            List<nfePagamento> pagamentos = objNFe.Pagamentos ?? new List<nfePagamento>();
            selecionaCodigo(cbPagamento, pagamentos.Count > 0 ? pagamentos[0].TPag : "01");
            txtInfo.Text = objNFe.Info_add_nfe;
            lblStatus.Text = objNFe.Status + (string.IsNullOrEmpty(objNFe.ObjIdent.ChaveAcesso) ? string.Empty : "  " + objNFe.ObjIdent.ChaveAcesso) +
                (string.IsNullOrEmpty(objNFe.Msg) ? string.Empty : "  " + objNFe.Msg);
            bool digitacao = emDigitacao();
            // An invoice with a protocol or a cancellation is read-only on screen: the whole panel
            // and the Save and Send buttons are disabled.
            panelNFe.Enabled = btnGravar.Enabled = btnTransmitir.Enabled = digitacao;
            btnCancelar.Enabled = btnCartaCorrecao.Enabled = objNFe.Status == NFeStatus.Autorizada;
            // Consultar needs the invoice saved (code above 0) and an access key.
            btnConsultar.Enabled = objNFe.Cod_nfe > 0 && !string.IsNullOrEmpty(objNFe.ObjIdent.ChaveAcesso);
            exibeItens();
        }

        private void exibeItens()
        {
            // The grid is rebuilt in ObjItems order, so a row index is also the item's index;
            // itemAtual depends on this.
            dtgItens.Rows.Clear();
            foreach (itemNFe i in objNFe.ObjItems)
            {
                dtgItens.Rows.Add(i.CodigoProd, i.Desc_prod, i.ObjFisco.ObjNCM.Codigo, i.getCFOP(), i.Unidade_it, i.Qtd_it.ToString("0.####"),
                    i.Valor_venda_it.ToString("0.00"), i.Total_bruto_it.ToString("0.00"), i.ObjFisco.ObjICMS.CST);
            }
            lblTotal.Text = "Total da NFe: " + objNFe.getTotalNFe().ToString("0.00");
        }

        /// <summary>
        /// The recipient's state (by UF) goes to the invoice, so the items' ICMS uses its rates.
        /// </summary>
        private void setEstado()
        {
            // The state is reset first, so a recipient without UF, or with a UF not found, never
            // keeps the previous recipient's state.
            objNFe.ObjEstado = null;
            if (objNFe.ObjDest == null || string.IsNullOrEmpty(objNFe.ObjDest.Estado_cli))
                return;
            // This is a linear scan over every state row, matching UF case-insensitively and
            // stopping at the first match.
            foreach (DataRow row in new estadoDAO().Select(string.Empty, string.Empty, string.Empty).Rows)
            {
                if (row["UF"].ToString().Equals(objNFe.ObjDest.Estado_cli, StringComparison.OrdinalIgnoreCase))
                {
                    objNFe.ObjEstado = estadoDAO.retornaEstadoID(row["Codigo"].ToString());
                    break;
                }
            }
        }

        private void setDestinatario()
        {
            cliente c = clienteDAO.retornaCliente(txtDestinatario.Text);
            objNFe.ObjDest = c;
            if (c != null)
            {
                // The recipient is given an empty title list, which Gravar later passes to
                // nfeDAO.save.
                c.ObjTitulos = new List<titulo>();
                // A recipient in another state makes the operation interstate.
                selecionaCodigo(cbDestino, c.Estado_cli == "EX" ? "3" : objNFe.estadosDiferenes() ? "2" : "1");
                // "1" (ICMS payer) is chosen only for a legal entity with Rg_cli filled; everyone
                // else gets "9".
                selecionaCodigo(cbIEDest, !string.IsNullOrEmpty(c.Rg_cli) && c.Juridica_cli ? "1" : "9");
                ckbConsumidorFinal.Checked = !c.Juridica_cli;
            }
            // After the new state is set, every item's ICMS is given it, so items added before the
            // recipient follow the new state.
            setEstado();
            foreach (itemNFe i in objNFe.ObjItems)
                i.ObjFisco.ObjICMS.setEstado(objNFe.ObjEstado);
            // "Destinatário não encontrado" appears only when a code was typed; an empty box just
            // clears the label.
            lblDestinatario.Text = c == null ? (txtDestinatario.Text == string.Empty ? string.Empty : "Destinatário não encontrado") : c.Nome_cli + " - " + c.Cidade_cli + "/" + c.Estado_cli;
        }

        private void txtDestinatario_Leave(object sender, EventArgs e)
        {
            setDestinatario();
        }

        private void btnDestinatario_Click(object sender, EventArgs e)
        {
            // The screen is read into objNFe before the form closes, so typed values survive the
            // trip to the customer search.
            leTela();
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Cliente;
            Close();
        }

        private void txtProduto_Leave(object sender, EventArgs e)
        {
            produto p = txtProduto.Text == string.Empty ? null : produtoDAO.retornaProduto(txtProduto.Text);
            // The sale price is filled only when the unit value is still zero, so a price typed
            // before leaving the product box is kept.
            if (p != null && txtValorUnit.DecimalValue == 0)
                txtValorUnit.Text = p.Preco_vnd_prod.ToString("0.00");
        }

        private void btnAdicionar_Click(object sender, EventArgs e)
        {
            try
            {
                AdicionaItem();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Adds the product typed with its quantity and unit price (the sale price when empty);
        /// a CFOP typed replaces the product's for this item.
        /// </summary>
        public void AdicionaItem()
        {
            produto p = produtoDAO.retornaProduto(txtProduto.Text);
            if (p == null)
                throw new Exception("Produto não encontrado!");
            decimal qtd = txtQtd.DecimalValue;
            if (qtd <= 0)
                throw new Exception("Quantidade inválida!");
            // Example: an empty unit value with a sale price of 12,90 makes the item cost 12,90
            // each.
            decimal valor = txtValorUnit.DecimalValue > 0 ? txtValorUnit.DecimalValue : p.Preco_vnd_prod;
            // IdDest is copied from the combo before the item is built, ahead of the
            // operacaoInterestadual() argument it receives.
            objNFe.ObjIdent.IdDest = codigo(cbDestino);
            // An empty CFOP box passes null, so the item keeps its product's CFOP.
            itemNFe i = new itemNFe(p, null, p.Desc_final_prod, qtd, valor, null, txtCFOP.Text.Trim() == string.Empty ? null : txtCFOP.Text.Trim(), objNFe.operacaoInterestadual());
            objNFe.Add(i);
            // Taxes are recalculated for the whole invoice after every addition, not only for the
            // new item.
            objNFe.calculaImpostos();
            txtProduto.Clear();
            // The quantity goes back to 1 and the value is cleared, ready for the next product.
            txtQtd.Text = "1";
            txtValorUnit.Clear();
            exibeItens();
            txtProduto.Focus();
        }

        private itemNFe itemAtual()
        {
            // The index check guards against a current row outside ObjItems, which would throw in
            // the indexer below.
            if (dtgItens.CurrentRow == null || dtgItens.CurrentRow.Index >= objNFe.ObjItems.Count)
                throw new Exception("Selecione um item!");
            return objNFe.ObjItems[dtgItens.CurrentRow.Index];
        }

        private void btnRemover_Click(object sender, EventArgs e)
        {
            try
            {
                objNFe.Remove(itemAtual());
                objNFe.calculaImpostos();
                exibeItens();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnImpostos_Click(object sender, EventArgs e)
        {
            try
            {
                // The screen is read and taxes recalculated first, so the tax dialog starts from
                // the values now typed.
                leTela();
                objNFe.calculaImpostos();
                new frmNotaFiscalEletronicaICMS(objNFe, itemAtual()).ShowDialog();
                // The grid is refreshed after the dialog closes, because the dialog may have
                // changed the item's CST or values.
                exibeItens();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Copies the screen into the invoice; the payment is one entry of the chosen kind for
        /// the invoice total.
        /// </summary>
        private void leTela()
        {
            NFeIdent ide = objNFe.ObjIdent;
            // IntegerValue is used, so a non-numeric series is stored as its integer reading.
            ide.Serie = txtSerie.IntegerValue.ToString();
            ide.DhEmi = dtEmissao.Value;
            ide.DhSaiEnt = dtSaida.Value;
            ide.TpNF = codigo(cbTipo);
            ide.FinNFe = codigo(cbFinalidade);
            ide.NatOp = txtNatOp.Text.Trim();
            ide.IdDest = codigo(cbDestino);
            ide.IndFinal = ckbConsumidorFinal.Checked ? "1" : "0";
            ide.IndPres = codigo(cbPresenca);
            // Spaces are removed so a key pasted in groups is stored as one run of digits.
            ide.RefNFe = txtRefNFe.Text.Replace(" ", string.Empty);
            objNFe.Identificador_ie_dest_nfe = codigo(cbIEDest);
            objNFe.Desconto_nfe = txtDesconto.DecimalValue;
            objNFe.Frete_nfe = txtFrete.DecimalValue;
            objNFe.Seguro_nfe = txtSeguro.DecimalValue;
            objNFe.Outras_despesas_nfe = txtOutras.DecimalValue;
            int modFrete;
            // If the code cannot be parsed, TryParse leaves modFrete at 0, which is the same code
            // as "0 - Emitente".
            int.TryParse(codigo(cbModFrete), out modFrete);
            objNFe.ObjTransp.ModFrete = modFrete;
            objNFe.ObjTransp.QVol = txtVolumes.IntegerValue;
            objNFe.Info_add_nfe = txtInfo.Text;
            string tPag = codigo(cbPagamento);
            // Example: "90 - Sem pagamento" gives "90;0;Sem pagamento"; any other kind carries the
            // invoice total as its amount.
            objNFe.PagamentosPipe = tPag + ";" + (tPag == "90" ? 0 : objNFe.getTotalNFe()).ToString() + ";" + cbPagamento.Text.Substring(cbPagamento.Text.IndexOf('-') + 1).Trim();
        }

        private void btnNovo_Click(object sender, EventArgs e)
        {
            novo();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                exibe();
                MessageBox.Show("NFe gravada com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Saves the invoice in typing with its items and taxes recalculated (nfeDAO.save).
        /// </summary>
        public void Gravar()
        {
            // This check comes before leTela, so a locked invoice is never overwritten from the
            // screen.
            if (!emDigitacao())
                throw new Exception("NFe " + objNFe.Status + " não pode ser alterada!");
            leTela();
            if (string.IsNullOrEmpty(objNFe.ObjIdent.NatOp))
                throw new Exception("Informe a natureza da operação!");
            if (objNFe.ObjDest == null)
                throw new Exception("Informe o destinatário!");
            if (objNFe.ObjItems.Count == 0)
                throw new Exception("Informe os produtos da NFe!");
            // Taxes are recalculated only after all the checks pass.
            objNFe.calculaImpostos();
            // The payment follows the recalculated total.
            leTela();
            // The last argument is false.
            nfeDAO.save(objNFe, objNFe.ObjDest.ObjTitulos ?? new List<titulo>(), false);
        }

        private void btnTransmitir_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an explicit Yes continues; closing the question box also cancels.
                if (MessageBox.Show("Transmitir a NFe " + objNFe.ObjIdent.NNF + "?", "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                Cursor = Cursors.WaitCursor;
                Transmite();
                MessageBox.Show("NFe autorizada!\r\n" + objNFe.Msg, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                // exibe runs in finally, so a rejected transmission still shows the new status and
                // message in the status label.
                Cursor = Cursors.Default;
                exibe();
            }
        }

        /// <summary>
        /// Saves, then issues the invoice with the authority (ControlerNFe.EmiteNFe).
        /// </summary>
        public void Transmite()
        {
            Gravar();
            // The send happens only if Gravar did not throw, so an invalid invoice never reaches
            // the authority.
            new ControlerNFe().EmiteNFe(objNFe);
        }

        private void btnConsultar_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The same button means "Resolver" for NFC-e and "Consultar" for NF-e, as set in
                // the constructor.
                if (nfce)
                    ResolveNFCe();
                else
                {
                    ControlerNFe ctrl = new ControlerNFe();
                    ctrl.ResolveDocumento(objNFe);
                    MessageBoxHelper.ShowAviso(ctrl.MensagemStatus);
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                // The screen is reloaded even after an error, so any status the authority changed
                // is shown.
                if (nfce)
                    CarregaNFCe();
                else
                    exibe();
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            using (frmCapturaInfo frm = new frmCapturaInfo("Justificativa do cancelamento"))
            {
                frm.ShowDialog();
                // A dialog closed without confirming does nothing and touches no cursor or screen.
                if (!frm.Confirma)
                    return;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    Cancela(frm.Texto);
                    MessageBoxHelper.ShowAviso("Cancelamento autorizado!");
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.Show(ex);
                }
                finally
                {
                    Cursor = Cursors.Default;
                    if (nfce)
                        CarregaNFCe();
                    else
                        exibe();
                }
            }
        }

        /// <summary>
        /// Cancels the authorized invoice (or, with nfce, the receipt selected in the list) with
        /// the justification, which the authority wants with 15 to 255 characters.
        /// </summary>
        public void Cancela(string justificativa)
        {
            // Null is treated as empty and the text is trimmed before it is counted; for example,
            // a 20-character reason padded with spaces still passes.
            justificativa = (justificativa ?? string.Empty).Trim();
            if (justificativa.Length < 15 || justificativa.Length > 255)
                throw new Exception("A justificativa deve ter entre 15 e 255 caracteres!");
            if (nfce)
            {
                DataGridViewRow row = nfceSelecionada();
                // A controller is built for the series of the selected row, and the receipt is
                // then loaded by the row's ID.
                ControlerNFCe ctrl = getControlerNFCe(Convert.ToInt32(row.Cells["Serie"].Value));
                ctrl.CancelaNFe(ctrl.retornaNFe(row.Cells["ID"].Value.ToString()), justificativa);
            }
            else
            {
                // The same rule is enforced on screen by exibe, which enables Cancel only for an
                // authorized NF-e.
                if (objNFe.Status != NFeStatus.Autorizada)
                    throw new Exception("Somente NFe autorizada pode ser cancelada!");
                new ControlerNFe().CancelaNFe(objNFe, justificativa);
            }
        }

        private void btnCartaCorrecao_Click(object sender, EventArgs e)
        {
            using (frmCapturaInfo frm = new frmCapturaInfo("Correção"))
            {
                frm.ShowDialog();
                if (!frm.Confirma)
                    return;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    CartaCorrecao(frm.Texto);
                    MessageBoxHelper.ShowAviso("Carta de correção registrada!");
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.Show(ex);
                }
                finally
                {
                    Cursor = Cursors.Default;
                    exibe();
                }
            }
        }

        /// <summary>
        /// Sends the correction letter of the authorized invoice (ControlerNFe.CartaCorrecaoNFe),
        /// then writes the CC-e (frmRelatorio, report 6) and opens it; returns its file.
        /// </summary>
        public string CartaCorrecao(string correcao)
        {
            if (objNFe.Status != NFeStatus.Autorizada)
                throw new Exception("Somente NFe autorizada pode receber carta de correção!");
            // Null is sent as an empty correction; its length is not checked here.
            new ControlerNFe().CartaCorrecaoNFe(objNFe, (correcao ?? string.Empty).Trim());
            using (frmRelatorio relat = new frmRelatorio(objNFe))
            {
                // The report is produced and opened before the using block disposes the report
                // form; only its file path is returned.
                relat.set_iCommand_Execute();
                Util.Abre(relat.get_iCommand_FilePath());
                return relat.get_iCommand_FilePath();
            }
        }
        #endregion

        #region NFC-e
        private static ControlerNFCe getControlerNFCe(int serie)
        {
            // ControlerNFCeNuvem is chosen when caixa_nfce_nuvem is set; both are used through the
            // ControlerNFCe type.
            return Configuracao.caixa_nfce_nuvem ? new ControlerNFCeNuvem(serie) : new ControlerNFCe(serie);
        }

        /// <summary>
        /// Receipts not yet authorized, cancelled or voided, and the one chosen in the back-office
        /// list (Stt 1), newest first.
        /// </summary>
        public void CarregaNFCe()
        {
            int id = 0;
            // Only Stt 1 brings a chosen receipt; otherwise id stays 0, as it also does when the
            // code is not a number.
            if (clsParametros.Stt == 1)
                int.TryParse(clsParametros.Codigo_pesquisado, out id);
            dtgNFCe.DataSource = new nfceDAO().Select(" WHERE nf.status not in ('Autorizada', 'Cancelada', 'Inutilizada') OR nf.id = " + id, string.Empty, string.Empty);
            // The receipt chosen in the back-office list becomes the current row, so Resolver and
            // Cancel act on it straight away.
            foreach (DataGridViewRow row in dtgNFCe.Rows)
            {
                if (row.Cells["ID"].Value.ToString() == id.ToString())
                {
                    dtgNFCe.CurrentCell = row.Cells[0];
                    break;
                }
            }
            // The count uses the same three statuses as the query, so an authorized receipt shown
            // only because it was chosen is not counted as pending.
            lblStatus.Text = "Pendentes: " + dtgNFCe.Rows.Cast<DataGridViewRow>().Count(pendente);
            // Resending is allowed whenever the grid has rows, even if every one of them is the
            // chosen, non-pending receipt.
            btnReenviarPendentes.Enabled = dtgNFCe.Rows.Count > 0;
        }

        private static bool pendente(DataGridViewRow row)
        {
            // These three names must stay the same as in the WHERE clause of CarregaNFCe.
            string status = row.Cells["Status"].Value.ToString();
            return status != "Autorizada" && status != "Cancelada" && status != "Inutilizada";
        }

        private DataGridViewRow nfceSelecionada()
        {
            // With no current row, the caller's action stops with a message.
            if (dtgNFCe.CurrentRow == null)
                throw new Exception("Selecione uma NFCe!");
            return dtgNFCe.CurrentRow;
        }

        private void btnAtualizar_Click(object sender, EventArgs e)
        {
            try
            {
                CarregaNFCe();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnReenviarPendentes_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ReenviaPendentes();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                CarregaNFCe();
            }
        }

        /// <summary>
        /// Resends the pending receipts of every series in the list (ControlerNFCe.EnviaPendentes);
        /// the result of each one is written on its row.
        /// </summary>
        public void ReenviaPendentes()
        {
            // Example: pending rows of series 1, 1 and 2 lead to two EnviaPendentes calls, one for
            // series 1 and one for series 2.
            List<int> series = dtgNFCe.Rows.Cast<DataGridViewRow>().Where(pendente).Select(r => Convert.ToInt32(r.Cells["Serie"].Value)).Distinct().ToList();
            foreach (int serie in series)
                getControlerNFCe(serie).EnviaPendentes();
        }

        /// <summary>
        /// Resolves the selected receipt with the authority (send, query or void according to its
        /// status).
        /// </summary>
        public void ResolveNFCe()
        {
            DataGridViewRow row = nfceSelecionada();
            ControlerNFCe ctrl = getControlerNFCe(Convert.ToInt32(row.Cells["Serie"].Value));
            ctrl.ResolveDocumento(ctrl.retornaNFe(row.Cells["ID"].Value.ToString()));
        }

        private void dtgNFCe_SelectionChanged(object sender, EventArgs e)
        {
            if (dtgNFCe.CurrentRow == null)
                return;
            string status = dtgNFCe.CurrentRow.Cells["Status"].Value.ToString();
            // Cancel is enabled for Autorizada or Arquivado, compared with the enum names as text.
            btnCancelar.Enabled = status == NFeStatus.Autorizada.ToString() || status == NFeStatus.Arquivado.ToString();
        }
        #endregion

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// y + 4 lowers the label to line up with a text box or combo whose top is at y; for
        /// example, "Série:" at (140, 8) is placed at (140, 12).
        /// </summary>
        private static Label rotulo(string texto, int x, int y)
        {
            return new Label() { AutoSize = true, Location = new Point(x, y + 4), Text = texto };
        }

        /// <summary>
        /// Both modes are built here. The constructor then hides panelNFe or dtgNFCe, and the
        /// buttons of the other mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnNovo = new ToolStripButton();
            this.btnGravar = new ToolStripButton();
            this.btnTransmitir = new ToolStripButton();
            this.btnConsultar = new ToolStripButton();
            this.btnCancelar = new ToolStripButton();
            this.btnCartaCorrecao = new ToolStripButton();
            this.btnAtualizar = new ToolStripButton();
            this.btnReenviarPendentes = new ToolStripButton();
            this.lblStatus = new ToolStripLabel();
            this.panelNFe = new Panel();
            this.lblNumero = new Label();
            this.txtSerie = new TextBoxCustom();
            this.dtEmissao = new DateTimePickerCustom();
            this.dtSaida = new DateTimePickerCustom();
            this.cbTipo = new ComboBoxCustom();
            this.cbFinalidade = new ComboBoxCustom();
            this.txtNatOp = new TextBoxCustom();
            this.cbDestino = new ComboBoxCustom();
            this.ckbConsumidorFinal = new CheckBox();
            this.cbPresenca = new ComboBoxCustom();
            this.txtRefNFe = new TextBoxCustom();
            this.txtDestinatario = new TextBoxCustom();
            this.btnDestinatario = new Button();
            this.lblDestinatario = new Label();
            this.cbIEDest = new ComboBoxCustom();
            this.txtProduto = new TextBoxCustom();
            this.txtQtd = new TextBoxCustom();
            this.txtValorUnit = new TextBoxCustom();
            this.txtCFOP = new TextBoxCustom();
            this.btnAdicionar = new Button();
            this.btnRemover = new Button();
            this.btnImpostos = new Button();
            this.dtgItens = new DataGridViewCustom();
            this.txtDesconto = new TextBoxCustom();
            this.txtFrete = new TextBoxCustom();
            this.txtSeguro = new TextBoxCustom();
            this.txtOutras = new TextBoxCustom();
            this.cbModFrete = new ComboBoxCustom();
            this.txtVolumes = new TextBoxCustom();
            this.cbPagamento = new ComboBoxCustom();
            this.txtInfo = new TextBoxCustom();
            this.lblTotal = new Label();
            this.dtgNFCe = new DataGridViewCustom();
            ((ISupportInitialize)this.dtgItens).BeginInit();
            ((ISupportInitialize)this.dtgNFCe).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.panelNFe.SuspendLayout();
            this.SuspendLayout();

            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnNovo, this.btnGravar, this.btnTransmitir,
                this.btnConsultar, this.btnCancelar, this.btnCartaCorrecao, this.btnAtualizar, this.btnReenviarPendentes, this.lblStatus });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnNovo.Name = "btnNovo";
            this.btnNovo.Text = "&Novo";
            this.btnNovo.Click += new EventHandler(btnNovo_Click);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.btnTransmitir.Name = "btnTransmitir";
            this.btnTransmitir.Text = "&Transmitir";
            this.btnTransmitir.Click += new EventHandler(btnTransmitir_Click);
            this.btnConsultar.Name = "btnConsultar";
            this.btnConsultar.Click += new EventHandler(btnConsultar_Click);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Enabled = false;
            this.btnCancelar.Click += new EventHandler(btnCancelar_Click);
            this.btnCartaCorrecao.Name = "btnCartaCorrecao";
            this.btnCartaCorrecao.Text = "Carta de Corr&eção";
            this.btnCartaCorrecao.Enabled = false;
            this.btnCartaCorrecao.Click += new EventHandler(btnCartaCorrecao_Click);
            this.btnAtualizar.Name = "btnAtualizar";
            this.btnAtualizar.Text = "&Atualizar";
            this.btnAtualizar.Click += new EventHandler(btnAtualizar_Click);
            this.btnReenviarPendentes.Name = "btnReenviarPendentes";
            this.btnReenviarPendentes.Text = "Reen&viar pendentes";
            this.btnReenviarPendentes.Click += new EventHandler(btnReenviarPendentes_Click);
            this.lblStatus.Alignment = ToolStripItemAlignment.Right;
            this.lblStatus.Name = "lblStatus";

            this.panelNFe.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelNFe.Location = new Point(0, 44);
            this.panelNFe.Name = "panelNFe";
            this.panelNFe.Size = new Size(984, 560);
            this.lblNumero.Font = new Font(this.Font.FontFamily, 10f, FontStyle.Bold);
            this.lblNumero.Location = new Point(12, 8);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new Size(120, 20);
            this.txtSerie.Location = new Point(176, 8);
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Size = new Size(40, 20);
            this.dtEmissao.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtEmissao.Format = DateTimePickerFormat.Custom;
            this.dtEmissao.Location = new Point(286, 8);
            this.dtEmissao.Name = "dtEmissao";
            this.dtEmissao.Size = new Size(130, 20);
            this.dtSaida.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtSaida.Format = DateTimePickerFormat.Custom;
            this.dtSaida.Location = new Point(466, 8);
            this.dtSaida.Name = "dtSaida";
            this.dtSaida.Size = new Size(130, 20);
            this.cbTipo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTipo.Location = new Point(640, 8);
            this.cbTipo.Name = "cbTipo";
            this.cbTipo.Size = new Size(110, 21);
            this.cbFinalidade.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFinalidade.Location = new Point(836, 8);
            this.cbFinalidade.Name = "cbFinalidade";
            this.cbFinalidade.Size = new Size(136, 21);
            this.txtNatOp.Location = new Point(126, 38);
            this.txtNatOp.MaxLength = 60;
            this.txtNatOp.Name = "txtNatOp";
            this.txtNatOp.Size = new Size(220, 20);
            this.cbDestino.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDestino.Location = new Point(400, 38);
            this.cbDestino.Name = "cbDestino";
            this.cbDestino.Size = new Size(130, 21);
            this.ckbConsumidorFinal.AutoSize = true;
            this.ckbConsumidorFinal.Location = new Point(544, 40);
            this.ckbConsumidorFinal.Name = "ckbConsumidorFinal";
            this.ckbConsumidorFinal.Text = "Consumidor final";
            this.cbPresenca.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPresenca.Location = new Point(720, 38);
            this.cbPresenca.Name = "cbPresenca";
            this.cbPresenca.Size = new Size(160, 21);
            this.txtRefNFe.Location = new Point(126, 68);
            this.txtRefNFe.MaxLength = 54;
            this.txtRefNFe.Name = "txtRefNFe";
            this.txtRefNFe.Size = new Size(330, 20);
            this.txtDestinatario.Location = new Point(126, 98);
            this.txtDestinatario.Name = "txtDestinatario";
            this.txtDestinatario.Size = new Size(70, 20);
            this.txtDestinatario.Leave += new EventHandler(txtDestinatario_Leave);
            this.btnDestinatario.Location = new Point(200, 97);
            this.btnDestinatario.Name = "btnDestinatario";
            this.btnDestinatario.Size = new Size(26, 22);
            this.btnDestinatario.TabStop = false;
            this.btnDestinatario.Text = "...";
            this.btnDestinatario.Click += new EventHandler(btnDestinatario_Click);
            this.lblDestinatario.Location = new Point(232, 102);
            this.lblDestinatario.Name = "lblDestinatario";
            this.lblDestinatario.Size = new Size(440, 16);
            this.cbIEDest.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbIEDest.Location = new Point(760, 98);
            this.cbIEDest.Name = "cbIEDest";
            this.cbIEDest.Size = new Size(170, 21);
            this.txtProduto.Location = new Point(126, 132);
            this.txtProduto.Name = "txtProduto";
            this.txtProduto.Size = new Size(110, 20);
            this.txtProduto.Leave += new EventHandler(txtProduto_Leave);
            this.txtQtd.DecimalConverte = true;
            this.txtQtd.DecimalFormat = "0.####";
            this.txtQtd.Location = new Point(280, 132);
            this.txtQtd.Name = "txtQtd";
            this.txtQtd.Size = new Size(60, 20);
            this.txtQtd.Text = "1";
            this.txtValorUnit.DecimalConverte = true;
            this.txtValorUnit.DecimalFormat = "0.00";
            this.txtValorUnit.Location = new Point(410, 132);
            this.txtValorUnit.Name = "txtValorUnit";
            this.txtValorUnit.Size = new Size(80, 20);
            this.txtCFOP.Location = new Point(536, 132);
            this.txtCFOP.MaxLength = 4;
            this.txtCFOP.Name = "txtCFOP";
            this.txtCFOP.Size = new Size(50, 20);
            this.btnAdicionar.Location = new Point(600, 130);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new Size(80, 23);
            this.btnAdicionar.Text = "Adicionar";
            this.btnAdicionar.Click += new EventHandler(btnAdicionar_Click);
            this.btnRemover.Location = new Point(686, 130);
            this.btnRemover.Name = "btnRemover";
            this.btnRemover.Size = new Size(80, 23);
            this.btnRemover.Text = "Remover";
            this.btnRemover.Click += new EventHandler(btnRemover_Click);
            this.btnImpostos.Location = new Point(772, 130);
            this.btnImpostos.Name = "btnImpostos";
            this.btnImpostos.Size = new Size(100, 23);
            this.btnImpostos.Text = "Impostos do item";
            this.btnImpostos.Click += new EventHandler(btnImpostos_Click);
            this.dtgItens.AllowUserToAddRows = false;
            this.dtgItens.AllowUserToDeleteRows = false;
            this.dtgItens.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgItens.Columns.Add("colCodigo", "Código");
            this.dtgItens.Columns.Add("colDescricao", "Descrição");
            this.dtgItens.Columns.Add("colNCM", "NCM");
            this.dtgItens.Columns.Add("colCFOP", "CFOP");
            this.dtgItens.Columns.Add("colUn", "Un.");
            this.dtgItens.Columns.Add("colQtd", "Qtd.");
            this.dtgItens.Columns.Add("colValorUnit", "Vlr. Unit.");
            this.dtgItens.Columns.Add("colTotal", "Total");
            this.dtgItens.Columns.Add("colCST", "CST");
            this.dtgItens.Columns[1].Width = 300;
            this.dtgItens.Location = new Point(12, 160);
            this.dtgItens.MultiSelect = false;
            this.dtgItens.Name = "dtgItens";
            this.dtgItens.ReadOnly = true;
            this.dtgItens.RowHeadersVisible = false;
            this.dtgItens.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgItens.Size = new Size(960, 240);
            this.dtgItens.CellDoubleClick += delegate { btnImpostos_Click(null, EventArgs.Empty); };
            foreach (TextBoxCustom t in new[] { this.txtDesconto, this.txtFrete, this.txtSeguro, this.txtOutras })
            {
                t.DecimalConverte = true;
                t.DecimalFormat = "0.00";
                t.Size = new Size(80, 20);
                t.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            }
            this.txtDesconto.Location = new Point(80, 410);
            this.txtDesconto.Name = "txtDesconto";
            this.txtFrete.Location = new Point(210, 410);
            this.txtFrete.Name = "txtFrete";
            this.txtSeguro.Location = new Point(340, 410);
            this.txtSeguro.Name = "txtSeguro";
            this.txtOutras.Location = new Point(470, 410);
            this.txtOutras.Name = "txtOutras";
            this.cbModFrete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cbModFrete.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbModFrete.Location = new Point(80, 440);
            this.cbModFrete.Name = "cbModFrete";
            this.cbModFrete.Size = new Size(150, 21);
            this.txtVolumes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtVolumes.Location = new Point(290, 440);
            this.txtVolumes.Name = "txtVolumes";
            this.txtVolumes.Size = new Size(50, 20);
            this.cbPagamento.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cbPagamento.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPagamento.Location = new Point(420, 440);
            this.cbPagamento.Name = "cbPagamento";
            this.cbPagamento.Size = new Size(170, 21);
            this.txtInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtInfo.Location = new Point(80, 470);
            this.txtInfo.MaxLength = 5000;
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new Size(892, 50);
            this.lblTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblTotal.Font = new Font(this.Font.FontFamily, 10f, FontStyle.Bold);
            this.lblTotal.Location = new Point(672, 410);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(300, 20);
            this.lblTotal.TextAlign = ContentAlignment.MiddleRight;
            this.panelNFe.Controls.AddRange(new Control[] {
                this.lblNumero, rotulo("Série:", 140, 8), this.txtSerie, rotulo("Emissão:", 232, 8), this.dtEmissao, rotulo("Saída:", 428, 8), this.dtSaida,
                rotulo("Tipo:", 606, 8), this.cbTipo, rotulo("Finalidade:", 770, 8), this.cbFinalidade,
                rotulo("Natureza operação:", 12, 38), this.txtNatOp, rotulo("Destino:", 352, 38), this.cbDestino, this.ckbConsumidorFinal,
                rotulo("Presença:", 664, 38), this.cbPresenca,
                rotulo("Chave referenciada:", 12, 68), this.txtRefNFe,
                rotulo("Destinatário:", 12, 98), this.txtDestinatario, this.btnDestinatario, this.lblDestinatario, rotulo("IE:", 736, 98), this.cbIEDest,
                rotulo("Produto:", 12, 132), this.txtProduto, rotulo("Qtd.:", 246, 132), this.txtQtd, rotulo("Vlr. unit.:", 350, 132), this.txtValorUnit,
                rotulo("CFOP:", 498, 132), this.txtCFOP, this.btnAdicionar, this.btnRemover, this.btnImpostos,
                this.dtgItens,
                this.txtDesconto, this.txtFrete, this.txtSeguro, this.txtOutras, this.lblTotal,
                this.cbModFrete, this.txtVolumes, this.cbPagamento,
                this.txtInfo });
            foreach (Control c in new Control[] {
                rotulo("Desconto:", 12, 410), rotulo("Frete:", 170, 410), rotulo("Seguro:", 294, 410), rotulo("Outras:", 424, 410),
                rotulo("Frete por:", 12, 440), rotulo("Volumes:", 238, 440), rotulo("Pagamento:", 352, 440), rotulo("Info. adic.:", 12, 470) })
            {
                c.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                this.panelNFe.Controls.Add(c);
            }

            this.dtgNFCe.AllowUserToAddRows = false;
            this.dtgNFCe.AllowUserToDeleteRows = false;
            this.dtgNFCe.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgNFCe.Location = new Point(12, 48);
            this.dtgNFCe.MultiSelect = false;
            this.dtgNFCe.Name = "dtgNFCe";
            this.dtgNFCe.ReadOnly = true;
            this.dtgNFCe.RowHeadersVisible = false;
            this.dtgNFCe.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgNFCe.Size = new Size(960, 550);
            this.dtgNFCe.SelectionChanged += new EventHandler(dtgNFCe_SelectionChanged);

            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 610);
            this.Controls.Add(this.panelNFe);
            this.Controls.Add(this.dtgNFCe);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmNotaFiscalEletronica";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "NFe - Weltalor";
            this.Shown += new EventHandler(frmNotaFiscalEletronica_Shown);
            ((ISupportInitialize)this.dtgItens).EndInit();
            ((ISupportInitialize)this.dtgNFCe).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.panelNFe.ResumeLayout(false);
            this.panelNFe.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
