/*
 * Base for ObjectListView cell decorations that paint a background, an optional right border line,
 * a bold title and, under it, an optional description in a lighter color. Subclass constructors
 * set description, idxCor and consulta. Subclasses also supply four answers that Draw uses:
 * whether to skip the cell, where to paint, whether to draw the line and how to align the text.
 * Selection is decided at paint time by comparing l with the list's SelectedIndex.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;
using System.Drawing;

namespace TelasComuns
{
    public abstract class NamedDescriptionDecoration : AbstractDecoration
    {
        static Color selectBackColor = Color.FromArgb(51, 51, 51);
        static Color selectForeColor = Color.White;
        static Color backColor0 = SystemColors.Info;
        static Color backColor1 = Color.NavajoWhite;
        static Color foreColor = Color.Black;
        static Color descriptionColor = Color.FromArgb(255, 96, 96, 96);

        protected Font descriptionFont;
        protected Font titleFont;

        private Color titleColor;
        private Color backColor;

        protected bool consulta;

        protected bool selected;

        protected string title;
        protected string description;
        protected int l;
        protected int c;
        protected int idxCor;

        /// <summary>
        /// In consulta mode the colors are fixed blues, darker when selected, and getBackColorItem
        /// is bypassed.
        /// </summary>
        protected Color getBackColor()
        {
            if (consulta)
            {
                if (selected)
                    return Color.FromArgb(128, 159, 254);
                else
                    return Color.FromArgb(191, 207, 254);
            }
            else
                return getBackColorItem();
        }

        /// <summary>
        /// Dark gray when selected. Otherwise NavajoWhite for an even idxCor and the system Info
        /// color for an odd one, so rows alternate.
        /// </summary>
        protected virtual Color getBackColorItem()
        {
            if (selected)
                return selectBackColor;
            else if (idxCor % 2 == 0)
                return backColor1;
            else
                return backColor0;
        }

        protected virtual Color getForeColor()
        {
            if (selected)
                return Color.White;
            else
                return Color.Black;
        }

        protected virtual Color getForeColorDescription()
        {
            if (selected)
                return Color.White;
            else
                return descriptionColor;
        }

        protected abstract bool noDraw();

        protected abstract Rectangle getBounds();

        protected abstract bool drawLine();

        protected abstract StringFormat getStringFormat();

        /// <summary>
        /// The title font is Segoe UI bold at fontSize; the description font is always Segoe UI 12.
        /// A null title leaves the title field null.
        /// </summary>
        public NamedDescriptionDecoration(int l, int c, object title, float fontSize)
        {
            this.l = l;
            this.c = c;
            this.titleFont = new Font("Segoe UI", fontSize, FontStyle.Bold);
            this.descriptionFont = new Font("Segoe UI", 12);

            if (title != null)
                this.title = title.ToString();
        }

        public override void Draw(ObjectListView olv, Graphics g, Rectangle r)
        {
            if (noDraw())
                return;

            var cellBounds = getBounds();

            // Unselected cells grow by 2 pixels above and below, so neighbouring backgrounds
            // overlap and leave no gap. The selected row keeps its exact bounds.
            if (olv.SelectedIndex == l)
                this.selected = true;
            else
            {
                cellBounds.Inflate(0, 2);
                this.selected = false;
            }
            this.backColor = getBackColor();
            this.titleColor = getForeColor();

            g.FillRectangle(new SolidBrush(backColor), cellBounds);

            // The border line uses the title color and is drawn before the padding shrinks the
            // rectangle.
            if (drawLine())
                g.DrawLine(new Pen(titleColor), cellBounds.Right, cellBounds.Top, cellBounds.Right, cellBounds.Bottom);

            cellBounds.Inflate(-2, -2);

            var bounds = cellBounds;

            var strFormat = getStringFormat();

            using (SolidBrush titleBrush = new SolidBrush(titleColor))
            {
                g.DrawString(this.title, this.titleFont, titleBrush, bounds, strFormat);
            }

            if (this.descriptionFont != null && !string.IsNullOrEmpty(this.description))
            {
                // The description starts below the title's measured height, using the same width
                // and format. For example, a title measured 20 px high moves the description down
                // 20 px and shortens its box by 20 px.
                SizeF extent = g.MeasureString(this.title, this.titleFont, bounds.Width, strFormat);
                bounds.Y += (int)extent.Height;
                bounds.Height -= (int)extent.Height;

                using (SolidBrush descriptionBrush = new SolidBrush(getForeColorDescription()))
                {
                    g.DrawString(this.description, this.descriptionFont, descriptionBrush, bounds, strFormat);
                }
            }
        }
    }
}
