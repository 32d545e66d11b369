/*
 * The constructor ties the form to the controller and builds the fixed layout. OnShown then has
 * the subclass draw every pad, attaches the handlers with ligaBotoes, and starts the controller
 * and the one-second timer. From then on input flows one way: keys, pad buttons and dialogs call
 * setters on objPDV or objCaixa, the controller changes phase and notifies its observers, and
 * atualizar redraws for that phase, then refreshes the header and shows pending errors and
 * messages. Most objCaixa calls sit behind isCaixa or in buttons wired only when it holds. The
 * nested frmEntrada and frmPerguntas are the modal prompts the phases open.
 */
using AcessoBD;
using BLL;
using BrightIdeasSoftware;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelasComuns;
using static BLL.privilegios;

namespace Caixa
{
    /// <summary>
    /// Point-of-sale window, the view (iObservador) of a CTRL.ControlerPDVTeclado: a
    /// ControlerCaixa at a cashier (isCaixa), taking payments and closing sales, or the plain
    /// controller at an order-taking station. The left holds the tab, its items (payments
    /// included) and the entry box; Enter sends what was typed to the controller (setDigitacao),
    /// typing searches products (setDigitacaoProduto), and atualizar shows the phase the controller
    /// reports. The keypads are Panels drawn by the subclass (desenhaTeclado*) and shown one at a
    /// time in splitContainer4.Panel2; the subclass makes the buttons and this form gives them
    /// their handlers. Layout: splitContainer5 = [splitContainer1 = [splitContainer4 = list | pad]
    /// over the bottom buttons] | right-hand column.
    /// </summary>
    public abstract class frmPDV : FormCustom, iObservador
    {
        #region Variaveis
        /// <summary>
        /// The controller this form observes; every user action ends in a call on it.
        /// </summary>
        protected ControlerPDVTeclado objPDV;
        protected ControlerCaixa objCaixa;
        /// <summary>
        /// Product search popup tied to the entry box. atualizar replaces it with the instance
        /// ConsProd.Show returns, and OnFormClosed closes whichever one is current.
        /// </summary>
        protected ConsProd objCP;

        /// <summary>
        /// Cell size of the pad grid: calculaDimencoes sets it and setBtnLayout reads it, so a pad
        /// must be measured before its buttons are placed.
        /// </summary>
        protected int btnW;
        protected int btnH;
        /// <summary>
        /// Gap between pad buttons, also used as the splitter width of the three containers.
        /// </summary>
        protected int margem = 4;
        protected Color btnColorImutavel = Color.FromArgb(51, 51, 51);
        protected Color corTecladoSelecionadoFundo = Color.FromArgb(255, 192, 0);
        protected Font btnFont = new Font("Segoe UI", 12F, FontStyle.Bold);

        /// <summary>
        /// Ticks every second into the controller's timer_Tick once the form is shown; it is
        /// stopped while leaving.
        /// </summary>
        private Timer objTimer;
        /// <summary>
        /// Set just before the Close that sair decides on, so OnFormClosing lets that close through
        /// instead of sending it back to the controller.
        /// </summary>
        private bool fechando;
        /// <summary>
        /// True while code empties the entry box, so txtDigitacao_TextChanged does not send the
        /// empty text to the controller as a product search.
        /// </summary>
        private bool limpandoDigitacao;
        /// <summary>
        /// Kept so a second press shows the same window again instead of opening a new one.
        /// </summary>
        private Integrador.frmIntegrador objFrmIntegrador;
        /// <summary>
        /// Filled by desenhaBotoesFechamento; atualizaBotoesFechamento reads each button's Valor to
        /// decide whether it is visible.
        /// </summary>
        private readonly List<ButtonPDV> btnsFechamento = new List<ButtonPDV>();
        #endregion

        #region Componentes
        protected SplitContainer splitContainer1;
        protected SplitContainer splitContainer4;
        protected SplitContainer splitContainer5;
        protected ObjectListView lstObjItens;
        protected OLVColumn olvColumn1;
        protected OLVColumn olvItem;
        protected OLVColumn olvDescricao;
        protected OLVColumn olvQtd;
        protected OLVColumn olvVlrUnit;
        protected OLVColumn olvVlrTotal;
        /// <summary>
        /// The single entry box: typing, the pads' keys and Enter all pass through it.
        /// </summary>
        protected TextBoxDelay txtDigitacao;
        protected Label lblComanda;
        protected Label lblCliente;
        protected Label lblProduto;
        protected Label lblTotal;

        protected Panel panelTecladoNumerico;
        protected Panel panelTecladoFuncoes;
        protected Panel panelTecladoFuncoes2;
        protected Panel panelTecladoPagamentos;
        protected Panel panelMovimentosComPedido;
        protected Panel panelMovimentosSemPedido;
        protected Panel panelClassificacaoConta;
        protected Panel panelTabelasPreco;
        protected Panel panelFechamento;

        // Right-hand column and bottom row
        protected ButtonPDV btnComandasAbertas2;
        protected ButtonPDV btnFuncoes;
        protected ButtonPDV btnMudaTeclados;
        protected ButtonPDV btnMoedaF9;
        protected ButtonPDV btnPagamentos;
        protected ButtonPDV btnDeleta;
        protected ButtonPDV btnFim;
        protected ButtonPDV btnTrazComanda;
        protected ButtonPDV btnDescontoItem;
        protected ButtonPDV btnImprimeTotal;
        protected ButtonPDV btnMudaPagamentos;
        protected ButtonPDV btnPedidosPagos;
        // Functions
        protected ButtonPDV btnComandasAbertas;
        protected ButtonPDV btnDelivry;
        protected ButtonPDV btnTabelasPreco;
        protected ButtonPDV btnMudaPrecoUnitario;
        protected ButtonPDV btnEtiqueta;
        protected ButtonPDV btnViagem;
        protected ButtonPDV btnOrcamentoResgatar;
        protected ButtonPDV btnOrcamento;
        protected ButtonPDV btnDescontoTotal;
        protected ButtonPDV btnAbreGaveta;
        protected ButtonPDV btnTEFGerencial;
        protected ButtonPDV btnServicoGarcon;
        protected ButtonPDV btnDivideConta;
        protected ButtonPDV btnMovimentos;
        protected ButtonPDV btnDescontoPreconfigurado;
        protected ButtonPDV btnTroca;
        protected ButtonPDV btnMudaTabelasQtd;
        protected ButtonPDV btnEntregador;
        protected ButtonPDV btnServicoReinicia;
        // Numeric pad, products and price tables
        protected ButtonPDV btnBackspace;
        protected ButtonPDV btnClear;
        protected ButtonPDV btnEnter;
        protected ButtonPDV btnPesquisa;
        protected ButtonPDV btnLugar;
        protected ButtonPDV btnSabores;
        protected ButtonPDV btnIntegrador;
        protected ButtonPDV btnTab1;
        protected ButtonPDV btnTab2;
        protected ButtonPDV btnTab3;
        protected ButtonPDV btnTab4;
        // Closing
        protected ButtonPDV btnLeft;
        protected ButtonPDV btnRight;
        #endregion

        protected frmPDV(ControlerPDVTeclado objPDV)
        {
            this.objPDV = objPDV;
            InitializeComponent();
            // The font size is set on the decoration types themselves, so it holds for every list
            // that draws item and payment rows.
            decorationItem.FontSize = 12F;
            decorationPagamento.FontSize = 12F;
            // Built now over the entry box; atualizar shows it only in the description-search
            // phases and hides it elsewhere.
            objCP = new ConsProd(txtDigitacao, false, null);
            // Registered before the window has a handle; notifications raised before then are
            // dropped by the check at the top of atualizar.
            objPDV.adicionaObservador(this);
            // The TEF prompts go through the common TEF window, as the kiosk joins them.
            if (objPDV is ControlerCaixa caixa && caixa.getTEF())
                caixa.setSiTEF_EventHandler_Iterativo(frmTEFIterativo.getEventHandler());
        }

        #region Layout (the subclass draws the pads)
        /// <summary>
        /// OnShown calls this before any desenha method, so the pads are drawn on panels already
        /// sized.
        /// </summary>
        protected abstract void ajustaTamanhos();
        protected abstract void desenhaTecladoImutavel();
        protected abstract void desenhaTecladoNumerico();
        protected abstract void desenhaTecladoProdutos();
        protected abstract void desenhaTecladoFuncoes();
        protected abstract void desenhaTecladoFuncoes2();
        protected abstract void desenhaTecladoTabelaPreco();
        protected abstract void desenhaTecladoFechamento();
        protected abstract void desenhaTecladoPagamentos();
        protected abstract void desenhaTecladoMovimentos();
        protected abstract void desenhaTecladoClassificacaoConta();
        protected abstract void cantoSuperiorEsquerdo();
        /// <summary>
        /// Puts the given pad into the pad area; exibeTecladoSuperior wraps it so the entry box
        /// gets the focus back.
        /// </summary>
        protected abstract void substituiTecladoSuperior(Control panel);
        /// <summary>
        /// Brings back the default pad; most buttons call it first so a functions pad does not stay
        /// up while they act.
        /// </summary>
        protected abstract void exibePanelPadrao();
        protected abstract void exibeProdutos(bool visible);
        protected abstract void exibeFechamento(bool visible);
        /// <summary>
        /// Called after an item or add-on is sold, once the list, selection and product label are
        /// updated.
        /// </summary>
        protected abstract void telaItemVendido();

        /// <summary>
        /// The pads are drawn once the window has its final (maximised) size, after the subclass
        /// constructors have set what they need; then the controller starts.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Sizes come first, because every draw call below lays out buttons on the measured
            // panels.
            ajustaTamanhos();
            desenhaTecladoImutavel();
            desenhaTecladoNumerico();
            desenhaTecladoProdutos();
            desenhaTecladoFuncoes();
            desenhaTecladoFuncoes2();
            desenhaTecladoTabelaPreco();
            // The closing, payment, movement and account-classification pads are drawn only at a
            // cashier.
            if (isCaixa())
            {
                desenhaTecladoFechamento();
                desenhaTecladoPagamentos();
                desenhaTecladoMovimentos();
                desenhaTecladoClassificacaoConta();
            }
            // Only now do the pad buttons exist, so handlers and captions can be attached to them.
            ligaBotoes();
            cantoSuperiorEsquerdo();
            exibePanelPadrao();
            // The controller starts only after every pad is in place, so its first notification
            // finds a complete screen.
            objPDV.setInicializa();
            // Idle ticks begin together with the controller.
            objTimer.Start();
            focaDigitacao();
        }

        protected bool isCaixa()
        {
            return objPDV is ControlerCaixa;
        }

        /// <summary>
        /// Shows a pad in the pad area and gives the entry box the focus back.
        /// </summary>
        protected void exibeTecladoSuperior(Control panel)
        {
            substituiTecladoSuperior(panel);
            focaDigitacao();
        }

