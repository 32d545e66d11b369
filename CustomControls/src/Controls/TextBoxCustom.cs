using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Entry box of the forms. TabSend: Enter moves to the next field like Tab. Cor: the focused
    /// box takes Configuracao.cor_enter and goes back to Configuracao.cor_leave (or to the colour
    /// the form gave it) when left. DecimalConverte: on leaving, the text is rewritten as a decimal
    /// in DecimalFormat ("0.00" shows 12,5 as "12,50"; unreadable text becomes 0). In touch mode
    /// setTecladoNumerico shows an on-screen keypad while the box has the focus.
    /// </summary>
    public class TextBoxCustom : TextBox
    {
        private bool cor = true;
        private bool tabSend = true;
        private bool decimalConverte;
        private string decimalFormat;

        // Read once here: touch forms set Configuracao.touchScreen before InitializeComponent.
        private readonly bool touchScreen;
        private TecladoNumerico teclado;
        private bool tecladoDireita;

        // Colour set by the designer or the form (e.g. LightSkyBlue, LightSalmon); it comes back on
        // leaving instead of cor_leave.
        private Color? corPropria;

        public TextBoxCustom()
        {
            touchScreen = Configuracao.touchScreen;
            // The base constructor may set BackColor itself (Mono does); that is not a colour
            // of the form.
            corPropria = null;
        }

        public bool Cor
        {
            get { return cor; }
            set { cor = value; }
        }

        public bool TabSend
        {
            get { return tabSend; }
            set { tabSend = value; }
        }

        public bool DecimalConverte
        {
            get { return decimalConverte; }
            set { decimalConverte = value; }
        }

        public string DecimalFormat
        {
            get { return decimalFormat; }
            set { decimalFormat = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal DecimalValue
        {
            get { return DesenhoControles.textoParaDecimal(Text); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntegerValue
        {
            get { return DesenhoControles.textoParaInteiro(Text); }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                corPropria = value;
            }
        }

        /// <summary>
        /// Attaches the numeric keypad (touch mode only; without touch the box is unchanged).
        /// </summary>
        public void setTecladoNumerico()
        {
            if (!touchScreen || teclado != null)
                return;
            teclado = new TecladoNumerico(this);
            if (Focused)
                teclado.Mostra(tecladoDireita);
        }

        /// <summary>
        /// The keypad opens to the right of the box instead of below it.
        /// </summary>
        public void setTecladoDireita()
        {
            tecladoDireita = true;
            if (teclado != null && teclado.Visible)
                teclado.Mostra(tecladoDireita);
        }

        protected override void OnEnter(EventArgs e)
        {
            if (cor)
                pintaFundo(Configuracao.cor_enter);
            base.OnEnter(e);
            if (teclado != null)
                teclado.Mostra(tecladoDireita);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (teclado != null)
                teclado.Esconde();
            // Reformatted before the form's Leave handlers run, so they read the final text.
            if (decimalConverte)
                Text = DesenhoControles.textoParaDecimal(Text).ToString(decimalFormat);
            if (cor)
                pintaFundo(corPropria ?? Configuracao.cor_leave);
            base.OnLeave(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The keypad is closed by its own Enter key while the box keeps the focus; a tap on
            // the box opens it again.
            if (teclado != null && Focused && !teclado.Visible)
                teclado.Mostra(tecladoDireita);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Handlers of the form run first and may take the key (e.Handled). A multiline box keeps
            // Enter for new lines.
            if (!e.Handled && tabSend && !Multiline && e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
            {
                e.Handled = e.SuppressKeyPress = true;
                Control raiz = (Control)FindForm() ?? Parent;
                if (raiz != null)
                    raiz.SelectNextControl(this, true, true, true, true);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible && teclado != null)
                teclado.Esconde();
        }

        /// <summary>
        /// A key of the on-screen keypad, handled like the same key typed on the keyboard: the
        /// KeyPress handlers see it first; '\b' erases.
        /// </summary>
        internal void teclaDigitada(char tecla)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(tecla);
            OnKeyPress(e);
            if (e.Handled || ReadOnly)
                return;
            if (tecla == '\b')
            {
                if (SelectionLength == 0 && SelectionStart > 0)
                    Select(SelectionStart - 1, 1);
                SelectedText = string.Empty;
            }
            else if (MaxLength <= 0 || TextLength - SelectionLength < MaxLength)
            {
                SelectedText = tecla.ToString();
            }
        }

        /// <summary>
        /// The keypad's Enter key: raises KeyDown with Keys.Enter, so TabSend and the form's KeyDown
        /// handlers of the box behave as for the keyboard's Enter.
        /// </summary>
        internal void teclaEnter()
        {
            OnKeyDown(new KeyEventArgs(Keys.Enter));
        }

        // Goes around the BackColor override, so the colour of the form stays remembered.
        private void pintaFundo(Color c)
        {
            base.BackColor = c;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && teclado != null)
            {
                teclado.Dispose();
                teclado = null;
            }
            base.Dispose(disposing);
        }
    }
}
