// Stand-in for Microsoft.Web.WebView2.WinForms.WebView2 (the browser runtime exists only on
// Windows): a plain panel in the page's background colour that shows which page it stands for.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.WinForms
{
    /// <summary>Options for the browser environment; the panel has none to apply.</summary>
    public class CoreWebView2CreationProperties
    {
    }

    public class WebView2 : Control, ISupportInitialize
    {
        private Uri source;
        private double zoomFactor = 1.0;
        private Color defaultBackgroundColor = Color.White;

        public WebView2()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = defaultBackgroundColor;
        }

        /// <summary>The page shown; the panel names it.</summary>
        public Uri Source
        {
            get { return source; }
            set { source = value; Invalidate(); }
        }

        public bool AllowExternalDrop
        {
            get { return AllowDrop; }
            set { AllowDrop = value; }
        }

        public CoreWebView2CreationProperties CreationProperties { get; set; }

        public Color DefaultBackgroundColor
        {
            get { return defaultBackgroundColor; }
            set { defaultBackgroundColor = value; BackColor = value; }
        }

        /// <summary>Scales the panel's text as the browser scales the page.</summary>
        public double ZoomFactor
        {
            get { return zoomFactor; }
            set { zoomFactor = value > 0 ? value : 1.0; Invalidate(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (source == null)
                return;
            using (Font fonte = new Font(Font.FontFamily, (float)(Font.Size * zoomFactor)))
            {
                TextRenderer.DrawText(e.Graphics, "Novidades: " + source.AbsoluteUri, fonte, ClientRectangle, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak);
            }
        }
    }
}
