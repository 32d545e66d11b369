/*
 * Answers every TCP connection on port 32771, on all local addresses, by writing the ASCII bytes
 * of the identifier given at construction and then closing the socket. The accept loop runs in a
 * BackgroundWorker: Start launches it, and Close stops the listener and requests cancellation.
 */
using BLL;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PrinoRo
{
    class Servidor
    {
        private BackgroundWorker bwListener;
        private TcpListener tcpListener;
        private byte[] idPCBytes;

        public Servidor(string idPCHash)
        {
            // Encoded once, so each client receives the same bytes; any non-ASCII character is
            // sent as '?'.
            this.idPCBytes = Encoding.ASCII.GetBytes(idPCHash);

            IPAddress localAddr = IPAddress.Any;
            this.tcpListener = new TcpListener(localAddr, 32771);

            this.bwListener = new BackgroundWorker();
            this.bwListener.WorkerSupportsCancellation = true;
            this.bwListener.DoWork += new DoWorkEventHandler(bwListener_DoWork);
        }
        
        private void bwListener_DoWork(object sender, DoWorkEventArgs e)
        {
            this.tcpListener.Start();
            // Cancellation is checked only between connections, because AcceptTcpClient blocks
            // until a client arrives or the listener stops.
            while (!this.bwListener.CancellationPending)
            {
                TcpClient cliente = null;
                try
                {
                    cliente = this.tcpListener.AcceptTcpClient();
                    using (NetworkStream stream = cliente.GetStream())
                    {
                        stream.Write(this.idPCBytes, 0, this.idPCBytes.Length);
                    }
                }
                catch { }
                finally
                {
                    if (cliente != null && cliente.Connected)
                    {
                        try
                        {
                            cliente.Close();
                        }
                        catch { }
                    }
                }
            }
        }

        public void Start()
        {
            this.bwListener.RunWorkerAsync();
        }

        public void Close()
        {
            // Stopping the listener first makes a blocked AcceptTcpClient throw into the empty
            // catch instead of waiting for another client.
            this.tcpListener.Stop();
            this.bwListener.CancelAsync();
            this.bwListener.Dispose();
        }
    }
}
