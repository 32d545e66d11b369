using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// RadioButton of the entry forms. The forms use only the members of RadioButton.
    /// </summary>
    public class RadioButtonCustom : RadioButton
    {
    }
}
