using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Answers the modal window of type T that the code under test opens: each step runs on the
    /// window's message loop once the window is shown.
    /// </summary>
    public static class Janela
    {
        public static void Responder<T>(params Action<T>[] passos) where T : Form
        {
            int i = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null)
                    return;
                if (i < passos.Length)
                    passos[i++](f);
                if (i >= passos.Length)
                    timer.Stop();
            };
            timer.Start();
        }

        static Timer fechando;

        /// <summary>
        /// Closes the next n message boxes as they are shown; their texts (Mono's message box
        /// draws its text, kept in msgbox_text, and its buttons) are kept in textos. With sim they
        /// are answered by their Yes button, or OK where there is none (closed, a box answers Cancel).
        /// </summary>
        public static void FecharMensagens(int n, System.Collections.Generic.List<string> textos = null, bool sim = false)
        {
            // an earlier test's boxes that never came are no longer awaited
            fechando?.Stop();
            var timer = fechando = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().FullName.Contains("MessageBox"));
                if (f == null)
                    return;
                object texto = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f);
                textos?.Add(texto + " " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                if (sim)
                    f.Controls.OfType<Button>().First(b => b.Text == "Yes" || b.Text == "OK").PerformClick();
                else
                    f.Close();
                if (--n <= 0)
                    timer.Stop();
            };
            timer.Start();
        }

        public static C Controle<C>(Control pai, Func<C, bool> filtro = null) where C : Control
        {
            foreach (Control c in pai.Controls)
            {
                if (c is C achado && (filtro == null || filtro(achado)))
                    return achado;
                var filho = Controle(c, filtro);
                if (filho != null)
                    return filho;
            }
            return null;
        }

        /// <summary>
        /// A pointer's click through the X server at that point of the control (its middle by
        /// default), then the keys given, as a user's: the focus goes where the click lands.
        /// </summary>
        public static Process Tocar(Control c, Point? ponto = null, string teclas = null)
        {
            Point p = c.PointToScreen(ponto ?? new Point(c.Width / 2, c.Height / 2));
            return Process.Start("xdotool", "mousemove " + p.X + " " + p.Y + " click 1" + (teclas == null ? "" : " key " + teclas));
        }

        /// <summary>The text typed through the X server and Enter, as a barcode reader does, after espera seconds.</summary>
        public static void Ler(string texto, int espera = 0)
        {
            Process.Start("bash", "-c \"sleep " + espera + " && xdotool type --delay 20 '" + texto + "' && xdotool key Return\"");
        }

        /// <summary>A field of a form, private ones too, by its name.</summary>
        public static object Campo(object dono, string nome)
        {
            return dono.GetType().GetField(nome, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(dono);
        }

        /// <summary>Answers the next file dialog with the file typed in its name box, then Open or Save.</summary>
        public static void Escolher(string arquivo)
        {
            DateTime limite = DateTime.Now.AddSeconds(60);
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                var dialogo = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == "DialogForm");
                if (dialogo == null && DateTime.Now < limite)
                    return;
                timer.Stop();
                if (dialogo == null)
                    return;
                Controle<ComboBox>(dialogo, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = arquivo;
                Controle<Button>(dialogo, b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
                // the forms never dispose their dialogs, whose finalizer would meet the owner disposed
                GC.SuppressFinalize(dialogo);
            };
            timer.Start();
        }

        /// <summary>
        /// Calls a form's handler (private ones too) as its event would: with the sender and
        /// EventArgs.Empty unless other arguments are given.
        /// </summary>
        public static void Chama(object dono, string metodo, object sender = null, EventArgs e = null)
        {
            dono.GetType().GetMethod(metodo, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Invoke(dono, new[] { sender, e ?? EventArgs.Empty });
        }

        /// <summary>Waits until the condition holds, at most so many seconds; whether it held.</summary>
        public static bool Espera(Func<bool> condicao, int segundos)
        {
            for (DateTime fim = DateTime.Now.AddSeconds(segundos); DateTime.Now < fim; System.Threading.Thread.Sleep(200))
                if (condicao())
                    return true;
            return condicao();
        }

        public static void Clicar(Control pai, string texto)
        {
            Controle<Button>(pai, b => b.Text == texto).PerformClick();
        }
    }
}