        /// <summary>
        /// Button size for quantidade buttons in colunas columns filling the panel, at least six rows
        /// high so a short list keeps the pads' usual height.
        /// </summary>
        protected void calculaDimencoes(int quantidade, int colunas, Panel panel)
        {
            // Example: 20 buttons in 4 columns need 5 rows, which is raised to 6, so a 600-pixel
            // panel gives 100-pixel rows. Zero or negative columns count as one.
            int linhas = Math.Max(6, (int)Math.Ceiling(quantidade / (double)Math.Max(1, colunas)));
            btnW = panel.Width / Math.Max(1, colunas);
            btnH = panel.Height / linhas;
        }

        /// <summary>
        /// Puts the button in cell i of a grid of colunas columns (0 = one column) with cells of
        /// btnW x btnH, margem apart, in the fixed keys' colours.
        /// </summary>
        protected void setBtnLayout(ButtonPDV btn, string texto, int colunas, int i)
        {
            // Example with 3 columns and margem 4: cell 7 is row 2, column 1, so it goes to (btnW
            // + 2, 2 * btnH + 2).
            int n = colunas <= 0 ? 1 : colunas;
            btn.Location = new Point((i % n) * btnW + margem / 2, (i / n) * btnH + margem / 2);
            // Each button is margem narrower and shorter than its cell, which leaves margem
            // between neighbours; a size never drops below 1 pixel.
            btn.Size = new Size(Math.Max(1, btnW - margem), Math.Max(1, btnH - margem));
            btn.Text = texto;
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.BackColor = btnColorImutavel;
            btn.ForeColor = Color.White;
            btn.Font = btnFont;
            btn.TabStop = false;
            // A tapped key must not keep the focus: the entry box takes what is typed next.
            btn.Click -= btnDevolveFoco_Click;
            btn.Click += btnDevolveFoco_Click;
        }

        private void btnDevolveFoco_Click(object sender, EventArgs e)
        {
            focaDigitacao();
        }

        /// <summary>
        /// The entry box takes the focus with the caret after what was typed, which stays.
        /// </summary>
        private void focaDigitacao()
        {
            // Does nothing when the box already has the focus, so the caret and any selection stay
            // where they are.
            if (txtDigitacao.Focused)
                return;
            txtDigitacao.Focus();
            // The caret goes to the end with nothing selected, so the next key from a pad is
            // appended.
            txtDigitacao.Select(txtDigitacao.TextLength, 0);
        }

        protected void setBtnImage(ButtonPDV btn, Image imagem)
        {
            btn.Image = imagem;
            btn.ImageAlign = ContentAlignment.MiddleCenter;
        }

        protected ButtonPDVTouch constroiBtn(string texto, object valor, int colunas, int i)
        {
            ButtonPDVTouch btn = new ButtonPDVTouch();
            // Valor carries the button's payload: keys to send, a closing type, a currency or a
            // table number, read back by the matching handler.
            btn.Valor = valor;
            setBtnLayout(btn, texto, colunas, i);
            btn.EncontraFonte = true;
            return btn;
        }

