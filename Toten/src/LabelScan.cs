/*
 * Draws a red rounded bar under the inherited caption, with an opacity that pulses while the
 * pointer is over the control and fades out after the pointer leaves. Two timers share the alpha
 * field: the pulse timer moves it up and down between 0 and about 100, and the fade timer lowers
 * it to 0 and then stops itself. Each tick only changes alpha and invalidates, and OnPaint reads
 * alpha to draw the bar. Mouse enter and leave switch which timer runs.
 */
using CustomControls;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Toten
{
    /// <summary>
    /// Adds a red rounded bar that pulses below the caption while the pointer is over it.
    /// </summary>
    class LabelScan : LabelTop
    {
        /// <summary>
        /// Pulse timer, which runs only while the pointer is over the control.
        /// </summary>
        private Timer animateButtonHighlightedTimer = new Timer();
        /// <summary>
        /// Fade timer, started on mouse leave, which stops itself once alpha is back at 0.
        /// </summary>
        private Timer animateResumeNormalTimer = new Timer(); 

        protected override void OnCreateControl()
        {
            // With 20 ms ticks and steps of 2, a full rise from 0 to 100 takes 50 ticks, about one
            // second.
            animateButtonHighlightedTimer.Interval = 20;
            animateButtonHighlightedTimer.Tick += new EventHandler(animateButtonHighlightedTimer_Tick);            

            // With 5 ms ticks and steps of 5, fading out from 100 takes 20 ticks.
            animateResumeNormalTimer.Interval = 5;
            animateResumeNormalTimer.Tick += new EventHandler(animateResumeNormalTimer_Tick);

            base.OnCreateControl();
        }

        /// <summary>
        /// Alpha of the bar, where 0 is invisible; both timers share it and OnPaint reads it.
        /// </summary>
        private int highlightAlphaBottom = 0;                
        /// <summary>
        /// Starts false, so a first tick at alpha 0 only flips it to true, and the rise begins on
        /// the next tick.
        /// </summary>
        private bool increasingAlpha;                

        private void animateButtonHighlightedTimer_Tick(object sender, EventArgs e)
        {
            if (this.increasingAlpha)
            {
                // At a bound the tick only reverses direction, and alpha changes on the following
                // tick.
                if (highlightAlphaBottom >= 100)
                {
                    this.increasingAlpha = false;
                }
                else
                {
                    this.highlightAlphaBottom += 2;
                }
            }
            else
            {
                if (highlightAlphaBottom <= 0)
                {
                    this.increasingAlpha = true;
                }
                else
                {
                    this.highlightAlphaBottom -= 2;
                }
            }

            this.Invalidate();
        }

        private void animateResumeNormalTimer_Tick(object sender, EventArgs e)
        {
            bool scheduleTimerAgain = false;

            if (this.highlightAlphaBottom > 0)
            {                
                // Clamped so a value such as 3 goes to 0 rather than -2.
                this.highlightAlphaBottom = Math.Max(0, this.highlightAlphaBottom - 5);
                scheduleTimerAgain = true;            
            }            

            // Stops on the first tick that finds alpha already 0, one tick after the fade reaches
            // it.
            if (!scheduleTimerAgain)
            {
                this.animateResumeNormalTimer.Stop();
            }

            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Centers the fixed 340-pixel bar, so a control 400 pixels wide gives x = 30; the bar
            // always spans y 150 to 200, whatever the height.
            int x = (this.Width - 340) / 2;
            Rectangle rectBottomTopLeds = new Rectangle(x, 150, 340, 50);

            using (GraphicsPath gb = Transform.BorderRadius(rectBottomTopLeds, 40, true, true))
            {
                // Both gradient ends are the same colour, so the fill is a uniform red at the
                // current alpha.
                using (LinearGradientBrush lb = new LinearGradientBrush(rectBottomTopLeds,
                    Color.FromArgb(highlightAlphaBottom, Color.Red), Color.FromArgb(highlightAlphaBottom, Color.Red), LinearGradientMode.Vertical))
                {
                    e.Graphics.FillPath(lb, gb);
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Stopping the fade first keeps the two timers from changing alpha at once; the pulse
            // resumes from whatever alpha the fade had reached, in its last direction.
            this.animateResumeNormalTimer.Stop();
            this.animateButtonHighlightedTimer.Start();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // The pulse stops and the bar fades out.
            this.animateButtonHighlightedTimer.Stop();
            this.animateResumeNormalTimer.Start();
            base.OnMouseLeave(e);
        }
    }
}
