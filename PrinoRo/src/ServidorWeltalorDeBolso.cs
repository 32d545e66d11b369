/*
 * Runs a TCP server on port 11000 that accepts device connections in an endless asynchronous loop
 * and reads one request per connection. A request that starts with PEDIDO_V5 and lacks ANDID is
 * collected chunk by chunk per remote IP until a chunk containing ANDID arrives; any other data is
 * handled at once. Each request becomes an APIConexao, runs through objCaixa.Comando one at a
 * time, and the reply is sent back before the connection is shut down and disconnected. Optional
 * file logging records each request and reply, and ProgressUpdate reports each handled request.
 * Start must be called to begin listening.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PrinoRo
{
    class ServidorWeltalorDeBolso
    {
        const int portaTCP = 11000;

        Socket serverSocket;
        private CTRL.ControlerCaixaApp objCaixa;
        private bool log;

        /// <summary>
        /// Raised after the reply send has been started, not after it completes, with the
        /// APIConexao passed as the event args; it runs on a socket callback thread.
        /// </summary>
        public event EventHandler ProgressUpdate;

        public bool Log
        {
            get { return log; }
            set { log = value; }
        }

        public CTRL.ControlerCaixaApp ObjCaixa
        {
            get { return objCaixa; }
        }

        /// <summary>
        /// Only its length is used: it sets the socket receive buffer size and the size of each
        /// client's own buffer.
        /// </summary>
        private byte[] buffer = new byte[8192];
        /// <summary>
        /// Receive callbacks for different clients run concurrently, so this lock lets only one
        /// command at a time reach objCaixa.Comando.
        /// </summary>
        private readonly object lockProcessamento = new object();


        /// <summary>
        /// Pending chunks of a multi-part request, keyed by the remote IP address string rather
        /// than by connection.
        /// </summary>
        private Dictionary<string, List<string>> ipPackages = new Dictionary<string, List<string>>();


        public ServidorWeltalorDeBolso()
        {
            objCaixa = new CTRL.ControlerCaixaApp();
        }

        public void Start()
        {
            // Configura o Socket e EndPoint
            serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            serverSocket.Bind(new IPEndPoint(IPAddress.Any, portaTCP));
            // The backlog holds at most one pending connection.
            serverSocket.Listen(1);
            serverSocket.ReceiveBufferSize = buffer.Length;
            serverSocket.NoDelay = true;

            // Each accept callback schedules the next accept, which keeps the loop running.
            serverSocket.BeginAccept(AppceptCallback, null);

        }

        /// <summary>
        /// The request and reply logs are named after conexao.Id and written outside the lock, so
        /// only the command itself is serialized.
        /// </summary>
        void ProcessPackage(Socket socket, string ip, string package)
        {
            APIConexao conexao = new APIConexao(ip, package);

            if (log)
            {
                BLL.Log.Append("LOG", conexao.Id + ".txt", "ip: " + conexao.Ip + "\r\n" + string.Join("\r\n", conexao.Dados));
            }

            lock (lockProcessamento)
                conexao.Resposta = objCaixa.Comando(conexao);

            if (log)
            {
                BLL.Log.Append("LOG", conexao.Id + " resp.txt", "ip: " + conexao.Ip + "\r\n" + string.Join("\r\n", conexao.Resposta));
            }

            Sendata(socket, conexao.Resposta);

            ProgressUpdate?.Invoke(this, conexao);
        }

        void AppceptCallback(IAsyncResult ar)
        {
            // A connection that fails here (reset right after the accept) is dropped; the next
            // accept is scheduled either way.
            try
            {
                Socket clientSocket = serverSocket.EndAccept(ar);
                // A separate buffer per client keeps concurrent receives from overwriting each
                // other; the tuple carries the socket and its buffer to every receive callback.
                byte[] clientBuffer = new byte[buffer.Length];
                clientSocket.BeginReceive(clientBuffer, 0, clientBuffer.Length, SocketFlags.None, ReceiveCallback, Tuple.Create(clientSocket, clientBuffer));
            }
            catch (SocketException)
            {
            }
            serverSocket.BeginAccept(AppceptCallback, null);
        }

        void ReceiveCallback(IAsyncResult ar)
        {
            var state = (Tuple<Socket, byte[]>)ar.AsyncState;
            Socket socket = state.Item1;
            byte[] socketBuffer = state.Item2;

            // If the socket is no longer connected, nothing more is done for this connection.
            if (socket.Connected)
            {
                string ip = null;
                try
                {
                    // The IP is read before EndReceive so that the catch block can still discard
                    // this address's pending chunks.
                    ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
                    // A length of zero means the peer closed the connection.
                    int packageLength = socket.EndReceive(ar);

                    if (packageLength > 0)
                    {

                        byte[] bytes = new byte[packageLength];
                        Array.Copy(socketBuffer, bytes, packageLength);

                        // The reply is encoded with the same Encoding.Default, so requests and
                        // replies use one code page.
                        string package = Encoding.Default.GetString(bytes);

                        List<string> chunks;
                        bool process = false;
                        bool receiveMore = false;

                        // The lock is needed because receive callbacks for different connections
                        // run concurrently.
                        lock (ipPackages)
                        {
                            if (ipPackages.TryGetValue(ip, out chunks))
                            {

                                chunks.Add(package);

                                // For example, a chunk "PEDIDO_V5 abc" followed by "def ANDID" is
                                // joined into "PEDIDO_V5 abcdef ANDID" and processed as one
                                // request.
                                if (package.Contains("ANDID"))
                                {
                                    package = string.Join("", chunks);
                                    ipPackages.Remove(ip);
                                    process = true;
                                }
                                else
                                {
                                    receiveMore = true;
                                }



                            }
                            else if (package.StartsWith("PEDIDO_V5") && !package.Contains("ANDID"))
                            {
                                ipPackages.Add(ip, new List<string> { package });
                                receiveMore = true;
                            }
                            else
                            {
                                // A complete PEDIDO_V5 request, or any data without that prefix,
                                // is processed as one package.
                                process = true;
                            }
                        }

                        if (receiveMore)
                        {
                            // The next receive reuses the same buffer and state. After processing,
                            // no further receive is started, so each connection carries one
                            // request.
                            socket.BeginReceive(socketBuffer, 0, socketBuffer.Length, SocketFlags.None, ReceiveCallback, state);
                        }
                        else if (process)
                        {
                            ProcessPackage(socket, ip, package);
                        }
                    }
                    else
                    {
                        // Pending chunks for this IP are dropped, so a partial request does not
                        // join data from a later connection.
                        DescartarPacotes(ip);
                    }

                }
                catch (Exception)
                {
                    DescartarPacotes(ip);
                }
            }
        }

        private void DescartarPacotes(string ip)
        {
            // ip is null when reading RemoteEndPoint failed before it was assigned.
            if (ip == null)
                return;

            lock (ipPackages)
                ipPackages.Remove(ip);
        }

        void Sendata(Socket socket, string response)
        {
            var byteResp = Encoding.Default.GetBytes(response);
            socket.BeginSend(byteResp, 0, byteResp.Length, SocketFlags.None, SendCallback, socket);
        }

        void SendCallback(IAsyncResult ar)
        {
            Socket socket = (Socket)ar.AsyncState;

            // A device that left before the reply was sent only closes its connection.
            try
            {
                socket.EndSend(ar);
                // Mono's Disconnect swaps the descriptor without a shutdown, so the device would
                // wait for the end of the reply; the shutdown ends the connection on every runtime.
                socket.Shutdown(SocketShutdown.Both);
                // Passing true lets the socket be reused after the disconnect.
                socket.BeginDisconnect(true, DisconnectCallback, socket);
            }
            catch (SocketException)
            {
                socket.Close();
            }
        }

        /// <summary>
        /// The socket is closed here only if ending the disconnect throws a SocketException.
        /// </summary>
        void DisconnectCallback(IAsyncResult ar)
        {
            try
            {
                ((Socket)ar.AsyncState).EndDisconnect(ar);
            }
            catch (SocketException)
            {
                ((Socket)ar.AsyncState).Close();
            }
        }

    }
}