        protected ButtonPDVTouch constroiBtn(string texto, object valor, int colunas, int i, Panel panel)
        {
            ButtonPDVTouch btn = constroiBtn(texto, valor, colunas, i);
            panel.Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// A key of the pads: keys is typed into the entry box as the keyboard would ("{BS}" erases,
        /// "{ENTER}" confirms, "{+}" is a plus sign); an empty keys makes a plain button.
        /// </summary>
        protected ButtonPDVTouch constroiBtnSendKeys(string texto, string keys, int c, int i, Panel panel)
        {
            ButtonPDVTouch btn = constroiBtn(texto, keys, c, i, panel);
            // A plain button gets no send handler, only the focus handler from setBtnLayout.
            if (!string.IsNullOrEmpty(keys))
                btn.Click += new EventHandler(btnSendKeys_Click);
            return btn;
        }

        private void btnSendKeys_Click(object sender, EventArgs e)
        {
            string keys = (string)((ButtonPDV)sender).Valor;
            // Focus comes first, so the edit below works on the entry box and its current caret.
            focaDigitacao();
            switch (keys)
            {
                case "{BS}":
                    // With no selection, backspace selects the character before the caret and
                    // erases it; an existing selection is erased whole; at position 0 with no
                    // selection nothing is removed.
                    if (txtDigitacao.SelectionLength == 0 && txtDigitacao.SelectionStart > 0)
                        txtDigitacao.Select(txtDigitacao.SelectionStart - 1, 1);
                    txtDigitacao.SelectedText = string.Empty;
                    break;
                case "{ENTER}":
                    enter();
                    break;
                default:
                    // Other keys are inserted at the caret, replacing any selection, with "{+}"
                    // turned into "+"; like typing, the insert fires TextChanged and so the
                    // product search.
                    txtDigitacao.SelectedText = keys.Replace("{+}", "+");
                    break;
            }
        }

        /// <summary>
        /// The closing keys, one per way of finishing the sale, in cells 1 to 5 of the pad (cell 0
        /// is left to the arrows): delivery ticket, close (drawer only), non-fiscal receipt, fiscal
        /// receipt, both. atualizaBotoesFechamento shows those that apply.
        /// </summary>
        protected void desenhaBotoesFechamento(int colunas, Panel panel)
        {
            // Cleared first, so redrawing the pad does not leave the old buttons in the list.
            btnsFechamento.Clear();
            btnsFechamento.Add(constroiBtn("Delivery", ControlerCaixa.finalizaConta.ImprimeDelivery, colunas, 1, panel));
            btnsFechamento.Add(constroiBtn("Fechar", ControlerCaixa.finalizaConta.Fechar, colunas, 2, panel));
            btnsFechamento.Add(constroiBtn("Não Fiscal", ControlerCaixa.finalizaConta.CupomNaoFiscal, colunas, 3, panel));
            btnsFechamento.Add(constroiBtn("Fiscal", ControlerCaixa.finalizaConta.CupomFiscal, colunas, 4, panel));
            btnsFechamento.Add(constroiBtn("Fiscal + Não Fiscal", ControlerCaixa.finalizaConta.CF_CNF, colunas, 5, panel));
            // One shared handler for all five; the closing type comes from each button's Valor.
            btnsFechamento.ForEach(b => b.Click += new EventHandler(btnFechamento_Click));
        }

        private void atualizaBotoesFechamento()
        {
            foreach (ButtonPDV b in btnsFechamento)
            {
                // Only closing buttons go in this list, so Valor always holds a finalizaConta
                // here.
                switch ((ControlerCaixa.finalizaConta)b.Valor)
                {
                    case ControlerCaixa.finalizaConta.ImprimeDelivery:
                        // The delivery ticket key follows getExibeImprimeDelivery.
                        b.Visible = objCaixa.getExibeImprimeDelivery();
                        break;
                    // The two non-fiscal ways of closing are hidden while getApenasFiscal holds.
                    case ControlerCaixa.finalizaConta.Fechar:
                    case ControlerCaixa.finalizaConta.CupomNaoFiscal:
                        b.Visible = !objCaixa.getApenasFiscal();
                        break;
                    // The two fiscal keys follow getEquipamentoFiscal.
                    default:
                        b.Visible = objCaixa.getEquipamentoFiscal();
                        break;
                }
            }
        }

        /// <summary>
        /// Handlers and captions of the buttons the subclass made (a button it did not make stays
        /// null and is skipped).
        /// </summary>
        private void ligaBotoes()
        {
            // Both Comandas keys open the same list; only one of them is visible at a time.
            liga(btnComandasAbertas, btnComandasAbertas_Click);
            liga(btnComandasAbertas2, btnComandasAbertas_Click);
            liga(btnFuncoes, (s, e) => exibeTecladoSuperior(panelTecladoFuncoes2));
            liga(btnDeleta, btnDeleta_Click);
            liga(btnTrazComanda, btnTrazComanda_Click);
            // The selected row, which may be null, goes to the controller as it is.
            liga(btnDescontoItem, (s, e) => objPDV.setDescontoItem(lstObjItens.SelectedObject));
            liga(btnImprimeTotal, (s, e) => objPDV.setIdentificaF7(ControlerPDV.Impressao.Conferencia));
            liga(btnDelivry, btnDelivry_Click);
            liga(btnTabelasPreco, (s, e) => exibeTecladoSuperior(panelTabelasPreco));
            // The default pad comes back first; the controller may then ask for the price through
            // the AlteraValorUnitario phase.
            liga(btnMudaPrecoUnitario, (s, e) => { exibePanelPadrao(); objPDV.setMudaPrecoUnitarioItem(lstObjItens.SelectedObject); });
            // The label dialog is modal, gets the controller's scale object, and is disposed when
            // it returns.
            liga(btnEtiqueta, (s, e) => { exibePanelPadrao(); using (frmEtiqueta f = new frmEtiqueta(objPDV.ObjBalanca)) f.ShowDialog(); });
            liga(btnViagem, btnViagem_Click);
            liga(btnOrcamentoResgatar, btnOrcamentoResgatar_Click);
            liga(btnOrcamento, (s, e) => { exibePanelPadrao(); objPDV.setOrcamento(); });
            liga(btnDivideConta, btnDivideConta_Click);
            liga(btnMudaTabelasQtd, btnMudaTabelasQtd_Click);
            liga(btnLugar, btnLugar_Click);
            liga(btnPesquisa, (s, e) => objPDV.setPesquisaProdutoIgnoraEnter());
            liga(btnIntegrador, btnIntegrador_Click);
            liga(btnTab1, btnTabelaPreco_Click);
            liga(btnTab2, btnTabelaPreco_Click);
            liga(btnTab3, btnTabelaPreco_Click);
            liga(btnTab4, btnTabelaPreco_Click);
            // Payment, movement, closing and service keys get handlers only at a cashier.
            if (isCaixa())
            {
                liga(btnMoedaF9, btnEfetuaPagamento_Click);
                liga(btnPagamentos, (s, e) => exibeTecladoSuperior(panelTecladoPagamentos));
                liga(btnMudaPagamentos, btnMudaPagamentos_Click);
                liga(btnPedidosPagos, btnPedidosPagos_Click);
                liga(btnDescontoTotal, btnDescontoTotal_Click);
                liga(btnAbreGaveta, btnAbreGaveta_Click);
                liga(btnTEFGerencial, (s, e) => { exibePanelPadrao(); objCaixa.setSiTEF_Gerencial(); });
                liga(btnServicoGarcon, btnServico_Click);
                liga(btnServicoReinicia, btnServico_Click);
                // Which movements pad opens depends on whether the tab has items at the moment of
                // the press.
                liga(btnMovimentos, (s, e) => exibeTecladoSuperior(objPDV.possuiItens() ? panelMovimentosComPedido : panelMovimentosSemPedido));
                liga(btnDescontoPreconfigurado, btnDescontoPreconfigurado_Click);
                liga(btnTroca, btnTroca_Click);
                liga(btnEntregador, btnEntregador_Click);
                liga(btnLeft, (s, e) => objPDV.LEFT());
                // Right sends the typed text along; Left sends nothing.
                liga(btnRight, (s, e) => objPDV.RIGHT(txtDigitacao.Text.Trim()));
            }
            else
            {
                // Service charge, drawer and courier belong to the cashier.
                foreach (ButtonPDV b in new[] { btnServicoReinicia, btnEntregador })
                    if (b != null)
                        b.Visible = false;
            }

            // Captions of the keys the subclass leaves blank.
            btnDelivry.Text = Configuracao.pdvDelivery ? "Delivery" : "Cliente";
            btnBackspace.Text = "←";
            btnPesquisa.Text = "Pesquisa";
            // The integrator key is optional, hence the null check before its caption.
            if (btnIntegrador != null)
                btnIntegrador.Text = "Integrador";
        }

        /// <summary>
        /// Comandas and Funções share the top of the right-hand column: Comandas while the
        /// functions pad is shown, Funções otherwise.
        /// </summary>
        private void splitContainer4_Panel2_ControlAdded(object sender, ControlEventArgs e)
        {
            // Runs for every control added to the pad area, so the swap follows whichever pad
            // substituiTecladoSuperior puts there.
            if (btnComandasAbertas2 != null && btnFuncoes != null)
            {
                btnComandasAbertas2.Visible = e.Control == panelTecladoFuncoes2;
                btnFuncoes.Visible = e.Control != panelTecladoFuncoes2;
            }
        }

        private static void liga(ButtonPDV btn, EventHandler handler)
        {
            // A null button is one the subclass did not create, and it is left without a handler.
            if (btn != null)
                btn.Click += handler;
        }
        #endregion

        #region iObservador
        /// <summary>
        /// Shows the controller's phase; a call from a worker thread (the payment events) is passed
        /// to the window's thread. Errors and messages the controller left are shown last.
        /// </summary>
        public void atualizar()
        {
            // Notifications that arrive before the window has a handle, or after it is disposed,
            // are dropped.
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                // BeginInvoke queues the call on the window's thread and returns at once, so the
                // calling thread does not wait for the redraw.
                BeginInvoke(new Action(atualizar));
                return;
            }

            // Each case sets up the screen for one phase. Several cases call the controller
            // straight back with the user's answer (Adicional, Perguntas, AlteraValorUnitario,
            // CorrentistaIdentifica), so the next phase follows from that answer.
            switch (objPDV.getFaseAtual())
            {
                case ControlerPDV.Fase.Comanda:
                    // A tab number is expected now, so the search popup closes, the closing pad
                    // goes away at a cashier and the default pad returns.
                    objCP.Hide();
                    if (isCaixa())
                        exibeFechamento(false);
                    exibePanelPadrao();
                    carregaItens();
                    limpaDigitacao();
                    // With no tab open the label asks for one under its generic title.
                    lblProduto.Text = pdvHelper.getTituloComanda(null) + ":";
                    break;
                case ControlerPDV.Fase.Funcionario:
                    lblProduto.Text = "Vendedor:";
                    break;
                case ControlerPDV.Fase.Mesa:
                    lblProduto.Text = "Mesa:";
                    break;
                case ControlerPDV.Fase.Produto:
                case ControlerPDV.Fase.PesquisaProduto:
                    objCP.Hide();
                    // The label joins the controller's product prompt to the product text it
                    // reports.
                    lblProduto.Text = objPDV.getLabelProduto() + " " + objPDV.getProduto();
                    break;
                case ControlerPDV.Fase.PesquisaProdutoDescricao:
                case ControlerPDV.Fase.PesquisaAdicionalDescricao:
                    // Show's result replaces objCP, so later Hide and Close calls reach the popup
                    // it returned.
                    objCP = ConsProd.Show(objCP, objPDV.getProdutosFiltro(), objPDV.getFiltroPesquisaProdutos(), objPDV.getTabelaPrecoNumero());
                    break;
                case ControlerPDV.Fase.ProdutoDescricaoVende:
                    vendeProdutoPesquisado();
                    break;
                case ControlerPDV.Fase.Adicional:
                    // The selected row tells the controller which line receives the add-on.
                    objPDV.setAdicional(lstObjItens.SelectedObject);
                    break;
                case ControlerPDV.Fase.Perguntas:
                    // Every part of the item being sold goes in, combo parts included. Only Ok
                    // answers true; the chosen answers are already written on the pergunta
                    // objects.
                    using (frmPerguntas f = new frmPerguntas(objPDV.getItem().getItensAll()))
                        objPDV.setPerguntas(f.ShowDialog() == DialogResult.OK);
                    break;
                case ControlerPDV.Fase.ItemVendido:
                case ControlerPDV.Fase.AdicionalVendido:
                    carregaItens();
                    // The first line just sold is selected and scrolled into view.
                    List<iItemPdv> vendidos = objPDV.getItemVendido();
                    if (vendidos.Count > 0)
                        seleciona(vendidos[0]);
                    limpaDigitacao();
                    lblProduto.Text = objPDV.getLabelProduto();
                    telaItemVendido();
                    break;
                case ControlerPDV.Fase.DescontoItem:
                    descontoItem();
                    break;
                case ControlerPDV.Fase.AlteraValorUnitario:
                    // A cancelled or invalid price sends nothing to the controller.
                    decimal? preco = pedeValor("Novo preço unitário");
                    if (preco.HasValue)
                        objPDV.operarAlteraValorUnitarioItem(preco.Value);
                    break;
                case ControlerPDV.Fase.CorrentistaIdentifica:
                    // pedeInteiro gives 0 for a cancel or a non-number, which is taken as giving
                    // up and sent as LEFT.
                    int codigo = pedeInteiro("Código do correntista");
                    if (codigo > 0)
                        objCaixa.setCorrentistaCCC(codigo);
                    else
                        objPDV.LEFT();
                    break;
                case ControlerPDV.Fase.PagamentoCompleto:
                case ControlerPDV.Fase.CrediarioParcelasCompleto:
                    carregaItens();
                    // Both phases share this case, so the phase is read again: only a complete
                    // payment appends the change lines, and a null change list adds nothing.
                    if (objPDV.getFaseAtual() == ControlerPDV.Fase.PagamentoCompleto)
                        lstObjItens.AddObjects(objCaixa.getItemTroco() ?? new List<iItemPdv>());
                    limpaDigitacao();
                    atualizaBotoesFechamento();
                    exibeFechamento(true);
                    break;
                case ControlerPDV.Fase.PagamentoEfetuado:
                case ControlerPDV.Fase.RefreshTotaisPagamento:
                case ControlerPDV.Fase.RefreshTotalFechamento:
                    carregaItens();
                    limpaDigitacao();
                    // While payments are refreshed, the closing pad comes back only when the
                    // controller says it should be shown.
                    if (isCaixa() && objCaixa.getExibeFechamento())
                    {
                        atualizaBotoesFechamento();
                        exibeFechamento(true);
                    }
                    break;
                case ControlerPDV.Fase.CrediarioParcelas:
                    crediarioParcelas();
                    break;
                case ControlerPDV.Fase.RecebimentoCredito_Vale:
                case ControlerPDV.Fase.HistoricoCliente:
                    // The list shows the customer's entries in place of the tab's items.
                    lstObjItens.SetObjects(objCaixa.getItensCliente());
                    break;
                case ControlerPDV.Fase.PagamentoFornecedor:
                    // The classification pad comes first; the ClassificacaoConta phase then shows
                    // the payment pad.
                    exibeTecladoSuperior(panelClassificacaoConta);
                    break;
                case ControlerPDV.Fase.ClassificacaoConta:
                    carregaItens();
                    exibeTecladoSuperior(panelTecladoPagamentos);
                    break;
                case ControlerPDV.Fase.PedidosPagos:
                    exibeFechamento(false);
                    carregaItens();
                    // The entry box now takes a movement number.
                    lblProduto.Text = "Nº do movimento:";
                    break;
                case ControlerPDV.Fase.VisualizaMovimento:
                    carregaItens();
                    atualizaBotoesFechamento();
                    exibeFechamento(true);
                    break;
                case ControlerPDV.Fase.ComandaExibeDados:
                    if (isCaixa())
                        exibeFechamento(false);
                    carregaItens();
                    limpaDigitacao();
                    break;
                case ControlerPDV.Fase.ItemDeletado:
                case ControlerPDV.Fase.ItemAlterado:
                case ControlerPDV.Fase.Crediario:
                case ControlerPDV.Fase.Credito:
                case ControlerPDV.Fase.HistoricoClienteItens:
                case ControlerPDV.Fase.PixPago:
                case ControlerPDV.Fase.PixDeletado:
                    carregaItens();
                    break;
                case ControlerPDV.Fase.PixPendente:
                    carregaItens();
                    // getInstance gives the PIX window, and Show is called only when it is hidden,
                    // so repeated notices do not show it again.
                    frmPIX pix = frmPIX.getInstance(objCaixa.GetControlerPix());
                    if (!pix.Visible)
                        pix.Show();
                    break;
                case ControlerPDV.Fase.LicencaMensagem:
                    mensagem("Licença", objCaixa.getLicencaMensagem(), false);
                    break;
                case ControlerPDV.Fase.Up:
                    // Up and Down move the selection by one row, clamped to the list; with an
                    // empty list Down gives -1, which seleciona ignores.
                    seleciona(Math.Max(0, lstObjItens.SelectedIndex - 1));
                    break;
                case ControlerPDV.Fase.Down:
                    seleciona(Math.Min(lstObjItens.Items.Count - 1, lstObjItens.SelectedIndex + 1));
                    break;
                case ControlerPDV.Fase.Sair:
                    // Returns before the header and messages, because sair either closes the
                    // window or restarts the controller itself.
                    sair();
                    return;
            }

            // Every other phase ends here: header, then pending errors and messages, then the
            // focus back in the entry box.
            atualizaCabecalho();
            mostraPendencias();
            focaDigitacao();
        }

