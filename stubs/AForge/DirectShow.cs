// Stand-in for AForge.Video.DirectShow (webcam capture through DirectShow, Windows-only, not
// served): the device list of a category finds no device on this machine, so the callers take
// their own "no webcam" path; a capture device opened by moniker has no device behind it.
using System;
using System.Collections;

namespace AForge.Video.DirectShow
{
    /// <summary>
    /// DirectShow device categories, by their CLSID.
    /// </summary>
    public static class FilterCategory
    {
        /// <summary>CLSID_VideoInputDeviceCategory: cameras and other video capture devices.</summary>
        public static readonly Guid VideoInputDevice = new Guid(0x860BB310, 0x5D01, 0x11D0, 0xBD, 0x3B, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);
    }

    /// <summary>
    /// A device found in a category: its name and the moniker string that opens it.
    /// </summary>
    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; private set; }

        public string MonikerString { get; private set; }
    }

    /// <summary>
    /// The devices of one category. There is no DirectShow here, so the list is always empty
    /// (Count 0).
    /// </summary>
    public class FilterInfoCollection : CollectionBase
    {
        public FilterInfoCollection(Guid category)
        {
            Category = category;
        }

        public Guid Category { get; private set; }

        public FilterInfo this[int index]
        {
            get { return (FilterInfo)InnerList[index]; }
        }
    }

    /// <summary>
    /// A capture device opened by the moniker string of a FilterInfo. Since no device is ever
    /// found, no moniker names one: Start refuses and the source never runs.
    /// </summary>
    public class VideoCaptureDevice
    {
        private readonly string deviceMoniker;
        private bool running;

        public VideoCaptureDevice(string deviceMoniker)
        {
            this.deviceMoniker = deviceMoniker;
        }

        public event NewFrameEventHandler NewFrame;

        /// <summary>
        /// Whether a capture is running; Start never gets one going here.
        /// </summary>
        public bool IsRunning
        {
            get { return running; }
        }

        public void Start()
        {
            throw new InvalidOperationException("Dispositivo de vídeo não encontrado: " + deviceMoniker);
        }

        /// <summary>
        /// Asks the capture to stop without waiting.
        /// </summary>
        public void SignalToStop()
        {
            running = false;
        }
    }
}
