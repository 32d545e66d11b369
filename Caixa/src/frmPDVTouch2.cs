/*
 * Builds a touch-screen layout for the point-of-sale form on top of frmPDVTouch. It has a fixed
 * right column of commands, a bottom strip, a function grid, a numeric keypad and a product panel,
 * and the last three share one upper slot swapped by substituiTecladoSuperior. The product panel
 * stacks a product grid over a two-row category strip, both drawn from pooled ButtonPDV lists that
 * are reused and hidden rather than recreated. Clicking a category fills the grid, and clicking a
 * product hands its code to the controller; a side column switches between add/flavours and
 * with/without/confirm modes. Layout routines all write the shared btnW and btnH before building
 * buttons, so each one sets them first.
 */
using BLL;
using Caixa;
using CustomControls;
using WeltalorLibrary.Paths;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using TelasComuns;

namespace Caixa
{
    /// <summary>
    /// Replaces the base layout by overriding its drawing hooks; the controller passed to the base
    /// is later cast to CTRL.ControlerPDV, or to CTRL.ControlerCaixa when isCaixa() holds.
    /// </summary>
    public class frmPDVTouch2 : frmPDVTouch
    {
        private SplitContainer splitContainerProdutos;
        private SplitContainer splitCatProd;
        private Panel panelCategorias;
        /// <summary>
        /// Pool of category buttons: desenhaCategorias adds buttons only when a list is longer than
        /// the pool and hides the surplus, so indices here match the list last drawn.
        /// </summary>
        private List<ButtonPDV> listBtnCategorias = new List<ButtonPDV>();
        private Panel panelProdutos;
        /// <summary>
        /// Pool of product-grid buttons; their click handlers are swapped on every draw because an
        /// index may hold a product one time and a group the next.
        /// </summary>
        private List<ButtonPDV> listBtnProdutos = new List<ButtonPDV>();
        private List<GrupoTouch> listGrupos;
        /// <summary>
        /// Product from the last click on a product of a Categoria group; btnAdd and btnConfirma
        /// read its group, so they need such a click first.
        /// </summary>
        private ProdutoTouch objLastProduto;
        /// <summary>
        /// Default product background, btnColorImutavel at alpha 100, used when an item has no
        /// colour of its own.
        /// </summary>
        private Color btnColorProduto;
        /// <summary>
        /// Highlighted category and highlighted modifier (btnCom or btnSem); btnTrocaCor restores
        /// the previous one's colours before replacing it.
        /// </summary>
        private ButtonPDV btnCategoriaSelecionado;
        private ButtonPDV btnModificadorSelecionado;
        /// <summary>
        /// Pixel width of the modifier column on the right of the product panel.
        /// </summary>
        private int btnModificadoresW = 60;
        private ButtonPDV btnAdd;
        private ButtonPDV btnCom;
        private ButtonPDV btnSem;
        private ButtonPDV btnConfirma;
        private ButtonPDV btnUp1;
        private ButtonPDV btnDown1;
        private ButtonPDV btnUp2;
        private ButtonPDV btnDown2;
        private ButtonPDV btnCli;
        /// <summary>
        /// Scroll offsets in pixels for the product and category panels, kept apart so each up/down
        /// pair moves its own panel; both go back to 0 when their panel is redrawn.
        /// </summary>
        private int locationProd;
        private int locationCate;
        /// <summary>
        /// Product button width, computed once in desenhaTecladoProdutos and restored by
        /// btnCategoria_Click because other drawing code changes btnW.
        /// </summary>
        private int tamanhoBtn;
        /// <summary>
        /// When true, product clicks build up codes separated by '/' instead of each click standing
        /// alone.
        /// </summary>
        private bool sabores;
        /// <summary>
        /// Label for the open tables/tabs buttons, chosen once from Configuracao.mesa_igual_comanda
        /// when the form is created.
        /// </summary>
        private string nomeCmdMesa = Configuracao.mesa_igual_comanda ? "Mesas" : "Comandas";
        /// <summary>
        /// Single on-screen keyboard, reused while it is visible.
        /// </summary>
        private frmTeclado frmTecladoAlfa;
        public frmPDVTouch2(CTRL.ControlerPDVTeclado objPDV) : base(objPDV)
        {
            btnColorProduto = Color.FromArgb(100, btnColorImutavel);
        }
        protected override void cantoSuperiorEsquerdo()
        {
            // Hooks the input box click here so touch screens can open the on-screen keyboard.
            txtDigitacao.MouseClick += new MouseEventHandler(txtDigitacao_MouseClick);

            // objCP is anchored at the screen point of the item list's top-right corner; the
            // second point takes the input box's horizontal position with a top of 0.
            Point location = lstObjItens.PointToScreen(Point.Empty);
            objCP.setCantoSuperiorEsquerdo(new System.Drawing.Point(location.X + lstObjItens.Width, location.Y), new System.Drawing.Point(txtDigitacao.Location.X, 0));
        }
        private void txtDigitacao_MouseClick(object sender, MouseEventArgs e)
        {
            // Only touch-screen setups open a keyboard; while one is still visible further clicks
            // are ignored, otherwise a new frmTeclado bound to txtDigitacao is shown.
            if (Configuracao.touchScreen)
            {
                if (frmTecladoAlfa != null && frmTecladoAlfa.Visible) {
                    return;
                }
                frmTecladoAlfa = new frmTeclado(txtDigitacao);
                frmTecladoAlfa.Show();
            }
        }
        protected override void ajustaTamanhos()
        {
            // btnW becomes a tenth of the form width; splitContainer5 keeps one button width on
            // the right and splitContainer4 five. E.g. Width 1280 gives btnW 128, so about 640
            // pixels plus margem are left for the keypad side.
            btnW = Width / 10;
            splitContainer5.SplitterDistance = splitContainer5.Width - btnW - margem;
            splitContainer4.SplitterDistance = splitContainer4.Width - (btnW * 5) - margem;
            // Item list columns get fixed widths whatever the form size.
            olvItem.Width = 30;
            olvVlrUnit.Width = olvVlrTotal.Width = olvQtd.Width = 62;
        }
        protected override void exibePanelPadrao()
        {
            exibeProdutos(true);
        }
        protected override void exibeProdutos(bool visible)
        {
            if (visible)
            {
                // btnCom is visible only while a non-top-level category list is shown, so
                // confirming first returns to the top-level groups before the product panel is
                // shown.
                if (btnCom.Visible)
                {
                    btnConfirma.PerformClick();
                }
                substituiTecladoSuperior(splitContainerProdutos);
            }
            else
            {
                substituiTecladoSuperior(panelTecladoNumerico);
            }
        }
        protected override void exibeFechamento(bool visible)
        {
            if (visible)
            {
                // The closing panel lives inside the numeric keypad panel, so hiding it only
                // removes it from there.
                panelTecladoNumerico.Controls.Add(panelFechamento);
                exibeTecladoSuperior(panelTecladoNumerico);
            }
            else
            {
                panelTecladoNumerico.Controls.Remove(panelFechamento);
            }
        }
        protected override void telaItemVendido()
        {
            
        }
        protected override void substituiTecladoSuperior(Control panel)
        {
            // The switch button names the keyboard not on screen: Numérico while products are
            // shown, Produtos otherwise.
            if (panel == splitContainerProdutos) {
                btnMudaTeclados.Text = "Numérico";
            } else {
                btnMudaTeclados.Text = "Produtos";
            }

            // Returning early avoids clearing and re-adding a panel that is already shown.
            if (splitContainer4.Panel2.Controls.Contains(panel)) {
                return;
            }
            splitContainer4.Panel2.Controls.Clear();
            splitContainer4.Panel2.Controls.Add(panel);
        }
        protected override void desenhaTecladoImutavel()
        {
            // Right column buttons are the panel width minus 8 and a sixth of its height, for rows
            // 0 to 5; the bottom strip of splitContainer1 is made exactly one button tall.
            base.btnW = splitContainer5.Panel2.Width - 8;
            base.btnH = splitContainer5.Panel2.Height / 6;
            this.splitContainer1.SplitterDistance = this.splitContainer1.Height - base.btnH;
            base.btnComandasAbertas2 = this.constroiBtn(nomeCmdMesa, string.Empty, 0, 0, this.splitContainer5.Panel2);
            base.btnFuncoes = this.constroiBtn("Funções", string.Empty, 0, 0, this.splitContainer5.Panel2);
            this.btnMudaTeclados = this.constroiBtnSendKeys(string.Empty, string.Empty, 0, 1, this.splitContainer5.Panel2);
            this.btnMudaTeclados.Click += new EventHandler(this.btnMudaTecladoSuperior_Click);
            this.btnDeleta = this.constroiBtn("Deletar", string.Empty, 0, 4, this.splitContainer5.Panel2);
            this.btnFim = this.constroiBtnSendKeys("Sair", string.Empty, 0, 5, this.splitContainer5.Panel2);
            this.btnFim.Click += new EventHandler(this.btnFim_Click);
            // objPDV is cast to CTRL.ControlerCaixa only in cashier mode, which is also the only
            // mode with the currency and payment buttons.
            if (isCaixa())
            {
                this.objCaixa = (CTRL.ControlerCaixa)objPDV;
                this.btnMoedaF9 = this.constroiBtn(this.objCaixa.getMoedaF9().Desc_moeda, this.objCaixa.getMoedaF9(), 0, 2, this.splitContainer5.Panel2);
                this.btnPagamentos = this.constroiBtnSendKeys("Cartão", string.Empty, 0, 3, this.splitContainer5.Panel2);
                // The bottom strip is split into four button widths in both branches before its
                // buttons are built.
                base.btnW = this.splitContainer1.Panel2.Width / 4;
                this.btnMudaPagamentos = this.constroiBtn("Muda Pagamentos", string.Empty, 4, 2, this.splitContainer1.Panel2);
                this.btnPedidosPagos = this.constroiBtn("Pedidos Pagos", string.Empty, 4, 3, this.splitContainer1.Panel2);
            }
            else
            {
                base.btnW = this.splitContainer1.Panel2.Width / 4;
            }
            // These three bottom-strip buttons are built in both modes.
            this.btnTrazComanda = this.constroiBtn("Traz Comanda", string.Empty, 4, 0, this.splitContainer1.Panel2);
            this.btnDescontoItem = this.constroiBtn("Desconto Item", string.Empty, 4, 1, this.splitContainer1.Panel2);
            this.btnImprimeTotal = this.constroiBtn("Imprime Total", string.Empty, 4, 2, this.splitContainer1.Panel2);
        }
        protected override void desenhaTecladoFuncoes() {
        }
        protected override void desenhaTecladoFuncoes2()
        {
            // Function grid buttons are a third of the upper area wide and a sixth tall, placed by
            // index into panelTecladoFuncoes2.
            base.btnW = this.splitContainer4.Panel2.Width / 3;
            base.btnH = this.splitContainer4.Panel2.Height / 6;
            this.panelTecladoFuncoes2 = new Panel();
            this.panelTecladoFuncoes2.Size = new Size(this.splitContainer4.Panel2.Width, this.splitContainer4.Panel2.Height);

            this.btnComandasAbertas = this.constroiBtn(nomeCmdMesa, 0, this.panelTecladoFuncoes2);
            this.btnDelivry = this.constroiBtn(string.Empty, 1, this.panelTecladoFuncoes2);
            this.btnTabelasPreco = this.constroiBtn("Tabelas Preço", 2, this.panelTecladoFuncoes2);
            this.btnMudaPrecoUnitario = this.constroiBtn("Muda Preco Unitário", 3, this.panelTecladoFuncoes2);
            this.btnEtiqueta = this.constroiBtn("Etiqueta", 4, this.panelTecladoFuncoes2);
            this.btnViagem = this.constroiBtn("Viagem", 5, this.panelTecladoFuncoes2);
            this.btnOrcamentoResgatar = this.constroiBtn("Resgatar Orçamento", 6, this.panelTecladoFuncoes2);
            if (isCaixa())
            {
                this.btnDescontoTotal = this.constroiBtn("Desconto Total", 7, this.panelTecladoFuncoes2);
                this.btnAbreGaveta = this.constroiBtn("Abre Gaveta", 8, this.panelTecladoFuncoes2);
                // The TEF button is built only when the cashier controller reports TEF; otherwise
                // index 9 is left empty.
                if (this.objCaixa.getTEF())
                {
                    this.btnTEFGerencial = this.constroiBtn("TEF Gerencial", 9, this.panelTecladoFuncoes2);
                }
                this.btnServicoGarcon = this.constroiBtn("Retira Serviço", 10, this.panelTecladoFuncoes2);
                this.btnDivideConta = this.constroiBtn("Divide Conta", 11, this.panelTecladoFuncoes2);
                this.btnMovimentos = this.constroiBtn("Movimentos", 12, this.panelTecladoFuncoes2);
                this.btnDescontoPreconfigurado = this.constroiBtn("Desconto Preconfigurado", 13, this.panelTecladoFuncoes2);
                this.btnTroca = this.constroiBtn("Troca", 14, this.panelTecladoFuncoes2);
            }
            else
            {
                // Outside cashier mode index 7 holds Orçamento and indices 8 to 14 stay empty.
                this.btnOrcamento = this.constroiBtn("Orçamento", 7, this.panelTecladoFuncoes2);
            }
            this.btnMudaTabelasQtd = this.constroiBtn("Atualizar preços pela QTD", 15, this.panelTecladoFuncoes2);
            this.btnEntregador = this.constroiBtn("Entregador", 16, this.panelTecladoFuncoes2);
            this.btnServicoReinicia = this.constroiBtn("Reinicia Serviço", 17, this.panelTecladoFuncoes2);
        }
        protected override void desenhaTecladoNumerico()
        {
            // Keypad buttons are a fifth of the panel wide and a tenth tall; most send their text
            // as keystrokes, while Backspace, + and Enter send the given key codes.
            panelTecladoNumerico = new Panel();
            panelTecladoNumerico.Size = new Size(splitContainer4.Panel2.Width, splitContainer4.Panel2.Height);
            btnW = panelTecladoNumerico.Width / 5;
            btnH = panelTecladoNumerico.Height / 10;

            constroiBtnSendKeys("7", 5, 1, panelTecladoNumerico);
            constroiBtnSendKeys("8", 5, 2, panelTecladoNumerico);
            constroiBtnSendKeys("9", 5, 3, panelTecladoNumerico);
            btnBackspace = constroiBtnSendKeys(string.Empty, "{BS}", 5, 4, panelTecladoNumerico);
            constroiBtnSendKeys("4", 5, 6, panelTecladoNumerico);
            constroiBtnSendKeys("5", 5, 7, panelTecladoNumerico);
            constroiBtnSendKeys("6", 5, 8, panelTecladoNumerico);
            // C is wired to btnClear_Click, which empties txtDigitacao directly instead of sending
            // a key.
            btnClear = constroiBtn("C", null, 5, 9, panelTecladoNumerico);
            btnClear.Click += btnClear_Click;
            constroiBtnSendKeys("1", 5, 11, panelTecladoNumerico);
            constroiBtnSendKeys("2", 5, 12, panelTecladoNumerico);
            constroiBtnSendKeys("3", 5, 13, panelTecladoNumerico);
            constroiBtnSendKeys(",", 5, 16, panelTecladoNumerico);
            constroiBtnSendKeys("0", 5, 17, panelTecladoNumerico);
            constroiBtnSendKeys("*", 5, 18, panelTecladoNumerico);
            constroiBtnSendKeys("+", "{+}", 5, 21, panelTecladoNumerico);
            constroiBtnSendKeys("+", 5, 21, panelTecladoNumerico);
            constroiBtnSendKeys("P", 5, 22, panelTecladoNumerico);
            constroiBtnSendKeys("/", 5, 23, panelTecladoNumerico);
            btnPesquisa = constroiBtn(string.Empty, null, 5, 24, panelTecladoNumerico);
            // Doubling btnH makes Enter twice as tall as the other keys; btnH stays doubled until
            // the next routine resets it.
            btnH = btnH << 1;
            btnEnter = constroiBtnSendKeys("Enter", "{ENTER}", 5, 9, panelTecladoNumerico);
            // The numeric keypad is the first upper panel shown.
            substituiTecladoSuperior(panelTecladoNumerico);
        }
        protected override void desenhaTecladoProdutos()
        {
            // Must run after desenhaTecladoNumerico, since the product panel copies
            // panelTecladoNumerico.Size.
            splitContainerProdutos = new SplitContainer();
            splitContainerProdutos.Size = panelTecladoNumerico.Size;
            splitContainerProdutos.SplitterWidth = margem;

            // Leaves btnModificadoresW pixels for the modifier column in Panel2.
            splitContainerProdutos.SplitterDistance = splitContainerProdutos.Width - btnModificadoresW - margem;
            // desenhaModificadores changes btnW and btnH, so the product sizes are set after it:
            // 80 pixels tall and Panel1's width divided by c wide, kept in tamanhoBtn.
            desenhaModificadores();
            btnH = 80;
            btnW = (tamanhoBtn = (splitContainerProdutos.Panel1.Width / c));

            splitCatProd = new SplitContainer();
            splitCatProd.Size = new Size(splitContainerProdutos.Panel1.Width, splitContainerProdutos.Panel1.Height);
            splitCatProd.SplitterWidth = 1;
            splitCatProd.Orientation = Orientation.Horizontal;
            // The lower panel is exactly two 80-pixel rows for categories and the upper panel
            // takes the rest. E.g. Height 600 gives SplitterDistance 439, a 1-pixel splitter and a
            // 160-pixel category panel.
            splitCatProd.SplitterDistance = splitCatProd.Height - (2 * btnH) - 1;
            panelProdutos = splitCatProd.Panel1;
            panelCategorias = splitCatProd.Panel2;
            splitContainerProdutos.Panel1.Controls.Add(splitCatProd);
            splitContainerProdutos.IsSplitterFixed = splitCatProd.IsSplitterFixed = true;

            // Index 0 draws the top-level groups and clicks the first one, which fills the product
            // grid.
            listGrupos = ((CTRL.ControlerPDV)objPDV).getCategoriasTouch();
            desenhaCategorias(listGrupos, 0);
        }
        /// <summary>
        /// Sets how far the panel may scroll: h1 is the whole rows that fit, h2 the rows the items
        /// need at c per row. E.g. height 160, btnH 80, 13 items and c 5 give h1 2, h2 3 and a
        /// maximum of 80. It uses btnH as it is at call time and puts the view back at the top.
        /// </summary>
        private void setVerticalScrollMaximum(Panel p, int count) {
            int h1 = p.Height / btnH;
            int h2 = (int)Math.Ceiling(count / (double)c);
            if (h2 > h1) {
                p.VerticalScroll.Maximum = (h2 - h1) * btnH;
            } else {
                p.VerticalScroll.Maximum = 0;
            }
            p.AutoScrollPosition = new Point(0, 0);
        }
        private void desenhaModificadores()
        {
            // Modifier column buttons are 60 wide and a ninth of the panel tall, rows 0 to 8;
            // btnAdd, btnLugar and btnSabores share rows 3 to 5 with btnCom, btnSem and
            // btnConfirma, and visibility decides which set is seen.
            btnW = btnModificadoresW;
            btnH = splitContainerProdutos.Height / 9;
            btnUp1 = getBtnProduto(string.Empty, null, 0, 0);
            btnDown1 = getBtnProduto(string.Empty, null, 0, 1);
            btnAdd = getBtnProduto(string.Empty, null, 0, 3);
            btnLugar = getBtnProduto(string.Empty, null, 0, 4);
            btnSabores = getBtnProduto(string.Empty, null, 0, 5);
            btnLugar.TextImageRelation = TextImageRelation.ImageAboveText;
            // The '+' and '-' values of btnCom and btnSem are the prefixes btnProduto_Click puts
            // before a product code.
            btnCom = getBtnProduto(string.Empty, "+", 0, 3);
            btnSem = getBtnProduto(string.Empty, "-", 0, 4);
            btnConfirma = getBtnProduto(string.Empty, null, 0, 5);
            
            btnCli = getBtnProduto(string.Empty, null, 0, 6);
            btnUp2 = getBtnProduto(string.Empty, null, 0, 7);
            btnDown2 = getBtnProduto(string.Empty, null, 0, 8);

            // The integrator button takes row 2 only in cashier mode with
            // Configuracao.IntegradorPedidos on.
            if (isCaixa() && Configuracao.IntegradorPedidos) { 
                btnIntegrador = constroiBtn(string.Empty, null, 0, 2);
                btnIntegrador.BackColor = btnColorImutavel;
                btnIntegrador.ForeColor = Color.White;
                splitContainerProdutos.Panel2.Controls.Add(btnIntegrador);
            }
            
            btnUp1.BackColor = btnUp2.BackColor = btnDown1.BackColor = btnDown2.BackColor = btnAdd.BackColor = btnLugar.BackColor = btnSabores.BackColor = btnSem.BackColor = btnConfirma.BackColor = btnCli.BackColor = btnCom.BackColor = btnColorImutavel;
            // btnAdd stays hidden until a product whose group has ObjGrupos is clicked.
            btnAdd.Visible = false;
            btnSabores.Click += new EventHandler(btnModificador_Click);
            btnAdd.Click += new EventHandler(btnModificador_Click);
            btnCom.Click += new EventHandler(btnModificador_Click);
            btnSem.Click += new EventHandler(btnModificador_Click);
            btnConfirma.Click += new EventHandler(btnModificador_Click);
            // The first up/down pair scrolls the product grid and the second the category strip;
            // the handlers tell them apart by sender.
            btnUp1.Click += new EventHandler(btnUp_Click);
            btnDown1.Click += new EventHandler(btnDown_Click);
            btnUp2.Click += new EventHandler(btnUp_Click);
            btnDown2.Click += new EventHandler(btnDown_Click);
            btnCli.Click += new EventHandler(BtnCli_Click);

            setBtnImage(btnAdd, PalettoonoIcons.icon_plus);
            setBtnImage(btnConfirma, PalettoonoIcons.icon_check);
            setBtnImage(btnSem, PalettoonoIcons.icon_delete16);
            setBtnImage(btnCom, PalettoonoIcons.icon_check16);
            setBtnImage(btnDown1, PalettoonoIcons.icon_up);
            setBtnImage(btnUp1, PalettoonoIcons.icon_down);
            setBtnImage(btnDown2, PalettoonoIcons.icon_up);
            setBtnImage(btnUp2, PalettoonoIcons.icon_down);
            setBtnImage(btnSabores, PalettoonoIcons.icon_order);
            setBtnImage(btnCli, PalettoonoIcons.icon_person);

            splitContainerProdutos.Panel2.Controls.Add(btnUp1);
            splitContainerProdutos.Panel2.Controls.Add(btnDown1);
            splitContainerProdutos.Panel2.Controls.Add(btnAdd);
            splitContainerProdutos.Panel2.Controls.Add(btnLugar);
            splitContainerProdutos.Panel2.Controls.Add(btnSabores);
            splitContainerProdutos.Panel2.Controls.Add(btnCom);
            splitContainerProdutos.Panel2.Controls.Add(btnSem);
            splitContainerProdutos.Panel2.Controls.Add(btnConfirma);
            splitContainerProdutos.Panel2.Controls.Add(btnCli);
            splitContainerProdutos.Panel2.Controls.Add(btnUp2);
            splitContainerProdutos.Panel2.Controls.Add(btnDown2);
        }
        private void BtnCli_Click(object sender, EventArgs e) {
            // Does nothing when the controller has no client; otherwise passes the client's code
            // to identificaCliente.
            if(((CTRL.ControlerPDV)objPDV).getCliente() != null)
                identificaCliente(((CTRL.ControlerPDV)objPDV).getCliente().Cod_cli);
        }
        private void btnDown_Click(object sender, EventArgs e) {
            if (sender == btnDown1) {
                btnDOWN(panelProdutos, ref locationProd);
            } else {
                btnDOWN(panelCategorias, ref locationCate);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (sender == btnUp1)
            {
                btnUP(panelProdutos, ref locationProd);
            }
            else
            {
                btnUP(panelCategorias, ref locationCate);
            }
        }

        /// <summary>
        /// Moves one row up, clamping at 0. E.g. with btnH 80, location 200 becomes 120, while
        /// location 60 becomes 0 and the view is reset through AutoScrollPosition.
        /// </summary>
        void btnUP(Panel p, ref int location) {
            if (location - btnH > 0) {
                location = location - btnH;
                p.VerticalScroll.Value = location;
            } else {
                location = 0;
                p.AutoScrollPosition = new Point(0, location);
            }
        }
        /// <summary>
        /// Moves one row down, clamping at VerticalScroll.Maximum. E.g. with maximum 80 and btnH
        /// 80, 0 becomes 80 and a further click stays at 80.
        /// </summary>
        void btnDOWN(Panel p, ref int location) {
            if (location + btnH <= p.VerticalScroll.Maximum) {
                location = location + btnH;
                p.VerticalScroll.Value = location;
            } else {
                location = p.VerticalScroll.Maximum;
                p.AutoScrollPosition = new Point(0, location);
            }
        }
        /// <summary>
        /// Redraws the category strip from objList, either listGrupos or the ObjGrupos of the last
        /// product's group. Pool buttons are created and hooked once, extras are hidden, and
        /// indexClick picks the category clicked afterwards, which also redraws the products.
        /// </summary>
        protected void desenhaCategorias(List<GrupoTouch> objList, int indexClick)
        {
            locationCate = 0;
            setVerticalScrollMaximum(panelCategorias, objList.Count);
            int i = 0;
            for (; i < objList.Count; i++)
            {
                if (i >= listBtnCategorias.Count)
                {
                    ButtonPDV btn = getBtnProduto(i);
                    btn.Click += btnCategoria_Click;
                    listBtnCategorias.Add(btn);
                    panelCategorias.Controls.Add(listBtnCategorias[i]);
                }
                listBtnCategorias[i].Valor = objList[i];
                listBtnCategorias[i].Text = objList[i].ObjGrupo.Nome;
                listBtnCategorias[i].Visible = true;
                listBtnCategorias[i].ResizeFont(0, 1, 16);
                setColorGrupo(listBtnCategorias[i]);
            }
            for (; i < listBtnCategorias.Count; i++)
            {
                listBtnCategorias[i].Visible = false;
            }

            // Top-level groups hide with/without/confirm; any other list shows them and selects
            // btnCom, so a modifier is selected before a product from that list is clicked.
            if (objList == listGrupos)
            {
                btnSem.Visible = btnConfirma.Visible = btnCom.Visible = false;
            }
            else
            {
                btnSem.Visible = btnConfirma.Visible = btnCom.Visible = true;
                btnTrocaCor(btnCom, true);
            }

            // Every button was just recoloured from its group, so the category highlight is
            // dropped without selecting a new one.
            btnTrocaCor(null, false);

            if (indexClick < 0)
            {
                // Reached with a negative index, which btnConfirma passes when the last product's
                // group is not a top-level one; it then depends on objLastProduto having been set
                // by a product click, and on some top-level group listing that product's group id
                // among its Subgrupos.
                GrupoTouch objGrupo = objList.Where(g => g.ObjGrupo.Subgrupos.Contains(objLastProduto.ObjGrupo.ObjGrupo.Id.ToString())).FirstOrDefault();
                objLastProduto.ObjGrupo = objLastProduto.ObjGrupo;
                // The index is looked up in listGrupos, not in objList; if no group matches,
                // FirstOrDefault gives null, IndexOf returns -1, and the check below then skips
                // the click.
                indexClick = listGrupos.IndexOf(objGrupo);
            }
            // An index outside the pool, including -1, clicks nothing and leaves the product grid
            // as it was.
            if (indexClick >= 0 && listBtnCategorias.Count > indexClick)
            {
                listBtnCategorias[indexClick].PerformClick();
            }
        }
        /// <summary>
        /// Fills the product grid with the group's items, reusing pooled buttons. Both handlers are
        /// removed before one is added because a reused button may have held either kind of item; a
        /// GrupoTouch item opens as a category and anything else acts as a product.
        /// </summary>
        protected void desenhaProdutos(GrupoTouch objGrupo)
        {
            List<ButtonGrupoProduto> objList = objGrupo.getList();
            locationProd = 0;
            setVerticalScrollMaximum(panelProdutos, objList.Count);
            int i = 0;
            for (; i < objList.Count; i++)
            {
                if (i >= listBtnProdutos.Count)
                {
                    ButtonPDV btn = getBtnProduto(i);
                    listBtnProdutos.Add(btn);
                    panelProdutos.Controls.Add(listBtnProdutos[i]);
                }
                listBtnProdutos[i].Click -= btnProduto_Click;
                listBtnProdutos[i].Click -= btnCategoria_Click;
                if (objList[i] is BLL.GrupoTouch)
                {
                    listBtnProdutos[i].Click += btnCategoria_Click;
                }
                else
                {
                    listBtnProdutos[i].Click += btnProduto_Click;
                }
                // Item colour falls back to the semi-transparent btnColorProduto, and the text is
                // black or white as Util.getPretoOuBranco decides for that background.
                listBtnProdutos[i].BackColor = BLL.util.getColor(objList[i].getCor(), btnColorProduto);
                listBtnProdutos[i].ForeColor = Util.getPretoOuBranco(listBtnProdutos[i].BackColor) ? Color.Black : Color.White;
                listBtnProdutos[i].Valor = objList[i];
                listBtnProdutos[i].Text = objList[i].getDescricao();
                listBtnProdutos[i].Visible = true;
                listBtnProdutos[i].ResizeFont(0, 1, 16);
            }
            for (; i < listBtnProdutos.Count; i++)
            {
                listBtnProdutos[i].Visible = false;
            }
        }
        private void setColorGrupo(ButtonPDV btn)
        {
            // Same colour rule as products, with btnColorImutavel as the fallback.
            GrupoTouch objList = (GrupoTouch)btn.Valor;
            btn.BackColor = BLL.util.getColor(objList.ObjGrupo.Cor, btnColorImutavel);
            btn.ForeColor = Util.getPretoOuBranco(btn.BackColor) ? Color.Black : Color.White;
        }

        /// <summary>
        /// Tracks two highlights, the modifier when add is true and the category otherwise.
        /// Reselecting the highlighted button changes nothing; otherwise the previous one returns
        /// to its normal colours (white on btnColorImutavel, or its group colours) and the new one,
        /// if any, gets corTecladoSelecionadoFundo with black text.
        /// </summary>
        private void btnTrocaCor(ButtonPDV btnClick, bool add)
        {
            ButtonPDV btnDesSelect = add ? this.btnModificadorSelecionado : this.btnCategoriaSelecionado;
            if (btnDesSelect == btnClick) {
                return;
            }
            if (btnDesSelect != null)
            {
                if (add)
                {
                    btnDesSelect.BackColor = btnColorImutavel;
                    btnDesSelect.ForeColor = Color.White;
                }
                else
                {
                    setColorGrupo(btnDesSelect);
                }
            }
            if (btnClick != null) { 
                btnClick.BackColor = corTecladoSelecionadoFundo;
                btnClick.ForeColor = Color.Black;
            }
            if (add)
                this.btnModificadorSelecionado = btnClick;
            else
                this.btnCategoriaSelecionado = btnClick;
        }
        protected override void btnMudaTecladoSuperior_Click(object sender, EventArgs e)
        {
            // Toggles the upper panel; going to products passes through exibeProdutos so an open
            // sub-category list is confirmed first.
            if (splitContainer4.Panel2.Contains(splitContainerProdutos))
            {
                substituiTecladoSuperior(panelTecladoNumerico);
            }
            else
            {
                exibeProdutos(true);
            }
        }
        protected ButtonPDV getBtnProduto(int i) {
            // Grid buttons start with no text or value; desenhaCategorias and desenhaProdutos fill
            // them in.
            return getBtnProduto(null, null, c, i);
        }
        protected ButtonPDV getBtnProduto(string texto, object valor, int c, int i) {
            ButtonPDV btn = new ButtonPDV(valor, i);
            setBtnLayout(btn, texto, c, i);
            btn.ForeColor = Color.White;
            btn.Font = btnFont;
           
            return btn;
        }
        protected void btnCategoria_Click(object sender, EventArgs e) {
            ButtonPDV btn = ((ButtonPDV)sender);
            GrupoTouch objGrupo = (GrupoTouch)btn.Valor;
            // btnH and btnW are reset to the product grid size because other drawing code
            // overwrites them, and the button layout and scroll maths read them.
            btnH = 80;
            btnW = tamanhoBtn;

            // Drawing is suspended over splitCatProd while the buttons change and resumed once
            // they are done.
            UtilWinForms.SuspendDrawing(splitCatProd);

            // Only groups not flagged Subgrupo move the category highlight, so opening a subgroup
            // from the product grid keeps its parent category highlighted.
            if (!objGrupo.ObjGrupo.Subgrupo) {
                btnTrocaCor(btn, false);
            }
            desenhaProdutos(objGrupo);

            UtilWinForms.ResumeDrawing(splitCatProd);
        }
        protected void btnProduto_Click(object sender, EventArgs e) {
            ProdutoTouch objProd = (ProdutoTouch)((ButtonPDV)sender).Valor;
            // Products of a group flagged Categoria are appended to txtDigitacao and passed to
            // TouchProdClick; in sabores mode each code gets a trailing '/', e.g. code 12 appends
            // '12/'. Other products go to setDigitacao with the selected modifier's value in
            // front, e.g. '+' and code 7 give '+7'.
            if (objProd.ObjGrupo.ObjGrupo.Categoria)
            {
                txtDigitacao.Text += sabores ? objProd.Codigo + "/" : objProd.Codigo.ToString();
                ((CTRL.ControlerPDV)objPDV).TouchProdClick(txtDigitacao.Text, sabores);
                objLastProduto = objProd;
                
                // btnAdd appears only when the product's group has ObjGrupos to open.
                btnAdd.Visible = objLastProduto.ObjGrupo.ObjGrupos != null;
            }
            else {
                ((CTRL.ControlerPDV)objPDV).setDigitacao(btnModificadorSelecionado.Valor.ToString() + objProd.Codigo.ToString());
            }
        }

        protected void btnModificador_Click(object sender, EventArgs e) {
            // Ignored in sabores mode; otherwise shows the last product's ObjGrupos as categories,
            // clicks the first, and hides the add/lugar/sabores set so with/without/confirm take
            // their rows.
            if (sender == btnAdd) {
                if (sabores) {
                    return;
                }
                UtilWinForms.SuspendDrawing(splitCatProd);
                desenhaCategorias(objLastProduto.ObjGrupo.ObjGrupos, 0);
                UtilWinForms.ResumeDrawing(splitCatProd);
                btnSabores.Visible = btnLugar.Visible = btnAdd.Visible = false;
            } else if (sender == btnConfirma) {
                UtilWinForms.SuspendDrawing(splitCatProd);
                desenhaCategorias(listGrupos, listGrupos.IndexOf(objLastProduto.ObjGrupo));
                UtilWinForms.ResumeDrawing(splitCatProd);
                btnSabores.Visible = btnLugar.Visible = btnAdd.Visible = true;
            } else if (sender == btnSabores) {
                // Turning sabores on highlights the button and hides btnLugar; turning it off
                // sends the collected text through setDigitacao and shows btnLugar again.
                sabores = !sabores;
                if (sabores) {
                    btnSabores.BackColor = corTecladoSelecionadoFundo;
                    btnLugar.Visible = false;
                } else {
                    btnSabores.BackColor = btnColorImutavel;
                    ((CTRL.ControlerPDV)objPDV).setDigitacao(txtDigitacao.Text);
                    btnLugar.Visible = true;
                }
            } else {
                // btnCom and btnSem simply become the selected modifier.
                btnTrocaCor((ButtonPDV)sender, true);
            }
        }
        protected void btnClear_Click(Object sender, EventArgs e) {
            txtDigitacao.Clear();
        }
    }
}
