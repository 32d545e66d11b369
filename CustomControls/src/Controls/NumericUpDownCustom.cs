using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// NumericUpDown of the entry forms. The forms use only the members of NumericUpDown.
    /// </summary>
    public class NumericUpDownCustom : NumericUpDown
    {
    }
}
