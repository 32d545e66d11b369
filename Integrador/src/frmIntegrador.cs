/*
 * Starts one controller per delivery platform plus the logistics loop, and merges what their
 * threads report into one window. Controller events store each controller's latest order and store
 * lists under locker and post AtualizaTela to the UI thread. A five-second timer and the filter
 * box redraw too. AtualizaTela snapshots those lists and rebuilds pedidoDaOrder, which maps every
 * listed Order back to its IntegradorPedido. Detail, formatting and buttons read only that map.
 * Button actions run on the chosen order and redraw at once.
 */
using BrightIdeasSoftware;
using CTRL;
using CustomControls;
using iFood;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Integrador
{
    /// <summary>
    /// Orders window of the delivery platforms (Cardápio Digital and iFood), opened by the
    /// cashier's Integrador button with the open ControlerCaixa. Creating it starts the
    /// integrations, which keep receiving orders while the cashier works: closing the window only
    /// hides it, so the caller keeps the one instance and shows it again.
    /// </summary>
    public class frmIntegrador : Form
    {
        /// <summary>
        /// A store of one of the platforms, as shown in the store list.
        /// </summary>
        private class LojaIntegrador
        {
            public itegradorController controller;
            public Merchant merchant;
        }

        /// <summary>
        /// Only controllers whose creation succeeded. A failed one leaves its message in
        /// errosInicio, which is shown in the error label on every redraw.
        /// </summary>
        private List<itegradorController> controllers = new List<itegradorController>();
        private List<string> errosInicio = new List<string>();

        // What each controller last reported; written by the integrations' threads, read by the
        // window under the same lock.
        private object locker = new object();
        /// <summary>
        /// Each report replaces that controller's whole list; the window never merges lists.
        /// </summary>
        private Dictionary<itegradorController, List<IntegradorPedido>> pedidos = new Dictionary<itegradorController, List<IntegradorPedido>>();
        private Dictionary<itegradorController, List<Merchant>> lojas = new Dictionary<itegradorController, List<Merchant>>();
        // The Cardápio Digital orders the logistics loop dispatches from (read by its thread).
        private List<IntegradorPedido> pedidosLogistica = new List<IntegradorPedido>();
        /// <summary>
        /// Rebuilt by each AtualizaTela and read only on the UI thread, so it needs no lock.
        /// </summary>
        private Dictionary<Order, IntegradorPedido> pedidoDaOrder = new Dictionary<Order, IntegradorPedido>();

        private TextBox txtFiltro;
        private CheckBox ckbConfirmaAutomatico;
        private Label lblErro;
        private ListViewCustom lvPedidos;
        private ListViewCustom lvLojas;
        private RichTextBox rtbDetalhe;
        private ObjectListView lvItens;
        private Button btnConfirmar;
        private Button btnPronto;
        private Button btnDespachar;
        private Button btnCancelar;
        private Button btnImprimir;
        private Button btnLoja;
        private Timer timerTela;

        public frmIntegrador(ControlerCaixa caixa)
        {
            InitializeComponent();

            // Each platform needs its default currency configured; one that cannot start is
            // reported in the window and the others run.
            Func<itegradorController>[] cria = { () => new weltalorController(), () => new iFoodController() };
            foreach (Func<itegradorController> f in cria)
            {
                try
                {
                    // c is declared inside the loop body, so each lambda below reports its own
                    // controller.
                    itegradorController c = f();
                    c.Caixa = caixa;
                    c.OnAtualizaPedidos += ips => AtualizaPedidos(c, ips);
                    c.OnAtualizaMerchants += ms => AtualizaLojas(c, ms);
                    // Only a redraw; the messages are read from each controller's Exception there.
                    c.OnAtualizaErro += () => AtualizaTelaAsync();
                    controllers.Add(c);
                }
                catch (Exception ex)
                {
                    errosInicio.Add(ex.Message);
                }
            }
            weltalorController weltalor = controllers.OfType<weltalorController>().FirstOrDefault();
            if (weltalor != null)
            {
                try
                {
                    // Given the same list object AtualizaPedidos refills, so it sees new orders
                    // without any further call.
                    new LogisticaController(pedidosLogistica, weltalor);
                }
                catch (Exception ex)
                {
                    errosInicio.Add(ex.Message);
                }
            }
            // Built after the loop, so it receives only the controllers that started.
            new Integradores(controllers);
        }

        private void InitializeComponent()
        {
            txtFiltro = new TextBox { Width = 200 };
            ckbConfirmaAutomatico = new CheckBox { Text = "Confirmar automaticamente", AutoSize = true, Margin = new Padding(20, 3, 20, 3) };
            lblErro = new Label { ForeColor = Color.Red, AutoSize = true, Margin = new Padding(3, 6, 3, 3) };
            FlowLayoutPanel panelTopo = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, WrapContents = false, Padding = new Padding(6) };
            panelTopo.Controls.Add(new Label { Text = "Filtro", AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
            panelTopo.Controls.Add(txtFiltro);
            panelTopo.Controls.Add(ckbConfirmaAutomatico);
            panelTopo.Controls.Add(lblErro);

            lvPedidos = criaLista(80);
            lvLojas = criaLista(60);
            lvLojas.Dock = DockStyle.Bottom;
            lvLojas.Height = 150;

            rtbDetalhe = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, DetectUrls = true, BackColor = Color.White, Font = new Font(Font.FontFamily, 11) };
            lvItens = new ObjectListView { Dock = DockStyle.Bottom, Height = 220, HideSelection = true };
            lvItens.Columns.Add(new OLVColumn { Text = "Item", AspectName = "UIName", Width = 360 });
            lvItens.Columns.Add(new OLVColumn { Text = "Valor", AspectName = "UITotal", Width = 100, TextAlign = HorizontalAlignment.Right });

            btnConfirmar = criaBotao("Confirmar");
            btnPronto = criaBotao("Pronto");
            btnDespachar = criaBotao("Despachar");
            btnCancelar = criaBotao("Cancelar");
            btnImprimir = criaBotao("Imprimir");
            btnLoja = criaBotao("Abrir/Fechar loja");
            FlowLayoutPanel panelBotoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 52, Padding = new Padding(4) };
            panelBotoes.Controls.AddRange(new Control[] { btnConfirmar, btnPronto, btnDespachar, btnCancelar, btnImprimir, btnLoja });

            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(lvPedidos);
            split.Panel1.Controls.Add(lvLojas);
            split.Panel2.Controls.Add(rtbDetalhe);
            split.Panel2.Controls.Add(lvItens);
            split.Panel2.Controls.Add(panelBotoes);

            Controls.Add(split);
            Controls.Add(panelTopo);

            Text = "Pedidos online";
            Size = new Size(1024, 700);
            StartPosition = FormStartPosition.CenterScreen;

            timerTela = new Timer { Interval = 5000 };
            timerTela.Tick += (s, e) => AtualizaTela();

            txtFiltro.TextChanged += (s, e) => AtualizaTela();
            ckbConfirmaAutomatico.CheckedChanged += (s, e) => controllers.ForEach(c => c.ConfirmaAutomatico = ckbConfirmaAutomatico.Checked);
            lvPedidos.FormatCell += LvPedidos_FormatCell;
            lvLojas.FormatCell += LvLojas_FormatCell;
            lvPedidos.SelectionChanged += (s, e) =>
            {
                if (lvPedidos.SelectedObject != null)
                    lvLojas.SelectedObject = null;
                MostraDetalhe();
            };
            lvLojas.SelectionChanged += (s, e) =>
            {
                if (lvLojas.SelectedObject != null)
                    lvPedidos.SelectedObject = null;
                MostraDetalhe();
            };
            rtbDetalhe.LinkClicked += (s, e) => abreLink(e.LinkText);
            btnConfirmar.Click += (s, e) => acao(ip => ip.Confirma());
            btnPronto.Click += (s, e) => acao(ip => ip.Pronto());
            btnDespachar.Click += (s, e) => acao(ip => ip.Despacha());
            btnCancelar.Click += (s, e) =>
            {
                if (MessageBoxHelper.ShowYesNo("Cancelar o pedido?") == DialogResult.Yes)
                    acao(ip => ip.Cancela());
            };
            btnImprimir.Click += (s, e) => acao(ip => ip.Imprimir());
            btnLoja.Click += BtnLoja_Click;
            Load += (s, e) =>
            {
                // the split takes its distance once it has the window's size
                split.SplitterDistance = 360;
                AtualizaTela();
                timerTela.Start();
            };
            FormClosing += FrmIntegrador_FormClosing;
        }

        private ListViewCustom criaLista(int alturaLinha)
        {
            ListViewCustom lv = new ListViewCustom
            {
                Dock = DockStyle.Fill,
                HeaderStyle = ColumnHeaderStyle.None,
                MultiSelect = false,
                HideSelection = false,
                UseCellFormatEvents = true,
                RowHeight = alturaLinha
            };
            OLVColumn coluna = new OLVColumn { Width = 300 };
            lv.Columns.Add(coluna);
            // The single column is stretched to the list's width, never below 100 px.
            lv.Resize += (s, e) => coluna.Width = Math.Max(lv.ClientSize.Width, 100);
            return lv;
        }

        private Button criaBotao(string texto)
        {
            // Every button starts disabled; MostraDetalhe enables them for the chosen order or
            // store.
            return new Button { Text = texto, Width = 100, Height = 40, Enabled = false };
        }

        #region Eventos das integrações (threads das integrações)

        private void AtualizaPedidos(itegradorController c, List<IntegradorPedido> ips)
        {
            lock (locker)
            {
                pedidos[c] = ips;
                if (c is weltalorController)
                {
                    // The list is refilled in place under its own lock, because the logistics loop
                    // holds this object; assigning a new list would leave the loop reading the old
                    // one.
                    lock (pedidosLogistica)
                    {
                        pedidosLogistica.Clear();
                        pedidosLogistica.AddRange(ips);
                    }
                }
            }
            // The redraw is posted outside the lock, so the integration thread never waits on the
            // UI.
            AtualizaTelaAsync();
        }

        private void AtualizaLojas(itegradorController c, List<Merchant> ms)
        {
            lock (locker)
            {
                lojas[c] = ms;
            }
            AtualizaTelaAsync();
        }

        private void AtualizaTelaAsync()
        {
            // Reports that arrive before the handle exists are dropped; the timer, started at
            // Load, shows them on its next tick.
            if (!IsHandleCreated || IsDisposed)
                return;
            try
            {
                BeginInvoke((MethodInvoker)AtualizaTela);
            }
            catch (InvalidOperationException)
            {
                // the window is being destroyed with the program
            }
        }

        #endregion

        #region Tela

        /// <summary>
        /// Lists again what the integrations last reported: orders (pending first, newest first
        /// within a status), stores, errors, and the chosen order's detail and buttons.
        /// </summary>
        private void AtualizaTela()
        {
            List<IntegradorPedido> todos;
            List<LojaIntegrador> todasLojas;
            lock (locker)
            {
                // Copied under the lock so the rest of the redraw works on snapshots without
                // holding up the integration threads.
                todos = pedidos.Values.SelectMany(l => l).ToList();
                todasLojas = lojas.SelectMany(kv => kv.Value.Select(m => new LojaIntegrador { controller = kv.Key, merchant = m })).ToList();
            }
            // Orders are grouped by Order equality; if two pedidos share an Order, the first one
            // listed wins.
            pedidoDaOrder = todos.GroupBy(ip => ip.order).ToDictionary(g => g.Key, g => g.First());

            IEnumerable<Order> orders = pedidoDaOrder.Keys;
            if (!string.IsNullOrWhiteSpace(txtFiltro.Text))
            {
                OrderFilter filtro = new OrderFilter(txtFiltro.Text.Trim());
                orders = orders.Where(o => filtro.Filter(o));
            }
            List<Order> lista = orders.OrderBy(o => o.Ordem()).ThenByDescending(o => o.createdAt).ToList();
            // Orders are matched by reference, so a chosen order stays chosen while the
            // controllers keep returning the same object.
            mostraObjetos(lvPedidos, lista.Cast<object>().ToList(), (a, b) => a == b);

            mostraObjetos(lvLojas, todasLojas.Cast<object>().ToList(),
                (a, b) => ((LojaIntegrador)a).controller == ((LojaIntegrador)b).controller && ((LojaIntegrador)a).merchant.name == ((LojaIntegrador)b).merchant.name);

            List<string> erros = new List<string>(errosInicio);
            erros.AddRange(controllers.Where(c => c.Exception != null).Select(c => c.Exception.Message));
            // Each order error is prefixed with its short reference; for example, reference 1234
            // shows as "#1234: message".
            erros.AddRange(pedidoDaOrder.Keys.Where(o => o.erroIntegra != null).Select(o => "#" + o.shortReference + ": " + o.erroIntegra.Message));
            lblErro.Text = string.Join(" | ", erros);

            // The title counts the orders still awaiting confirmation.
            int pendentes = pedidoDaOrder.Keys.Count(o => o.UIConfirmar);
            Text = pendentes > 0 ? $"Pedidos online ({pendentes} para confirmar)" : "Pedidos online";

            MostraDetalhe();
        }

        /// <summary>
        /// Shows the rows, keeping the chosen one; when the same objects are listed in the same
        /// order their rows are only formatted again.
        /// </summary>
        private void mostraObjetos(ObjectListView lv, List<object> novos, Func<object, object, bool> mesmo)
        {
            // The same objects in the same order are only refreshed, which keeps selection and
            // scroll as they are.
            if (lv.Objects.Cast<object>().SequenceEqual(novos))
            {
                novos.ForEach(lv.RefreshObject);
                return;
            }
            trocaObjetos(lv, novos, mesmo);
        }

        private void trocaObjetos(ObjectListView lv, List<object> novos, Func<object, object, bool> mesmo)
        {
            // Captured before SetObjects replaces the rows, then found again in the new list
            // through mesmo.
            object selecionado = lv.SelectedObject;
            lv.SetObjects(novos);
            if (selecionado != null)
            {
                object novo = novos.FirstOrDefault(n => mesmo(n, selecionado));
                if (novo != null)
                {
                    lv.SelectedObject = novo;
                    lv.EnsureModelVisible(novo);
                }
            }
        }

        private void LvPedidos_FormatCell(object sender, FormatCellEventArgs e)
        {
            Order o = (Order)e.Model;
            IntegradorPedido ip;
            // An order missing from the map is still drawn, only without a platform image.
            pedidoDaOrder.TryGetValue(o, out ip);
            e.SubItem.Decoration = new PedidoDecoration(lvPedidos.Font, lvPedidos.ForeColor, Color.LightGray)
            {
                Image = ip == null ? null : ip.controller.Image,
                Title = o.UIReferecnia,
                Description = o.erroIntegra != null ? o.erroIntegra.Message : (o.ProdutoNaoVinculado ? "Produto não vinculado. " : string.Empty) + o.UISubtitulo()
            };
        }

        private void LvLojas_FormatCell(object sender, FormatCellEventArgs e)
        {
            LojaIntegrador l = (LojaIntegrador)e.Model;
            e.SubItem.Decoration = new IntegradorDecoration(lvLojas.Font, lvLojas.ForeColor, Color.LightGray)
            {
                Image = l.controller.Image,
                Title = l.merchant.name,
                Description = l.controller.NomeIntegrador + (l.merchant.status == null ? string.Empty : ": " + string.Join(", ", l.merchant.status.Where(s => s.message != null).Select(s => s.message.title)))
            };
        }

        /// <summary>
        /// The chosen order's HTML (or the chosen store's status) as text, its items and payments,
        /// and the buttons its status allows.
        /// </summary>
        private void MostraDetalhe()
        {
            Order o = lvPedidos.SelectedObject as Order;
            LojaIntegrador l = lvLojas.SelectedObject as LojaIntegrador;
            IntegradorPedido ip = null;
            // A store's status is shown only when no order is chosen. The selection handlers clear
            // the other list, so normally only one list has a selection.
            if (o != null)
                pedidoDaOrder.TryGetValue(o, out ip);

            string html = string.Empty;
            try
            {
                if (ip != null)
                    html = ip.HTML();
                else if (l != null)
                    html = l.controller.HTMLStatusLoja(l.merchant);
            }
            catch (Exception ex)
            {
                // Encoded so that the HtmlDecode in TextoDoHTML yields the message text unchanged.
                html = System.Web.HttpUtility.HtmlEncode(ex.Message);
            }
            string texto = TextoDoHTML(html);
            // Set only on change, so the timer's redraws do not reset the detail's scroll
            // position.
            if (rtbDetalhe.Text != texto)
                rtbDetalhe.Text = texto;

            // Products are listed first, then payments; a null list counts as empty.
            List<object> itens = ip == null ? new List<object>() : (ip.order.UIProdutos ?? new List<iUIItem>()).Concat(ip.order.UIPagamentos ?? new List<iUIItem>()).Cast<object>().ToList();
            if (!itens.SequenceEqual(lvItens.Objects.Cast<object>()))
                lvItens.SetObjects(itens);

            // The Confirmando and Despachando flags keep a button off while its request is still
            // running.
            btnConfirmar.Enabled = ip != null && ip.order.UIConfirmar && !ip.order.Confirmando;
            btnPronto.Enabled = ip != null && ip.order.UIPronto;
            btnDespachar.Enabled = ip != null && ip.order.UIDespachar && !ip.order.Despachando;
            // Cancellation also needs NaoCancela() to be false on top of UICancelar.
            btnCancelar.Enabled = ip != null && ip.order.UICancelar && !ip.order.NaoCancela();
            btnImprimir.Enabled = ip != null && ip.order.UIImprimir;
            btnLoja.Enabled = l != null;
        }

        /// <summary>
        /// The text of the detail HTML: line breaks where the HTML breaks, links as their text
        /// followed by the address, no images.
        /// </summary>
        private static string TextoDoHTML(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            // Anchors are handled before tags are stripped, or the href would be lost. For
            // example, `<a href="x">Mapa</a>` becomes "Mapa x".
            string t = Regex.Replace(html, @"<a\s[^>]*href=['""]([^'""]*)['""][^>]*>(.*?)</a>", m => m.Groups[2].Value + " " + m.Groups[1].Value, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Source line breaks become spaces, so only HTML breaks start new lines.
            t = Regex.Replace(t, @"\r?\n", " ");
            t = Regex.Replace(t, @"<\s*/?\s*br\s*/?\s*>|</p>|</h1>|</h2>|</li>|</tr>|</table>", "\n", RegexOptions.IgnoreCase);
            // Every remaining tag, images included, is removed.
            t = Regex.Replace(t, @"<[^>]*>", string.Empty);
            // Decoding comes after stripping, so an encoded "<" in the text is never taken for a
            // tag.
            t = System.Web.HttpUtility.HtmlDecode(t);
            // Spaces around breaks are trimmed, then runs of three or more breaks become one blank
            // line. For example, "a\n \n\n\nb" becomes "a\n\n\n\nb" and then "a\n\nb".
            t = Regex.Replace(t, @"[ \t]*\n[ \t]*", "\n");
            t = Regex.Replace(t, @"\n{3,}", "\n\n");
            return t.Trim();
        }

        private void abreLink(string url)
        {
            try
            {
                // Opens the link text with the system's handler for it.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        #endregion

        #region Botões

        /// <summary>
        /// Runs the action on the chosen order. Status changes go to the platform in the
        /// background; their errors show on the order.
        /// </summary>
        private void acao(Action<IntegradorPedido> a)
        {
            Order o = lvPedidos.SelectedObject as Order;
            IntegradorPedido ip;
            // An order that has left the map since the last redraw does nothing.
            if (o == null || !pedidoDaOrder.TryGetValue(o, out ip))
                return;
            try
            {
                a(ip);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            // Redraws at once, so the buttons reflect the order's new flags.
            AtualizaTela();
        }

        private void BtnLoja_Click(object sender, EventArgs e)
        {
            LojaIntegrador l = lvLojas.SelectedObject as LojaIntegrador;
            if (l == null)
                return;
            try
            {
                l.controller.MudaStatus();
                // The merchant handler is called directly, with null sender and arguments, so the
                // store list shows the new status now.
                l.controller.MerchantTimer_Elapsed(null, null);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// The integrations keep running: closing by the user only hides the window.
        /// </summary>
        private void FrmIntegrador_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is turned into a hide; any other close reason still closes the
            // window.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        #endregion
    }
}
