using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// TextBoxCustom whose TextChanged is raised only after Delay milliseconds without a new
    /// change, so a list filtered on TextChanged is searched once per pause in typing instead of
    /// once per key. Delay 0 or less raises it at once.
    /// </summary>
    public class TextBoxDelay : TextBoxCustom
    {
        private int delay;
        private readonly Timer timer;

        public TextBoxDelay()
        {
            timer = new Timer();
            timer.Tick += timer_Tick;
        }

        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (delay <= 0)
            {
                base.OnTextChanged(e);
                return;
            }
            // Each change restarts the wait.
            timer.Stop();
            timer.Interval = delay;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            if (!IsDisposed)
                base.OnTextChanged(EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Stop();
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
