/*
 * Turns a flat, borderless button into a rounded panel with a title drawn along its top edge. Each
 * of the four appearance properties stores its value and invalidates, so any change triggers
 * OnPaint. OnPaint rebuilds the rounded clipping region from the current size and radius, then
 * draws the title. Subclasses paint on top after calling the base OnPaint.
 */
using CustomControls;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Toten
{
    public class LabelTop : Button
    {
        private int roundBorder;

        private string title;

        private Font fontTitle;

        private Color foreColorTitle;

        public LabelTop()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.roundBorder = 1;
            // The title font and colour are copied from the button's Font and ForeColor only here,
            // so later changes to Font or ForeColor do not reach them.
            this.fontTitle = this.Font;
            this.foreColorTitle = this.ForeColor;
        }

        [Category("Appearance")]
        [DefaultValue(0)]
        public int RoundBorder
        {
            get { return this.roundBorder; }
            set
            {
                this.roundBorder = value;
                this.Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue("")]
        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                this.Invalidate();
            }
        }

        public Font FontTitle
        {
            get { return this.fontTitle; }
            set
            {
                this.fontTitle = value;
                this.Invalidate();
            }
        }

        public Color ForeColorTitle
        {
            get { return this.foreColorTitle; }
            set
            {
                this.foreColorTitle = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
               
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The region is rebuilt on every paint, so a resize or a new RoundBorder reshapes the
            // control; areas outside the path are neither drawn nor clickable.
            using (GraphicsPath gb = Transform.BorderRadius(ClientRectangle, this.roundBorder, true, true))
            {
                this.Region = new Region(gb);
            }

            if (!string.IsNullOrEmpty(this.title))
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                // Near alignment puts the title at the top of the client area, centred
                // horizontally, and text too wide for the rectangle wraps within it.
                sf.LineAlignment = StringAlignment.Near;
                g.DrawString(this.title, this.fontTitle, new SolidBrush(this.foreColorTitle), this.ClientRectangle, sf);                
            }
        }

    }

}
