using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// TabControl of the entry forms. The forms use only the members of TabControl.
    /// </summary>
    public class TabControlCustom : TabControl
    {
    }
}
