/*
 * Paints one list cell as a card: a divider line along the cell's bottom edge, an optional image
 * at the right that is centred vertically, a bold single-line title, and a regular-weight
 * description below it. Draw takes the cell rectangle from the decoration base class and shrinks
 * it by CellPadding. It then draws the title first, so that the description can start below the
 * title's measured height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Integrador
{
    public class IntegradorDecoration : BrightIdeasSoftware.AbstractDecoration
    {
        public Image Image;
        public String Title;
        public String Description;
        private Font TitleFont = new Font("Tahoma", 9, FontStyle.Bold);
        private Color TitleColor = Color.Black;
        private Font DescripionFont = new Font("Tahoma", 9, FontStyle.Regular);
        private Color DescriptionColor = Color.Black;
        public Size CellPadding = new Size(10, 10);
        private Color divisorColor;

        /// <summary>
        /// Both fonts come from the given font and differ only in weight, and one colour is used
        /// for the title and the description alike.
        /// </summary>
        public IntegradorDecoration(Font font, Color foreColor, Color divisorColor)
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
            // Negative inflation shrinks every side: with the default 10x10 padding, a 200x60 cell
            // at (0,0) becomes a 180x40 area at (10,10).
            cellBounds.Inflate(-this.CellPadding.Width, -this.CellPadding.Height);

            if (this.Image != null)
            {
                // x is the padded width minus the image width. y centres the image: a 40-high area
                // at y 10 with a 16-high image gives y = 10 + 12 = 22.
                int x = cellBounds.Width - Image.Width;
                int y = cellBounds.Y + (cellBounds.Height - Image.Height) / 2;
                g.DrawImage(this.Image, x, y);
            }

            StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap);
            fmt.Trimming = StringTrimming.EllipsisCharacter;
            fmt.Alignment = StringAlignment.Near;
            fmt.LineAlignment = StringAlignment.Near;

            using (SolidBrush b = new SolidBrush(this.TitleColor))
                g.DrawString(this.Title, this.TitleFont, b, cellBounds, fmt);

            // Measuring with the same width and NoWrap format gives the height of the single title
            // line that was actually drawn.
            SizeF size = g.MeasureString(this.Title, this.TitleFont, cellBounds.Width, fmt);

            // The description starts one title height plus another vertical padding below the
            // title's top, while the height shrinks only by the title height.
            cellBounds.Y += (int)size.Height + this.CellPadding.Height;
            cellBounds.Height -= (int)size.Height;

            StringFormat fmt2 = new StringFormat();
            fmt2.Trimming = StringTrimming.EllipsisCharacter;

            using (SolidBrush b = new SolidBrush(this.DescriptionColor))
                g.DrawString(this.Description, this.DescripionFont, b, cellBounds, fmt2);
        }
    }
}
