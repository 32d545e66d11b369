/*
 * Edits one payable bill and its instalments, held in objConta for every handler to share. The
 * Shown event picks what to load: a supplier coming back from the search, the calendar's
 * instalment, or the back-office choice in clsParametros. The grid is rebuilt from
 * objConta.ObjItens in list order, so a row index is always the matching list index; cell edits
 * write straight back into that list. Header fields and unpaid instalments are stored only by
 * Gravar. Paying, cancelling a payment, adding and removing an instalment act on the database at
 * once, then reload the instalments from it.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Bill to pay (conta) with its instalments (conta_itens): supplier, classification, cost
    /// centre, document, issue date and description; the instalments are generated from a total,
    /// a count and the first due date, then edited in the grid while unpaid. Opened from the
    /// back-office list with clsParametros (Stt 0 new, 1 the bill of instalment
    /// Codigo_pesquisado, 2 a copy of it), or from the calendar with the instalment's code and
    /// number. Paying an instalment opens frmContaBaixar.
    /// </summary>
    public class frmConta : FormCustom
    {
        /// <summary>
        /// The bill on screen, null until Shown loads or creates one. Every handler reads and
        /// writes this object, and the grid rows point into its ObjItens by position.
        /// </summary>
        private conta objConta;
        // Instalment code and number given by the calendar; the number is selected in the grid.
        private int codItem;
        private int parcelaSelecionada;

        private IContainer components = null;
        private ToolStrip tlsMenu;
        private ToolStripButton btnSair;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnNovo;
        private ToolStripButton btnGravar;
        private ToolStripButton btnExcluir;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnPagar;
        private ToolStripButton btnCancelarPagamento;
        private ToolStripButton btnAddParcela;
        private ToolStripButton btnExcluirParcela;
        private ToolStripLabel lblCodigo;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private TextBoxCustom txtFornecedor;
        private Label lblFornecedor;
        private Button btnFornecedor;
        private ComboBoxCustom cbClassificacao;
        private ComboBoxCustom cbCentroCusto;
        private TextBoxCustom txtDocumento;
        private DateTimePickerCustom dtEmissao;
        private TextBoxCustom txtDescricao;
        private GroupBox gbParcelas;
        private TextBoxCustom txtValorTotal;
        private NumericUpDown nudParcelas;
        private DateTimePickerCustom dtPrimeiroVencimento;
        private Button btnGerarParcelas;
        private DataGridViewCustom dtgParcelas;
        private DataGridViewTextBoxColumn colParcela;
        private DataGridViewTextBoxColumn colDocumento;
        private DataGridViewTextBoxColumn colVencimento;
        private DataGridViewTextBoxColumn colValor;
        private DataGridViewTextBoxColumn colPagamento;
        private DataGridViewTextBoxColumn colOrigem;
        private Label lblTotal;

        public frmConta()
        {
            InitializeComponent();
            // Sorting is turned off because CellEndEdit and parcelaAtual map a row index straight
            // to the same index in objConta.ObjItens. A sorted grid would edit or pay the wrong
            // instalment.
            foreach (DataGridViewColumn coluna in dtgParcelas.Columns)
                coluna.SortMode = DataGridViewColumnSortMode.NotSortable;
            List<conta_classificacao> classificacoes = contaDAO.retornaClassificacoes();
            // A blank first entry with code "0" lets the user pick no classification. exibe
            // selects 0 when the bill has none, and leTela turns code 0 back into null.
            classificacoes.Insert(0, new conta_classificacao("0", string.Empty));
            cbClassificacao.DataSource = classificacoes;
            cbClassificacao.DisplayMember = "Desc_cc";
            cbClassificacao.ValueMember = "Cod_cc";
            List<CentroCusto> centros = contaDAO.retornaCentrosCustos();
            // Same blank entry for the cost centre, matched by Id 0 in exibe and leTela.
            centros.Insert(0, new CentroCusto("0", string.Empty));
            cbCentroCusto.DataSource = centros;
            cbCentroCusto.DisplayMember = "Nome";
            cbCentroCusto.ValueMember = "Id";
        }

        /// <summary>
        /// From the calendar: the bill of instalment codItem, with instalment number parcela
        /// selected.
        /// </summary>
        public frmConta(int codItem, int parcela) : this()
        {
            // Only a codItem above 0 sends Shown down the calendar path. The chained constructor
            // has already filled both combo boxes.
            this.codItem = codItem;
            this.parcelaSelecionada = parcela;
        }

        private void frmConta_Shown(object sender, EventArgs e)
        {
            // Any failure while loading is shown in a message, and the search flag below is still
            // reset.
            try
            {
                // Back from the supplier search: the rest of the screen keeps what was typed.
                if (clsParametros.Efetuando_psq == clsParametros.Pesquisando.Fornecedor)
                {
                    // A code of "0" means nothing was picked, so the code typed earlier is looked
                    // up again.
                    if (clsParametros.Codigo_pesquisado != "0")
                        txtFornecedor.Text = clsParametros.Codigo_pesquisado;
                    // exibeFornecedor updates objConta only when a bill is already loaded.
                    exibeFornecedor();
                }
                else if (codItem > 0)
                    carrega(codItem, false);
                else
                {
                    // Stt 1 opens the bill of the instalment in Codigo_pesquisado, 2 opens a copy
                    // of it, and anything else starts a new bill.
                    switch (clsParametros.Stt)
                    {
                        case 1:
                            carrega(Convert.ToInt32(clsParametros.Codigo_pesquisado), false);
                            break;
                        case 2:
                            carrega(Convert.ToInt32(clsParametros.Codigo_pesquisado), true);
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
            // Reset after every Shown, so the next opening does not take the supplier branch
            // again.
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Nada;
        }

        #region Exibição
        private void novo()
        {
            objConta = new conta();
            objConta.Data_emissao_conta = DateTime.Today;
            inicializaForm();
            dtEmissao.Value = DateTime.Today;
            // A new bill defaults to one instalment, due a month after today.
            dtPrimeiroVencimento.Value = DateTime.Today.AddMonths(1);
            nudParcelas.Value = 1;
            lblFornecedor.Text = string.Empty;
            // Cod_conta is 0, so exibe enables the generator and disables the buttons that need a
            // saved bill.
            exibe();
        }

        /// <summary>
        /// Loads the bill of the instalment codItem. A copy keeps the data and the unpaid
        /// schedule under a new bill (code 0, instalments not paid).
        /// </summary>
        private void carrega(int codItemConta, bool copia)
        {
            // retornaConta is given an instalment code, while the instalments are then read by the
            // bill code it returns.
            objConta = contaDAO.retornaConta(codItemConta);
            objConta.ObjItens = contaDAO.retornaContaItens(objConta.Cod_conta);
            if (copia)
            {
                // Code 0 makes exibe treat the copy as a new bill. Zeroed instalment codes, no
                // payment date and no reserve leave every copied instalment unpaid and editable.
                objConta.Cod_conta = 0;
                objConta.Data_emissao_conta = DateTime.Today;
                foreach (conta_itens ci in objConta.ObjItens)
                {
                    ci.Cod_ci = 0;
                    ci.Data_pagamento_ci = DateTime.MinValue;
                    ci.ObjReserva = null;
                }
            }
            exibe();
        }

        private void exibe()
        {
            lblCodigo.Text = objConta.Cod_conta == 0 ? "Nova conta" : "Conta Nº " + objConta.Cod_conta;
            txtFornecedor.Text = objConta.ObjFornecedor == null ? string.Empty : objConta.ObjFornecedor.Cod_cli.ToString();
            lblFornecedor.Text = objConta.ObjFornecedor == null ? string.Empty : objConta.ObjFornecedor.Nome_cli;
            // 0 selects the blank entry added in the constructor.
            cbClassificacao.SelectedValue = objConta.ObjClassificacao == null ? 0 : objConta.ObjClassificacao.Cod_cc;
            cbCentroCusto.SelectedValue = objConta.ObjCentroCusto == null ? 0 : objConta.ObjCentroCusto.Id;
            txtDocumento.Text = objConta.Numero_doc_conta;
            // DateTime.MinValue marks a missing date. It is skipped because DateTimePicker rejects
            // values below its MinDate, and the picker keeps its current date instead.
            if (objConta.Data_emissao_conta != DateTime.MinValue)
                dtEmissao.Value = objConta.Data_emissao_conta;
            txtDescricao.Text = objConta.Desc_conta;
            // A saved bill keeps its schedule; instalments are then added or removed one by one.
            gbParcelas.Enabled = objConta.Cod_conta == 0;
            // These buttons act on database rows and need a saved bill (code above 0).
            btnExcluir.Enabled = btnPagar.Enabled = btnCancelarPagamento.Enabled = btnAddParcela.Enabled = btnExcluirParcela.Enabled = objConta.Cod_conta > 0;
            exibeParcelas();
        }

        private void exibeParcelas()
        {
            // The grid is rebuilt from scratch in list order every time, which keeps row index
            // equal to list index.
            dtgParcelas.Rows.Clear();
            foreach (conta_itens ci in objConta.ObjItens)
            {
                // Values go in column order: number, document, due date as dd/MM/yyyy, value with
                // two decimals, payment date, and the origin reserve's description.
                int i = dtgParcelas.Rows.Add(ci.Numero_parcela_ci, ci.Numero_ci, ci.Data_vencimento_ci.ToString("dd/MM/yyyy"), ci.Valor_ci.ToString("0.00"),
                    ci.getDataPagamentoString(), ci.ObjReserva == null ? string.Empty : ci.ObjReserva.Desc_reserva);
                // Paid instalments are kept as they are.
                dtgParcelas.Rows[i].ReadOnly = !ci.getNaoPaga();
                if (!ci.getNaoPaga())
                    dtgParcelas.Rows[i].DefaultCellStyle.BackColor = Color.LightGreen;
                // The calendar's instalment is selected and made current so that parcelaAtual
                // returns it. If several numbers match, the last one wins.
                if (ci.Numero_parcela_ci == parcelaSelecionada)
                {
                    dtgParcelas.ClearSelection();
                    dtgParcelas.Rows[i].Selected = true;
                    dtgParcelas.CurrentCell = dtgParcelas.Rows[i].Cells[colDocumento.Index];
                }
            }
            lblTotal.Text = "Total: " + objConta.getTotal().ToString("0.00");
        }

        private void exibeFornecedor()
        {
            // An empty code shows nothing, while an unknown code shows the not-found message and
            // clears the bill's supplier.
            cliente f = clienteDAO.retornaCliente(txtFornecedor.Text);
            lblFornecedor.Text = f == null ? (txtFornecedor.Text == string.Empty ? string.Empty : "Fornecedor não encontrado") : f.Nome_cli;
            if (objConta != null)
                objConta.ObjFornecedor = f;
        }
        #endregion

        #region Parcelas
        private void btnGerarParcelas_Click(object sender, EventArgs e)
        {
            try
            {
                GeraParcelas();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Splits the total in equal instalments rounded to cents, the last one taking the rest
        /// (100.00 in 3 gives 33.33, 33.33 and 33.34), due monthly from the first due date.
        /// Each instalment takes the bill's document number.
        /// </summary>
        public void GeraParcelas()
        {
            decimal total = txtValorTotal.DecimalValue;
            int n = (int)nudParcelas.Value;
            // nudParcelas has a minimum of 1 and a maximum of 360, so n is never 0 and the
            // division below is safe.
            if (total <= 0)
                throw new Exception("Valor total inválido!");
            // Math.Round uses banker's rounding by default. For example, 0.05 in 2 gives 0.025,
            // which rounds to 0.02, and the last instalment takes 0.03.
            decimal valor = Math.Round(total / n, 2);
            // The whole schedule is replaced, so any edits made in the grid are lost.
            objConta.ObjItens = new List<conta_itens>();
            for (int i = 1; i <= n; i++)
            {
                conta_itens ci = new conta_itens(i.ToString(), txtDocumento.Text, string.Empty, string.Empty, string.Empty);
                ci.Valor_ci = i == n ? total - valor * (n - 1) : valor;
                // Each date is counted from the first, not from the one before it. A first due
                // date of 31 Jan gives 28 or 29 Feb, then 31 Mar, because AddMonths clamps to the
                // end of the month.
                ci.Data_vencimento_ci = dtPrimeiroVencimento.Value.Date.AddMonths(i - 1);
                objConta.ObjItens.Add(ci);
            }
            exibeParcelas();
        }

        private void dtgParcelas_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The row index maps to the list index because the grid is unsorted and rebuilt in
            // list order.
            conta_itens ci = objConta.ObjItens[e.RowIndex];
            DataGridViewCell cell = dtgParcelas.Rows[e.RowIndex].Cells[e.ColumnIndex];
            string texto = cell.Value == null ? string.Empty : cell.Value.ToString();
            if (e.ColumnIndex == colDocumento.Index)
                ci.Numero_ci = texto;
            else if (e.ColumnIndex == colVencimento.Index)
            {
                // The exact dd/MM/yyyy format used by the grid is tried first, then any date in
                // the current culture.
                DateTime d;
                // A date that does not parse keeps the previous one.
                if (DateTime.TryParseExact(texto, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d) ||
                    DateTime.TryParse(texto, out d))
                    ci.Data_vencimento_ci = d;
            }
            else if (e.ColumnIndex == colValor.Index)
            {
                decimal v;
                // Text that does not parse, zero and negative values are ignored, and the stored
                // value stays. Parsing uses the current culture's decimal separator.
                if (decimal.TryParse(texto, out v) && v > 0)
                    ci.Valor_ci = v;
            }
            // Redrawing replaces rejected text with the stored value and refreshes the total.
            exibeParcelas();
        }

        private conta_itens parcelaAtual()
        {
            // Guards against no selection and against a row with no matching instalment in the
            // list.
            if (dtgParcelas.CurrentRow == null || dtgParcelas.CurrentRow.Index >= objConta.ObjItens.Count)
                throw new Exception("Selecione uma parcela!");
            return objConta.ObjItens[dtgParcelas.CurrentRow.Index];
        }

        private void recarregaParcelas()
        {
            // Reading from the database drops any grid edits not yet saved with Gravar.
            objConta.ObjItens = contaDAO.retornaContaItens(objConta.Cod_conta);
            exibeParcelas();
        }

        private void btnPagar_Click(object sender, EventArgs e)
        {
            try
            {
                conta_itens ci = parcelaAtual();
                if (!ci.getNaoPaga())
                    throw new Exception("Parcela já paga!");
                // The payment dialog gets the bill and the instalment's list index. The
                // instalments are reloaded after it closes, whatever happened in it.
                using (frmContaBaixar frm = new frmContaBaixar(objConta, objConta.ObjItens.IndexOf(ci)))
                    frm.ShowDialog();
                recarregaParcelas();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Undoes the payment of the selected instalment through the same procedure (cancelamento),
        /// which returns the money to the reserve it came from. Payments made from a till are not
        /// undone here.
        /// </summary>
        private void btnCancelarPagamento_Click(object sender, EventArgs e)
        {
            try
            {
                conta_itens ci = parcelaAtual();
                if (ci.getNaoPaga())
                    throw new Exception("Parcela não está paga!");
                if (!ci.getPodeCancelar())
                    throw new Exception("Pagamento feito pelo caixa não pode ser cancelado aqui!");
                if (MessageBox.Show("Cancelar o pagamento da parcela " + ci.Numero_parcela_ci + "?", "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // The first argument true sends this call down the cancelling path of baixaItem,
                // as described above.
                contaDAO.baixaItem(true, objConta, ci, 0);
                recarregaParcelas();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Adds one more instalment to a saved bill: contaDAO.insertItem inserts the next number
        /// with the last instalment's document and value, due after the same interval as between
        /// the last two (a month after a single one). The list comes from the database in due
        /// order, so the last one is the latest.
        /// </summary>
        private void btnAddParcela_Click(object sender, EventArgs e)
        {
            try
            {
                if (objConta.ObjItens.Count == 0)
                    throw new Exception("Conta sem parcelas!");
                // Reloading first hands insertItem the stored schedule in due order, not unsaved
                // grid edits. The second reload shows the new instalment.
                recarregaParcelas();
                contaDAO.insertItem(objConta);
                recarregaParcelas();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnExcluirParcela_Click(object sender, EventArgs e)
        {
            try
            {
                conta_itens ci = parcelaAtual();
                if (!ci.getNaoPaga())
                    throw new Exception("Parcela paga não pode ser excluída!");
                if (MessageBox.Show("Excluir a parcela " + ci.Numero_parcela_ci + "?", "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // The instalment is deleted by bill code and instalment number, then the list is
                // read again.
                contaDAO.deletaItem(objConta.Cod_conta, ci.Numero_parcela_ci.ToString());
                recarregaParcelas();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }
        #endregion

        #region Botões
        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnNovo_Click(object sender, EventArgs e)
        {
            // Clearing both keeps exibeParcelas from selecting the calendar's instalment in the
            // new bill.
            codItem = parcelaSelecionada = 0;
            novo();
        }

        private void btnFornecedor_Click(object sender, EventArgs e)
        {
            // The supplier list opens in the back office; the choice comes back in Shown.
            leTela();
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Fornecedor;
            Close();
        }

        private void txtFornecedor_Leave(object sender, EventArgs e)
        {
            exibeFornecedor();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                MessageBox.Show("Conta gravada com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Redisplaying after a save refreshes the code label and the buttons that need a
                // saved bill.
                exibe();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                // A bill with any paid instalment cannot be deleted.
                if (objConta.ObjItens.Any(ci => !ci.getNaoPaga()))
                    throw new Exception("Conta com parcela paga não pode ser excluída!");
                if (MessageBox.Show("Excluir a conta " + objConta.Cod_conta + "?", "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                new contaDAO().Delete(objConta.Cod_conta.ToString());
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void leTela()
        {
            conta_classificacao classificacao = cbClassificacao.SelectedItem as conta_classificacao;
            // The blank entry (code 0) and no selection both store no classification.
            objConta.ObjClassificacao = classificacao == null || classificacao.Cod_cc == 0 ? null : classificacao;
            CentroCusto centro = cbCentroCusto.SelectedItem as CentroCusto;
            objConta.ObjCentroCusto = centro == null || centro.Id == 0 ? null : centro;
            // The supplier is looked up again from the typed code. An unknown code stores null,
            // even if the label still shows a name.
            objConta.ObjFornecedor = clienteDAO.retornaCliente(txtFornecedor.Text);
            objConta.Numero_doc_conta = txtDocumento.Text;
            objConta.Data_emissao_conta = dtEmissao.Value.Date;
            objConta.Desc_conta = txtDescricao.Text;
        }

        /// <summary>
        /// Saves the bill and its unpaid instalments (contaDAO.save). A supplier or a description
        /// is required, and at least one instalment.
        /// </summary>
        public void Gravar()
        {
            // EndEdit commits a cell still being edited, which raises CellEndEdit, so its value
            // reaches objConta before saving.
            dtgParcelas.EndEdit();
            leTela();
            // At least one of supplier or description must be filled in.
            if (objConta.ObjFornecedor == null && string.IsNullOrWhiteSpace(objConta.Desc_conta))
                throw new Exception("Informe o fornecedor ou a descrição da conta!");
            if (objConta.ObjItens.Count == 0)
                throw new Exception("Gere as parcelas da conta!");
            // The stored instalment count always follows the current list, including instalments
            // added or removed in the grid.
            objConta.Numero_parcelas_conta = objConta.ObjItens.Count;
            bool nova = objConta.Cod_conta == 0;
            contaDAO.save(objConta);
            // Only a bill saved for the first time reloads its instalments from the database after
            // saving.
            if (nova)
                recarregaParcelas();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, the toolbar and the grid columns, and wires every handler. Shown,
        /// wired last, is what loads the bill.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnNovo = new ToolStripButton();
            this.btnGravar = new ToolStripButton();
            this.btnExcluir = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnPagar = new ToolStripButton();
            this.btnCancelarPagamento = new ToolStripButton();
            this.btnAddParcela = new ToolStripButton();
            this.btnExcluirParcela = new ToolStripButton();
            this.lblCodigo = new ToolStripLabel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.txtFornecedor = new TextBoxCustom();
            this.lblFornecedor = new Label();
            this.btnFornecedor = new Button();
            this.cbClassificacao = new ComboBoxCustom();
            this.cbCentroCusto = new ComboBoxCustom();
            this.txtDocumento = new TextBoxCustom();
            this.dtEmissao = new DateTimePickerCustom();
            this.txtDescricao = new TextBoxCustom();
            this.gbParcelas = new GroupBox();
            this.txtValorTotal = new TextBoxCustom();
            this.nudParcelas = new NumericUpDown();
            this.dtPrimeiroVencimento = new DateTimePickerCustom();
            this.btnGerarParcelas = new Button();
            this.dtgParcelas = new DataGridViewCustom();
            this.colParcela = new DataGridViewTextBoxColumn();
            this.colDocumento = new DataGridViewTextBoxColumn();
            this.colVencimento = new DataGridViewTextBoxColumn();
            this.colValor = new DataGridViewTextBoxColumn();
            this.colPagamento = new DataGridViewTextBoxColumn();
            this.colOrigem = new DataGridViewTextBoxColumn();
            this.lblTotal = new Label();
            ((ISupportInitialize)this.nudParcelas).BeginInit();
            ((ISupportInitialize)this.dtgParcelas).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.gbParcelas.SuspendLayout();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[] { this.btnSair, this.toolStripSeparator1, this.btnNovo, this.btnGravar, this.btnExcluir,
                this.toolStripSeparator2, this.btnPagar, this.btnCancelarPagamento, this.btnAddParcela, this.btnExcluirParcela, this.lblCodigo });
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
            this.tlsMenu.Size = new Size(704, 40);
            this.btnSair.Name = "btnSair";
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.btnNovo.Name = "btnNovo";
            this.btnNovo.Text = "&Novo";
            this.btnNovo.Click += new EventHandler(btnNovo_Click);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.btnExcluir.Name = "btnExcluir";
            this.btnExcluir.Text = "&Excluir";
            this.btnExcluir.Click += new EventHandler(btnExcluir_Click);
            this.btnPagar.Name = "btnPagar";
            this.btnPagar.Text = "&Pagar parcela";
            this.btnPagar.Click += new EventHandler(btnPagar_Click);
            this.btnCancelarPagamento.Name = "btnCancelarPagamento";
            this.btnCancelarPagamento.Text = "&Cancelar pagamento";
            this.btnCancelarPagamento.Click += new EventHandler(btnCancelarPagamento_Click);
            this.btnAddParcela.Name = "btnAddParcela";
            this.btnAddParcela.Text = "&Adicionar parcela";
            this.btnAddParcela.Click += new EventHandler(btnAddParcela_Click);
            this.btnExcluirParcela.Name = "btnExcluirParcela";
            this.btnExcluirParcela.Text = "E&xcluir parcela";
            this.btnExcluirParcela.Click += new EventHandler(btnExcluirParcela_Click);
            this.lblCodigo.Alignment = ToolStripItemAlignment.Right;
            this.lblCodigo.Name = "lblCodigo";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 56);
            this.label1.Text = "Fornecedor:";
            this.txtFornecedor.Location = new Point(100, 52);
            this.txtFornecedor.Name = "txtFornecedor";
            this.txtFornecedor.Size = new Size(70, 20);
            this.txtFornecedor.TabIndex = 0;
            this.txtFornecedor.Leave += new EventHandler(txtFornecedor_Leave);
            this.btnFornecedor.Location = new Point(174, 51);
            this.btnFornecedor.Name = "btnFornecedor";
            this.btnFornecedor.Size = new Size(26, 22);
            this.btnFornecedor.TabStop = false;
            this.btnFornecedor.Text = "...";
            this.btnFornecedor.Click += new EventHandler(btnFornecedor_Click);
            this.lblFornecedor.Location = new Point(206, 56);
            this.lblFornecedor.Name = "lblFornecedor";
            this.lblFornecedor.Size = new Size(480, 16);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 86);
            this.label2.Text = "Classificação:";
            this.cbClassificacao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbClassificacao.Location = new Point(100, 82);
            this.cbClassificacao.Name = "cbClassificacao";
            this.cbClassificacao.Size = new Size(220, 21);
            this.cbClassificacao.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(340, 86);
            this.label3.Text = "Centro de custo:";
            this.cbCentroCusto.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCentroCusto.Location = new Point(440, 82);
            this.cbCentroCusto.Name = "cbCentroCusto";
            this.cbCentroCusto.Size = new Size(246, 21);
            this.cbCentroCusto.TabIndex = 2;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 116);
            this.label4.Text = "Documento:";
            this.txtDocumento.Location = new Point(100, 112);
            this.txtDocumento.MaxLength = 45;
            this.txtDocumento.Name = "txtDocumento";
            this.txtDocumento.Size = new Size(120, 20);
            this.txtDocumento.TabIndex = 3;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(340, 116);
            this.label5.Text = "Emissão:";
            this.dtEmissao.Format = DateTimePickerFormat.Short;
            this.dtEmissao.Location = new Point(440, 112);
            this.dtEmissao.Name = "dtEmissao";
            this.dtEmissao.Size = new Size(100, 20);
            this.dtEmissao.TabIndex = 4;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 146);
            this.label6.Text = "Descrição:";
            this.txtDescricao.Location = new Point(100, 142);
            this.txtDescricao.MaxLength = 255;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new Size(586, 20);
            this.txtDescricao.TabIndex = 5;
            this.gbParcelas.Controls.AddRange(new Control[] { this.label7, this.txtValorTotal, this.label8, this.nudParcelas, this.label9, this.dtPrimeiroVencimento, this.btnGerarParcelas });
            this.gbParcelas.Location = new Point(12, 172);
            this.gbParcelas.Name = "gbParcelas";
            this.gbParcelas.Size = new Size(674, 52);
            this.gbParcelas.Text = "Gerar parcelas";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(8, 24);
            this.label7.Text = "Valor total:";
            this.txtValorTotal.DecimalConverte = true;
            this.txtValorTotal.DecimalFormat = "0.00";
            this.txtValorTotal.Location = new Point(76, 20);
            this.txtValorTotal.Name = "txtValorTotal";
            this.txtValorTotal.Size = new Size(90, 20);
            this.txtValorTotal.TabIndex = 0;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(180, 24);
            this.label8.Text = "Parcelas:";
            this.nudParcelas.Location = new Point(236, 20);
            this.nudParcelas.Maximum = 360;
            this.nudParcelas.Minimum = 1;
            this.nudParcelas.Name = "nudParcelas";
            this.nudParcelas.Size = new Size(50, 20);
            this.nudParcelas.TabIndex = 1;
            this.nudParcelas.Value = 1;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(300, 24);
            this.label9.Text = "1º vencimento:";
            this.dtPrimeiroVencimento.Format = DateTimePickerFormat.Short;
            this.dtPrimeiroVencimento.Location = new Point(390, 20);
            this.dtPrimeiroVencimento.Name = "dtPrimeiroVencimento";
            this.dtPrimeiroVencimento.Size = new Size(100, 20);
            this.dtPrimeiroVencimento.TabIndex = 2;
            this.btnGerarParcelas.Location = new Point(510, 18);
            this.btnGerarParcelas.Name = "btnGerarParcelas";
            this.btnGerarParcelas.Size = new Size(100, 23);
            this.btnGerarParcelas.TabIndex = 3;
            this.btnGerarParcelas.Text = "Gerar";
            this.btnGerarParcelas.Click += new EventHandler(btnGerarParcelas_Click);
            this.dtgParcelas.AllowUserToAddRows = false;
            this.dtgParcelas.AllowUserToDeleteRows = false;
            this.dtgParcelas.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgParcelas.Columns.AddRange(new DataGridViewColumn[] { this.colParcela, this.colDocumento, this.colVencimento, this.colValor, this.colPagamento, this.colOrigem });
            this.dtgParcelas.Location = new Point(12, 232);
            this.dtgParcelas.MultiSelect = false;
            this.dtgParcelas.Name = "dtgParcelas";
            this.dtgParcelas.RowHeadersVisible = false;
            this.dtgParcelas.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgParcelas.Size = new Size(674, 200);
            this.dtgParcelas.TabIndex = 6;
            this.dtgParcelas.CellEndEdit += new DataGridViewCellEventHandler(dtgParcelas_CellEndEdit);
            this.colParcela.HeaderText = "Parcela";
            this.colParcela.Name = "colParcela";
            this.colParcela.ReadOnly = true;
            this.colParcela.Width = 60;
            this.colDocumento.HeaderText = "Documento";
            this.colDocumento.Name = "colDocumento";
            this.colDocumento.Width = 130;
            this.colVencimento.HeaderText = "Vencimento";
            this.colVencimento.Name = "colVencimento";
            this.colVencimento.Width = 100;
            this.colValor.HeaderText = "Valor";
            this.colValor.Name = "colValor";
            this.colValor.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colValor.Width = 100;
            this.colPagamento.HeaderText = "Pagamento";
            this.colPagamento.Name = "colPagamento";
            this.colPagamento.ReadOnly = true;
            this.colPagamento.Width = 100;
            this.colOrigem.HeaderText = "Origem";
            this.colOrigem.Name = "colOrigem";
            this.colOrigem.ReadOnly = true;
            this.colOrigem.Width = 160;
            this.lblTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblTotal.Location = new Point(486, 438);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(200, 18);
            this.lblTotal.TextAlign = ContentAlignment.MiddleRight;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(704, 464);
            this.Controls.AddRange(new Control[] { this.lblTotal, this.dtgParcelas, this.gbParcelas, this.txtDescricao, this.label6, this.dtEmissao, this.label5,
                this.txtDocumento, this.label4, this.cbCentroCusto, this.label3, this.cbClassificacao, this.label2, this.lblFornecedor, this.btnFornecedor,
                this.txtFornecedor, this.label1, this.tlsMenu });
            this.Name = "frmConta";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Contas a Pagar - Weltalor";
            this.Shown += new EventHandler(frmConta_Shown);
            ((ISupportInitialize)this.nudParcelas).EndInit();
            ((ISupportInitialize)this.dtgParcelas).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.gbParcelas.ResumeLayout(false);
            this.gbParcelas.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
