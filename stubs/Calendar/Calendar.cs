// Stand-in for the System.Windows.Forms.Calendar control. Up to MaximumFullDays days are shown as
// day columns with a strip of whole-day items on top and one row per TimeScale below; longer
// ranges, up to 35 days, as a month of whole weeks listing each day's items. A range of more than
// 35 days is refused with an exception, as the original control does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.Calendar
{
    public class Calendar : Control
    {
        public delegate void CalendarItemEventHandler(object sender, CalendarItemEventArgs e);

        private const int MAXIMO_DIAS = 35;
        private const int LARGURA_ESQUERDA = 57;
        private const int ALTURA_HORA_MINIMA = 20;

        private DateTime viewStart;
        private DateTime viewEnd;
        private List<DateTime> dias = new List<DateTime>();
        private readonly CalendarItemCollection items;
        private readonly VScrollBar rolagem;
        // Where each item was drawn last, in drawing order, for double-clicks.
        private readonly List<KeyValuePair<Rectangle, CalendarItem>> desenhados = new List<KeyValuePair<Rectangle, CalendarItem>>();
        private CalendarTimeScale timeScale = CalendarTimeScale.SixtyMinutes;
        private CalendarHighlightRange[] highlightRanges = new CalendarHighlightRange[0];

        public event CalendarItemEventHandler ItemDoubleClick;

        public Calendar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            items = new CalendarItemCollection(this);
            rolagem = new VScrollBar { Dock = DockStyle.Right, Visible = false };
            rolagem.ValueChanged += (s, e) => Invalidate();
            Controls.Add(rolagem);
            viewStart = DateTime.Today;
            viewEnd = DateTime.Today.AddDays(6).Add(new TimeSpan(23, 59, 59));
            atualizaDias();
        }

        #region Propriedades

        /// <summary>
        /// Kept as the designer sets them; items of this calendar are not edited, resized or
        /// created with the mouse.
        /// </summary>
        public bool AllowItemEdit { get; set; }
        public bool AllowItemResize { get; set; }
        public bool AllowNew { get; set; }

        public CalendarItemCollection Items
        {
            get { return items; }
        }

        /// <summary>
        /// Ranges of more days than this are shown as a month of weeks instead of day columns.
        /// </summary>
        public int MaximumFullDays { get; } = 7;

        public CalendarTimeScale TimeScale
        {
            get { return timeScale; }
            set { timeScale = value; Invalidate(); }
        }

        public CalendarHighlightRange[] HighlightRanges
        {
            get { return highlightRanges; }
            set { highlightRanges = value ?? new CalendarHighlightRange[0]; Invalidate(); }
        }

        /// <summary>
        /// First day shown. The value is kept even when the range it makes with ViewEnd is refused.
        /// </summary>
        public DateTime ViewStart
        {
            get { return viewStart; }
            set
            {
                viewStart = value.Date;
                atualizaDias();
            }
        }

        /// <summary>
        /// Last day shown, up to its last second. A range of more than 35 days throws; the
        /// calendar then keeps showing the days it showed before.
        /// </summary>
        public DateTime ViewEnd
        {
            get { return viewEnd; }
            set
            {
                viewEnd = value.Date.Add(new TimeSpan(23, 59, 59));
                atualizaDias();
            }
        }

        /// <summary>
        /// Area of the days below their headers (and, in the day view, below the whole-day strip);
        /// X is the width of the hour or week column at the left.
        /// </summary>
        public Rectangle DaysBodyRectangle
        {
            get
            {
                int topo = alturaCabecalho + (modoMes ? 0 : alturaTopo);
                int largura = ClientSize.Width - LARGURA_ESQUERDA - (rolagem.Visible ? rolagem.Width : 0);
                return new Rectangle(LARGURA_ESQUERDA, topo, Math.Max(largura, 0), Math.Max(ClientSize.Height - topo, 0));
            }
        }

        #endregion

        #region Layout

        private void atualizaDias()
        {
            int n = (viewEnd.Date - viewStart.Date).Days + 1;
            if (n > MAXIMO_DIAS)
                throw new ArgumentOutOfRangeException("ViewEnd", "Days between ViewStart and ViewEnd should be no greater than " + MAXIMO_DIAS);
            dias = n < 1 ? new List<DateTime>() : Enumerable.Range(0, n).Select(i => viewStart.Date.AddDays(i)).ToList();
            Invalidate();
        }

        private bool modoMes
        {
            get { return dias.Count > MaximumFullDays; }
        }

        private int alturaLinhaTexto
        {
            get { return Font.Height + 4; }
        }

        private int alturaCabecalho
        {
            get { return Font.Height + 8; }
        }

        /// <summary>
        /// The whole-day strip holds as many lines as the busiest day needs.
        /// </summary>
        private int alturaTopo
        {
            get
            {
                int maximo = dias.Select(d => itensDoDia(d).Count(i => i.IsOnDayTop)).DefaultIfEmpty(0).Max();
                return maximo * alturaLinhaTexto + 4;
            }
        }

        private int linhasPorDia
        {
            get { return 24 * 60 / Math.Max((int)timeScale, 1); }
        }

        private IEnumerable<CalendarItem> itensDoDia(DateTime dia)
        {
            return items.Where(i => i.StartDate.Date == dia.Date);
        }

        #endregion

        #region Desenho

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            desenhados.Clear();

            if (dias.Count > 0)
            {
                if (modoMes)
                    desenhaMes(g);
                else
                    desenhaDias(g);
            }
            base.OnPaint(e);
        }

        private void desenhaDias(Graphics g)
        {
            int cabecalho = alturaCabecalho, topo = alturaTopo;
            int corpoY = cabecalho + topo;
            int alturaCorpo = Math.Max(ClientSize.Height - corpoY, 0);
            int linhas = linhasPorDia;
            int alturaLinha = Math.Max(ALTURA_HORA_MINIMA, alturaCorpo / linhas);

            // The rows scroll when they do not fit at their minimum height.
            int excesso = alturaLinha * linhas - alturaCorpo;
            rolagem.Visible = excesso > 0;
            if (rolagem.Visible)
            {
                rolagem.Maximum = excesso + alturaLinha - 1;
                rolagem.LargeChange = alturaLinha;
                rolagem.SmallChange = alturaLinha;
            }
            int deslocamento = rolagem.Visible ? Math.Min(rolagem.Value, excesso) : 0;

            Rectangle corpo = DaysBodyRectangle;
            float largura = (float)corpo.Width / dias.Count;
            CultureInfo cultura = CultureInfo.CurrentCulture;

            using (Pen linha = new Pen(SystemColors.ControlDark))
            using (Pen linhaClara = new Pen(SystemColors.ControlLight))
            using (SolidBrush texto = new SolidBrush(ForeColor))
            using (StringFormat centro = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
            using (StringFormat direita = new StringFormat { Alignment = StringAlignment.Far })
            {
                // Hours at the left, under the header and the whole-day strip.
                g.SetClip(new Rectangle(0, corpoY, ClientSize.Width, alturaCorpo));
                for (int l = 0; l < linhas; l++)
                {
                    int y = corpoY + l * alturaLinha - deslocamento;
                    TimeSpan hora = TimeSpan.FromMinutes(l * (int)timeScale);
                    g.DrawString(hora.ToString(@"hh\:mm"), Font, texto, new RectangleF(0, y, LARGURA_ESQUERDA - 4, alturaLinha), direita);
                    g.DrawLine(linhaClara, LARGURA_ESQUERDA, y, corpo.Right, y);
                }
                g.ResetClip();

                for (int d = 0; d < dias.Count; d++)
                {
                    DateTime dia = dias[d];
                    int x = corpo.X + (int)(d * largura);
                    int w = (int)((d + 1) * largura) - (int)(d * largura);

                    Rectangle cab = new Rectangle(x, 0, w, cabecalho);
                    g.FillRectangle(dia == DateTime.Today ? Brushes.LightSteelBlue : SystemBrushes.Control, cab);
                    g.DrawString(cultura.DateTimeFormat.GetAbbreviatedDayName(dia.DayOfWeek) + " " + dia.ToString("dd/MM"), Font, texto, cab, centro);

                    // Highlighted hours of this week day.
                    g.SetClip(new Rectangle(x, corpoY, w, alturaCorpo));
                    foreach (CalendarHighlightRange faixa in highlightRanges.Where(h => h != null && h.DayOfWeek == dia.DayOfWeek))
                    {
                        int y1 = corpoY + (int)(faixa.StartTime.TotalMinutes / (int)timeScale * alturaLinha) - deslocamento;
                        int y2 = corpoY + (int)(faixa.EndTime.TotalMinutes / (int)timeScale * alturaLinha) - deslocamento;
                        using (SolidBrush b = new SolidBrush(Color.FromArgb(40, SystemColors.Highlight)))
                            g.FillRectangle(b, x, y1, w, y2 - y1);
                    }

                    // Timed items side by side when they overlap.
                    List<CalendarItem> doDia = itensDoDia(dia).Where(i => !i.IsOnDayTop).OrderBy(i => i.StartDate).ThenBy(i => i.EndDate).ToList();
                    List<DateTime> fimFaixas = new List<DateTime>();
                    Dictionary<CalendarItem, int> faixaDo = new Dictionary<CalendarItem, int>();
                    foreach (CalendarItem item in doDia)
                    {
                        int f = fimFaixas.FindIndex(fim => fim <= item.StartDate);
                        if (f < 0)
                        {
                            fimFaixas.Add(item.EndDate);
                            f = fimFaixas.Count - 1;
                        }
                        else
                            fimFaixas[f] = item.EndDate;
                        faixaDo[item] = f;
                    }
                    int faixas = Math.Max(fimFaixas.Count, 1);
                    foreach (CalendarItem item in doDia)
                    {
                        double inicio = (item.StartDate - dia).TotalMinutes / (int)timeScale;
                        double fim = Math.Min((item.EndDate - dia).TotalMinutes, 24 * 60) / (int)timeScale;
                        int y = corpoY + (int)(inicio * alturaLinha) - deslocamento;
                        int h = Math.Max((int)((fim - inicio) * alturaLinha), alturaLinhaTexto);
                        int fw = (w - 6) / faixas;
                        desenhaItem(g, item, new Rectangle(x + 2 + faixaDo[item] * fw, y, fw - 1, h), false);
                    }
                    g.ResetClip();

                    // Whole-day items stacked in the strip under the header.
                    int yTopo = cabecalho + 2;
                    foreach (CalendarItem item in itensDoDia(dia).Where(i => i.IsOnDayTop))
                    {
                        desenhaItem(g, item, new Rectangle(x + 2, yTopo, w - 5, alturaLinhaTexto - 1), true);
                        yTopo += alturaLinhaTexto;
                    }

                    g.DrawLine(linha, x, 0, x, ClientSize.Height);
                }
                g.DrawLine(linha, LARGURA_ESQUERDA, corpoY, corpo.Right, corpoY);
                g.DrawLine(linha, LARGURA_ESQUERDA, cabecalho, corpo.Right, cabecalho);
            }
        }

        private void desenhaMes(Graphics g)
        {
            rolagem.Visible = false;
            CultureInfo cultura = CultureInfo.CurrentCulture;
            DayOfWeek primeiroDiaSemana = cultura.DateTimeFormat.FirstDayOfWeek;

            // Whole weeks, from the week day that starts the week in this culture.
            DateTime inicio = dias[0].AddDays(-(((int)dias[0].DayOfWeek - (int)primeiroDiaSemana + 7) % 7));
            DateTime ultimo = dias[dias.Count - 1];
            DateTime fim = ultimo.AddDays((6 - ((int)ultimo.DayOfWeek - (int)primeiroDiaSemana + 7) % 7));
            int semanas = ((fim - inicio).Days + 1) / 7;

            int cabecalho = alturaCabecalho;
            Rectangle corpo = DaysBodyRectangle;
            float largura = corpo.Width / 7f;
            float altura = (float)corpo.Height / semanas;

            using (Pen linha = new Pen(SystemColors.ControlDark))
            using (SolidBrush texto = new SolidBrush(ForeColor))
            using (SolidBrush textoFora = new SolidBrush(SystemColors.GrayText))
            using (StringFormat centro = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
            {
                for (int c = 0; c < 7; c++)
                {
                    DayOfWeek diaSemana = (DayOfWeek)(((int)primeiroDiaSemana + c) % 7);
                    Rectangle cab = new Rectangle(corpo.X + (int)(c * largura), 0, (int)largura, cabecalho);
                    g.FillRectangle(SystemBrushes.Control, cab);
                    g.DrawString(cultura.DateTimeFormat.GetAbbreviatedDayName(diaSemana), Font, texto, cab, centro);
                }

                for (int s = 0; s < semanas; s++)
                {
                    int y = corpo.Y + (int)(s * altura);
                    int h = (int)((s + 1) * altura) - (int)(s * altura);
                    DateTime inicioSemana = inicio.AddDays(s * 7);

                    // The week's first and last dates in the column at the left.
                    g.DrawString(inicioSemana.ToString("dd/MM") + "\r\n" + inicioSemana.AddDays(6).ToString("dd/MM"), Font, texto, new Rectangle(0, y, LARGURA_ESQUERDA, h), centro);

                    for (int c = 0; c < 7; c++)
                    {
                        DateTime dia = inicioSemana.AddDays(c);
                        bool noPeriodo = dia >= dias[0] && dia <= ultimo;
                        Rectangle celula = new Rectangle(corpo.X + (int)(c * largura), y, (int)((c + 1) * largura) - (int)(c * largura), h);
                        if (dia == DateTime.Today)
                            g.FillRectangle(Brushes.LightSteelBlue, celula);
                        g.DrawRectangle(linha, celula);
                        g.DrawString(dia.Day.ToString(), Font, noPeriodo ? texto : textoFora, celula.X + 2, celula.Y + 1);
                        if (!noPeriodo)
                            continue;

                        // The day's items one line each, whole-day ones first; what does not fit
                        // is left out.
                        int yItem = celula.Y + alturaLinhaTexto;
                        foreach (CalendarItem item in itensDoDia(dia).OrderBy(i => i.IsOnDayTop ? 0 : 1).ThenBy(i => i.StartDate))
                        {
                            if (yItem + alturaLinhaTexto > celula.Bottom)
                                break;
                            desenhaItem(g, item, new Rectangle(celula.X + 2, yItem, celula.Width - 4, alturaLinhaTexto - 1), true);
                            yItem += alturaLinhaTexto;
                        }
                    }
                }
            }
        }

        private void desenhaItem(Graphics g, CalendarItem item, Rectangle r, bool umaLinha)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            Color fundo = item.BackgroundColor.IsEmpty ? Color.FromArgb(225, 232, 250) : item.BackgroundColor;
            using (SolidBrush b = new SolidBrush(fundo))
                g.FillRectangle(b, r);
            using (Pen p = new Pen(ControlPaint.Dark(fundo)))
                g.DrawRectangle(p, r);

            string texto = item.Text ?? string.Empty;
            if (umaLinha)
                texto = texto.Replace("\r\n", " ").Replace("\n", " ");
            using (SolidBrush b = new SolidBrush(Color.Black))
            using (StringFormat sf = new StringFormat { Trimming = StringTrimming.EllipsisCharacter })
            {
                if (umaLinha)
                {
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    sf.LineAlignment = StringAlignment.Center;
                }
                g.DrawString(texto, Font, b, new RectangleF(r.X + 2, r.Y + 1, r.Width - 3, r.Height - 1), sf);
            }
            desenhados.Add(new KeyValuePair<Rectangle, CalendarItem>(r, item));
        }

        #endregion

        #region Mouse

        /// <summary>
        /// In this stub a double-click is the only click acted on: single clicks select no item and
        /// raise no item event, unlike the library control, which selects the clicked item.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // The item drawn last at the point is the one on top.
            for (int i = desenhados.Count - 1; i >= 0; i--)
            {
                if (desenhados[i].Key.Contains(e.Location))
                {
                    ItemDoubleClick?.Invoke(this, new CalendarItemEventArgs(desenhados[i].Value));
                    return;
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!rolagem.Visible)
                return;
            int valor = rolagem.Value - Math.Sign(e.Delta) * rolagem.SmallChange;
            rolagem.Value = Math.Max(rolagem.Minimum, Math.Min(valor, rolagem.Maximum - rolagem.LargeChange + 1));
        }

        #endregion
    }
}
