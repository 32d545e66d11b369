using System.Drawing;

namespace WeltalorLibrary.Paths
{
    /// <summary>
    /// Icons of the touch keypad, as frmPDV.setBtnImage puts them on a button. The art is missing:
    /// each icon is a blank (transparent) placeholder of its size, 32 pixels, or 16 for the "16"
    /// ones.
    /// </summary>
    public static class PalettoonoIcons
    {
        public static readonly Image icon_check = new Bitmap(32, 32);
        public static readonly Image icon_check16 = new Bitmap(16, 16);
        public static readonly Image icon_delete16 = new Bitmap(16, 16);
        public static readonly Image icon_down = new Bitmap(32, 32);
        public static readonly Image icon_order = new Bitmap(32, 32);
        public static readonly Image icon_person = new Bitmap(32, 32);
        public static readonly Image icon_plus = new Bitmap(32, 32);
        public static readonly Image icon_up = new Bitmap(32, 32);
    }
}