        public bool confirma(string titulo, string mensagem)
        {
            // Only Yes gives true.
            return ReportaUsuario.Show(titulo, mensagem, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public void mensagem(string titulo, string mensagem, bool erro)
        {
            ReportaUsuario.Show(titulo, mensagem, MessageBoxButtons.OK, erro ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }

        public string texto(string titulo, bool permiteVazio = true)
        {
            // A cancelled prompt comes back as empty text, never null.
            return pedeTexto(titulo, false, permiteVazio) ?? string.Empty;
        }

        /// <summary>
        /// An employee types user and password to authorise; the controller checks the privilege
        /// on him. Null when he gives up.
        /// </summary>
        public cliente privilegio()
        {
            // ObjUltimoCliente is read only after the check succeeds, and stands for the employee
            // who just typed in.
            return frmLogin.verificarPrivilegioDigitado(privilegiosIndex.Existe) ? frmLogin.ObjUltimoCliente : null;
        }
        #endregion

        #region Tela
        /// <summary>
        /// Lists the items (and payments) of the tab, or of the paid movement being viewed; keeps
        /// the selected row where it was.
        /// </summary>
        private void carregaItens()
        {
            // The selected row is remembered before the list is replaced.
            int selecionado = lstObjItens.SelectedIndex;
            // A paid movement being viewed has no current tab but still lists its items.
            bool movimentoPago = isCaixa() && objCaixa.getPedidosPagos() && objCaixa.ObjMovimentoPago != null;
            if (objPDV.getComandaAtual() == null && !movimentoPago)
            {
                lstObjItens.SetObjects(null);
                return;
            }
            lstObjItens.SetObjects(objPDV.getItens());
            // The same row stays selected after a reload; no selection, or a row past the end,
            // moves to the last row. Example: 5 rows with row 7 selected before gives row 4.
            if (lstObjItens.Items.Count > 0)
                seleciona(selecionado < 0 || selecionado >= lstObjItens.Items.Count ? lstObjItens.Items.Count - 1 : selecionado);
        }

        private void seleciona(int linha)
        {
            // Rows out of range, -1 from an empty list included, are ignored.
            if (linha < 0 || linha >= lstObjItens.Items.Count)
                return;
            lstObjItens.SelectedIndex = linha;
            lstObjItens.EnsureVisible(linha);
        }

        private void seleciona(object modelo)
        {
            // A model not in the list leaves no row selected, and nothing is scrolled.
            lstObjItens.SelectedObject = modelo;
            if (lstObjItens.SelectedIndex >= 0)
                lstObjItens.EnsureVisible(lstObjItens.SelectedIndex);
        }

        private void atualizaCabecalho()
        {
            comanda objComanda = objPDV.getComandaAtual();
            bool pedidosPagos = isCaixa() && objCaixa.getPedidosPagos();
            // A viewed paid movement takes precedence over the tab; with neither, the label reads
            // "Pedidos pagos" in that mode and is empty otherwise.
            if (pedidosPagos && objCaixa.ObjMovimentoPago != null)
                lblComanda.Text = "Movimento " + objCaixa.ObjMovimentoPago.Cod_mov + "   " + objPDV.getComanda();
            else if (objComanda != null)
                lblComanda.Text = objPDV.getTituloComanda() + " " + objPDV.getComanda() + objPDV.getComandaIdentificador().Replace("\r\n", "   ");
            else
                lblComanda.Text = pedidosPagos ? "Pedidos pagos" : string.Empty;

            // The customer is read only while a tab is open.
            cliente objCliente = objComanda == null ? null : objPDV.getCliente();
            lblCliente.Text = objCliente == null ? string.Empty : objCliente.Cod_cli + " - " + objCliente.Nome_cli;

            if (objComanda != null && objPDV.getExibeTotal())
            {
                string rotulo = objPDV.getLabelTotal();
                // Under the "Troco" label the amount is the change from objCaixa, not the tab
                // total.
                decimal total = rotulo == "Troco" ? objCaixa.getTroco() : objPDV.getTotal();
                lblTotal.Text = rotulo + ":  R$ " + total.ToString("#,##0.00");
            }
            else
                lblTotal.Text = string.Empty;

            // Muda Pagamentos takes Imprime Total's place while paid sales are viewed.
            if (btnMudaPagamentos != null && btnImprimeTotal != null)
            {
                btnMudaPagamentos.Visible = pedidosPagos;
                btnImprimeTotal.Visible = !pedidosPagos;
            }
            // In the paid sales, with a movement shown, the key reads Duplicar Venda unless the
            // controller offers to take it back as a quote; btnOrcamentoResgatar_Click makes the
            // same choice.
            if (btnOrcamentoResgatar != null)
                btnOrcamentoResgatar.Text = pedidosPagos && objCaixa.ObjMovimentoPago != null && !objCaixa.getExibeResgatarOrcamentoPedidosPagos() ? "Duplicar Venda" : "Resgatar Orçamento";
            if (btnLugar != null)
                btnLugar.Text = "Lugar " + objPDV.getLugar();
        }

        /// <summary>
        /// Reading the controller's error and message clears them, so each is shown once.
        /// </summary>
        private void mostraPendencias()
        {
            // The error comes first, then the message, each in its own modal box.
            if (!objPDV.erroEmpty())
                mensagem("Erro", objPDV.getErro(), true);
            if (!objPDV.mensagemEmpty())
                mensagem("Aviso", objPDV.getMensagem(), false);
        }

        private void limpaDigitacao()
        {
            // The flag brackets Clear, so the TextChanged that Clear raises is not sent as a
            // product search.
            limpandoDigitacao = true;
            txtDigitacao.Clear();
            limpandoDigitacao = false;
        }

        /// <summary>
        /// The product picked in the search popup is sold (with the table shown); without a pick the
        /// typed text goes back, which a manual add-on sells under that description.
        /// </summary>
        private void vendeProdutoPesquisado()
        {
            // Empty when the operator confirmed without picking a row in the popup.
            string codigo = objCP.CodigoSelecioando;
            if (string.IsNullOrEmpty(codigo))
                codigo = objPDV.getFiltroPesquisaProdutos();
            objCP.Hide();
            // Cleared quietly before selling, so the search text does not start a new search.
            limpaDigitacao();
            objPDV.setProdutoDescricaoVende(codigo, objPDV.getTabelaPrecoNumero());
        }

        /// <summary>
        /// Discount on the item: an amount ("2,50") or a percentage of its gross total ("10%"),
        /// given to the controller as a negative amount.
        /// </summary>
        private void descontoItem()
        {
            string texto = pedeTexto("Desconto no item (R$ ou %)", true);
            if (string.IsNullOrEmpty(texto))
                return;
            // A trailing % marks a percentage and is stripped before parsing.
            bool porcentagem = texto.EndsWith("%");
            decimal valor;
            // Unparsable, zero and negative input is refused with a notice.
            if (!decimal.TryParse(texto.TrimEnd('%').Trim(), out valor) || valor <= 0)
            {
                mensagem("Aviso", "Valor inválido!", false);
                return;
            }
            // The line being worked on is cast to item. Example: 10% of a gross total of 35,00 is
            // 3,50, rounded to two places.
            if (porcentagem)
                valor = util.Arredondar(((item)objPDV.getItemManipulado()).Total_bruto_it * valor / 100, 2);
            // Both forms reach the controller as a negative amount with "D$", the percentage
            // already turned into money.
            objPDV.operarDescontoItem("D$", -valor);
        }

        /// <summary>
        /// Instalments of the installment-credit sale: the amount still owed split into monthly
        /// titles, the first a month from now.
        /// </summary>
        private void crediarioParcelas()
        {
            using (frmDivideConta f = new frmDivideConta("Número de parcelas"))
            {
                f.ShowDialog();
                // Giving up, or 0 instalments, restarts the controller.
                if (!f.Confirma || f.Numero <= 0)
                {
                    objPDV.setInicializa();
                    return;
                }
                decimal total = objPDV.getTotal();
                // Example: 100,00 in 3 gives 33,33 twice and 33,34 as the last instalment.
                decimal parcela = util.Arredondar(total / f.Numero, 2);
                var titulos = new List<titulo>();
                for (int i = 1; i <= f.Numero; i++)
                {
                    // The last instalment takes the rounding remainder.
                    decimal valor = i < f.Numero ? parcela : total - parcela * (f.Numero - 1);
                    // Each title belongs to the tab's customer and falls due i months from today.
                    titulos.Add(new titulo(objPDV.getCliente().Cod_cli, DateTime.Today.AddMonths(i), valor, "Crediário parcela " + i + "/" + f.Numero, titulo.tipoDocumento.Crediario, 0));
                }
                // All the titles go to the controller in one call.
                objCaixa.setCrediarioParcelamento(titulos);
            }
        }

        /// <summary>
        /// Leaving the program. At a cashier with the register open the operator may close it first,
        /// counting the drawer; giving up the count keeps the window open.
        /// </summary>
        private void sair()
        {
            // The timer stops, so no tick reaches the controller while the closing dialogs are up.
            objTimer.Stop();
            // Closing is offered only with the register open. No goes straight to the exit; Yes
            // runs the count, and a refused or cancelled count restarts the timer and the
            // controller and keeps the window.
            if (isCaixa() && objCaixa.getCaixaAberto() && confirma("Sair", "Deseja fechar o caixa?") && !fechaCaixa())
            {
                objTimer.Start();
                objPDV.setInicializa();
                return;
            }
            // Marks this close as decided, so OnFormClosing lets it through.
            fechando = true;
            Close();
        }

        /// <summary>
        /// Register closing: the drawer counted in notes and the other currencies' amounts are
        /// saved (the float for the next opening gets its slip), and the closing report is
        /// printed.
        /// </summary>
        private bool fechaCaixa()
        {
            // Without the register privilege nothing is counted, and false keeps the window open.
            if (!objPDV.autorizaFuncionario(privilegiosIndex.OperaCaixa))
                return false;
            // Every register currency is offered: cash counted in notes, the others typed.
            using (frmCedulas f = new frmCedulas("Fechamento do caixa " + Configuracao.num_cx, objCaixa.getMoedas(), objCaixa.getDinheiro()))
            {
                f.ShowDialog();
                if (!f.Confirma)
                    return false;
                // The float and the per-currency amounts go to the controller; Valores has already
                // taken the float out of the cash.
                objCaixa.setCaixaFecha(f.Troco, f.Valores);
            }
            // A printing failure is shown but does not undo the closing, which still returns true.
            try
            {
                ControlerImpressao.imprimeFechamentoCaixa("(" + objCaixa.Num_abt_cx + ")");
            }
            catch (Exception ex)
            {
                mensagem("Erro ao imprimir o fechamento", ex.Message, true);
            }
            return true;
        }
        #endregion

        #region Entradas
        /// <summary>
        /// Text typed in a prompt under titulo; null when given up.
        /// </summary>
        protected string pedeTexto(string titulo, bool numerico, bool permiteVazio = true)
        {
            // Texto is read before the using block disposes the form.
            using (frmEntrada f = new frmEntrada(titulo, numerico, permiteVazio, null))
                return f.ShowDialog() == DialogResult.OK ? f.Texto : null;
        }

        protected decimal? pedeValor(string titulo)
        {
            string texto = pedeTexto(titulo, true, false);
            decimal valor;
            // Null means cancelled, and no message is shown.
            if (texto == null)
                return null;
            // Negative values are refused like non-numbers; accepted ones are rounded to two
            // places.
            if (decimal.TryParse(texto, out valor) && valor >= 0)
                return util.Arredondar(valor, 2);
            mensagem("Aviso", "O valor informado \"" + texto + "\" não é um número.", false);
            return null;
        }

        /// <summary>
        /// A whole number typed in a prompt; 0 when given up or not a number.
        /// </summary>
        protected int pedeInteiro(string titulo)
        {
            int numero;
            // A null text from a cancel fails the parse and gives 0.
            return int.TryParse(pedeTexto(titulo, true, false), out numero) ? numero : 0;
        }

        /// <summary>
        /// The code of a customer typed in a prompt; 0 when given up or when no customer has it
        /// (the operator is told so).
        /// </summary>
        protected int pedeCliente(string titulo)
        {
            int codigo = pedeInteiro(titulo);
            // Zero and negative codes go back unchecked; a positive code goes back only if the
            // customer exists.
            if (codigo <= 0 || pdvDAO.retornaCliente(codigo) != null)
                return codigo;
            mensagem("Aviso", "Cliente " + codigo + " não existe!", false);
            return 0;
        }

        /// <summary>
        /// Index of the option chosen, -1 when given up.
        /// </summary>
        protected int pedeOpcao(string titulo, params string[] opcoes)
        {
            using (frmEntrada f = new frmEntrada(titulo, false, true, opcoes))
                return f.ShowDialog() == DialogResult.OK ? f.Opcao : -1;
        }

        /// <summary>
        /// The customer of that code: shown for confirmation, then given to the tab (on delivery,
        /// his delivery tab is opened with the fee of his neighbourhood).
        /// </summary>
        protected void identificaCliente(int codigo)
        {
            cliente objCliente = pdvDAO.retornaCliente(codigo);
            if (objCliente == null)
                mensagem("Aviso", "Cliente " + codigo + " não existe!", false);
            else
                identificaCliente(objCliente);
        }

        private void identificaCliente(cliente objCliente)
        {
            // Confirmation text: code and name, formatted phone, then address, number and
            // neighbourhood on their own lines.
            string dados = objCliente.Cod_cli + " - " + objCliente.Nome_cli + "\r\nTel.: " + util.FormataTelefone(objCliente.Tel_cli) +
                           "\r\n" + objCliente.Endereco_cli + ", " + objCliente.Num_end_cli + " - " + objCliente.Bairro_cli;
            // Only Yes gives the customer to the tab.
            if (confirma("Cliente", dados))
                objPDV.setCliente(objCliente);
        }
        #endregion

        #region Eventos
        private void txtDigitacao_KeyDown(object sender, KeyEventArgs e)
        {
            // A key another handler already marked as handled is not acted on twice.
            if (e.Handled)
                return;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Handled and suppressed, so Enter does not reach the box as a character.
                    e.Handled = e.SuppressKeyPress = true;
                    enter();
                    break;
                case Keys.Up:
                    e.Handled = e.SuppressKeyPress = true;
                    // The current row goes to the controller; the selection moves when it raises
                    // the Up or Down phase.
                    objPDV.UP(lstObjItens.SelectedIndex);
                    break;
                case Keys.Down:
                    e.Handled = e.SuppressKeyPress = true;
                    objPDV.DOWN(lstObjItens.SelectedIndex);
                    break;
                case Keys.Escape:
                    e.Handled = e.SuppressKeyPress = true;
                    // Esc leaves what is being done; with no tab open it leaves the program.
                    if (objPDV.getFaseAtual() == ControlerPDV.Fase.Comanda && objPDV.getComandaAtual() == null)
                        objPDV.setSair();
                    else
                        objPDV.setInicializa();
                    break;
            }
        }

        private void enter()
        {
            // The trimmed text goes to the controller, which also says whether the box should be
            // emptied afterwards.
            objPDV.setDigitacao(txtDigitacao.Text.Trim());
            if (objPDV.getLimpaDigitacao())
                limpaDigitacao();
            focaDigitacao();
        }

        private void txtDigitacao_TextChanged(object sender, EventArgs e)
        {
            // Every change of the typed text is sent as a product search, except the clears made
            // by limpaDigitacao.
            if (!limpandoDigitacao)
                objPDV.setDigitacaoProduto(txtDigitacao.Text.Trim());
        }

        /// <summary>
        /// Tab marks or unmarks the selected item (and its add-ons), for taking the marked items to
        /// another tab.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                objPDV.setTab(lstObjItens.SelectedObject);
                return true;
            }
            // F7 is caught here, so it works whichever control has the focus.
            if (keyData == Keys.F7)
            {
                identifica();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// F7 on an open tab: its name and number of people (which sells the cover charge), an
        /// observation on the order, blocking or unblocking it, or the QR code of the local
        /// authentication printed for it.
        /// </summary>
        private void identifica()
        {
            comanda objComanda = objPDV.getComandaAtual();
            // Without a tab, F7 does nothing.
            if (objComanda == null)
                return;
            string texto;
            // The third option's caption follows the tab's current block state.
            switch (pedeOpcao("Identifica", "Nome e pessoas", "Observação", objComanda.Bloqueada ? "Desbloqueia" : "Bloqueia", "QR autenticação local"))
            {
                case 0:
                    // Name and number of people go together; a cancelled people prompt sends 0.
                    if ((texto = pedeTexto("Nome", false)) != null)
                        objPDV.setIdentificaF7(ControlerPDV.Impressao.NaoImprime, texto, pedeInteiro("Número de pessoas"));
                    break;
                case 1:
                    if ((texto = pedeTexto("Observação", false)) != null)
                        objPDV.setObservacao(texto);
                    break;
                case 2:
                    objPDV.setIdentificaF7(objComanda.Bloqueada ? ControlerPDV.Impressao.Desbloqueia : ControlerPDV.Impressao.Bloqueia);
                    break;
                case 3:
                    objPDV.setIdentificaF7(ControlerPDV.Impressao.LocalAuth);
                    break;
            }
            // The list, header and pending messages are refreshed here after any option, including
            // none chosen.
            carregaItens();
            atualizaCabecalho();
            mostraPendencias();
        }

        private void lstObjItens_DoubleClick(object sender, EventArgs e)
        {
            // A double-click marks or unmarks the row, just as Tab does.
            objPDV.setTab(lstObjItens.SelectedObject);
        }

        private void lstObjItens_FormatCell(object sender, FormatCellEventArgs e)
        {
            // Each row type gets its own drawing; a model of none of these types keeps the plain
            // cell.
            if (e.Model is item)
                e.SubItem.Decoration = new decorationItem(e);
            else if (e.Model is movimento_moeda)
                e.SubItem.Decoration = new decorationPagamento(e);
            else if (e.Model is textoAlerta)
                e.SubItem.Decoration = new decorationAlerta(e);
            else if (e.Model is textoLivre)
                e.SubItem.Decoration = new decorationTextoLivre(e);
            else if (e.Model is movimento)
                e.SubItem.Decoration = new decorationMovimento(e);
            else if (e.Model is titulo)
                e.SubItem.Decoration = new decorationTitulo(e);
            else if (e.Model is sitef)
                e.SubItem.Decoration = new decorationSitef(e);
        }

        /// <summary>
        /// The description takes the width the other columns leave.
        /// </summary>
        private void lstObjItens_Resize(object sender, EventArgs e)
        {
            // olvColumn1 has width 0 but is counted all the same.
            int outras = olvColumn1.Width + olvItem.Width + olvQtd.Width + olvVlrUnit.Width + olvVlrTotal.Width;
            int largura = lstObjItens.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            // Example: a 700-pixel client area less a 17-pixel scroll bar, with 270 taken by the
            // other columns, leaves 413 for the description; it never drops below 60.
            olvDescricao.Width = Math.Max(60, largura - outras);
            decorationPagamento.LarguraLista = largura;
            // Payment rows use the width left of the unit and total columns for their description.
            decorationPagamento.LarguraPagamentoDescricao = largura - olvVlrTotal.Width - olvVlrUnit.Width;
        }

        private void objTimer_Tick(object sender, EventArgs e)
        {
            // Each one-second tick is passed on to the controller.
            objPDV.timer_Tick();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The controller learns the window is in front again.
            objPDV.setAtivo(true);
            // Back from a dialog, typing goes to the entry box again.
            focaDigitacao();
        }

        /// <summary>
        /// While another window is in front the idle time does not count.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            objPDV.setAtivo(false);
        }

        /// <summary>
        /// Closing the window goes through the controller's exit (tab released, pending card
        /// transactions reversed), which answers with the Sair phase.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closes by code with fechando set, or for any reason other than the user, go through
            // unchanged.
            if (!fechando && e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelled here; the controller's Sair phase then calls sair, which sets fechando
                // and closes the window again.
                e.Cancel = true;
                objPDV.setSair();
                return;
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer stops and this view unregisters before the popup closes, so no tick or
            // notification reaches a closed window.
            objTimer.Stop();
            objPDV.removeObservador(this);
            objCP.Close();
            base.OnFormClosed(e);
        }

        private void btnComandasAbertas_Click(object sender, EventArgs e)
        {
            using (frmComandasAbertas f = new frmComandasAbertas(pdvHelper.getTituloComanda(null), null))
            {
                f.ShowDialog();
                // "imp" asks to print the open tabs; any other non-empty answer is a tab to open.
                if (f.Cmd == "imp")
                    objPDV.setImprimirComandas();
                else if (!string.IsNullOrEmpty(f.Cmd))
                    objPDV.setComanda(f.Cmd);
            }
            exibePanelPadrao();
        }

        /// <summary>
        /// In the paid sales Deletar cancels the sale shown; otherwise it deletes the selected item
        /// or payment.
        /// </summary>
        private void btnDeleta_Click(object sender, EventArgs e)
        {
            if (isCaixa() && objCaixa.getPedidosPagos())
                objCaixa.setCancelaMovimento();
            else
                objPDV.setDeletaItem(lstObjItens.SelectedObject);
        }

        /// <summary>
        /// Brings all items of another tab into this one, takes all (or the marked ones) to another
        /// tab, or puts them on hold under a name.
        /// </summary>
        private void btnTrazComanda_Click(object sender, EventArgs e)
        {
            // Requires an open tab and the transfer privilege, checked in that order.
            if (objPDV.getComandaAtual() == null || !objPDV.autorizaFuncionario(privilegiosIndex.PDV_Transferir))
                return;
            int opcao = pedeOpcao("Transferência", "Trazer de", "Levar tudo para", "Levar marcados para", "Espera");
            if (opcao < 0)
                return;
            // Maps the option index to a transfer type; the array follows the order of the options
            // above.
            var transferencia = new[] { ControlerPDV.Transferencia.Trazer, ControlerPDV.Transferencia.Levar, ControlerPDV.Transferencia.LevarSelecionados, ControlerPDV.Transferencia.Espera }[opcao];
            // Putting on hold asks for a name; the other options ask for a tab number.
            string comanda = transferencia == ControlerPDV.Transferencia.Espera
                ? pedeTexto("Nome da espera", false, false)
                : pedeTexto(objPDV.getTituloComanda(), true, false);
            // A cancelled or empty answer transfers nothing.
            if (!string.IsNullOrEmpty(comanda))
                objPDV.setJuntaComandaF8(comanda, transferencia);
        }

        private void btnDelivry_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            cliente objCliente = procuraCliente();
            if (objCliente != null)
                identificaCliente(objCliente);
        }

