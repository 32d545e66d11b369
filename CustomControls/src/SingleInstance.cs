using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// One running copy per program and user. The first copy holds a lock on a file in the temp
    /// folder (a byte-range lock, which Mono on Linux shares between processes, unlike a named
    /// Mutex) and writes there the loopback port it listens on. A second copy finds the file
    /// locked, connects to that port and exits; the first copy then hands the message
    /// WM_SHOWFIRSTINSTANCE to the WndProc of each of its open forms and brings its visible
    /// main window to the front.
    /// </summary>
    public static class SingleInstance
    {
        /// <summary>
        /// Private window message (WM_APP range) that a form's WndProc receives when another copy
        /// of the program was started.
        /// </summary>
        public static readonly int WM_SHOWFIRSTINSTANCE = 0x8000 + 0x51;

        /// <summary>
        /// Locked byte, past the port text, so the text stays readable where locks are mandatory
        /// (Windows).
        /// </summary>
        private const long POSICAO_TRAVA = 1024;

        private static string arquivo;
        private static FileStream trava;
        private static TcpListener listener;
        private static Thread threadEscuta;

        /// <summary>
        /// True for the first copy, which keeps the lock until Stop. An empty name means the
        /// program's own (entry assembly) name.
        /// </summary>
        public static bool Start(string name)
        {
            if (string.IsNullOrEmpty(name))
                name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            arquivo = Path.Combine(Path.GetTempPath(), name + "." + Environment.UserName + ".instancia");

            FileStream fs = new FileStream(arquivo, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                fs.Lock(POSICAO_TRAVA, 1);
            }
            catch (IOException)
            {
                fs.Dispose();
                return false;
            }
            trava = fs;

            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            byte[] porta = Encoding.ASCII.GetBytes(((IPEndPoint)listener.LocalEndpoint).Port.ToString().PadRight(10));
            trava.SetLength(0);
            trava.Write(porta, 0, porta.Length);
            trava.Flush(true);

            threadEscuta = new Thread(escuta) { IsBackground = true, Name = "SingleInstance" };
            threadEscuta.Start();
            return true;
        }

        /// <summary>
        /// Releases the lock and stops listening, so a later launch becomes the first copy.
        /// </summary>
        public static void Stop()
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            if (trava != null)
            {
                trava.Unlock(POSICAO_TRAVA, 1);
                trava.Dispose();
                trava = null;
            }
        }

        /// <summary>
        /// Called by a second copy (Start returned false): tells the first copy to show itself.
        /// </summary>
        public static void ShowFirstInstance()
        {
            string texto;
            using (FileStream fs = new FileStream(arquivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader sr = new StreamReader(fs, Encoding.ASCII))
            {
                texto = sr.ReadToEnd().Trim('\0', ' ', '\r', '\n');
            }
            int porta;
            if (!int.TryParse(texto, out porta))
                return;
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, porta);
                    client.GetStream().WriteByte(1);
                }
            }
            catch (SocketException)
            {
                // The first copy is closing (it no longer listens): nothing left to show.
            }
        }

        private static void escuta()
        {
            while (true)
            {
                TcpListener l = listener;
                if (l == null)
                    return;
                try
                {
                    using (TcpClient client = l.AcceptTcpClient())
                    {
                        client.GetStream().ReadByte();
                    }
                }
                catch (SocketException)
                {
                    // Stop closed the listener.
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (IOException)
                {
                    // The other copy went away before writing; it still asked to be shown.
                }
                avisaFormularios();
            }
        }

        private static void avisaFormularios()
        {
            Form principal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated);
            if (principal == null)
                return;
            principal.BeginInvoke(new Action(() =>
            {
                MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic,
                    null, new Type[] { typeof(Message).MakeByRefType() }, null);
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.IsHandleCreated)
                        continue;
                    Message m = Message.Create(f.Handle, WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
                    wndProc.Invoke(f, new object[] { m });
                }
                if (principal.Visible)
                {
                    if (principal.WindowState == FormWindowState.Minimized)
                        principal.WindowState = FormWindowState.Normal;
                    principal.Activate();
                }
            }));
        }
    }
}
