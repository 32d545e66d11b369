// Stand-in for AForge.Video (not served): the frame event of a video source. No source of this
// stand-in ever delivers a frame, since it finds no camera (see DirectShow.cs).
using System;
using System.Drawing;

namespace AForge.Video
{
    /// <summary>
    /// A new frame from a video source. The source keeps using the bitmap after the handler
    /// returns, so a handler that keeps it makes a copy (Clone).
    /// </summary>
    public class NewFrameEventArgs : EventArgs
    {
        private readonly Bitmap frame;

        public NewFrameEventArgs(Bitmap frame)
        {
            this.frame = frame;
        }

        public Bitmap Frame
        {
            get { return frame; }
        }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
}
