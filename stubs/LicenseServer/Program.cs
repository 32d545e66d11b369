// Stand-in for the licence server, which is not available here. It is NOT the real server:
// it listens on 127.0.0.1 and refuses every licence request with HTTP 403, so the programs
// keep running without licensed rights and their own licence checks stay in force.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LicenseServer
{
    static class Program
    {
        const string MENSAGEM = "Licença recusada: servidor de licenças substituto, nenhuma licença é concedida.";

        /// <summary>
        /// Usage: LicenseServer.exe [prefix], default http://127.0.0.1:5081/ (URL_LICENCA of
        /// Weltalor.ini).
        /// </summary>
        static void Main(string[] args)
        {
            string prefixo = args.Length > 0 ? args[0] : "http://127.0.0.1:5081/";
            if (!prefixo.EndsWith("/"))
                prefixo += "/";

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefixo);
            listener.Start();
            Console.WriteLine("Licence server stand-in listening on " + prefixo + " (refuses every request)");

            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    // The request body is read and discarded; the answer never depends on it.
                    using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        sr.ReadToEnd();
                    Console.WriteLine(DateTime.Now.ToString("s") + " " + ctx.Request.HttpMethod + " " + ctx.Request.Url + " -> 403");

                    byte[] corpo = Encoding.UTF8.GetBytes(MENSAGEM);
                    ctx.Response.StatusCode = 403;
                    ctx.Response.StatusDescription = "Forbidden";
                    ctx.Response.ContentType = "text/plain; charset=utf-8";
                    ctx.Response.ContentLength64 = corpo.Length;
                    ctx.Response.OutputStream.Write(corpo, 0, corpo.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    ctx.Response.Close();
                }
            }
        }
    }
}
