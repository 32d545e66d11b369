/*
 * Draws a label whose region is shaped by DesenhoControles.aplicaRegiao from BorderRounded. When
 * Titulo is set, the label paints both the caption and its own text instead of using the base
 * Label paint. The region is reapplied whenever the size changes. Titulo and TituloFont repaint on
 * every set. formato turns TextAlign into TextRenderer flags for the value part, because drawing
 * by hand bypasses the Label's own alignment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Label with round corners (BorderRounded = size of the corner arc, 0 = square) and an
    /// optional caption (Titulo, in TituloFont) drawn above the value: a "Total" box shows
    /// "Total" on top and the amount in the rest of the label.
    /// </summary>
    public class LabelCustom : Label
    {
        private int borderRounded;
        private string titulo;
        private Font tituloFont;

        public int BorderRounded
        {
            get { return borderRounded; }
            set
            {
                borderRounded = value;
                // Applied at once with the current size; OnSizeChanged reapplies it whenever the
                // size changes.
                DesenhoControles.aplicaRegiao(this, borderRounded);
            }
        }

        public string Titulo
        {
            get { return titulo; }
            set
            {
                titulo = value;
                Invalidate();
            }
        }

        public Font TituloFont
        {
            get { return tituloFont; }
            set
            {
                tituloFont = value;
                Invalidate();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Only a positive BorderRounded is reapplied on resize.
            if (borderRounded > 0)
                DesenhoControles.aplicaRegiao(this, borderRounded);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Without a caption the ordinary Label paint is used untouched.
            if (string.IsNullOrEmpty(titulo))
            {
                base.OnPaint(e);
                return;
            }

            Rectangle area = new Rectangle(Padding.Left, Padding.Top,
                ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
            Font fonteTitulo = tituloFont ?? Font;
            // Example: a 120-high label, no padding, caption 20 px tall. The caption takes y 0 to
            // 20 and the value takes y 20 to 120, so 100 high. A caption taller than the area
            // leaves the value a height of 0 through Math.Max.
            int alturaTitulo = TextRenderer.MeasureText(e.Graphics, titulo, fonteTitulo).Height;
            Rectangle areaTitulo = new Rectangle(area.X, area.Y, area.Width, alturaTitulo);
            Rectangle areaValor = new Rectangle(area.X, area.Y + alturaTitulo, area.Width, Math.Max(0, area.Height - alturaTitulo));

            TextRenderer.DrawText(e.Graphics, titulo, fonteTitulo, areaTitulo, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
            // The value wraps inside its area, placed by TextAlign.
            TextRenderer.DrawText(e.Graphics, Text, Font, areaValor, ForeColor,
                formato(TextAlign) | TextFormatFlags.WordBreak);
        }

        private static TextFormatFlags formato(ContentAlignment a)
        {
            // Default flags mean top-left, so Left and Top alignments add nothing. The first
            // switch picks the column and the second the row; for example, MiddleRight gives Right
            // | VerticalCenter.
            TextFormatFlags f = TextFormatFlags.Default;
            switch (a)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    f |= TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    f |= TextFormatFlags.Right;
                    break;
            }
            switch (a)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    f |= TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    f |= TextFormatFlags.Bottom;
                    break;
            }
            return f;
        }
    }
}
