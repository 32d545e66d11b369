using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// DateTimePicker of the entry forms. The forms use only the members of DateTimePicker.
    /// </summary>
    public class DateTimePickerCustom : DateTimePicker
    {
    }
}
