using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// On-screen numeric keypad of a TextBoxCustom in touch mode (setTecladoNumerico). It is laid
    /// over the box's form, below the box or to its right (setTecladoDireita), while the box has
    /// the focus. The keys are labels, which never take the focus, so the box keeps it and its
    /// Leave (decimal reformatting, the form's handlers) runs only when the user really leaves.
    /// </summary>
    internal class TecladoNumerico : Panel
    {
        private const int tecla = 64;
        private const int espaco = 4;

        private readonly TextBoxCustom alvo;
        private readonly Font fonte = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold);

        public TecladoNumerico(TextBoxCustom alvo)
        {
            this.alvo = alvo;
            BackColor = Color.FromArgb(64, 64, 64);
            Font = fonte;
            Visible = false;

            string separador = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            //  7 8 9 ←
            //  4 5 6 C
            //  1 2 3 OK
            //  0   , OK
            adiciona("7", 0, 0, 1, 1, () => alvo.teclaDigitada('7'));
            adiciona("8", 1, 0, 1, 1, () => alvo.teclaDigitada('8'));
            adiciona("9", 2, 0, 1, 1, () => alvo.teclaDigitada('9'));
            adiciona("←", 3, 0, 1, 1, () => alvo.teclaDigitada('\b'));
            adiciona("4", 0, 1, 1, 1, () => alvo.teclaDigitada('4'));
            adiciona("5", 1, 1, 1, 1, () => alvo.teclaDigitada('5'));
            adiciona("6", 2, 1, 1, 1, () => alvo.teclaDigitada('6'));
            adiciona("C", 3, 1, 1, 1, () => { if (!alvo.ReadOnly) alvo.Clear(); });
            adiciona("1", 0, 2, 1, 1, () => alvo.teclaDigitada('1'));
            adiciona("2", 1, 2, 1, 1, () => alvo.teclaDigitada('2'));
            adiciona("3", 2, 2, 1, 1, () => alvo.teclaDigitada('3'));
            adiciona("OK", 3, 2, 1, 2, teclaOk);
            adiciona("0", 0, 3, 2, 1, () => alvo.teclaDigitada('0'));
            adiciona(separador, 2, 3, 1, 1, () => alvo.teclaDigitada(separador[0]));

            Size = new Size(espaco + 4 * (tecla + espaco), espaco + 4 * (tecla + espaco));
        }

        private void adiciona(string texto, int coluna, int linha, int largura, int altura, Action acao)
        {
            Label l = new Label();
            l.Text = texto;
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.BackColor = texto == "OK" ? Color.FromArgb(0, 160, 0) : Color.White;
            l.ForeColor = texto == "OK" ? Color.White : Color.Black;
            l.Location = new Point(espaco + coluna * (tecla + espaco), espaco + linha * (tecla + espaco));
            l.Size = new Size(largura * tecla + (largura - 1) * espaco, altura * tecla + (altura - 1) * espaco);
            // MouseDown instead of Click: two quick taps on the same key are two digits, not a
            // double click.
            l.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                    acao();
            };
            Controls.Add(l);
        }

        private void teclaOk()
        {
            // Enter may move the focus (TabSend), which closes the keypad through the box's Leave;
            // if the focus stays, the keypad closes here and a tap on the box opens it again.
            alvo.teclaEnter();
            if (alvo.Focused)
                Esconde();
        }

        /// <summary>
        /// Shows the keypad on the box's form, next to the box, kept inside the form's client area.
        /// </summary>
        public void Mostra(bool direita)
        {
            Form form = alvo.FindForm();
            if (form == null || !alvo.IsHandleCreated)
                return;
            if (Parent != form)
                form.Controls.Add(this);

            Point p = form.PointToClient(alvo.PointToScreen(Point.Empty));
            Point pos = direita
                ? new Point(p.X + alvo.Width + espaco, p.Y)
                : new Point(p.X, p.Y + alvo.Height + espaco);
            Size area = form.ClientSize;
            pos.X = Math.Max(0, Math.Min(pos.X, area.Width - Width));
            pos.Y = Math.Max(0, Math.Min(pos.Y, area.Height - Height));
            Location = pos;
            Visible = true;
            BringToFront();
        }

        public void Esconde()
        {
            Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
                fonte.Dispose();
        }
    }
}
