using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Perifericos
{
    /// <summary>
    /// Gertec keypad terminal: a display of 2 lines of 16 columns, a keypad and a serial port.
    /// The terminals connect over TCP to this computer on PORTA and talk in frames of
    /// [command byte][length byte][length bytes], text in ISO-8859-1:
    ///   terminal -> computer: 'I' id (first frame: the terminal's id), 'K' keys (key presses:
    ///   '0'-'9', '+', ',', '-', '*', 'P', '\b' backspace, '\r' enter), 'S' bytes (bytes that
    ///   arrived on its serial port);
    ///   computer -> terminal: 'L' (clear the display, cursor home), 'P' line column (move the
    ///   cursor), 'D' text (write at the cursor), 'S' bytes (write on its serial port).
    /// The screen of every terminal is kept here too, so a terminal that (re)connects gets it
    /// redrawn; a terminal that is not connected has no keys and cannot use its serial port.
    /// </summary>
    public class TerminalGertec : Terminal
    {
        public const int PORTA = 6550;
        private const int LINHAS = 2;
        private const int COLUNAS = 16;
        private static readonly Encoding encoding = Encoding.GetEncoding("ISO-8859-1");

        private class Estado
        {
            public char[][] tela;
            public int linha;
            public int coluna;
            public Queue<char> teclas = new Queue<char>();
            public Queue<char> serial = new Queue<char>();
            public NetworkStream conexao;
        }

        /// <summary>
        /// One listener for all Gertec terminals; this dictionary is also the lock of all state.
        /// </summary>
        private static TcpListener listener;
        private static Dictionary<int, Estado> estados = new Dictionary<int, Estado>();

        public TerminalGertec() : base("Gertec")
        {
            lock (estados)
            {
                if (listener == null)
                {
                    TcpListener l = new TcpListener(IPAddress.Any, PORTA);
                    l.Start();
                    listener = l;
                    new Thread(aceitaConexoes) { IsBackground = true, Name = "TerminalGertec" }.Start();
                }
                getEstado(indexModelo);
            }
        }

        public override int getColunas()
        {
            return COLUNAS;
        }

        public override void Display(int id, string texto)
        {
            lock (estados)
            {
                Estado e = getEstado(id);
                int n = Math.Max(0, Math.Min(texto.Length, COLUNAS - e.coluna));
                texto.CopyTo(0, e.tela[e.linha], e.coluna, n);
                e.coluna += n;
                envia(e, 'D', encoding.GetBytes(texto.Substring(0, n)));
            }
        }

        public override void LimpaDisplay(int id)
        {
            lock (estados)
            {
                Estado e = getEstado(id);
                limpaTela(e);
                envia(e, 'L', new byte[0]);
            }
        }

        public override void PosicionaCurson(int id, int linha, int coluna)
        {
            lock (estados)
            {
                Estado e = getEstado(id);
                e.linha = Math.Max(0, Math.Min(linha, LINHAS - 1));
                e.coluna = Math.Max(0, Math.Min(coluna, COLUNAS));
                envia(e, 'P', new byte[] { (byte)e.linha, (byte)e.coluna });
            }
        }

        public override char Captura(int id)
        {
            lock (estados)
            {
                Estado e = getEstado(id);
                return e.teclas.Count > 0 ? e.teclas.Dequeue() : '\0';
            }
        }

        public override char CapturaSerial(int id)
        {
            lock (estados)
            {
                Estado e = getEstado(id);
                // Waits a little for the byte, so the caller's polling loop does not spin.
                if (e.serial.Count == 0)
                    Monitor.Wait(estados, 50);
                return e.serial.Count > 0 ? e.serial.Dequeue() : '\0';
            }
        }

        public override void Serial(int id, char[] dados)
        {
            lock (estados)
            {
                if (!envia(getEstado(id), 'S', encoding.GetBytes(dados)))
                    throw new Exception("Terminal " + id + " não está conectado.");
            }
        }

        private static Estado getEstado(int id)
        {
            if (!estados.TryGetValue(id, out Estado e))
            {
                e = new Estado();
                limpaTela(e);
                estados[id] = e;
            }
            return e;
        }

        private static void limpaTela(Estado e)
        {
            e.tela = new char[LINHAS][];
            for (int l = 0; l < LINHAS; l++)
                e.tela[l] = new string(' ', COLUNAS).ToCharArray();
            e.linha = e.coluna = 0;
        }

        /// <summary>
        /// Sends one command, in frames of at most 255 bytes. Returns false when the terminal is
        /// not connected or the connection broke (it is then dropped).
        /// </summary>
        private static bool envia(Estado e, char comando, byte[] dados)
        {
            if (e.conexao == null)
                return false;
            try
            {
                int enviados = 0;
                do
                {
                    int n = Math.Min(255, dados.Length - enviados);
                    byte[] frame = new byte[n + 2];
                    frame[0] = (byte)comando;
                    frame[1] = (byte)n;
                    Array.Copy(dados, enviados, frame, 2, n);
                    e.conexao.Write(frame, 0, frame.Length);
                    enviados += n;
                } while (enviados < dados.Length);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                e.conexao.Close();
                e.conexao = null;
                return false;
            }
        }

        private static void redesenha(Estado e)
        {
            int linha = e.linha, coluna = e.coluna;
            envia(e, 'L', new byte[0]);
            for (int l = 0; l < LINHAS; l++)
            {
                envia(e, 'P', new byte[] { (byte)l, 0 });
                envia(e, 'D', encoding.GetBytes(e.tela[l]));
            }
            envia(e, 'P', new byte[] { (byte)linha, (byte)coluna });
        }

        private static void aceitaConexoes()
        {
            while (true)
            {
                TcpClient cliente;
                try
                {
                    cliente = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    // A connection that failed while being accepted; the next one is awaited.
                    continue;
                }
                new Thread(() => leConexao(cliente)) { IsBackground = true, Name = "TerminalGertec conexão" }.Start();
            }
        }

        private static void leConexao(TcpClient cliente)
        {
            NetworkStream stream = cliente.GetStream();
            Estado estado = null;
            try
            {
                byte[] cabecalho = new byte[2];
                while (leBytes(stream, cabecalho))
                {
                    byte[] dados = new byte[cabecalho[1]];
                    if (!leBytes(stream, dados))
                        break;

                    lock (estados)
                    {
                        switch ((char)cabecalho[0])
                        {
                            case 'I':
                                if (dados.Length == 0)
                                    break;
                                if (estado != null && estado.conexao == stream)
                                    estado.conexao = null;
                                estado = getEstado(dados[0]);
                                if (estado.conexao != null && estado.conexao != stream)
                                    estado.conexao.Close();
                                estado.conexao = stream;
                                redesenha(estado);
                                break;
                            case 'K':
                                // Frames sent before the terminal said who it is are ignored.
                                if (estado != null)
                                    foreach (char c in encoding.GetChars(dados))
                                        estado.teclas.Enqueue(c);
                                break;
                            case 'S':
                                if (estado != null)
                                {
                                    foreach (char c in encoding.GetChars(dados))
                                        estado.serial.Enqueue(c);
                                    Monitor.PulseAll(estados);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }
            finally
            {
                lock (estados)
                {
                    if (estado != null && estado.conexao == stream)
                        estado.conexao = null;
                }
                cliente.Close();
            }
        }

        private static bool leBytes(Stream stream, byte[] buffer)
        {
            int lidos = 0;
            while (lidos < buffer.Length)
            {
                int n = stream.Read(buffer, lidos, buffer.Length - lidos);
                if (n == 0)
                    return false;
                lidos += n;
            }
            return true;
        }
    }
}
