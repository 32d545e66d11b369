using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// ComboBox of coded lists whose items read "code - description" ("00 - Tributada
    /// integralmente", "0 - Nacional"): setItemSubstring selects an item by its code and
    /// getTextSubstring gives the code back from the selected item.
    /// </summary>
    public class ComboBoxCustom : ComboBox
    {
        private bool itemsFromFile;

        // Set to false by every form; no screen fills the items from a file.
        public bool ItemsFromFile
        {
            get { return itemsFromFile; }
            set { itemsFromFile = value; }
        }

        /// <summary>
        /// The first n characters of the selected item's text (the whole text when shorter, empty
        /// when nothing is selected).
        /// </summary>
        public string getTextSubstring(int n)
        {
            string texto = SelectedIndex >= 0 ? GetItemText(SelectedItem) : Text;
            if (texto == null)
                return string.Empty;
            return texto.Length > n ? texto.Substring(0, n) : texto;
        }

        /// <summary>
        /// Selects the item whose text starts with the code followed by a non-alphanumeric
        /// character (or nothing), so "10" picks "10 - ..." and not "101 - ...", and an empty code
        /// picks an item such as "     - Não tributado". No such item leaves the selection as it
        /// is, so a list that has items always keeps one selected (the forms read SelectedItem in
        /// their SelectedIndexChanged handlers).
        /// </summary>
        public void setItemSubstring(string codigo)
        {
            codigo = codigo ?? string.Empty;
            for (int i = 0; i < Items.Count; i++)
            {
                string texto = GetItemText(Items[i]) ?? string.Empty;
                if (texto.StartsWith(codigo, StringComparison.Ordinal)
                    && (texto.Length == codigo.Length || !char.IsLetterOrDigit(texto[codigo.Length])))
                {
                    SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// SelectedValue as text (the item itself when the list has no ValueMember); empty when
        /// nothing is selected.
        /// </summary>
        public string getSelectedValue()
        {
            object valor = SelectedValue ?? SelectedItem;
            return valor == null ? string.Empty : valor.ToString();
        }
    }
}
