using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// CheckBox of the entry forms. The forms use only the members of CheckBox.
    /// </summary>
    public class CheckBoxCustom : CheckBox
    {
    }
}
