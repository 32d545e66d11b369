// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (Mono's copy throws in
// BeginInit and DataBind): DataBind reads the points of each series from the bound DataTable
// (XValueMember = category, first of YValueMembers = value) and the control draws them as
// columns, horizontal bars or a doughnut, with titles, value labels and legends.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private object dataSource;
        private ChartColorPalette palette = ChartColorPalette.BrightPastel;
        private Color borderlineColor = Color.Empty;

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            Titles = new TitleCollection(this);
            Legends = new LegendCollection(this);
        }

        public ChartAreaCollection ChartAreas { get; }

        public SeriesCollection Series { get; }

        public TitleCollection Titles { get; }

        public LegendCollection Legends { get; }

        public ChartColorPalette Palette
        {
            get { return palette; }
            set { palette = value; Invalidate(); }
        }

        public Color BorderlineColor
        {
            get { return borderlineColor; }
            set { borderlineColor = value; Invalidate(); }
        }

        /// <summary>The table (or view) DataBind reads.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        /// <summary>
        /// Replaces the points of every series that names its columns by the rows of DataSource:
        /// the category from XValueMember, the value from the first column of YValueMembers
        /// (empty values count as 0).
        /// </summary>
        public void DataBind()
        {
            DataView view = dataSource as DataView ?? (dataSource as DataTable)?.DefaultView;
            foreach (Series series in Series)
            {
                series.pontos.Clear();
                if (view == null || String.IsNullOrEmpty(series.YValueMembers))
                    continue;
                string y = series.YValueMembers.Split(',')[0].Trim();
                string x = series.XValueMember;
                foreach (DataRowView row in view)
                {
                    object valor = row[y];
                    series.pontos.Add(new Ponto
                    {
                        X = String.IsNullOrEmpty(x) ? (series.pontos.Count + 1).ToString() : categoria(row[x]),
                        Y = valor == null || valor == DBNull.Value ? 0 : Convert.ToDouble(valor)
                    });
                }
            }
            Invalidate();
        }

        private static string categoria(object valor)
        {
            if (valor is DateTime data)
                return data.TimeOfDay == TimeSpan.Zero ? data.ToShortDateString() : data.ToString();
            return valor == null || valor == DBNull.Value ? string.Empty : valor.ToString();
        }

        #region Desenho

        private static readonly Color[] BrightPastel =
        {
            Color.FromArgb(0x41, 0x8C, 0xF0), Color.FromArgb(0xFC, 0xB4, 0x41), Color.FromArgb(0xE0, 0x40, 0x0A),
            Color.FromArgb(0x05, 0x64, 0x92), Color.FromArgb(0xBF, 0xBF, 0xBF), Color.FromArgb(0x1A, 0x3B, 0x69),
            Color.FromArgb(0xFF, 0xE3, 0x82), Color.FromArgb(0x12, 0x9C, 0xDD), Color.FromArgb(0xCA, 0x6B, 0x4B),
            Color.FromArgb(0x00, 0x5C, 0xDB), Color.FromArgb(0xF3, 0xD2, 0x88), Color.FromArgb(0x50, 0x63, 0x81)
        };

        private static readonly Color[] EarthTones =
        {
            Color.Sienna, Color.Chocolate, Color.DarkRed, Color.Peru, Color.Brown, Color.SandyBrown,
            Color.SaddleBrown, Color.Goldenrod, Color.Tan, Color.DarkKhaki, Color.RosyBrown, Color.Maroon
        };

        private static readonly Color[] SeaGreen =
        {
            Color.SeaGreen, Color.MediumAquamarine, Color.SteelBlue, Color.DarkCyan, Color.CadetBlue,
            Color.MediumSeaGreen, Color.MediumTurquoise, Color.LightSteelBlue, Color.DarkSeaGreen, Color.SkyBlue
        };

        /// <summary>
        /// Any palette other than EarthTones and SeaGreen, None included, gets the BrightPastel
        /// colours in this stub, while the library gives each palette its own set of colours.
        /// </summary>
        private Color cor(int i)
        {
            Color[] cores = palette == ChartColorPalette.EarthTones ? EarthTones
                : palette == ChartColorPalette.SeaGreen ? SeaGreen : BrightPastel;
            return cores[i % cores.Length];
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle area = ClientRectangle;
            if (borderlineColor != Color.Empty && borderlineColor.A > 0)
            {
                using (Pen pen = new Pen(borderlineColor))
                    g.DrawRectangle(pen, 0, 0, area.Width - 1, area.Height - 1);
            }
            area.Inflate(-4, -4);

            foreach (Title title in Titles)
            {
                if (String.IsNullOrEmpty(title.Text))
                    continue;
                Size tamanho = TextRenderer.MeasureText(g, title.Text, title.Font, new Size(area.Width, int.MaxValue), TextFormatFlags.WordBreak);
                TextRenderer.DrawText(g, title.Text, title.Font, new Rectangle(area.X, area.Y, area.Width, tamanho.Height), ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
                area.Y += tamanho.Height + 2;
                area.Height -= tamanho.Height + 2;
            }

            List<Series> series = Series.ToList();
            if (series.Count == 0 || area.Width < 20 || area.Height < 20)
                return;

            // The first series' ChartType alone decides how the whole control is drawn, and a
            // doughnut shows only the first series, whereas the library draws each series with its
            // own chart type.
            bool doughnut = series[0].ChartType == SeriesChartType.Doughnut;
            List<KeyValuePair<string, Color>> legenda = new List<KeyValuePair<string, Color>>();
            for (int s = 0; s < series.Count; s++)
            {
                if (String.IsNullOrEmpty(series[s].Legend) || Legends.FindByName(series[s].Legend) == null)
                    continue;
                if (doughnut)
                    legenda.AddRange(series[s].pontos.Select((p, i) => new KeyValuePair<string, Color>(p.X, cor(i))));
                else
                    legenda.Add(new KeyValuePair<string, Color>(series[s].Name, cor(s)));
            }
            if (legenda.Count > 0)
                area.Width -= desenhaLegenda(g, area, legenda);

            // Every series is drawn in the first chart area here, or in a fresh default area when
            // there is none, unlike the library, which draws each series in the chart area it
            // names.
            ChartArea chartArea = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
            if (doughnut)
                desenhaDoughnut(g, area, series[0]);
            else
                desenhaBarras(g, area, series, chartArea, series[0].ChartType == SeriesChartType.Bar);
        }

        /// <summary>Draws the legend on the right of the area and returns the width it took.</summary>
        private int desenhaLegenda(Graphics g, Rectangle area, List<KeyValuePair<string, Color>> itens)
        {
            int linha = Font.Height + 2;
            int largura = Math.Min(area.Width * 2 / 5, itens.Max(i => TextRenderer.MeasureText(g, i.Key, Font).Width) + 22);
            int y = area.Y + Math.Max(0, (area.Height - linha * itens.Count) / 2);
            int x = area.Right - largura;
            foreach (var item in itens)
            {
                if (y + linha > area.Bottom)
                    break;
                using (SolidBrush brush = new SolidBrush(item.Value))
                    g.FillRectangle(brush, x, y + (linha - 10) / 2, 14, 10);
                TextRenderer.DrawText(g, item.Key, Font, new Rectangle(x + 18, y, largura - 18, linha), ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                y += linha;
            }
            return largura + 4;
        }

        private void desenhaDoughnut(Graphics g, Rectangle area, Series series)
        {
            double total = series.pontos.Sum(p => Math.Max(0, p.Y));
            int lado = Math.Min(area.Width, area.Height) - 8;
            if (total <= 0 || lado < 10)
                return;
            Rectangle anel = new Rectangle(area.X + (area.Width - lado) / 2, area.Y + (area.Height - lado) / 2, lado, lado);
            float espessura = lado * 0.3f;
            float inicio = 270f;
            List<Tuple<PointF, string>> rotulos = new List<Tuple<PointF, string>>();
            for (int i = 0; i < series.pontos.Count; i++)
            {
                float angulo = (float)(Math.Max(0, series.pontos[i].Y) / total * 360.0);
                if (angulo <= 0)
                    continue;
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddArc(anel, inicio, angulo);
                    RectangleF dentro = RectangleF.Inflate(anel, -espessura, -espessura);
                    path.AddArc(dentro, inicio + angulo, -angulo);
                    path.CloseFigure();
                    using (SolidBrush brush = new SolidBrush(cor(i)))
                        g.FillPath(brush, path);
                    g.DrawPath(Pens.White, path);
                }
                if (series.IsValueShownAsLabel)
                {
                    double meio = (inicio + angulo / 2) * Math.PI / 180.0;
                    float raio = lado / 2f - espessura / 2f;
                    rotulos.Add(Tuple.Create(new PointF(anel.X + lado / 2f + raio * (float)Math.Cos(meio), anel.Y + lado / 2f + raio * (float)Math.Sin(meio)),
                        series.rotulo(series.pontos[i].Y)));
                }
                inicio += angulo;
            }
            foreach (var rotulo in rotulos)
                desenhaRotulo(g, rotulo.Item2, rotulo.Item1);
        }

        private void desenhaRotulo(Graphics g, string texto, PointF centro)
        {
            Size tamanho = TextRenderer.MeasureText(g, texto, Font);
            TextRenderer.DrawText(g, texto, Font, new Point((int)(centro.X - tamanho.Width / 2f), (int)(centro.Y - tamanho.Height / 2f)), ForeColor);
        }

        /// <summary>
        /// Columns (or, with horizontal, bars) side by side per category, one colour per series,
        /// over a value axis that always includes zero.
        /// </summary>
        private void desenhaBarras(Graphics g, Rectangle area, List<Series> series, ChartArea chartArea, bool horizontal)
        {
            List<string> categorias = new List<string>();
            foreach (Series s in series)
                foreach (Ponto p in s.pontos)
                    if (!categorias.Contains(p.X))
                        categorias.Add(p.X);

            double minimo = 0, maximo = 0;
            foreach (Series s in series)
                foreach (Ponto p in s.pontos)
                {
                    minimo = Math.Min(minimo, p.Y);
                    maximo = Math.Max(maximo, p.Y);
                }
            double passo = passoEscala(maximo - minimo);
            double maiorValor = maximo;
            minimo = Math.Floor(minimo / passo) * passo;
            maximo = Math.Ceiling(maximo / passo) * passo;
            // room above the tallest column for its value label
            if (series.Any(s => s.IsValueShownAsLabel) && maiorValor > 0 && maiorValor > maximo - passo / 4)
                maximo += passo;
            if (maximo <= minimo)
                maximo = minimo + passo;

            List<string> marcas = new List<string>();
            for (double v = minimo; v <= maximo + passo / 2; v += passo)
                marcas.Add(v.ToString("#,##0.##"));
            int alturaTexto = Font.Height;
            int larguraValores = marcas.Max(m => TextRenderer.MeasureText(g, m, Font).Width) + 4;
            int larguraCategorias = categorias.Count == 0 ? 0 : Math.Min(area.Width / 3, categorias.Max(c => TextRenderer.MeasureText(g, c, Font).Width) + 4);

            // plot: the rectangle inside the axes
            Rectangle plot = horizontal
                ? new Rectangle(area.X + larguraCategorias, area.Y + alturaTexto / 2, area.Width - larguraCategorias - larguraValores / 2, area.Height - alturaTexto - alturaTexto / 2 - 2)
                : new Rectangle(area.X + larguraValores, area.Y + alturaTexto, area.Width - larguraValores - 4, area.Height - alturaTexto * 2 - 4);
            if (plot.Width < 10 || plot.Height < 10)
                return;

            Func<double, float> posicao = v => horizontal
                ? plot.X + (float)((v - minimo) / (maximo - minimo) * plot.Width)
                : plot.Bottom - (float)((v - minimo) / (maximo - minimo) * plot.Height);

            Grid grade = horizontal ? chartArea.AxisX.MajorGrid : chartArea.AxisY.MajorGrid;
            for (int i = 0; i < marcas.Count; i++)
            {
                float p = posicao(minimo + i * passo);
                if (grade.Enabled)
                {
                    if (horizontal)
                        g.DrawLine(Pens.LightGray, p, plot.Y, p, plot.Bottom);
                    else
                        g.DrawLine(Pens.LightGray, plot.X, p, plot.Right, p);
                }
                Size tamanho = TextRenderer.MeasureText(g, marcas[i], Font);
                if (horizontal)
                    TextRenderer.DrawText(g, marcas[i], Font, new Point((int)p - tamanho.Width / 2, plot.Bottom + 2), ForeColor);
                else
                    TextRenderer.DrawText(g, marcas[i], Font, new Point(plot.X - tamanho.Width - 2, (int)p - tamanho.Height / 2), ForeColor);
            }

            int n = Math.Max(1, categorias.Count);
            float faixa = (horizontal ? plot.Height : plot.Width) / (float)n;
            float largura = faixa * 0.8f / series.Count;
            float zero = posicao(0);
            Grid gradeCategorias = horizontal ? chartArea.AxisY.MajorGrid : chartArea.AxisX.MajorGrid;
            for (int c = 0; c < categorias.Count; c++)
            {
                // the first category sits at the origin: left of the columns, bottom of the bars
                float inicioFaixa = horizontal ? plot.Bottom - (c + 1) * faixa : plot.X + c * faixa;
                if (gradeCategorias.Enabled)
                {
                    if (horizontal)
                        g.DrawLine(Pens.LightGray, plot.X, inicioFaixa, plot.Right, inicioFaixa);
                    else
                        g.DrawLine(Pens.LightGray, inicioFaixa, plot.Y, inicioFaixa, plot.Bottom);
                }
                for (int s = 0; s < series.Count; s++)
                {
                    Ponto ponto = series[s].pontos.FirstOrDefault(p => p.X == categorias[c]);
                    if (ponto == null)
                        continue;
                    float fim = posicao(ponto.Y);
                    float deslocamento = inicioFaixa + faixa * 0.1f + s * largura;
                    RectangleF barra = horizontal
                        ? new RectangleF(Math.Min(zero, fim), deslocamento, Math.Abs(fim - zero), largura)
                        : new RectangleF(deslocamento, Math.Min(zero, fim), largura, Math.Abs(fim - zero));
                    using (SolidBrush brush = new SolidBrush(cor(s)))
                        g.FillRectangle(brush, barra);
                    if (series[s].IsValueShownAsLabel)
                    {
                        string texto = series[s].rotulo(ponto.Y);
                        Size tamanho = TextRenderer.MeasureText(g, texto, Font);
                        PointF centro = horizontal
                            ? new PointF(Math.Min(barra.Right + 2 + tamanho.Width / 2f, area.Right - tamanho.Width / 2f), barra.Y + barra.Height / 2)
                            : new PointF(barra.X + barra.Width / 2, Math.Max(area.Y + tamanho.Height / 2f, barra.Y - tamanho.Height / 2f - 1));
                        desenhaRotulo(g, texto, centro);
                    }
                }
                // Category labels: fitted (shrunk) to their band, or cut when IsLabelAutoFit is off.
                Axis eixo = chartArea.AxisX;
                Rectangle caixa = horizontal
                    ? new Rectangle(area.X, (int)inicioFaixa, larguraCategorias - 2, (int)faixa)
                    : new Rectangle((int)inicioFaixa, plot.Bottom + 2, (int)faixa, alturaTexto + 2);
                using (Font fonte = eixo.IsLabelAutoFit ? fonteQueCabe(g, categorias[c], caixa.Width) : (Font)Font.Clone())
                {
                    TextRenderer.DrawText(g, categorias[c], fonte, caixa, ForeColor,
                        (horizontal ? TextFormatFlags.Right : TextFormatFlags.HorizontalCenter) | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
            g.DrawLine(Pens.Black, plot.X, plot.Y, plot.X, plot.Bottom);
            g.DrawLine(Pens.Black, plot.X, plot.Bottom, plot.Right, plot.Bottom);
        }

        private Font fonteQueCabe(Graphics g, string texto, int largura)
        {
            Font fonte = new Font(Font.FontFamily, Font.Size);
            while (fonte.Size > 6f && TextRenderer.MeasureText(g, texto, fonte).Width > largura)
            {
                float tamanho = fonte.Size - 0.5f;
                fonte.Dispose();
                fonte = new Font(Font.FontFamily, tamanho);
            }
            return fonte;
        }

        /// <summary>A round step (1, 2 or 5 times a power of ten) giving about five marks.</summary>
        private static double passoEscala(double intervalo)
        {
            if (intervalo <= 0)
                return 1;
            double bruto = intervalo / 5;
            double potencia = Math.Pow(10, Math.Floor(Math.Log10(bruto)));
            double fracao = bruto / potencia;
            return (fracao <= 1 ? 1 : fracao <= 2 ? 2 : fracao <= 5 ? 5 : 10) * potencia;
        }

        #endregion
    }
}
