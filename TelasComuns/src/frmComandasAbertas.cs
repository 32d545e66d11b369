/*
 * Lists open tabs in one of two modes, picked once on Load from Configuracao.touchScreen. In grid
 * mode, rows from pdvDAO.comandasAbertas are bound to dtgrdCmd, rewritten and colored by
 * DtgColori, and narrowed by txtFiltro. In touch mode, initializeButtons builds a maximized
 * SplitContainer; BtnAtu_Click sorts rows from comandasAbertasTouch into four category lists kept
 * in the buttons' Valor; and exibe pages the chosen list across 30 reused buttons. Either way the
 * form ends with Close, leaving a tab code or "imp" in cmd for the caller to read through Cmd. The
 * list, index, qtd and btnSelect fields carry the touch state between these handlers.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TelasComuns
{
    /// <summary>
    /// Lists the open tabs and closes with the chosen tab number in Cmd. It uses paged touch
    /// buttons when Configuracao.touchScreen is set, and a filterable grid otherwise.
    /// </summary>
    public class frmComandasAbertas : FormCustom
    {
        #region atributos
        /// <summary>
        /// Result read by the caller after Close: a tab code, "imp" for a print request, or
        /// unchanged when the screen is left with Escape, Sair or Cancelar.
        /// </summary>
        private string cmd;
        /// <summary>
        /// Number of tab buttons per touch page. It is set in initializeButtons and is also the
        /// stride used by exibe.
        /// </summary>
        private int qtd;
        /// <summary>
        /// Latest result of comandasAbertasTouch. It is replaced on every Atualizar click and read
        /// only inside BtnAtu_Click.
        /// </summary>
        private DataTable table;
        /// <summary>
        /// Touch-mode container, null in grid mode. Panel1 holds only the tab buttons, and Panel2
        /// holds the side column of category, paging and action buttons.
        /// </summary>
        private SplitContainer split;
        private ButtonPDV btnProx;
        private ButtonPDV btnAnt;
        /// <summary>
        /// Set once in the constructor and read both for lblTotal in grid mode and for btnTotal in
        /// touch mode.
        /// </summary>
        private bool exibeTotal;
        /// <summary>
        /// Starts opaque for the side buttons, then initializeButtons reassigns it with alpha 100.
        /// exibe resets each tab button to this translucent value.
        /// </summary>
        private Color btnBackground = Color.FromArgb(51, 51, 51);
        private ButtonPDV btnFechadas;
        private ButtonPDV btnConf;
        private ButtonPDV btnAbertas;
        private ButtonPDV btnDelivery;
        private ButtonPDV btnTotal;
        /// <summary>
        /// Category button last chosen. It stays null until the first refresh and keeps the same
        /// category across later Atualizar clicks.
        /// </summary>
        private ButtonPDV btnSelect;
        /// <summary>
        /// List shown by exibe. Only btnIntervalo_Click assigns it, from a category button's Valor,
        /// so exibe must not run before a category is chosen.
        /// </summary>
        private List<BLL.comanda> list;
        /// <summary>
        /// Zero-based page currently shown by exibe. btnAnt and btnProx page relative to it.
        /// </summary>
        private int index;
        #endregion

        #region propriedades
        /// <summary>
        /// Read by the caller after Close. If the user leaves without choosing, it returns whatever
        /// cmd held before, which is null unless the caller set it.
        /// </summary>
        public string Cmd
        {
            get { return cmd; }
            set { cmd = value; }
        }
        #endregion

        #region construtores
        /// <summary>
        /// nome becomes the title with an "s" appended, for example "Comanda" shows "Comandas". The
        /// idle legend text is built from comandaTempo, the same threshold DtgColori and exibe
        /// compare against.
        /// </summary>
        public frmComandasAbertas(string nome, Image image)
        {
            InitializeComponent();
            base.RoundedBorder();
            lblTop.Text = nome + "s";
            lblTempoSemPedido.Text = CustomControls.Configuracao.comandaTempo.ToString() + " min sem pedido";

            // The designer code does not wire DataError, so it is subscribed here by hand.
            dtgrdCmd.DataError += new DataGridViewDataErrorEventHandler(DtgrdCmd_DataError);
            // The open total is shown only on a cashier station that is not in blind mode
            // (caixaAsCegas).
            exibeTotal = CustomControls.Configuracao.caixa && !CustomControls.Configuracao.caixaAsCegas;
        }
        #endregion

        #region eventos
        /// <summary>
        /// Chooses the mode once per form instance. The two initializers each hide or leave alone
        /// different controls, so only one of them may run.
        /// </summary>
        private void frmConsultas_Load(object sender, EventArgs e)
        {
            if (Configuracao.touchScreen)
                initializeButtons();
            else
                initializeDataGridView();
        }
        /// <summary>
        /// Enter goes through btnOk, which selects a row only when the grid is visible. Escape
        /// closes with cmd unchanged.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    btnOk.PerformClick();
                    break;
                case Keys.Escape:
                    this.Close();
                    break;
                // Alt+T asks the caller to print instead of selecting a tab.
                case Keys.Alt | Keys.T:
                    cmd = "imp";
                    this.Close();
                    break;
            }

            // The base handler still runs after the key is handled here, so a closed form can
            // still pass the key on.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// KeyPreview is set in InitializeComponent, so arrow keys reach this form handler even
        /// while txtFiltro keeps focus. They are passed on to DataGridUpDown together with the
        /// grid.
        /// </summary>
        private void frmConsultaCmd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                this.DataGridUpDown(e, dtgrdCmd);
        }
        #endregion

        #region metodos
        /// <summary>
        /// nome must not be null, because Trim is called on it. An empty or blank name trims to "",
        /// splits into one piece and is returned as "".
        /// </summary>
        public string getNomeAbreviado(string nome)
        {
            var nomeSplit = nome.Trim().Split(' ');
            // Keeps the first word plus the initial of the last word, e.g. "Maria da Silva"
            // becomes "Maria S.". PadRight(1) stops Substring(0, 1) from failing if the last piece
            // is empty.
            return nomeSplit.Length == 1 ? nomeSplit[0] : nomeSplit[0] + " " + nomeSplit[nomeSplit.Length - 1].PadRight(1).Substring(0, 1) + ".";
        }
        /// <summary>
        /// Loads the tabs once, rewrites the client cells, sums the totals, colors the rows, hides
        /// the helper columns, and sizes the form to the visible columns, in that order.
        /// </summary>
        private void initializeDataGridView()
        {
            BindingSource bindingSource = new BindingSource();
            // The grid is bound through a BindingSource. txtFiltro_TextChanged unwraps it back to
            // the DataTable, so the binding shape must stay this way.
            bindingSource.DataSource = AcessoBD.pdvDAO.comandasAbertas();
            dtgrdCmd.DataSource = bindingSource;

            // The sum runs over every loaded row before any filter is applied. Filtering later
            // does not recompute it, so lblTotal always shows the unfiltered total.
            decimal totalAbertas = 0;
            for (int i = 0; i < dtgrdCmd.Rows.Count; i++)
            {
                // Rewrites the Cliente cell in place, adding "BLOQ. " for blocked tabs and
                // shortening the name. Null clients become an empty string.
                dtgrdCmd.Rows[i].Cells["Cliente"].Value = (BLL.FormataBD.Boolean(dtgrdCmd.Rows[i].Cells["bloqueada"].Value) ? "BLOQ. " : string.Empty) + (BLL.util.CellIsNull(dtgrdCmd.Rows[i].Cells["Cliente"].Value, false) ? string.Empty : getNomeAbreviado(dtgrdCmd.Rows[i].Cells["Cliente"].Value.ToString()));
                totalAbertas += Convert.ToDecimal(dtgrdCmd.Rows[i].Cells["Total"].Value);
            }
            // Coloring runs after the Cliente rewrite and before the helper columns are hidden. It
            // reads bloqueada, conferencia_mesa_ped, Entregador and max_dt_hr.
            DtgColori();
            // Mono does not apply ColumnHeadersHeightSizeMode.AutoSize by itself and leaves out
            // header text taller than the row.
            dtgrdCmd.AutoResizeColumnHeadersHeight();

            // The label text is set even when it stays hidden.
            lblTotal.Visible = exibeTotal;
            lblTotal.Text = totalAbertas.ToString("#,##0.00");

            // These lookups by name assume the query returns conferencia_mesa_ped and max_dt_hr.
            // The hide line below also needs cmd_num and bloqueada.
            DataGridViewColumn colConferencia = dtgrdCmd.Columns["conferencia_mesa_ped"];
            DataGridViewColumn max_dt_hr = dtgrdCmd.Columns["max_dt_hr"];
            // These columns are hidden but must stay in the source: DtgColori reads them, and
            // SelectRow returns cmd_num.
            dtgrdCmd.Columns["cmd_num"].Visible = dtgrdCmd.Columns["bloqueada"].Visible = max_dt_hr.Visible = colConferencia.Visible = false;

            // The form width is the sum of the visible column widths plus 40 pixels for borders.
            int width = 40;
            // Example: visible columns of 80, 200 and 120 pixels give 40 + 400 = 440.
            for (int i = 0; i < dtgrdCmd.Columns.Count; i++) if (dtgrdCmd.Columns[i].Visible) width += dtgrdCmd.Columns[i].Width;
            base.setWidth(width);
        }
        /// <summary>
        /// Color precedence, first match wins: blocked, conference printed, out for delivery, then
        /// idle for at least comandaTempo minutes since max_dt_hr. Other rows keep the default
        /// style.
        /// </summary>
        private void DtgColori()
        {
            // Only matching rows get a new BackColor, and rows that match no case keep their
            // current style. Example: with comandaTempo 30, a row whose max_dt_hr is 40 minutes
            // old, not blocked, with conferencia_mesa_ped other than "1" and an empty Entregador,
            // gives 40 >= 30 and takes the idle color. conferencia_mesa_ped is compared as the
            // text "1".
            for (int i = 0; i < dtgrdCmd.Rows.Count; i++)
            {
                if (BLL.FormataBD.Boolean(dtgrdCmd.Rows[i].Cells["bloqueada"].Value))
                    dtgrdCmd.Rows[i].DefaultCellStyle.BackColor = lblBloqueada.BackColor;
                else if (dtgrdCmd.Rows[i].Cells["conferencia_mesa_ped"].Value.ToString() == "1")
                    dtgrdCmd.Rows[i].DefaultCellStyle.BackColor = lblConferencia.BackColor;
                else if (dtgrdCmd.Rows[i].Cells["Entregador"].Value.ToString() != string.Empty)
                    dtgrdCmd.Rows[i].DefaultCellStyle.BackColor = lblSaiuEntrega.BackColor;
                else if (DateTime.Now.Subtract(Convert.ToDateTime(dtgrdCmd.Rows[i].Cells["max_dt_hr"].Value)).TotalMinutes >= Configuracao.comandaTempo)
                    dtgrdCmd.Rows[i].DefaultCellStyle.BackColor = lblTempoSemPedido.BackColor;
            }
        }
        /// <summary>
        /// Handling DataError suppresses the grid's default error dialog for cell values it cannot
        /// format.
        /// </summary>
        private void DtgrdCmd_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        /// <summary>
        /// Builds the whole touch layout once, and within one SuspendDrawing/ResumeDrawing pair.
        /// Panel1's buttons must exist before the closing Atualizar click, because that click ends
        /// in exibe, which indexes them.
        /// </summary>
        private void initializeButtons()
        {
            UtilWinForms.SuspendDrawing(this);
            WindowState = FormWindowState.Maximized;
            base.setDegradeConfig();

            #region ocultar controles
            // Grid-mode controls are hidden instead of removed. btnOk_Click therefore checks
            // dtgrdCmd.Visible to find out which mode is active.
            this.txtFiltro.Visible = this.tableLayoutPanelStatus.Visible = this.dtgrdCmd.Visible = this.btnImprimir.Visible = this.lblBotton.Visible = this.lblTop.Visible = this.lblLeft.Visible = this.lblRight.Visible = this.btnCancelar.Visible = this.btnOk.Visible = false;
            #endregion

            // The screen is split into six equal columns, with a 20 px splitter. Panel2 takes one
            // column and Panel1 takes the rest. Example: Width 1280 gives width 210 and
            // SplitterDistance 1050.
            int width = (this.Width - 20) / 6, height = this.Height / 10;

            split = new SplitContainer();

            split.Size = new Size(this.Width, this.Height);
            split.BackColor = Color.Transparent;
            split.SplitterWidth = 20;
            // Panel1 gets Width - 20 - width, which is five button widths when Width - 20 divides
            // evenly by 6 (1050 = 5 × 210 for a width of 1280).
            split.SplitterDistance = this.Width - 20 - width;
            split.IsSplitterFixed = true;
            split.TabStop = false;

            // One Font instance is shared by every button built here.
            var fontBtn = new Font("Segoe UI", 12F, FontStyle.Bold);
            ButtonPDV btn, btnAtualizar;

            #region lado direito
            // Sair reuses btnCancelar_Click, which only closes, so cmd keeps its previous value.
            btn = new ButtonPDV(null, 0);
            btn.Font = fontBtn;
            btn.BackColor = btnBackground;
            btn.ForeColor = Color.White;
            btn.setDimension(width, height, 0, 4);
            btn.Click += new EventHandler(this.btnCancelar_Click);
            btn.Text = "Sair";
            split.Panel2.Controls.Add(btn);

            // The four category buttons share btnIntervalo_Click, and their Valor lists are filled
            // later by BtnAtu_Click. Image index 2 here matches the open-tab image used in exibe,
            // and 1 and 0 below match conference and closed.
            btnAbertas = new ButtonPDV(null, 1);
            btnAbertas.Image = this.imageList1.Images[2];
            btnAbertas.ImageAlign = ContentAlignment.MiddleLeft;
            btnAbertas.Padding = new Padding(10, 0, 0, 0);
            btnAbertas.Font = fontBtn;
            btnAbertas.BackColor = btnBackground;
            btnAbertas.ForeColor = Color.White;
            btnAbertas.setDimension(width, height, 0, 4);
            btnAbertas.Click += new EventHandler(this.btnIntervalo_Click);
            btnAbertas.Text = "Abertas";
            split.Panel2.Controls.Add(btnAbertas);

            btnConf = new ButtonPDV(null, 2);
            btnConf.Image = this.imageList1.Images[1];
            btnConf.ImageAlign = ContentAlignment.MiddleLeft;
            btnConf.Padding = new Padding(10, 0, 0, 0);
            btnConf.Font = fontBtn;
            btnConf.BackColor = btnBackground;
            btnConf.ForeColor = Color.White;
            btnConf.setDimension(width, height, 0, 4);
            btnConf.Click += new EventHandler(this.btnIntervalo_Click);
            btnConf.Text = "Conferência";
            split.Panel2.Controls.Add(btnConf);

            btnFechadas = new ButtonPDV(null, 3);
            btnFechadas.Image = this.imageList1.Images[0];
            btnFechadas.ImageAlign = ContentAlignment.MiddleLeft;
            btnFechadas.Padding = new Padding(10, 0, 0, 0);
            btnFechadas.Font = fontBtn;
            btnFechadas.BackColor = btnBackground;
            btnFechadas.ForeColor = Color.White;
            btnFechadas.setDimension(width, height, 0, 4);
            btnFechadas.Click += new EventHandler(this.btnIntervalo_Click);
            btnFechadas.Text = "Fechadas";
            split.Panel2.Controls.Add(btnFechadas);

            btnDelivery = new ButtonPDV(null, 4);
            btnDelivery.Image = this.imageList1.Images[3];
            btnDelivery.ImageAlign = ContentAlignment.MiddleLeft;
            btnDelivery.Padding = new Padding(10, 0, 0, 0);
            btnDelivery.Font = fontBtn;
            btnDelivery.BackColor = btnBackground;
            btnDelivery.ForeColor = Color.White;
            btnDelivery.setDimension(width, height, 0, 4);
            btnDelivery.Click += new EventHandler(this.btnIntervalo_Click);
            btnDelivery.Text = "Delivery";
            split.Panel2.Controls.Add(btnDelivery);

            // The paging buttons go to the same handler as the categories. btnIntervalo_Click
            // tells them apart by reference, so btnAnt and btnProx must stay these exact
            // instances.
            btnProx = new ButtonPDV(null, 5);
            btnProx.Font = fontBtn;
            btnProx.BackColor = btnBackground;
            btnProx.ForeColor = Color.White;
            btnProx.setDimension(width, height, 0, 4);
            btnProx.Click += new EventHandler(this.btnIntervalo_Click);
            btnProx.Text = ">>";
            split.Panel2.Controls.Add(btnProx);

            btnAnt = new ButtonPDV(null, 6);
            btnAnt.Font = fontBtn;
            btnAnt.BackColor = btnBackground;
            btnAnt.ForeColor = Color.White;
            btnAnt.setDimension(width, height, 0, 4);
            btnAnt.Click += new EventHandler(this.btnIntervalo_Click);
            btnAnt.Text = "<<";
            split.Panel2.Controls.Add(btnAnt);

            // Atualizar is held only in a local variable. Later refreshes are reached through its
            // Click handler, and the first one runs through PerformClick at the end of this
            // method.
            btnAtualizar = new ButtonPDV(null, 7);
            btnAtualizar.Font = fontBtn;
            btnAtualizar.BackColor = btnBackground;
            btnAtualizar.ForeColor = Color.White;
            btnAtualizar.setDimension(width, height, 0, 4);
            btnAtualizar.Click += new EventHandler(this.BtnAtu_Click);
            btnAtualizar.Text = "Atualizar";
            split.Panel2.Controls.Add(btnAtualizar);

            // Display only, with no Click handler. BtnAtu_Click sets its text and visibility on
            // each refresh.
            btnTotal = new ButtonPDV(null, 9);
            btnTotal.Font = fontBtn;
            btnTotal.BackColor = btnBackground;
            btnTotal.ForeColor = Color.White;
            btnTotal.setDimension(width, height, 0, 4);
            split.Panel2.Controls.Add(btnTotal);
            lblTotal.Visible = false;
            #endregion

            #region lado esquerdo
            // qtd fixes both how many buttons are created below and the page stride in exibe, so
            // the two always agree. With height at a sixth of the form and Panel1 five buttons
            // wide, 30 buttons fill five by six.
            qtd = 30;
            height = this.Height / 6;
            // Alpha is lowered only after the right-hand buttons are built, so only the tab
            // buttons and later recolors use the translucent shade.
            btnBackground = Color.FromArgb(100, btnBackground);

            // exibe addresses these buttons by position in Panel1.Controls. Only these qtd buttons
            // may be added to Panel1, and in this order.
            for (int i = 0; i < qtd; i++)
            {
                // The tab buttons start with no text. exibe fills them and hides those left
                // without an item.
                btn = new ButtonPDV(null, i);
                btn.Padding = new Padding(10, 0, 0, 0);
                btn.ImageAlign = ContentAlignment.MiddleLeft;
                btn.TextAlign = ContentAlignment.MiddleCenter;
                btn.TextImageRelation = TextImageRelation.Overlay;
                btn.Font = fontBtn;
                btn.BackColor = btnBackground;
                btn.ForeColor = Color.White;
                btn.setDimension(width, height, 5, 4);
                btn.Click += new EventHandler(this.btn_Click);
                split.Panel1.Controls.Add(btn);
            }
            #endregion

            this.Controls.Add(split);

            // The first refresh loads the data and, since btnSelect is still null, opens the
            // Abertas page.
            btnAtualizar.PerformClick();
            UtilWinForms.ResumeDrawing(this);
        }

        /// <summary>
        /// Rebuilds all four category lists from a fresh query on each click, then reopens the
        /// current category at page 0.
        /// </summary>
        private void BtnAtu_Click(object sender, EventArgs e)
        {
            // soma_codigo_cliente also decides which codes count as delivery below.
            table = AcessoBD.pdvDAO.comandasAbertasTouch(Configuracao.soma_codigo_cliente);
            var lstAbertas = new List<BLL.comanda>();
            var lstFechadas = new List<BLL.comanda>();
            var lstConferencia = new List<BLL.comanda>();
            var lstDeliverys = new List<BLL.comanda>();
            Decimal totalAbertas = 0;
            foreach (DataRow row in table.Rows)
            {
                // This local cmd hides the result field cmd, so nothing inside this loop changes
                // what the caller will read.
                var cmd = BLL.comanda.retornaComanda(row);
                // The total covers every returned row, including rows that fall into no category.
                totalAbertas += cmd.ObjPedido.Total_bruto_ped;

                // When present, ultimo replaces Dt_ped. exibe uses Dt_ped for the idle check on
                // open tabs.
                if (!BLL.util.CellIsNull(row, "ultimo", true))
                    cmd.ObjPedido.Dt_ped = Convert.ToDateTime(row["ultimo"]);

                // The reference goes on its own first line. Trim drops the trailing line break
                // when Identificador_cmd is empty, so "#" plus reference 12 with an empty
                // identifier becomes just "#12".
                if (!BLL.util.CellIsNull(row, "referenciaCliente", true))
                    cmd.Identificador_cmd = ("#" + row["referenciaCliente"].ToString() + "\r\n" + cmd.Identificador_cmd).Trim();

                if (!BLL.util.CellIsNull(row, "clienteNome", true))
                    cmd.Identificador_cmd += "\r\n" + getNomeAbreviado(row["clienteNome"].ToString());

                // Appends a line such as "12 min" followed by the courier name when saiuMinutos is
                // 12.
                if (!BLL.util.CellIsNull(row, "entregadorNome", true))
                    cmd.Identificador_cmd += "\r\n" + row["saiuMinutos"].ToString() + " min " + row["entregadorNome"].ToString();

                // Category order matters. Delivery is checked first, by codes above
                // soma_codigo_cliente, and only when that value is positive. Then conference, then
                // orders with a sequence number, then remaining positive codes. Rows matching none
                // of these are not listed.
                if (CustomControls.Configuracao.soma_codigo_cliente > 0 && cmd.Cod_cmd > CustomControls.Configuracao.soma_codigo_cliente)
                    lstDeliverys.Add(cmd);
                else if (cmd.ObjPedido.Conferencia_mesa_ped > 0)
                    lstConferencia.Add(cmd);
                else if (cmd.ObjPedido.Num_seq_ped > 0)
                    lstAbertas.Add(cmd);
                else if (cmd.Cod_cmd > 0)
                    lstFechadas.Add(cmd);
            }

            // The lists are stored in Valor as object. btnIntervalo_Click casts them back to
            // List<BLL.comanda>.
            btnDelivery.Valor = lstDeliverys;
            btnAbertas.Valor = lstAbertas;
            btnConf.Valor = lstConferencia;
            btnFechadas.Valor = lstFechadas;

            // Formatted like lblTotal with the R$ prefix, for example 1234.5 shows "R$ 1,234.50"
            // or the culture's equivalent separators.
            btnTotal.Text = "Total Aberto" +"\r\nR$ " + totalAbertas.ToString("#,##0.00");
            btnTotal.Visible = exibeTotal;

            // Keeps the last chosen category across refreshes, so Atualizar reopens the same group
            // at page 0.
            if (btnSelect == null) btnSelect = btnAbertas;

            // This click goes through btnIntervalo_Click. That takes the newly assigned Valor list
            // for the selected category and shows page 0.
            btnSelect.PerformClick();
        }
        /// <summary>
        /// Shared by the paging buttons and the category buttons. A category click stores its list
        /// and restarts at page 0.
        /// </summary>
        private void btnIntervalo_Click(object sender, EventArgs e)
        {
            // There is no bound check here. index - 1 is reached only through btnAnt, which exibe
            // shows only when index > 0.
            if (sender == btnAnt) exibe(index - 1);
            else if (sender == btnProx) exibe(index + 1);
            else
            {
                btnSelect = (ButtonPDV)sender;
                list = (List<BLL.comanda>)btnSelect.Valor;
                exibe(0);
            }
        }
        /// <summary>
        /// Shows page `index` of `list`: items index*qtd up to (index+1)*qtd, one per tab button.
        /// Buttons without an item are hidden.
        /// </summary>
        private void exibe(int index)
        {
            // Stored so that the next btnAnt or btnProx click pages from here.
            this.index = index;
            var ini = index * qtd;
            var fim = (index + 1) * qtd;
            UtilWinForms.SuspendDrawing(split);
            btnAnt.Visible = index > 0;
            // Shown while the list holds at least fim items. Example with qtd 30 and 45 items:
            // page 0 shows it, and page 1 (items 30 to 44) does not.
            btnProx.Visible = list.Count >= fim;

            for (int i = ini; i < fim; i++)
            {
                // Item i lands on button i - ini. Example: on page 1 with qtd 30, item 35 goes to
                // Panel1.Controls[5].
                ButtonPDV btn = (ButtonPDV)split.Panel1.Controls[i - ini];
                if (i < list.Count)
                {
                    var cmd = list[i];

                    // The color is reset first because buttons are reused between pages and may
                    // still carry a status color.
                    btn.BackColor = btnBackground;
                    btn.Visible = true;
                    // Valor holds the int Cod_cmd, which btn_Click turns into text for the caller.
                    btn.Valor = cmd.Cod_cmd;
                    // A negative code hides the number line, leaving only identifier and client
                    // name.
                    btn.Text = (cmd.Cod_cmd < 0 ? string.Empty : cmd.Cod_cmd + Environment.NewLine) + cmd.Identificador_cmd + (cmd.ObjCliente == null ? string.Empty : Environment.NewLine + cmd.ObjCliente.Nome_cli);

                    // Same precedence as DtgColori: blocked, then conference, then closed (no
                    // sequence), then open. Only open tabs are checked for idle time.
                    if (list[i].Bloqueada)
                    {
                        btn.Image = null;
                        btn.BackColor = lblBloqueada.BackColor;
                    }
                    else if (list[i].ObjPedido.Conferencia_mesa_ped > 0)
                    {
                        btn.Image = this.imageList1.Images[1];
                    }
                    else if (list[i].ObjPedido.Num_seq_ped == 0)
                    {
                        btn.Image = this.imageList1.Images[0];
                    }
                    else
                    {
                        btn.Image = this.imageList1.Images[2];
                        // Example: Dt_ped 45 minutes ago with comandaTempo 30 gives 45 >= 30, so
                        // the button turns the idle color.
                        if (DateTime.Now.Subtract(list[i].ObjPedido.Dt_ped).TotalMinutes >= Configuracao.comandaTempo)
                        {
                            btn.BackColor = lblTempoSemPedido.BackColor;
                        }
                    }
                }
                else btn.Visible = false;
            }
            UtilWinForms.ResumeDrawing(split);
        }
        /// <summary>
        /// Only the Panel1 tab buttons are wired here, so Valor is always a code set by exibe by
        /// the time they can be clicked.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            // Valor here holds the Cod_cmd assigned in exibe, so the caller receives the code as
            // text.
            cmd = ((ButtonPDV)sender).Valor.ToString();
            this.Close();
        }
        /// <summary>
        /// Calling Focus in Leave pulls focus back whenever another control takes it.
        /// </summary>
        private void txtFiltro_Leave(object sender, EventArgs e)
        {
            // Keeps the keyboard on the filter box so typing always filters the grid.
            this.txtFiltro.Focus();
        }
        /// <summary>
        /// Example: typing 50% becomes "50[%]", so the pattern is like '%50[%]%' and matches a
        /// literal percent sign. The filter is "[Name] like '%text%'" repeated for each string
        /// column and joined by "or".
        /// </summary>
        private void txtFiltro_TextChanged(object sender, EventArgs e)
        {
            // Quotes are doubled, and [, ], * and % are wrapped in brackets, so typed text is
            // matched literally inside the RowFilter LIKE pattern.
            string filtro = this.txtFiltro.Text.Trim().Replace("'", "''");
            filtro = Regex.Replace(filtro, @"[\[\]*%]", "[$0]");
            // Assumes grid mode has bound a BindingSource over a DataTable, as
            // initializeDataGridView does.
            DataTable dt = (DataTable)((BindingSource)dtgrdCmd.DataSource).DataSource;

            StringBuilder sb = new StringBuilder();
            foreach (DataColumn dc in dt.Columns)
            {
                if (dc.DataType == typeof(System.String))
                {
                    // Only string columns are searched, combined with "or".
                    sb.Append(string.Format("[{0}] like '%{1}%' or ", dc.ColumnName, filtro));
                }
            }
            //remove the last 4 chars
            sb.Length -= 4;

            // Filtering the view recreates the visible rows, so colors are applied again
            // afterwards.
            dt.DefaultView.RowFilter = sb.ToString();

            // Colors are applied again after the view changes, and Refresh repaints the grid with
            // them.
            DtgColori();
            this.dtgrdCmd.Refresh();
        }

        private void lblConferencia_Click(object sender, EventArgs e)
        {

        }

        private void lblTempoSemPedido_Click(object sender, EventArgs e)
        {

        }

        private void lblSaiuEntrega_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Returns the hidden cmd_num of the current row and closes. With nothing selected, the
        /// form stays open.
        /// </summary>
        private void SelectRow()
        {
            // SelectedRows is checked, but the code is read from CurrentRow. With MultiSelect off
            // and full-row selection, these normally refer to the same row.
            if (dtgrdCmd.SelectedRows.Count > 0)
            {
                cmd = dtgrdCmd.CurrentRow.Cells["cmd_num"].Value.ToString();
                this.Close();
            }
        }
        /// <summary>
        /// In touch mode this button is hidden, and Enter reaches here through ProcessCmdKey
        /// without effect.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The grid is hidden in touch mode, so OK only acts in grid mode.
            if (dtgrdCmd.Visible)
                SelectRow();
        }
        /// <summary>
        /// Shared by Cancelar, Escape's path and the touch Sair button, and leaves cmd as it was.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// A double-click uses the same rule as OK: it returns the current row's cmd_num only when
        /// a row is selected.
        /// </summary>
        private void dtgrdCmd_DoubleClick(object sender, EventArgs e)
        {
            SelectRow();
        }
        /// <summary>
        /// The button is hidden in touch mode, so there only Alt+T can return "imp".
        /// </summary>
        private void btnImprimir_Click(object sender, EventArgs e)
        {
            // Same as its shortcut Alt+T in ProcessCmdKey.
            cmd = "imp";
            this.Close();
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Releases the designer components container, which owns imageList1, before the base
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The imageList1 image order set here is the order behind the numeric
        /// indexes used in initializeButtons and exibe. KeyPreview is enabled here so the form's
        /// key handlers see keys first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmComandasAbertas));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblRight = new System.Windows.Forms.Label();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblBotton = new System.Windows.Forms.Label();
            this.lblTop = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new CustomControls.ButtonPDVTouch();
            this.btnCancelar = new CustomControls.ButtonPDVTouch();
            this.dtgrdCmd = new DataGridView();
            this.lblTotal = new CustomControls.LabelCustom();
            this.lblConferencia = new System.Windows.Forms.Label();
            this.lblTempoSemPedido = new System.Windows.Forms.Label();
            this.lblSaiuEntrega = new System.Windows.Forms.Label();
            this.btnImprimir = new CustomControls.ButtonPDVTouch();
            this.txtFiltro = new CustomControls.TextBoxDelay();
            this.tableLayoutPanelStatus = new System.Windows.Forms.TableLayoutPanel();
            this.lblBloqueada = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dtgrdCmd)).BeginInit();
            this.tableLayoutPanelStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRight
            // 
            this.lblRight.BackColor = System.Drawing.Color.Black;
            this.lblRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblRight.Location = new System.Drawing.Point(679, 101);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(10, 431);
            this.lblRight.TabIndex = 14;
            // 
            // lblLeft
            // 
            this.lblLeft.BackColor = System.Drawing.Color.Black;
            this.lblLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLeft.Location = new System.Drawing.Point(0, 101);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(10, 431);
            this.lblLeft.TabIndex = 13;
            // 
            // lblBotton
            // 
            this.lblBotton.BackColor = System.Drawing.Color.Black;
            this.lblBotton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBotton.Location = new System.Drawing.Point(0, 532);
            this.lblBotton.Name = "lblBotton";
            this.lblBotton.Size = new System.Drawing.Size(689, 98);
            this.lblBotton.TabIndex = 12;
            // 
            // lblTop
            // 
            this.lblTop.BackColor = System.Drawing.Color.Black;
            this.lblTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTop.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblTop.Location = new System.Drawing.Point(0, 0);
            this.lblTop.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblTop.Name = "lblTop";
            this.lblTop.Padding = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.lblTop.Size = new System.Drawing.Size(689, 101);
            this.lblTop.TabIndex = 11;
            this.lblTop.Text = "Consulta";
            this.lblTop.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Actions-dialog-cancel-icon.png");
            this.imageList1.Images.SetKeyName(1, "App-lists-icon.png");
            this.imageList1.Images.SetKeyName(2, "fast-food-icon.png");
            this.imageList1.Images.SetKeyName(3, "phone-icon.png");
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Arredondamento = 0;
            this.btnOk.Atalho = null;
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.btnOk.Codigo = "";
            this.btnOk.EncontraFonte = false;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F);
            this.btnOk.FontAtalho = null;
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(416, 563);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(120, 55);
            this.btnOk.TabIndex = 87;
            this.btnOk.TabStop = false;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Valor = null;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelar.Arredondamento = 0;
            this.btnCancelar.Atalho = null;
            this.btnCancelar.BackColor = System.Drawing.Color.Red;
            this.btnCancelar.Codigo = "";
            this.btnCancelar.EncontraFonte = false;
            this.btnCancelar.FlatAppearance.BorderSize = 0;
            this.btnCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.btnCancelar.FontAtalho = null;
            this.btnCancelar.ForeColor = System.Drawing.Color.White;
            this.btnCancelar.Location = new System.Drawing.Point(559, 563);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(120, 55);
            this.btnCancelar.TabIndex = 86;
            this.btnCancelar.TabStop = false;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = false;
            this.btnCancelar.Valor = null;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // dtgrdCmd
            // 
            this.dtgrdCmd.AllowUserToAddRows = false;
            this.dtgrdCmd.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            dataGridViewCellStyle1.NullValue = null;
            this.dtgrdCmd.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dtgrdCmd.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dtgrdCmd.BackgroundColor = System.Drawing.Color.Black;
            this.dtgrdCmd.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtgrdCmd.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dtgrdCmd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtgrdCmd.DefaultCellStyle = dataGridViewCellStyle3;
            this.dtgrdCmd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgrdCmd.GridColor = System.Drawing.Color.Black;
            this.dtgrdCmd.Location = new System.Drawing.Point(10, 101);
            this.dtgrdCmd.MultiSelect = false;
            this.dtgrdCmd.Name = "dtgrdCmd";
            this.dtgrdCmd.ReadOnly = true;
            this.dtgrdCmd.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.dtgrdCmd.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dtgrdCmd.RowTemplate.Height = 30;
            this.dtgrdCmd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgrdCmd.Size = new System.Drawing.Size(669, 431);
            this.dtgrdCmd.TabIndex = 89;
            this.dtgrdCmd.TabStop = false;
            this.dtgrdCmd.DoubleClick += new System.EventHandler(this.dtgrdCmd_DoubleClick);
            // 
            // lblTotal
            // 
            this.lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotal.BorderRounded = 60;
            this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.Location = new System.Drawing.Point(189, 563);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(161, 55);
            this.lblTotal.TabIndex = 90;
            this.lblTotal.Text = "10.234,51";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTotal.Titulo = "Total";
            this.lblTotal.TituloFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblConferencia
            // 
            this.lblConferencia.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(201)))), ((int)(((byte)(126)))));
            this.lblConferencia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblConferencia.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblConferencia.Location = new System.Drawing.Point(0, 0);
            this.lblConferencia.Margin = new System.Windows.Forms.Padding(0);
            this.lblConferencia.Name = "lblConferencia";
            this.lblConferencia.Size = new System.Drawing.Size(131, 35);
            this.lblConferencia.TabIndex = 91;
            this.lblConferencia.Text = "Conferência impressa";
            this.lblConferencia.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblConferencia.Click += new System.EventHandler(this.lblConferencia_Click);
            // 
            // lblTempoSemPedido
            // 
            this.lblTempoSemPedido.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(177)))), ((int)(((byte)(114)))));
            this.lblTempoSemPedido.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTempoSemPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblTempoSemPedido.Location = new System.Drawing.Point(131, 0);
            this.lblTempoSemPedido.Margin = new System.Windows.Forms.Padding(0);
            this.lblTempoSemPedido.Name = "lblTempoSemPedido";
            this.lblTempoSemPedido.Size = new System.Drawing.Size(131, 35);
            this.lblTempoSemPedido.TabIndex = 92;
            this.lblTempoSemPedido.Text = "30 min sem pedido";
            this.lblTempoSemPedido.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTempoSemPedido.Click += new System.EventHandler(this.lblTempoSemPedido_Click);
            // 
            // lblSaiuEntrega
            // 
            this.lblSaiuEntrega.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(229)))), ((int)(((byte)(127)))));
            this.lblSaiuEntrega.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSaiuEntrega.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblSaiuEntrega.Location = new System.Drawing.Point(262, 0);
            this.lblSaiuEntrega.Margin = new System.Windows.Forms.Padding(0);
            this.lblSaiuEntrega.Name = "lblSaiuEntrega";
            this.lblSaiuEntrega.Size = new System.Drawing.Size(131, 35);
            this.lblSaiuEntrega.TabIndex = 93;
            this.lblSaiuEntrega.Text = "Saiu para entrega";
            this.lblSaiuEntrega.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSaiuEntrega.Click += new System.EventHandler(this.lblSaiuEntrega_Click);
            // 
            // btnImprimir
            // 
            this.btnImprimir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImprimir.Arredondamento = 0;
            this.btnImprimir.Atalho = "Alt + T";
            this.btnImprimir.BackColor = System.Drawing.Color.Navy;
            this.btnImprimir.Codigo = "";
            this.btnImprimir.EncontraFonte = false;
            this.btnImprimir.FlatAppearance.BorderSize = 0;
            this.btnImprimir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImprimir.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnImprimir.FontAtalho = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.btnImprimir.ForeColor = System.Drawing.Color.White;
            this.btnImprimir.Location = new System.Drawing.Point(15, 563);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(120, 55);
            this.btnImprimir.TabIndex = 104;
            this.btnImprimir.TabStop = false;
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.UseVisualStyleBackColor = false;
            this.btnImprimir.Valor = null;
            this.btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
            // 
            // txtFiltro
            // 
            this.txtFiltro.Cor = true;
            this.txtFiltro.DecimalConverte = false;
            this.txtFiltro.DecimalFormat = null;
            this.txtFiltro.Delay = 500;
            this.txtFiltro.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.txtFiltro.Location = new System.Drawing.Point(10, 46);
            this.txtFiltro.Name = "txtFiltro";
            this.txtFiltro.Size = new System.Drawing.Size(140, 35);
            this.txtFiltro.TabIndex = 0;
            this.txtFiltro.TabSend = true;
            this.txtFiltro.TextChanged += new System.EventHandler(this.txtFiltro_TextChanged);
            this.txtFiltro.Leave += new System.EventHandler(this.txtFiltro_Leave);
            // 
            // tableLayoutPanelStatus
            // 
            this.tableLayoutPanelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelStatus.ColumnCount = 4;
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelStatus.Controls.Add(this.lblBloqueada, 3, 0);
            this.tableLayoutPanelStatus.Controls.Add(this.lblConferencia, 0, 0);
            this.tableLayoutPanelStatus.Controls.Add(this.lblTempoSemPedido, 1, 0);
            this.tableLayoutPanelStatus.Controls.Add(this.lblSaiuEntrega, 2, 0);
            this.tableLayoutPanelStatus.Location = new System.Drawing.Point(153, 46);
            this.tableLayoutPanelStatus.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelStatus.Name = "tableLayoutPanelStatus";
            this.tableLayoutPanelStatus.RowCount = 1;
            this.tableLayoutPanelStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelStatus.Size = new System.Drawing.Size(526, 35);
            this.tableLayoutPanelStatus.TabIndex = 105;
            // 
            // lblBloqueada
            // 
            this.lblBloqueada.BackColor = System.Drawing.Color.Red;
            this.lblBloqueada.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBloqueada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblBloqueada.Location = new System.Drawing.Point(393, 0);
            this.lblBloqueada.Margin = new System.Windows.Forms.Padding(0);
            this.lblBloqueada.Name = "lblBloqueada";
            this.lblBloqueada.Size = new System.Drawing.Size(133, 35);
            this.lblBloqueada.TabIndex = 106;
            this.lblBloqueada.Text = "Bloqueada";
            this.lblBloqueada.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmComandasAbertas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(689, 630);
            this.Controls.Add(this.tableLayoutPanelStatus);
            this.Controls.Add(this.txtFiltro);
            this.Controls.Add(this.btnImprimir);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.dtgrdCmd);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.lblRight);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.lblBotton);
            this.Controls.Add(this.lblTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmComandasAbertas";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Consulta";
            this.Load += new System.EventHandler(this.frmConsultas_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConsultaCmd_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dtgrdCmd)).EndInit();
            this.tableLayoutPanelStatus.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblRight;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.Label lblBotton;
        private System.Windows.Forms.Label lblTop;
        private CustomControls.ButtonPDVTouch btnOk;
        private CustomControls.ButtonPDVTouch btnCancelar;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.DataGridView dtgrdCmd;
        private CustomControls.LabelCustom lblTotal;
        /// <summary>
        /// Its BackColor is the conference color that DtgColori applies, so changing it in the
        /// designer changes the row color too.
        /// </summary>
        private System.Windows.Forms.Label lblConferencia;
        /// <summary>
        /// Its BackColor is the idle color, and its text is replaced in the constructor with the
        /// comandaTempo value.
        /// </summary>
        private System.Windows.Forms.Label lblTempoSemPedido;
        /// <summary>
        /// Its BackColor marks rows with a courier in DtgColori. exibe does not use it.
        /// </summary>
        private System.Windows.Forms.Label lblSaiuEntrega;
        private CustomControls.ButtonPDVTouch btnImprimir;
        private CustomControls.TextBoxDelay txtFiltro;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelStatus;
        /// <summary>
        /// Its BackColor is the blocked color used by both DtgColori and exibe.
        /// </summary>
        private System.Windows.Forms.Label lblBloqueada;

        #endregion
    }
}
