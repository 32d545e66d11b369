using System;
using System.Drawing;
using System.Windows.Forms;

namespace Caixa
{
    /// <summary>
    /// On-screen alphanumeric keyboard of the touch screen, typing into the text box given to it.
    /// It stays on top along the bottom of the screen without taking the focus, so the box keeps
    /// it: a key replaces the box's selection by its character as typing would, ← erases, and
    /// Fechar closes the keyboard (the box's own Enter then confirms what was typed).
    /// </summary>
    public class frmTeclado : Form
    {
        private const int tecla = 64;
        private const int espaco = 4;

        private static readonly string[] linhas = { "1234567890", "QWERTYUIOP", "ASDFGHJKLÇ", "ZXCVBNM,.-" };

        private readonly TextBox alvo;
        private readonly Font fonte = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold);

        public frmTeclado(TextBox alvo)
        {
            this.alvo = alvo;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(64, 64, 64);
            Font = fonte;

            for (int l = 0; l < linhas.Length; l++)
            {
                for (int c = 0; c < linhas[l].Length; c++)
                {
                    char ch = linhas[l][c];
                    adiciona(ch.ToString(), c, l, 1, () => digita(ch));
                }
            }
            adiciona("←", 10, 0, 2, apaga);
            adiciona("Espaço", 2, 4, 6, () => digita(' '));
            adiciona("Fechar", 10, 3, 2, Close);

            ClientSize = new Size(espaco + 12 * (tecla + espaco), espaco + 5 * (tecla + espaco));
            Rectangle tela = Screen.FromControl(alvo).WorkingArea;
            Location = new Point(tela.Left + (tela.Width - Width) / 2, tela.Bottom - Height);
        }

        /// <summary>
        /// Shown without being activated, so the box's window keeps the focus.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void adiciona(string texto, int coluna, int linha, int largura, Action acao)
        {
            Label l = new Label();
            l.Text = texto;
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.BackColor = Color.White;
            l.ForeColor = Color.Black;
            l.Location = new Point(espaco + coluna * (tecla + espaco), espaco + linha * (tecla + espaco));
            l.Size = new Size(largura * tecla + (largura - 1) * espaco, tecla);
            // MouseDown instead of Click: two quick taps on the same key are two characters, not a
            // double click.
            l.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                    acao();
            };
            Controls.Add(l);
        }

        private void digita(char c)
        {
            if (alvo.IsDisposed || alvo.ReadOnly)
                return;
            if (alvo.MaxLength > 0 && alvo.TextLength - alvo.SelectionLength >= alvo.MaxLength)
                return;
            alvo.SelectedText = c.ToString();
        }

        private void apaga()
        {
            if (alvo.IsDisposed || alvo.ReadOnly)
                return;
            if (alvo.SelectionLength == 0 && alvo.SelectionStart > 0)
                alvo.Select(alvo.SelectionStart - 1, 1);
            alvo.SelectedText = string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                fonte.Dispose();
            base.Dispose(disposing);
        }
    }
}
