using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Opening screen shown while a program builds its main window. Splash returns at once: the
    /// window stays on top and closes itself after the given seconds, counted by the program's
    /// message loop (so it stays up while a slow constructor runs).
    /// </summary>
    public class frmSplash : Form
    {
        private static frmSplash atual;

        private readonly Timer timer;

        public static void Splash(int segundos = 3)
        {
            if (atual == null || atual.IsDisposed)
                atual = new frmSplash();
            atual.timer.Stop();
            atual.timer.Interval = Math.Max(1, segundos) * 1000;
            atual.timer.Start();
            atual.Show();
            // Lets the window map and paint now: the caller is usually a constructor that keeps
            // the thread busy before the message loop starts.
            Application.DoEvents();
            atual.Refresh();
        }

        private frmSplash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            ClientSize = new Size(420, 220);

            // Blank placeholder where the product art goes.
            Panel arte = new Panel { Dock = DockStyle.Top, Height = 120, BackColor = Color.FromArgb(235, 235, 235) };
            Label lblNome = new Label
            {
                Dock = DockStyle.Top,
                Height = 50,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold),
                Text = nomePrograma()
            };
            Label lblCarregando = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 9F),
                Text = "Carregando..."
            };
            Controls.Add(lblCarregando);
            Controls.Add(lblNome);
            Controls.Add(arte);

            timer = new Timer();
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Close();
            };
        }

        /// <summary>
        /// The program's product name when its assembly declares one, else the assembly's name.
        /// </summary>
        private static string nomePrograma()
        {
            Assembly programa = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            AssemblyProductAttribute produto = programa.GetCustomAttribute<AssemblyProductAttribute>();
            return produto != null && !string.IsNullOrEmpty(produto.Product) ? produto.Product : programa.GetName().Name;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
