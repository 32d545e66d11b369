using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Button of the point-of-sale screens. Valor carries what the button stands for (a group, a
    /// product, a DialogResult…), read back by the click handlers. Atalho is the key that does the
    /// same as the button ("F5", "ESC"), shown in its top right corner; Codigo, when set, in the
    /// top left. Buttons built in a grid get their position from the index given to the
    /// constructor (setDimension), and ResizeFont fits the font to the caption.
    /// </summary>
    public class ButtonPDV : Button
    {
        private string atalho;
        private string codigo;
        private object valor;
        private readonly int indice;

        private Font fonteAtalhoPadrao;
        // Font made by ResizeFont; disposed when replaced (fonts given by the form are not).
        private Font fonteAjustada;

        public ButtonPDV()
        {
        }

        /// <param name="valor">payload read back by the click handler</param>
        /// <param name="indice">position of the button in its grid, used by setDimension</param>
        public ButtonPDV(object valor, int indice)
        {
            this.valor = valor;
            this.indice = indice;
        }

        public string Atalho
        {
            get { return atalho; }
            set
            {
                atalho = value;
                Invalidate();
            }
        }

        public string Codigo
        {
            get { return codigo; }
            set
            {
                codigo = value;
                Invalidate();
            }
        }

        public object Valor
        {
            get { return valor; }
            set { valor = value; }
        }

        /// <summary>
        /// Places the button in a grid of cells width × height: with n columns (0 = a single
        /// column) the button of index i goes to column i % n, row i / n, and is the cell less the
        /// margin, so neighbours are margin pixels apart.
        /// </summary>
        public void setDimension(int width, int height, int colunas, int margem)
        {
            int n = colunas <= 0 ? 1 : colunas;
            int coluna = indice % n;
            int linha = indice / n;
            Location = new Point(coluna * width + margem / 2, linha * height + margem / 2);
            Size = new Size(Math.Max(1, width - margem), Math.Max(1, height - margem));
        }

        /// <summary>
        /// Largest font size from maximo down to minimo at which the caption fits the button
        /// (wrapping at words, margem pixels kept free on each side); minimo when none fits.
        /// </summary>
        public void ResizeFont(int margem, int minimo, int maximo)
        {
            if (string.IsNullOrEmpty(Text) || maximo < 1)
                return;
            minimo = Math.Max(1, minimo);
            // 6 pixels on each side stay for the button's own border and text inset.
            Size area = new Size(ClientSize.Width - Padding.Horizontal - 2 * margem - 12, ClientSize.Height - Padding.Vertical - 2 * margem - 12);
            if (area.Width <= 0 || area.Height <= 0)
                return;

            float tamanho = minimo;
            for (int t = maximo; t >= minimo; t--)
            {
                using (Font f = new Font(Font.FontFamily, t, Font.Style))
                {
                    if (cabe(Text, f, area))
                    {
                        tamanho = t;
                        break;
                    }
                }
            }
            if (Font.Size == tamanho)
                return;
            Font anterior = fonteAjustada;
            fonteAjustada = new Font(Font.FontFamily, tamanho, Font.Style);
            Font = fonteAjustada;
            if (anterior != null)
                anterior.Dispose();
        }

        private static bool cabe(string texto, Font f, Size area)
        {
            // Each word must fit a line on its own, and the wrapped text the height.
            foreach (string palavra in texto.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (TextRenderer.MeasureText(palavra, f).Width > area.Width)
                    return false;
            }
            Size medido = TextRenderer.MeasureText(texto, f, new Size(area.Width, int.MaxValue), TextFormatFlags.WordBreak);
            return medido.Height <= area.Height;
        }

        /// <summary>
        /// Font of the Atalho caption.
        /// </summary>
        protected virtual Font fonteAtalho()
        {
            if (fonteAtalhoPadrao == null)
                fonteAtalhoPadrao = new Font(Font.FontFamily, 8.25F, FontStyle.Regular);
            return fonteAtalhoPadrao;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (!string.IsNullOrEmpty(atalho))
            {
                TextRenderer.DrawText(pevent.Graphics, atalho, fonteAtalho(),
                    new Rectangle(2, 2, ClientSize.Width - 4, ClientSize.Height - 4), ForeColor,
                    TextFormatFlags.Right | TextFormatFlags.Top | TextFormatFlags.SingleLine);
            }
            if (!string.IsNullOrEmpty(codigo))
            {
                TextRenderer.DrawText(pevent.Graphics, codigo, fonteAtalho(),
                    new Rectangle(2, 2, ClientSize.Width - 4, ClientSize.Height - 4), ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.SingleLine);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (fonteAtalhoPadrao != null)
                    fonteAtalhoPadrao.Dispose();
                if (fonteAjustada != null)
                    fonteAjustada.Dispose();
                fonteAtalhoPadrao = fonteAjustada = null;
            }
        }
    }
}