        /// <summary>
        /// The customer found by code, CPF / CNPJ, phone or part of the name (chosen from a list
        /// when several match); one that is not found may be registered there. Null when given up.
        /// </summary>
        private cliente procuraCliente()
        {
            string texto = pedeTexto("Cliente (código, telefone ou nome)", false, false);
            if (string.IsNullOrEmpty(texto))
                return null;
            // The DAO lookup runs first on the text exactly as typed.
            cliente objCliente = clienteDAO.selectCliente(texto);
            // The name search runs only when that fails and the text has a letter, so digits alone
            // are never searched by name.
            if (objCliente == null && texto.Any(char.IsLetter))
            {
                List<cliente> clientes = clienteDAO.retornaClientesNome(texto);
                // Several matches open a choice list; one match gives index 0 and none gives -1.
                int i = clientes.Count > 1 ? pedeOpcao("Clientes", clientes.Select(c => c.Nome_cli + "  " + util.FormataTelefone(c.Tel_cli)).ToArray()) : clientes.Count - 1;
                // Giving up the choice list ends the search with null, without offering to
                // register.
                if (clientes.Count > 1 && i < 0)
                    return null;
                objCliente = i < 0 ? null : clientes[i];
            }
            // With nothing found, the operator may register the typed text as a new customer.
            if (objCliente == null && confirma("Cliente", "Cliente \"" + texto + "\" não encontrado. Cadastrar?"))
                objCliente = cadastraCliente(texto);
            return objCliente;
        }

