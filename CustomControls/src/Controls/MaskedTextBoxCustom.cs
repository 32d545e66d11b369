using System.Linq;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// MaskedTextBox of the entry forms; setMascaraTelefone fits the Brazilian phone mask to the
    /// digits typed.
    /// </summary>
    public class MaskedTextBoxCustom : MaskedTextBox
    {
        private const string mascaraFixo = "(99) 9999-99999";
        private const string mascaraCelular = "(99) 99999-9999";

        /// <summary>
        /// Called on every TextChanged of a phone box: up to 10 digits (area code + 8) read as
        /// "(12) 3456-7890", the 11th digit switches to the mobile layout "(12) 93456-7890", and
        /// going back to 10 digits switches back. The digits are kept and the caret goes to the end.
        /// </summary>
        public void setMascaraTelefone()
        {
            string digitos = new string((Text ?? string.Empty).Where(char.IsDigit).ToArray());
            string mascara = digitos.Length > 10 ? mascaraCelular : mascaraFixo;
            if (Mask == mascara)
                return;
            // Changing the mask raises TextChanged again; with the mask already right that call
            // returns above.
            Mask = mascara;
            Text = digitos;
            SelectionStart = TextLength;
        }
    }
}
