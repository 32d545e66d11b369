using System.ComponentModel;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Box of the settings screens: OnlyNumber accepts only digits, AllowSpace = false refuses the
    /// space key; IntegerValue reads the number typed (0 when empty or unreadable).
    /// </summary>
    public class TextBoxConfig : TextBox
    {
        private bool onlyNumber;
        private bool allowSpace = true;

        public bool OnlyNumber
        {
            get { return onlyNumber; }
            set { onlyNumber = value; }
        }

        public bool AllowSpace
        {
            get { return allowSpace; }
            set { allowSpace = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntegerValue
        {
            get { return DesenhoControles.textoParaInteiro(Text); }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters (backspace, Ctrl+C/V/X/A) always pass.
            if (!char.IsControl(e.KeyChar))
            {
                if (onlyNumber && !char.IsDigit(e.KeyChar))
                    e.Handled = true;
                else if (!allowSpace && char.IsWhiteSpace(e.KeyChar))
                    e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