        /// <summary>
        /// A new customer with the name or phone typed, the other one asked, and the delivery
        /// address in the store's town. Null when given up or not valid.
        /// </summary>
        private cliente cadastraCliente(string texto)
        {
            // Text with a letter is taken as the name and the phone is asked; otherwise the text
            // is the phone and the name is asked.
            bool nome = texto.Any(char.IsLetter);
            cliente objCliente = new cliente
            {
                Cod_cli = Convert.ToInt32(clienteDAO.proximoCodigo()),
                Nome_cli = nome ? texto : pedeTexto("Nome", false, false),
                Tel_cli = nome ? pedeTexto("Telefone", true) : texto,
                Endereco_cli = pedeTexto("Endereço", false),
                Num_end_cli = pedeTexto("Número", false),
                Bairro_cli = pedeTexto("Bairro", false),
                Cidade_cli = Configuracao.objUser.Cidade_cli,
                Estado_cli = Configuracao.objUser.Estado_cli,
                Cod_municipio_cli = Configuracao.objUser.Cod_municipio_cli,
                Ativo_cli = true,
                Cliente_cli = true
            };
            // Prompts given up leave null fields for Valida to judge; a customer it refuses is not
            // inserted.
            if (!objCliente.Valida())
            {
                mensagem("Cliente", objCliente.getMensagemCadastroInvalido(), true);
                return null;
            }
            clienteDAO.Insert(objCliente);
            return objCliente;
        }

