/*
 * Paints one order row as a card: a divider along the bottom edge, a bold single-line title, a
 * wrapped description below it, and an optional image at the right. When that image is set, a
 * second image can be paired with it. Layout starts from the base class's cell rectangle shrunk by
 * CellPadding, and the description is placed below the measured height of the title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Integrador
{
    public class PedidoDecoration : BrightIdeasSoftware.AbstractDecoration
    {
        public Image Image;
        public Image ImageTable;
        public String Title;
        public String Description;
        private Font TitleFont = new Font("Tahoma", 9, FontStyle.Bold);
        private Color TitleColor = Color.Black;
        private Font DescripionFont = new Font("Tahoma", 9, FontStyle.Regular);
        private Color DescriptionColor = Color.Black;
        public Size CellPadding = new Size(10, 10);
        private Color divisorColor;

        /// <summary>
        /// The title and description fonts share the given font and differ only in weight, and both
        /// use the same fore colour.
        /// </summary>
        public PedidoDecoration(Font font, Color foreColor, Color divisorColor)
        {
            TitleFont = new Font(font, FontStyle.Bold);
            TitleColor = foreColor;
            DescripionFont = new Font(font, FontStyle.Regular);
            DescriptionColor = foreColor;
            this.divisorColor = divisorColor;
        }

        public override void Draw(BrightIdeasSoftware.ObjectListView olv, Graphics g, Rectangle r)
        {
            Rectangle cellBounds = this.CellBounds;
            
            using (Pen p = new Pen(divisorColor))
            {
                g.DrawLine(p, cellBounds.X, cellBounds.Bottom, cellBounds.Right, cellBounds.Bottom);
            }
            // With the default 10x10 padding, a 200x60 cell becomes a 180x40 area inset 10 pixels
            // on each side.
            cellBounds.Inflate(-this.CellPadding.Width, -this.CellPadding.Height);

            // ImageTable is drawn only when Image is also set, because it is placed relative to
            // Image's position.
            if (this.Image != null)
            {
                int x = cellBounds.Width - Image.Width;
                int y = cellBounds.Y + (cellBounds.Height - Image.Height) / 2;
                // The paired image goes 12 pixels left of the computed x, and the main image moves
                // 12 pixels right. For example, with x = 164 the paired image is drawn at 152 and
                // the main image at 176.
                if (ImageTable != null)
                {
                    int margem = 12;
                    g.DrawImage(ImageTable, x - margem, y);
                    x += margem;
                }
                g.DrawImage(this.Image, x, y);
            }

            StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap);
            fmt.Trimming = StringTrimming.EllipsisCharacter;
            fmt.Alignment = StringAlignment.Near;
            fmt.LineAlignment = StringAlignment.Near;

            using (SolidBrush b = new SolidBrush(this.TitleColor))
                g.DrawString(this.Title, this.TitleFont, b, cellBounds, fmt);

            // Measuring with the same width and NoWrap format gives the height of the one title
            // line that was drawn.
            SizeF size = g.MeasureString(this.Title, this.TitleFont, cellBounds.Width, fmt);

            // The description starts one title height plus another vertical padding lower down,
            // and the height shrinks only by the title height.
            cellBounds.Y += (int)size.Height + this.CellPadding.Height;
            cellBounds.Height -= (int)size.Height;

            // The default format lets the description wrap over the remaining height, with an
            // ellipsis where it is cut off.
            StringFormat fmt2 = new StringFormat();
            fmt2.Trimming = StringTrimming.EllipsisCharacter;

            using (SolidBrush b = new SolidBrush(this.DescriptionColor))
                g.DrawString(this.Description, this.DescripionFont, b, cellBounds, fmt2);
        }
    }
}
