using System.Windows.Forms;

namespace CustomControls.Controls
{
    /// <summary>
    /// Picture box of the reseller logo on the back-office menu; used as a plain PictureBox.
    /// </summary>
    public class PictureBoxWeltalor : PictureBox
    {
    }
}