        private void btnViagem_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            if (objPDV.getComandaAtual() != null)
                objPDV.setViagem();
        }

        /// <summary>
        /// Asks the number of the quote to sell. In the paid sales it re-opens the movement shown
        /// instead: a quote as a tab to sell, a sale duplicated into a new tab.
        /// </summary>
        private void btnOrcamentoResgatar_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            // A paid movement counts only while the paid sales are shown at a cashier.
            movimento objMovimento = isCaixa() && objCaixa.getPedidosPagos() ? objCaixa.ObjMovimentoPago : null;
            if (objMovimento != null && objCaixa.getExibeResgatarOrcamentoPedidosPagos())
                objCaixa.setResgatarOrcamentoPedidosPagos();
            else if (objMovimento != null)
            {
                // With delivery on the copy goes to its customer's delivery tab: a walk-in sale's
                // customer is taken as the Delivery key takes him.
                cliente objCliente = objMovimento.ObjCliente;
                // A sale with no customer gets one only when delivery is on and
                // soma_codigo_cliente is positive; giving up that search cancels the duplication.
                if (objCliente == null && Configuracao.pdvDelivery && Configuracao.soma_codigo_cliente > 0 && (objCliente = procuraCliente()) == null)
                    return;
                // The controller restarts before the duplicate tab is opened.
                objPDV.setInicializa();
                objPDV.setDuplicarMovimento(objMovimento.Cod_mov, objCliente);
            }
            else
            {
                // 0 from a cancel or a non-number takes back no quote.
                int codigo = pedeInteiro("Nº do orçamento");
                if (codigo > 0)
                    objPDV.setResgatarOrcamento(codigo);
            }
        }

        /// <summary>
        /// The bill split in that many ways: that many people given to the tab (their cover charge
        /// sold, as the identification's people are), then the check printed divided by them and
        /// each share shown.
        /// </summary>
        private void btnDivideConta_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            // A tab with no items is not split.
            if (!objPDV.possuiItens())
                return;
            using (frmDivideConta f = new frmDivideConta("Dividir a conta por"))
            {
                f.ShowDialog();
                if (!f.Confirma || f.Numero <= 0)
                    return;
                // The people count goes to the tab first without printing, and then the check is
                // printed divided.
                objPDV.setIdentificaF7(ControlerPDV.Impressao.NaoImprime, null, f.Numero);
                objPDV.setIdentificaF7(ControlerPDV.Impressao.ConferenciaDividida);
                mensagem("Divide conta", f.Numero + " x R$ " + objCaixa.getDivideConta(f.Numero), false);
            }
            // Refreshed here, because these calls change the tab outside any phase handled above.
            carregaItens();
            atualizaCabecalho();
            mostraPendencias();
        }

        private void btnMudaTabelasQtd_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            // False from the controller means no item's price changed.
            if (!objPDV.setMudaTabelaPrecoQtd())
                mensagem("Aviso", "Nenhum preço mudou.", false);
        }

        private void btnLugar_Click(object sender, EventArgs e)
        {
            int lugar = pedeInteiro("Lugar");
            // 0 from a cancel or a non-number keeps the current place.
            if (lugar > 0)
                objPDV.setLugar(lugar);
        }

        /// <summary>
        /// The delivery platforms' orders window; it keeps receiving orders while hidden.
        /// </summary>
        private void btnIntegrador_Click(object sender, EventArgs e)
        {
            // A new window is made only when none was opened or the last one was disposed;
            // otherwise the existing one is shown and brought forward.
            if (objFrmIntegrador == null || objFrmIntegrador.IsDisposed)
                objFrmIntegrador = new Integrador.frmIntegrador(objCaixa);
            objFrmIntegrador.Show();
            objFrmIntegrador.Activate();
        }

        private void btnTabelaPreco_Click(object sender, EventArgs e)
        {
            // Valor holds the table number; Convert accepts whatever numeric type the subclass
            // stored in it.
            objPDV.setTabelaPrecoManual(Convert.ToInt32(((ButtonPDV)sender).Valor));
            exibePanelPadrao();
        }

        protected void btnEfetuaPagamento_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            // The button's currency and the typed text go to the controller together.
            objCaixa.setPagamento((moeda)((ButtonPDV)sender).Valor, txtDigitacao.Text.Trim());
        }

        protected void btnClassificacaoConta_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            string descricao = pedeTexto("Descrição do pagamento", false);
            // A cancelled description is sent as the word "cancelado".
            objCaixa.setClassificacaoConta(Convert.ToInt32(((ButtonPDV)sender).Valor), descricao ?? "cancelado");
        }

        private void btnFechamento_Click(object sender, EventArgs e)
        {
            // A CPF / CNPJ typed before closing goes on the receipt.
            string digitado = txtDigitacao.Text.Trim();
            // Typed text that passes the CPF or CNPJ check is used; otherwise the customer's
            // document from the controller.
            string cpf = Validar.CPF_CNPJ(digitado) ? digitado : objCaixa.getCPFCliente();
            // Cleared quietly, so the next sale starts with an empty box.
            limpaDigitacao();
            objCaixa.setFinalizaConta(((ButtonPDV)sender).Valor, cpf);
        }

        /// <summary>
        /// Paid sales: the one of the number typed, or the last one; pressed again it leaves them.
        /// </summary>
        private void btnPedidosPagos_Click(object sender, EventArgs e)
        {
            int codigo;
            // Entering with a positive number typed calls setPedidosPagos(2, number); entering
            // without one calls setPedidosPagos(0, 0).
            if (!objCaixa.getPedidosPagos() && int.TryParse(txtDigitacao.Text.Trim(), out codigo) && codigo > 0)
                objCaixa.setPedidosPagos(2, codigo);
            else if (!objCaixa.getPedidosPagos())
                objCaixa.setPedidosPagos(0, 0);
            else
            {
                // Leaving them starts over without a notification, so the screen is redrawn here.
                objCaixa.setPedidosPagos();
                atualizar();
            }
            // The box is emptied in every branch, so a typed number is not reused.
            limpaDigitacao();
        }

        private void btnMudaPagamentos_Click(object sender, EventArgs e)
        {
            // Acts only while a paid movement is shown.
            if (objCaixa.ObjMovimentoPago == null)
                return;
            using (frmMudaPagamentos f = new frmMudaPagamentos(objCaixa))
            {
                f.ShowDialog();
                // Only a confirmed change reloads the paid sales.
                if (f.Confirma)
                    objCaixa.PedidosPagosRecarrega();
            }
        }

        private void btnDescontoTotal_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            // Items, the controller's permission and the privilege are checked in that order, so
            // the privilege prompt is skipped when either of the first two fails.
            if (!objPDV.possuiItens() || !objCaixa.getPodeDescontoTotal() || !objPDV.autorizaFuncionario(privilegiosIndex.CX_Desconto_Total))
                return;
            string texto = pedeTexto("Desconto total (R$ ou %)", true);
            decimal valor;
            if (string.IsNullOrEmpty(texto))
                return;
            // "10%" sends D% with 10 and "5" sends D$ with 5; unlike the item discount, the value
            // stays positive.
            if (decimal.TryParse(texto.TrimEnd('%').Trim(), out valor) && valor > 0)
                objCaixa.setAlteracaoTotal(texto.EndsWith("%") ? "D%" : "D$", valor);
            else
                mensagem("Aviso", "Valor inválido!", false);
        }

        private void btnAbreGaveta_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            // The drawer opens only after the privilege check passes.
            if (objPDV.autorizaFuncionario(privilegiosIndex.CX_abre_gaveta))
                objCaixa.abreGaveta();
        }

        /// <summary>
        /// Retira Serviço takes the service charge off the tab, Reinicia Serviço puts it back.
        /// </summary>
        private void btnServico_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            // Retira (btnServicoGarcon) acts only while service is charged, and Reinicia only
            // while it is not; a press that does not match that state does nothing.
            if (objPDV.getComandaAtual() == null || objCaixa.getPagaServico() != (sender == btnServicoGarcon))
                return;
            // The list and header are redrawn right after, without waiting for a phase.
            objCaixa.setServico();
            carregaItens();
            atualizaCabecalho();
        }

        private void btnDescontoPreconfigurado_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            if (!objPDV.possuiItens())
                return;
            decimal porcentagem = 0;
            // The percentage is asked only when the controller wants one; otherwise 0 is sent.
            if (objPDV.pedePorcentagemDesconto())
            {
                decimal? p = pedeValor("Desconto (%)");
                // Giving up the prompt sends nothing.
                if (!p.HasValue)
                    return;
                porcentagem = p.Value;
            }
            objPDV.setDescontoPreconfigurado(porcentagem);
        }

        private void btnTroca_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            if (objCaixa.getPodeTroca())
                objCaixa.setTroca();
        }

        /// <summary>
        /// Payment of a courier from the drawer.
        /// </summary>
        private void btnEntregador_Click(object sender, EventArgs e)
        {
            exibePanelPadrao();
            if (!objPDV.autorizaFuncionario(privilegiosIndex.CX_pagamento))
                return;
            int codigo = pedeInteiro("Código do entregador");
            // 0 from a cancel or a non-number stops here.
            if (codigo <= 0)
                return;
            cliente entregador = pdvDAO.retornaEntregador(codigo);
            if (entregador == null)
            {
                mensagem("Aviso", "Entregador " + codigo + " não existe!", false);
                return;
            }
            decimal? valor = pedeValor("Pagamento de " + entregador.Nome_cli);
            // Only a positive amount is paid; a cancel or 0 pays nothing.
            if (valor.HasValue && valor.Value > 0)
                objCaixa.setPagamentoEntregador(valor.Value, entregador);
        }

        /// <summary>
        /// Handler of the button of the cash movement of that type, after the privilege of the type.
        /// </summary>
        protected EventHandler btnMovimentoClick(int codigo)
        {
            // The code is captured by the lambda, so one method builds a separate handler for each
            // movement button.
            return (sender, e) =>
            {
                exibePanelPadrao();
                // The int is cast to the movement type; a code with no case below only empties the
                // box.
                movimentoCaixa((tipo_movimento.tipos)codigo);
            };
        }

        private void movimentoCaixa(tipo_movimento.tipos tipo)
        {
            decimal? valor;
            int cliente;
            switch (tipo)
            {
                case tipo_movimento.tipos.Sangria:
                    // Privilege first, then the amount; a cancelled amount is null, and null > 0
                    // is false, so nothing is recorded.
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_sangria) && (valor = pedeValor("Valor da sangria")) > 0)
                        objCaixa.setSangria(valor.Value);
                    break;
                case tipo_movimento.tipos.SuprimentoCaixa:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_suprimento) && (valor = pedeValor("Valor do suprimento")) > 0)
                        objCaixa.setSuprimento(valor.Value);
                    break;
                case tipo_movimento.tipos.PagamentoFornecedor:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_pagamento))
                        objCaixa.setPagamentoFornecedor();
                    break;
                case tipo_movimento.tipos.Consumo:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_consumo))
                        objCaixa.setConsumo();
                    break;
                case tipo_movimento.tipos.Perda:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_perda))
                        objCaixa.setPerda();
                    break;
                case tipo_movimento.tipos.Extravio:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_extravio))
                        objCaixa.setExtravio();
                    break;
                case tipo_movimento.tipos.Devolucao:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_devolucao))
                        objCaixa.setDevolucao();
                    break;
                case tipo_movimento.tipos.SaidaOutrasOp:
                    // This movement takes the typed text from the entry box instead of a prompt.
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_correntista))
                        objCaixa.setPagamentoCorrentista(txtDigitacao.Text.Trim());
                    break;
                case tipo_movimento.tipos.RecebimentoCorrentista:
                    // pedeCliente gives 0 for a cancel or an unknown customer, which skips the
                    // movement.
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_rec_correntista) && (cliente = pedeCliente("Código do correntista")) > 0)
                        objCaixa.setRecebimentoCorrentista(cliente);
                    break;
                case tipo_movimento.tipos.ValeCorrentista:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_vale) && (cliente = pedeCliente("Código do correntista")) > 0)
                        objCaixa.setVale(cliente);
                    break;
                case tipo_movimento.tipos.DevolucaoCorrentista:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_dev_correntista) && (cliente = pedeCliente("Código do correntista")) > 0)
                        objCaixa.setDevolucaoCorrentista(cliente);
                    break;
                case tipo_movimento.tipos.CrediarioAguardandoAprovacao:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_crediario) && (cliente = pedeCliente("Código do cliente")) > 0)
                        objCaixa.setCrediario(cliente);
                    break;
                case tipo_movimento.tipos.RecebimentoCrediario:
                    if (objPDV.autorizaFuncionario(privilegiosIndex.CX_rec_crediario) && (cliente = pedeCliente("Código do cliente")) > 0)
                        objCaixa.setRecebimentoCrediario(cliente);
                    break;
            }
            // The box is emptied whatever the outcome.
            limpaDigitacao();
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Builds only the fixed part: the three nested splitters, the list and its columns, the
        /// labels, the entry box and the timer. The pads and right-hand buttons come later from the
        /// subclass in OnShown.
        /// </summary>
        private void InitializeComponent()
        {
            splitContainer5 = new SplitContainer();
            splitContainer1 = new SplitContainer();
            splitContainer4 = new SplitContainer();
            lstObjItens = new ObjectListView();
            olvColumn1 = new OLVColumn();
            olvItem = new OLVColumn();
            olvDescricao = new OLVColumn();
            olvQtd = new OLVColumn();
            olvVlrUnit = new OLVColumn();
            olvVlrTotal = new OLVColumn();
            txtDigitacao = new TextBoxDelay();
            lblComanda = new Label();
            lblCliente = new Label();
            lblProduto = new Label();
            lblTotal = new Label();
            objTimer = new Timer();
            SuspendLayout();

            foreach (SplitContainer s in new[] { splitContainer5, splitContainer1, splitContainer4 })
            {
                s.Dock = DockStyle.Fill;
                s.SplitterWidth = margem;
                s.IsSplitterFixed = true;
                s.TabStop = false;
                s.BackColor = Configuracao.pdvCor1;
            }
            splitContainer5.Orientation = Orientation.Vertical;
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer4.Orientation = Orientation.Vertical;
            splitContainer5.Panel1.Controls.Add(splitContainer1);
            splitContainer1.Panel1.Controls.Add(splitContainer4);
            splitContainer4.Panel2.ControlAdded += new ControlEventHandler(splitContainer4_Panel2_ControlAdded);

            // Tab and customer on top, the list, then the product, the total and the entry box.
            lblComanda.Dock = DockStyle.Top;
            lblComanda.Height = 40;
            lblComanda.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            lblComanda.TextAlign = ContentAlignment.MiddleLeft;
            lblComanda.AutoEllipsis = true;

            lblCliente.Dock = DockStyle.Top;
            lblCliente.Height = 26;
            lblCliente.Font = new Font("Segoe UI", 12F);
            lblCliente.AutoEllipsis = true;

            lblProduto.Dock = DockStyle.Bottom;
            lblProduto.Height = 30;
            lblProduto.Font = new Font("Segoe UI", 12F);
            lblProduto.AutoEllipsis = true;

            lblTotal.Dock = DockStyle.Bottom;
            lblTotal.Height = 44;
            lblTotal.Font = new Font("Segoe UI", 22F, FontStyle.Bold);
            lblTotal.TextAlign = ContentAlignment.MiddleRight;

            txtDigitacao.Dock = DockStyle.Bottom;
            txtDigitacao.Font = new Font("Segoe UI", 20F);
            txtDigitacao.Delay = 0;
            txtDigitacao.TabSend = false;
            txtDigitacao.KeyDown += new KeyEventHandler(txtDigitacao_KeyDown);
            txtDigitacao.TextChanged += new EventHandler(txtDigitacao_TextChanged);

            olvColumn1.Width = 0;
            olvItem.AspectName = "get_iItemPdv_Num";
            olvItem.Text = "Item";
            olvItem.Width = 40;
            olvDescricao.AspectName = "get_iItemPdv_Descricao";
            olvDescricao.Text = "Descrição";
            olvDescricao.Width = 200;
            olvQtd.AspectName = "get_iItemPdv_Quantidade";
            olvQtd.Text = "Qtd";
            olvQtd.Width = 70;
            olvVlrUnit.AspectName = "get_iItemPdv_ValorUnitario";
            olvVlrUnit.Text = "Unit.";
            olvVlrUnit.Width = 80;
            olvVlrTotal.AspectName = "get_iItemPdv_ValorTotal";
            olvVlrTotal.Text = "Total";
            olvVlrTotal.Width = 80;
            foreach (OLVColumn c in new[] { olvColumn1, olvItem, olvDescricao, olvQtd, olvVlrUnit, olvVlrTotal })
            {
                lstObjItens.AllColumns.Add(c);
                lstObjItens.Columns.Add(c);
            }
            lstObjItens.Dock = DockStyle.Fill;
            lstObjItens.FullRowSelect = true;
            lstObjItens.MultiSelect = false;
            lstObjItens.HideSelection = false;
            lstObjItens.View = View.Details;
            lstObjItens.HeaderStyle = ColumnHeaderStyle.None;
            lstObjItens.RowHeight = 44;
            lstObjItens.UseCellFormatEvents = true;
            lstObjItens.FormatCell += lstObjItens_FormatCell;
            lstObjItens.Resize += new EventHandler(lstObjItens_Resize);
            lstObjItens.DoubleClick += new EventHandler(lstObjItens_DoubleClick);
            lstObjItens.MouseUp += (s, e) => focaDigitacao();

            splitContainer4.Panel1.Controls.Add(lstObjItens);
            splitContainer4.Panel1.Controls.Add(lblCliente);
            splitContainer4.Panel1.Controls.Add(lblComanda);
            splitContainer4.Panel1.Controls.Add(lblProduto);
            splitContainer4.Panel1.Controls.Add(lblTotal);
            splitContainer4.Panel1.Controls.Add(txtDigitacao);

            objTimer.Interval = 1000;
            objTimer.Tick += new EventHandler(objTimer_Tick);

            BackColor = Configuracao.pdvCor1;
            ClientSize = new Size(1024, 768);
            Controls.Add(splitContainer5);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.Bounds;
            WindowState = FormWindowState.Maximized;
            Text = "Weltalor PDV";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Janelas de entrada
        /// <summary>
        /// Prompt of the window: a title and either a box to type in (with the on-screen keypad, or
        /// keyboard for text, on a touch screen) or one button per option. Ok / F5 / Enter confirm,
        /// Esc gives up.
        /// </summary>
        private class frmEntrada : FormCustom
        {
            private readonly bool permiteVazio;
            private readonly TextBoxCustom txtTexto;
            private readonly ButtonPDVTouch btnOk;
            /// <summary>
            /// On-screen keyboard for text on a touch screen; it is closed together with the
            /// prompt.
            /// </summary>
            private frmTeclado objTeclado;

            public string Texto { get; private set; }
            /// <summary>
            /// Stays -1 unless an option button is pressed, which pedeOpcao returns as giving up.
            /// </summary>
            public int Opcao { get; private set; } = -1;

            public frmEntrada(string titulo, bool numerico, bool permiteVazio, string[] opcoes)
            {
                this.permiteVazio = permiteVazio;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;
                KeyPreview = true;
                setDegradeConfig();

                Label lblTitulo = new Label();
                lblTitulo.BackColor = Color.Transparent;
                lblTitulo.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
                lblTitulo.Location = new Point(20, 15);
                lblTitulo.Size = new Size(460, 40);
                lblTitulo.Text = titulo;
                lblTitulo.TextAlign = ContentAlignment.MiddleCenter;
                Controls.Add(lblTitulo);

                int y = 65;
                // Option mode: one full-width button per option, 70 pixels apart; a press records
                // its index and closes the form with OK.
                if (opcoes != null)
                {
                    for (int i = 0; i < opcoes.Length; i++)
                    {
                        // Copied on each pass so each handler keeps its own index.
                        int opcao = i;
                        ButtonPDVTouch b = botao(opcoes[i], 20, y, 460);
                        // Setting DialogResult on a modal form closes it.
                        b.Click += (s, e) => { Opcao = opcao; DialogResult = DialogResult.OK; };
                        y += 70;
                    }
                }
                else
                {
                    txtTexto = new TextBoxCustom();
                    txtTexto.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    txtTexto.Location = new Point(20, y);
                    txtTexto.Size = new Size(460, 38);
                    txtTexto.Cor = true;
                    txtTexto.KeyDown += (s, e) =>
                    {
                        if (e.KeyCode == Keys.Enter)
                        {
                            e.Handled = e.SuppressKeyPress = true;
                            // Enter confirms just as Ok does, under the same empty-text rule.
                            confirma();
                        }
                    };
                    Controls.Add(txtTexto);
                    // Numbers get the numeric keypad; text on a touch screen gets the keyboard
                    // window once the form is shown.
                    if (numerico)
                        txtTexto.setTecladoNumerico();
                    else if (Configuracao.touchScreen)
                        Shown += (s, e) => { objTeclado = new frmTeclado(txtTexto); objTeclado.Show(); };
                    objControlFocus = txtTexto;
                    // Room under the box for the on-screen keypad.
                    y += numerico && Configuracao.touchScreen ? 340 : 60;
                    btnOk = botao("Ok", 250, y, 230);
                    btnOk.Atalho = "F5";
                    btnOk.Click += (s, e) => confirma();
                }
                // Cancelar sits beside Ok in text mode and spans the full width under the options.
                ButtonPDVTouch btnCancelar = botao("Cancelar", 20, y, opcoes == null ? 210 : 460);
                btnCancelar.Atalho = "ESC";
                btnCancelar.Click += (s, e) => DialogResult = DialogResult.Cancel;
                // The height follows the last row plus 80 for the button row.
                ClientSize = new Size(500, y + 80);
            }

            private ButtonPDVTouch botao(string texto, int x, int y, int largura)
            {
                ButtonPDVTouch b = new ButtonPDVTouch();
                b.BackColor = Color.FromArgb(51, 51, 51);
                b.ForeColor = Color.White;
                b.FlatStyle = FlatStyle.Flat;
                b.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                b.Location = new Point(x, y);
                b.Size = new Size(largura, 60);
                b.Text = texto;
                Controls.Add(b);
                return b;
            }

            private void confirma()
            {
                // Option mode has no box, so F5 does nothing there.
                if (txtTexto == null)
                    return;
                // Empty text is refused only when permiteVazio is false, and the box keeps the
                // focus.
                if (!permiteVazio && txtTexto.Text.Trim().Length == 0)
                {
                    txtTexto.Focus();
                    return;
                }
                // Stored trimmed, so "  12 " comes back as "12".
                Texto = txtTexto.Text.Trim();
                DialogResult = DialogResult.OK;
            }

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (keyData == Keys.Escape)
                {
                    // Esc gives Cancel, so Texto stays null and Opcao stays -1.
                    DialogResult = DialogResult.Cancel;
                    return true;
                }
                if (keyData == Keys.F5)
                {
                    confirma();
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                // The keyboard window closes with the prompt, if it was opened and is still there.
                if (objTeclado != null && !objTeclado.IsDisposed)
                    objTeclado.Close();
                base.OnFormClosed(e);
            }
        }

        /// <summary>
        /// The questions of the product being sold (each part of a combo): the answers are chosen
        /// with + and -, at most Qtd_max per question, the same answer more than once only where the
        /// question repeats answers. Ok is enabled once every question has its minimum.
        /// </summary>
        private class frmPerguntas : FormCustom
        {
            /// <summary>
            /// Every question shown, gathered across the parts, used by the Ok check.
            /// </summary>
            private readonly List<pergunta> perguntas = new List<pergunta>();
            private readonly ButtonPDVTouch btnOk;

            public frmPerguntas(List<item> itens)
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;
                setDegradeConfig();

                Panel panel = new Panel();
                panel.AutoScroll = true;
                panel.BackColor = Color.Transparent;
                panel.Location = new Point(10, 10);
                panel.Size = new Size(620, 560);
                Controls.Add(panel);

                int y = 0;
                // Parts without questions are skipped; each remaining part gets a bold heading,
                // then each question and one -/count/+ row per answer.
                foreach (item it in itens.Where(i => i.possuiPerguntas()))
                {
                    panel.Controls.Add(rotulo(it.Desc_prod, 0, y, 600, FontStyle.Bold));
                    y += 36;
                    foreach (pergunta p in it.Perguntas)
                    {
                        perguntas.Add(p);
                        panel.Controls.Add(rotulo(p.Descricao + "  (mín. " + p.Qtd_min + ", máx. " + p.Qtd_max + ")", 10, y, 590, FontStyle.Italic));
                        y += 36;
                        foreach (pergunta_resposta r in p.Respostas)
                        {
                            Label lblQtd = rotulo(r.Qtd_selecionada.ToString(), 70, y, 40, FontStyle.Bold);
                            lblQtd.TextAlign = ContentAlignment.MiddleCenter;
                            ButtonPDVTouch btnMenos = botao("-", 20, y, 46);
                            ButtonPDVTouch btnMais = botao("+", 114, y, 46);
                            // Copied on each pass so each row's handlers act on their own
                            // question, answer and count label.
                            pergunta pr = p;
                            pergunta_resposta resposta = r;
                            btnMenos.Click += (s, e) => muda(pr, resposta, -1, lblQtd);
                            btnMais.Click += (s, e) => muda(pr, resposta, 1, lblQtd);
                            panel.Controls.Add(btnMenos);
                            panel.Controls.Add(lblQtd);
                            panel.Controls.Add(btnMais);
                            panel.Controls.Add(rotulo(r.Nome + (r.Valor > 0 ? "   + R$ " + r.Valor.ToString("0.00") : string.Empty), 170, y, 430, FontStyle.Regular));
                            y += 50;
                        }
                    }
                }

                ButtonPDVTouch btnCancelar = botao("Cancelar", 120, 580, 190);
                btnCancelar.Click += (s, e) => DialogResult = DialogResult.Cancel;
                Controls.Add(btnCancelar);
                btnOk = botao("Ok", 330, 580, 190);
                btnOk.Click += (s, e) => DialogResult = DialogResult.OK;
                Controls.Add(btnOk);
                ClientSize = new Size(640, 660);
                // Run once at build time, so Ok starts disabled when a question lacks its minimum.
                habilita();
            }

            private void muda(pergunta p, pergunta_resposta r, int passo, Label lblQtd)
            {
                // An increase is refused when the question allows no more selections, or when this
                // answer is already chosen and the question does not repeat answers.
                if (passo > 0 && (!p.podeSelecionar() || (!p.Repetir_resposta && r.Qtd_selecionada > 0)))
                    return;
                // A count never goes below 0.
                if (passo < 0 && r.Qtd_selecionada == 0)
                    return;
                // Counts are written straight onto the item's answer objects, so they stay set
                // whatever the dialog returns.
                r.Qtd_selecionada += passo;
                lblQtd.Text = r.Qtd_selecionada.ToString();
                habilita();
            }

            private void habilita()
            {
                // Ok is enabled only while no question reports obrigatoriaSemResposta.
                btnOk.Enabled = !perguntas.Any(p => p.obrigatoriaSemResposta());
            }

            private static Label rotulo(string texto, int x, int y, int largura, FontStyle estilo)
            {
                Label l = new Label();
                l.BackColor = Color.Transparent;
                l.Font = new Font("Segoe UI", 14F, estilo);
                l.Location = new Point(x, y);
                l.Size = new Size(largura, 44);
                l.Text = texto;
                l.TextAlign = ContentAlignment.MiddleLeft;
                l.AutoEllipsis = true;
                return l;
            }

            private static ButtonPDVTouch botao(string texto, int x, int y, int largura)
            {
                ButtonPDVTouch b = new ButtonPDVTouch();
                b.BackColor = Color.FromArgb(51, 51, 51);
                b.ForeColor = Color.White;
                b.FlatStyle = FlatStyle.Flat;
                b.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
                b.Location = new Point(x, y);
                b.Size = new Size(largura, 44);
                b.Text = texto;
                return b;
            }

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (keyData == Keys.Escape)
                {
                    DialogResult = DialogResult.Cancel;
                    return true;
                }
                // F5 confirms only while Ok is enabled, under the same minimum rule.
                if (keyData == Keys.F5 && btnOk.Enabled)
                {
                    DialogResult = DialogResult.OK;
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }
        #endregion
    }
}
