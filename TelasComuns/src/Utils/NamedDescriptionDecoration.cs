using System.Drawing;

namespace Utils
{
    /// <summary>
    /// Card of a settings list (PCs, printers): the bold Title with the Description lines under it
    /// over the whole cell; row is the row it decorates, for the selection and alternating
    /// colours, and error rows are red. It is named as 007's frmParametros (using Utils) names it;
    /// the drawing is TelasComuns.NamedDescriptionDecoration's.
    /// </summary>
    public class NamedDescriptionDecoration : TelasComuns.NamedDescriptionDecoration
    {
        public NamedDescriptionDecoration()
            : base(0, 0, null, 11)
        {
            // Two 9-point lines fit under a two-line title in the lists' 80-pixel rows.
            this.descriptionFont = new Font("Segoe UI", 9);
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int row
        {
            get { return l; }
            set
            {
                l = value;
                idxCor = value;
            }
        }

        public bool error { get; set; }

        protected override Color getBackColorItem()
        {
            if (error)
                return selected ? Color.DarkRed : Color.Red;
            return base.getBackColorItem();
        }

        protected override bool noDraw()
        {
            return false;
        }

        protected override Rectangle getBounds()
        {
            return CellBounds;
        }

        protected override bool drawLine()
        {
            return false;
        }

        protected override StringFormat getStringFormat()
        {
            return new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter, Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        }
    }
}
