/*
 * A full-screen kiosk window shows one comanda's items, offers a payment button for each currency
 * the controller returns, and counts down to leaving. textBox1 keeps the focus so that barcode
 * scans arrive there as typed text ended by Enter. Pressing Enter sends the scan to the controller
 * for product entry, starts a comanda merge, or exits. A one-second timer decrements either the
 * exit count or the merge-wait count, and presses lblSair when the exit count drops below zero.
 * Closing is always cancelled, so the window is hidden and shown again, and SetVisibleCore reloads
 * the list and restarts the countdown on each show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using BLL;
using static BLL.privilegios;
using CTRL;
using CustomControls;
using BrightIdeasSoftware;
using TelasComuns;
using Configuracao = CustomControls.Configuracao;

namespace Toten
{
    public class frmToten : FormCustom
    {
        #region variaveis
        /// <summary>
        /// When true, scans go to setDigitacao, the comanda label and merge button stay hidden, and
        /// leaving can delete the comanda.
        /// </summary>
        private readonly bool totemLancaProdutos;
        /// <summary>
        /// Read once from the logged user's PDV_Transferir privilege. Together with
        /// totemLancaProdutos being false, it decides whether lblJuntar is shown.
        /// </summary>
        private readonly bool podeTransferirItens;
        /// <summary>
        /// True between lblJuntar_Click and juntaComandaFecha. It switches which counter ticks,
        /// keeps the timer running on deactivation, and routes a scanned comanda to a merge.
        /// </summary>
        private bool juntandoComanda = false;
        private ControlerTotem objController;

        /// <summary>
        /// Next free column in tlpPagamento. After the constructor it equals the number of payment
        /// buttons added, from 0 to 3.
        /// </summary>
        int idxColum = 0;
        /// <summary>
        /// Index of the selected row, set by ItemSelectionChanged. The up and down buttons step
        /// from it.
        /// </summary>
        int lstItens_idx = 0;

        moeda debito;
        moeda credito;
        moeda pix;
        Timer objTimer;
        /// <summary>
        /// Seconds left before Sair is pressed. carregaComanda cuts it to 5 for an empty comanda.
        /// </summary>
        int timerCount;
        /// <summary>
        /// Seconds left to scan the comanda to merge. It is set to 10 by lblJuntar_Click.
        /// </summary>
        int timerCountJuntar;
        /// <summary>
        /// At the 1000 ms interval, 60 ticks make one minute.
        /// </summary>
        const int TIMER_INITIAL = 60;

        /// <summary>
        /// Caller's handler, run by lblPagamento_Click with the clicked payment label as sender.
        /// </summary>
        private EventHandler Pagamento_Click;
        #endregion

        #region Componentes
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pbImagem;
        protected System.Windows.Forms.Button btnDown;
        protected System.Windows.Forms.Button btnUp;
        protected BrightIdeasSoftware.ObjectListView lstItens;
        protected BrightIdeasSoftware.OLVColumn olvColumn1;
        protected BrightIdeasSoftware.OLVColumn olvItem;
        protected BrightIdeasSoftware.OLVColumn olvDescricao;
        protected BrightIdeasSoftware.OLVColumn olvQtd;
        protected BrightIdeasSoftware.OLVColumn olvVlrUnit;
        protected BrightIdeasSoftware.OLVColumn olvVlrTotal;
        private System.Windows.Forms.Label lblNaoPossuiItens;
        protected LabelTop lblComanda;
        protected LabelTop lblSair;
        protected LabelTop lblDebito;
        protected LabelTop lblCredito;
        private System.Windows.Forms.TableLayoutPanel tlpPagamento;
        protected LabelTop lblPix;
        private System.Windows.Forms.TextBox textBox1;
        protected LabelTop lblJuntar;
        #endregion

        public frmToten(bool totemLancaProdutos, ControlerTotem objController, EventHandler Pagamento_Click)
        {
            InitializeComponent();
            this.setDegradeConfig();
            // Shown again, Mono makes it a new window at the default cascaded place, which leaves a
            // strip of the start screen under the pointer: the window manager activates that one
            // and the countdown stops.
            this.StartPosition = FormStartPosition.Manual;

            this.objTimer = new System.Windows.Forms.Timer();
            this.objTimer.Tick += new EventHandler(objTimer_Tick);
            this.objTimer.Interval = 1000; // 1000 ms is one second
            this.totemLancaProdutos = totemLancaProdutos;

            this.objController = objController;
            this.Pagamento_Click = Pagamento_Click;

            this.BackgroundImageLayout = ImageLayout.Tile;

            // OnControlAdded attaches the same reset to each control added to the form, so a click
            // anywhere restarts the count.
            this.Click += new System.EventHandler(this.Control_ClickResetTimer);

            //backcolor do listview       
            lstItens.RowHeight = 70;
            lstItens.BackgroundImageTiled = true;
            lstItens.UseCellFormatEvents = true;
            lstItens.FormatCell += lstItens_FormatCell;
            // Every column renders empty text. The rows are drawn by the decorations chosen in
            // lstItens_FormatCell.
            olvColumn1.AspectToStringConverter = x => { return ""; };
            olvItem.AspectToStringConverter = x => { return ""; };
            olvDescricao.AspectToStringConverter = x => { return ""; };
            olvQtd.AspectToStringConverter = x => { return ""; };
            olvVlrUnit.AspectToStringConverter = x => { return ""; };
            olvVlrTotal.AspectToStringConverter = x => { return ""; };
            

            // The payment labels leave the form, and only those with a currency go into
            // tlpPagamento. They keep the click-reset handler attached when InitializeComponent
            // added them to the form. The designer's column styles are cleared so each added label
            // brings its own column.
            this.Controls.Remove(lblDebito);
            this.Controls.Remove(lblCredito);
            this.Controls.Remove(lblPix);
            tlpPagamento.ColumnStyles.Clear();

            // A null currency means its button is not added.
            debito = objController.getMoedaDebito();
            credito = objController.getMoedaCredito();
            pix = objController.getMoedaPix();

            if (debito != null)
            {
                AddPagamento(lblDebito, debito);
            }
            if (credito != null)
            {
                AddPagamento(lblCredito, credito);
            }
            if (pix != null)
            {
                AddPagamento(lblPix, pix);
            }

            // For example, with debito and pix present and credito null, there are two columns:
            // debito in 0 and pix in 1.
            tlpPagamento.ColumnCount = this.idxColum;

            if (totemLancaProdutos) lblComanda.Visible = false;

            podeTransferirItens = Configuracao.objUser.getPrivilegio(privilegiosIndex.PDV_Transferir);
        }

        private void AddPagamento(LabelTop label, moeda moeda)
        {
            // The currency rides on the label, which reaches Pagamento_Click as sender.
            label.Tag = moeda;
            label.Click += this.lblPagamento_Click;
            label.Margin = new Padding(10, 0, 20, 0);
            label.Dock = DockStyle.Fill;
            // Percent columns share the width in proportion, so one, two or three equal 33%
            // columns fill the row evenly.
            tlpPagamento.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33f));
            tlpPagamento.Controls.Add(label, idxColum, 0);
            idxColum++;
        }

        /// <summary>
        /// The countdown stands still while the payment's prompts (CPF, TEF, PIX) are open: on
        /// Windows their windows stop it through OnDeactivate, which Mono does not raise here. It
        /// starts again from the full value if the sale left this window up, and the scan goes to
        /// textBox1 again, not to the button pressed (nor does Mono raise Activated when they close).
        /// </summary>
        private void lblPagamento_Click(object sender, EventArgs e)
        {
            objTimer.Enabled = false;
            Pagamento_Click(sender, e);
            timerCount = TIMER_INITIAL;
            // If the payment hid the form, the timer stays off; SetVisibleCore restarts it on the
            // next show.
            objTimer.Enabled = Visible;
            textBox1.Focus();
        }

        public void setControlsVisible(bool visible) {
            // A chained assignment sets nine controls. lblNaoPossuiItens is not among them.
            tlpPagamento.Visible = lblSair.Visible = lblComanda.Visible = btnUp.Visible = btnDown.Visible = lstItens.Visible = textBox1.Visible = pbImagem.Visible = lblJuntar.Visible = visible;
        }

        internal void AtualizaComanda()
        {
            // Reloads the list without touching the countdown.
            carregaComanda();
        }

        #region Eventos Timer

        void objTimer_Tick(object sender, EventArgs e)
        {
            // Only one counter moves per tick, so the exit count is frozen during a merge.
            if (juntandoComanda) timerCountJuntar--;
            else timerCount--;
            setTimerTick();
        }

        private void setTimerTick()
        {
            // The merge ends when its count reaches -1. From 10, that happens on the 11th tick.
            // The exit check below still runs on the same tick.
            if (juntandoComanda && timerCountJuntar < 0) juntaComandaFecha();

            if (timerCount < 0)
            {
                lblSair.PerformClick();
            }
            else
            {
                // Shows the remaining seconds on the label's second line.
                lblSair.Text = "Sair\r\n" + timerCount;
            }
        }

        private void Control_ClickResetTimer(object sender, EventArgs e)
        {
            timerCount = TIMER_INITIAL;
        }

        #endregion

        #region Eventos Controle

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Only direct children of the form get this handler through here. Controls added later
            // to tlpPagamento do not.
            e.Control.Click += new EventHandler(this.Control_ClickResetTimer);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            timerCount = TIMER_INITIAL;
            this.objTimer.Enabled = true;
            // Back from a message box the scan goes to textBox1 again (Mono gives the focus to
            // no control).
            textBox1.Focus();
        }

        /// <summary>
        /// The countdown stops while another window is active and restarts from the full value on
        /// reactivation. The merge's own wait notice, which Mono lets the window manager activate,
        /// leaves it running: the merge is cancelled by it.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Only merge mode keeps ticking while inactive, so its 10-second wait can expire under
            // the wait notice.
            this.objTimer.Enabled = juntandoComanda;
        }

        /// <summary>
        /// Mono raises no Deactivate when the modal frmToten is hidden, and neither Shown nor
        /// Activated when it is shown again: the countdown would run on behind the start screen and
        /// the next customer would get what was left of it, over the last customer's list, with the
        /// focus on the payment button the last customer pressed. Each show reloads the list,
        /// restarts the countdown and gives the scan to textBox1; Hide stops it.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            this.objTimer.Enabled = value;
            if (!value)
                return;
            timerCount = TIMER_INITIAL;
            carregaComanda();
            // Paints the count on lblSair before the first tick. After an empty comanda, that
            // count is 5.
            setTimerTick();
            textBox1.Focus();
        }

        private void frmToten_Shown(object sender, EventArgs e)
        {
            Rectangle r = new Rectangle(lstItens.Location.X, lstItens.Location.Y, lstItens.Width, lstItens.Height);
            // A gradient the size of the form is cropped to the list's rectangle, so the list's
            // background lines up with the form around it.
            Bitmap back = Util.getBitmap(Configuracao.pdvCor1, Configuracao.pdvCor2, this.Bounds).Clone(r, PixelFormat.DontCare);
            lstItens.BackgroundImage = back;

            // Sizing uses the list's width once the maximized window is shown.
            lstItens_AjustaTamanho();
            carregaComanda();
            setTimerTick();
        }

        private void frmToten_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is always cancelled; the form is only hidden and reused.
            e.Cancel = true;
        }

        private void frmToten_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape acts as a press on Sair.
            if (e.KeyCode == Keys.Escape)
            {
                lblSair.PerformClick();
            }
        }
        #endregion

        #region Metodos
        private void carregaComanda()
        {
            lblComanda.Title = objController.getTituloComanda();
            lblComanda.Text = objController.getComanda();

            lstItens.Items.Clear();
            int comanda_num = 0;

            var lstUnificado = objController.getItensUnificados();
            // Rows from several original comandas are merged into one list. When an item's
            // original comanda changes after row 0, a heading row is inserted first. For example,
            // originals 105, 105, 210 give item, item, heading ": 210" with the title before it,
            // then item. Entries that are not items never change comanda_num.
            for (int i = 0; i < lstUnificado.Count; i++)
            {
                if (lstUnificado[i] is item && comanda_num != lstUnificado[i].get_iItemPdv_ComandaOriginal())
                {
                    comanda_num = lstUnificado[i].get_iItemPdv_ComandaOriginal();
                    if (i > 0)
                    {
                        addItem(new textoLivre($"{objController.getTituloComanda()}: {comanda_num}"));
                    }
                }

                addItem(lstUnificado[i]);
            }

            // With no rows, the list, arrows and payment buttons are hidden, the notice is shown,
            // and the countdown is cut to 5 seconds.
            if (lstItens.Items.Count == 0)
            {
                lblJuntar.Visible = false;
                lblNaoPossuiItens.Visible = true;
                lstItens.Visible = btnUp.Visible = btnDown.Visible = tlpPagamento.Visible = false;
                timerCount = 5;
            }
            else
            {
                // Discount and total rows come only after real items. Selecting the last row
                // brings the end of the list into view.
                addItem(objController.getItensDescontoTotal());
                lblJuntar.Visible = podeTransferirItens && !totemLancaProdutos;
                lblNaoPossuiItens.Visible = false;
                lstItens.Visible = btnUp.Visible = btnDown.Visible = tlpPagamento.Visible = true;

                lstItens_SelectItem(lstItens.Items.Count - 1);
            }
        }

        private void addItem(iItemPdv objItem)
        {
            lstItens.AddObject(objItem);
        }

        private void addItem(List<iItemPdv> objItens)
        {
            lstItens.AddObjects(objItens);
        }
        #endregion

        #region Eventos Clicks

        private void lblSair_Click(object sender, EventArgs e)
        {
            // Ends any merge first so its wait notice closes.
            juntaComandaFecha();

            // With product entry, leaving deletes the comanda only when ComandaCaixaAberta and
            // possuiItens hold. setInicializa runs in every case.
            if (totemLancaProdutos && objController.ComandaCaixaAberta() && objController.possuiItens())
            {
                objController.setDeletaComanda();
            }
            objController.setInicializa();
        }

        #endregion

        #region ListView
        private void lstItens_AjustaTamanho()
        {
            // Sums every column except olvDescricao, whose width cancels out. At the designer size
            // this is 0+50+90+90+90 = 320, so the description column gets 666 - 320 - 50 = 296.
            int total = 0 - olvDescricao.Width;
            foreach (ColumnHeader column in lstItens.Columns)
            {
                total += column.Width;
            }

            lstItens.Columns[2].Width = lstItens.Width - total - btnUp.Width;

            // Gives decorationPagamento the usable list width and the width of the number and
            // description columns together.
            decorationPagamento.LarguraLista = lstItens.Width - btnUp.Width;
            decorationPagamento.LarguraPagamentoDescricao = olvDescricao.Width + olvItem.Width;
        }

        private void lstItens_SelectItem(int i)
        {
            // The index must be a valid row. The enabled state of the up and down buttons keeps
            // their steps in range.
            lstItens.EnsureVisible(i);
            lstItens.Items[i].Selected = true;
            lstItens.Items[i].Focused = true;
        }

        private void lstItens_FormatCell(object sender, FormatCellEventArgs e)
        {
            // The decoration is picked by model type; any other model gets none.
            if (e.Model is movimento_moeda)
            {
                e.SubItem.Decoration = new decorationPagamentoToten(e);
            }
            else if (e.Model is textoLivre)
            {
                e.SubItem.Decoration = new decorationTextoLivre(e);
            }
            else if (e.Model is item)
            {
                e.SubItem.Decoration = new decorationItemResumido(e);
            }
        }

        private void lstItens_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.ItemIndex < 0)
            {
                return;
            }

            lstItens_idx = e.ItemIndex;
            // The first row disables Up, and also Down when it is the only row. The last row
            // disables Down.
            if (lstItens_idx == 0)
            {
                btnUp.Enabled = false;
                btnDown.Enabled = lstItens.Items.Count > 1;
            }
            else if (lstItens_idx == lstItens.Items.Count - 1)
            {
                btnDown.Enabled = false;
                btnUp.Enabled = true;
            }
            else
            {
                btnUp.Enabled = btnDown.Enabled = true;
            }
        }
        #endregion

        #region Juntar comanda
        private void lblJuntar_Click(object sender, EventArgs e)
        {
            // Hides the list and buttons and waits up to 10 seconds for a comanda scan, with the
            // exit countdown frozen.
            juntandoComanda = true;
            timerCountJuntar = 10;
            ReportaUsuario.ShowWait("", "Passe no leitor de codigo de barras\na comanda que deseja juntar o consumo.");
            textBox1.Focus();
            tlpPagamento.Visible = false;
            lstItens.Visible = false;
            btnUp.Visible = false;
            btnDown.Visible = false;
            lblJuntar.Visible = false;
        }

		private void juntaComandaFecha()
        {
            juntandoComanda = false;
            ReportaUsuario.CloseWait();
            textBox1.Focus();
            // Payment returns only if the list has rows. The list and arrows are shown regardless.
            tlpPagamento.Visible = lstItens.Items.Count > 0;
            lstItens.Visible = true;
            btnUp.Visible = true;
            btnDown.Visible = true;
            lblJuntar.Visible = podeTransferirItens && !totemLancaProdutos;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            // Pulling focus back keeps the scanner's keystrokes landing in textBox1.
            textBox1.Focus();
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key, not just Enter, restarts the exit countdown.
            timerCount = TIMER_INITIAL;
            if (e.KeyCode == Keys.Enter)
            {                
                string barras = textBox1.Text;
                // The text is taken and cleared before handling, so the next scan starts empty.
                textBox1.Clear();

                if (totemLancaProdutos)
                {
                    objController.setDigitacao(barras);
                }
                else if (objController.identificaPrefixoComanda(ref barras))
                {
                    if (juntandoComanda)
                    {
                        juntaComandaFecha();
                        // On a comanda with total 0, the scanned comanda is loaded instead.
                        // Otherwise its items are brought into this one with Trazer.
                        if (objController.getTotalConta() == 0)
                        {
                            objController.setComanda(barras);
                        }
                        else
                        {
                            objController.setJuntaComandaF8(barras, ControlerTotem.Transferencia.Trazer);
                        }
                    }
                    else lblSair.PerformClick();
                }

            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Deleting needs a typed login holding PDV_Deletar, and it removes only the
                // last item from getItens.
                if (objController.possuiItens() && CustomControls.frmLogin.verificarPrivilegioDigitado(privilegiosIndex.PDV_Deletar))
                {
                    iItemPdv objItem = objController.getItens().Last();
                    objController.setDeletaItem(objItem);
                }
            }
        }

        #endregion

        #region Botoes Lat
        private void btnUp_Click(object sender, EventArgs e)
        {
            // Moves the selection one row up; ItemSelectionChanged then updates lstItens_idx and
            // the buttons.
            lstItens_SelectItem(lstItens_idx - 1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            lstItens_SelectItem(lstItens_idx + 1);
        }
        #endregion      

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor later raises RowHeight from 50 to 70 and moves the
        /// payment labels into tlpPagamento.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmToten));
            this.pbImagem = new System.Windows.Forms.PictureBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.lstItens = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvItem = new BrightIdeasSoftware.OLVColumn();
            this.olvDescricao = new BrightIdeasSoftware.OLVColumn();
            this.olvQtd = new BrightIdeasSoftware.OLVColumn();
            this.olvVlrUnit = new BrightIdeasSoftware.OLVColumn();
            this.olvVlrTotal = new BrightIdeasSoftware.OLVColumn();
            this.lblNaoPossuiItens = new System.Windows.Forms.Label();
            this.tlpPagamento = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lblJuntar = new LabelTop();
            this.lblSair = new LabelTop();
            this.lblPix = new LabelTop();
            this.lblCredito = new LabelTop();
            this.lblDebito = new LabelTop();
            this.lblComanda = new LabelTop();
            ((System.ComponentModel.ISupportInitialize)(this.pbImagem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstItens)).BeginInit();
            this.SuspendLayout();
            // 
            // pbImagem
            // 
            this.pbImagem.BackColor = System.Drawing.Color.Transparent;
            this.pbImagem.Image = ((System.Drawing.Image)(resources.GetObject("pbImagem.Image")));
            this.pbImagem.Location = new System.Drawing.Point(30, 30);
            this.pbImagem.Name = "pbImagem";
            this.pbImagem.Size = new System.Drawing.Size(268, 200);
            this.pbImagem.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImagem.TabIndex = 2;
            this.pbImagem.TabStop = false;
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.Enabled = false;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.Location = new System.Drawing.Point(944, 243);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(50, 283);
            this.btnDown.TabIndex = 22;
            this.btnDown.TabStop = false;
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.Location = new System.Drawing.Point(944, 30);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(50, 277);
            this.btnUp.TabIndex = 21;
            this.btnUp.TabStop = false;
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // lstItens
            // 
            this.lstItens.AllColumns.Add(this.olvColumn1);
            this.lstItens.AllColumns.Add(this.olvItem);
            this.lstItens.AllColumns.Add(this.olvDescricao);
            this.lstItens.AllColumns.Add(this.olvQtd);
            this.lstItens.AllColumns.Add(this.olvVlrUnit);
            this.lstItens.AllColumns.Add(this.olvVlrTotal);
            this.lstItens.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstItens.BackColor = System.Drawing.Color.White;
            this.lstItens.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstItens.CellEditUseWholeCell = false;
            this.lstItens.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvItem,
            this.olvDescricao,
            this.olvQtd,
            this.olvVlrUnit,
            this.olvVlrTotal});
            this.lstItens.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstItens.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lstItens.FullRowSelect = true;
            this.lstItens.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstItens.HideSelection = false;
            this.lstItens.Location = new System.Drawing.Point(328, 30);
            this.lstItens.MultiSelect = false;
            this.lstItens.Name = "lstItens";
            this.lstItens.RowHeight = 50;
            this.lstItens.ShowGroups = false;
            this.lstItens.Size = new System.Drawing.Size(666, 496);
            this.lstItens.TabIndex = 23;
            this.lstItens.TabStop = false;
            this.lstItens.UseCompatibleStateImageBehavior = false;
            this.lstItens.UseOverlays = false;
            this.lstItens.View = System.Windows.Forms.View.Details;
            this.lstItens.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstItens_ItemSelectionChanged);
            // 
            // olvColumn1
            // 
            this.olvColumn1.Groupable = false;
            this.olvColumn1.Width = 0;
            // 
            // olvItem
            // 
            this.olvItem.AspectName = "get_iItemPdv_Num";
            this.olvItem.Groupable = false;
            this.olvItem.Text = "Nº";
            this.olvItem.Width = 50;
            // 
            // olvDescricao
            // 
            this.olvDescricao.AspectName = "get_iItemPdv_Descricao";
            this.olvDescricao.Groupable = false;
            this.olvDescricao.Sortable = false;
            this.olvDescricao.Text = "DESCRIÇÃO";
            this.olvDescricao.Width = 140;
            this.olvDescricao.WordWrap = true;
            // 
            // olvQtd
            // 
            this.olvQtd.AspectName = "get_iItemPdv_Quantidade";
            this.olvQtd.Groupable = false;
            this.olvQtd.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvQtd.Text = "QTDE";
            this.olvQtd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvQtd.Width = 90;
            // 
            // olvVlrUnit
            // 
            this.olvVlrUnit.AspectName = "get_iItemPdv_ValorUnitario";
            this.olvVlrUnit.Groupable = false;
            this.olvVlrUnit.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvVlrUnit.Text = "UNIT.";
            this.olvVlrUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvVlrUnit.Width = 90;
            // 
            // olvVlrTotal
            // 
            this.olvVlrTotal.AspectName = "get_iItemPdv_ValorTotal";
            this.olvVlrTotal.Groupable = false;
            this.olvVlrTotal.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvVlrTotal.Text = "TOTAL";
            this.olvVlrTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvVlrTotal.Width = 90;
            // 
            // lblNaoPossuiItens
            // 
            this.lblNaoPossuiItens.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNaoPossuiItens.BackColor = System.Drawing.Color.Transparent;
            this.lblNaoPossuiItens.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNaoPossuiItens.ForeColor = System.Drawing.Color.White;
            this.lblNaoPossuiItens.Location = new System.Drawing.Point(328, 302);
            this.lblNaoPossuiItens.Name = "lblNaoPossuiItens";
            this.lblNaoPossuiItens.Size = new System.Drawing.Size(666, 106);
            this.lblNaoPossuiItens.TabIndex = 27;
            this.lblNaoPossuiItens.Text = "Comanda sem consumo\r\n\r\nTotal R$ 0,00";
            this.lblNaoPossuiItens.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tlpPagamento
            // 
            this.tlpPagamento.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpPagamento.BackColor = System.Drawing.Color.Transparent;
            this.tlpPagamento.ColumnCount = 1;
            this.tlpPagamento.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPagamento.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPagamento.Location = new System.Drawing.Point(328, 550);
            this.tlpPagamento.Margin = new System.Windows.Forms.Padding(0);
            this.tlpPagamento.Name = "tlpPagamento";
            this.tlpPagamento.RowCount = 1;
            this.tlpPagamento.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPagamento.Size = new System.Drawing.Size(666, 129);
            this.tlpPagamento.TabIndex = 32;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox1.Location = new System.Drawing.Point(46, 610);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // lblJuntar
            // 
            this.lblJuntar.BackColor = System.Drawing.Color.DarkRed;
            this.lblJuntar.FlatAppearance.BorderSize = 0;
            this.lblJuntar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblJuntar.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblJuntar.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblJuntar.ForeColor = System.Drawing.Color.White;
            this.lblJuntar.ForeColorTitle = System.Drawing.SystemColors.ControlText;
            this.lblJuntar.Location = new System.Drawing.Point(30, 415);
            this.lblJuntar.Name = "lblJuntar";
            this.lblJuntar.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.lblJuntar.RoundBorder = 1;
            this.lblJuntar.Size = new System.Drawing.Size(268, 129);
            this.lblJuntar.TabIndex = 34;
            this.lblJuntar.Text = "Juntar outra\r\nComanda\r\n";
            this.lblJuntar.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblJuntar.Title = null;
            this.lblJuntar.UseVisualStyleBackColor = false;
            this.lblJuntar.Click += new System.EventHandler(this.lblJuntar_Click);
            // 
            // lblSair
            // 
            this.lblSair.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSair.BackColor = System.Drawing.Color.DarkRed;
            this.lblSair.FlatAppearance.BorderSize = 0;
            this.lblSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSair.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSair.ForeColor = System.Drawing.Color.White;
            this.lblSair.ForeColorTitle = System.Drawing.SystemColors.ControlText;
            this.lblSair.Location = new System.Drawing.Point(30, 550);
            this.lblSair.Name = "lblSair";
            this.lblSair.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.lblSair.RoundBorder = 1;
            this.lblSair.Size = new System.Drawing.Size(143, 129);
            this.lblSair.TabIndex = 29;
            this.lblSair.Text = "Sair\r\n30";
            this.lblSair.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSair.Title = null;
            this.lblSair.UseVisualStyleBackColor = false;
            this.lblSair.Click += new System.EventHandler(this.lblSair_Click);
            // 
            // lblPix
            // 
            this.lblPix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPix.BackColor = System.Drawing.Color.DarkBlue;
            this.lblPix.FlatAppearance.BorderSize = 0;
            this.lblPix.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblPix.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPix.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPix.ForeColor = System.Drawing.Color.White;
            this.lblPix.ForeColorTitle = System.Drawing.SystemColors.ControlText;
            this.lblPix.Location = new System.Drawing.Point(461, 336);
            this.lblPix.Name = "lblPix";
            this.lblPix.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.lblPix.RoundBorder = 1;
            this.lblPix.Size = new System.Drawing.Size(309, 129);
            this.lblPix.TabIndex = 33;
            this.lblPix.Text = "Pix";
            this.lblPix.Title = null;
            this.lblPix.UseVisualStyleBackColor = false;
            // 
            // lblCredito
            // 
            this.lblCredito.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCredito.BackColor = System.Drawing.Color.DarkBlue;
            this.lblCredito.FlatAppearance.BorderSize = 0;
            this.lblCredito.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCredito.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCredito.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCredito.ForeColor = System.Drawing.Color.White;
            this.lblCredito.ForeColorTitle = System.Drawing.SystemColors.ControlText;
            this.lblCredito.Location = new System.Drawing.Point(703, 293);
            this.lblCredito.Name = "lblCredito";
            this.lblCredito.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.lblCredito.RoundBorder = 1;
            this.lblCredito.Size = new System.Drawing.Size(309, 129);
            this.lblCredito.TabIndex = 31;
            this.lblCredito.Text = "Crédito";
            this.lblCredito.Title = null;
            this.lblCredito.UseVisualStyleBackColor = false;
            // 
            // lblDebito
            // 
            this.lblDebito.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDebito.BackColor = System.Drawing.Color.DarkBlue;
            this.lblDebito.FlatAppearance.BorderSize = 0;
            this.lblDebito.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDebito.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDebito.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDebito.ForeColor = System.Drawing.Color.White;
            this.lblDebito.ForeColorTitle = System.Drawing.Color.White;
            this.lblDebito.Location = new System.Drawing.Point(593, 158);
            this.lblDebito.Name = "lblDebito";
            this.lblDebito.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.lblDebito.RoundBorder = 1;
            this.lblDebito.Size = new System.Drawing.Size(309, 129);
            this.lblDebito.TabIndex = 30;
            this.lblDebito.Text = "Débito";
            this.lblDebito.Title = null;
            this.lblDebito.UseVisualStyleBackColor = false;
            // 
            // lblComanda
            // 
            this.lblComanda.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(41)))), ((int)(((byte)(41)))));
            this.lblComanda.FlatAppearance.BorderSize = 0;
            this.lblComanda.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblComanda.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComanda.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComanda.ForeColor = System.Drawing.Color.White;
            this.lblComanda.ForeColorTitle = System.Drawing.Color.White;
            this.lblComanda.Location = new System.Drawing.Point(30, 250);
            this.lblComanda.Name = "lblComanda";
            this.lblComanda.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.lblComanda.RoundBorder = 90;
            this.lblComanda.Size = new System.Drawing.Size(268, 129);
            this.lblComanda.TabIndex = 26;
            this.lblComanda.Text = "105";
            this.lblComanda.Title = "Comanda";
            this.lblComanda.UseVisualStyleBackColor = false;
            // 
            // frmToten
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 709);
            this.Controls.Add(this.lblJuntar);
            this.Controls.Add(this.lblSair);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.lblPix);
            this.Controls.Add(this.tlpPagamento);
            this.Controls.Add(this.lblCredito);
            this.Controls.Add(this.lblDebito);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.lblNaoPossuiItens);
            this.Controls.Add(this.lstItens);
            this.Controls.Add(this.pbImagem);
            this.Controls.Add(this.lblComanda);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmToten";
            this.Text = "Totem Comanda";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmToten_FormClosing);
            this.Shown += new System.EventHandler(this.frmToten_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmToten_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pbImagem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstItens)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
