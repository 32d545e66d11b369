using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// CheckBox placed on a ToolStrip (the "Filtrado" toggle of the back-office toolbar): Checked
    /// and CheckedChanged are those of the hosted CheckBox; Text is its caption, under the box
    /// like the captions of the toolbar buttons.
    /// </summary>
    public class ToolStripCheckBoxCustom : ToolStripControlHost
    {
        public ToolStripCheckBoxCustom()
            : base(new CheckBox())
        {
            CheckBox.CheckAlign = ContentAlignment.TopCenter;
            CheckBox.TextAlign = ContentAlignment.BottomCenter;
            CheckBox.CheckedChanged += checkBox_CheckedChanged;
        }

        private CheckBox CheckBox
        {
            get { return (CheckBox)Control; }
        }

        public bool Checked
        {
            get { return CheckBox.Checked; }
            set { CheckBox.Checked = value; }
        }

        public event EventHandler CheckedChanged;

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            EventHandler h = CheckedChanged;
            if (h != null)
                h(this, e);
        }
    }
}
