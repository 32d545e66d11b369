using System;
using System.IO;
using System.Net;
using System.Text;
using BLL;
using Newtonsoft.Json;

namespace CustomControls
{
    /// <summary>
    /// Client of the licence server: posts the BLL.Request of this PC as JSON to the licence URL
    /// and reads back a RespostaLicenca. Anything other than a granted answer is an exception.
    /// </summary>
    internal static class LicencaCliente
    {
        private const int TIMEOUT_MS = 10000;

        /// <summary>
        /// Answer of the licence server: the connection data (with admin_user and return_code) and
        /// the licence end date.
        /// </summary>
        private class RespostaLicenca
        {
            public Connection connection { get; set; }
            public DateTime data_termino { get; set; }
        }

        /// <summary>
        /// Returns the licence end date and the server's connection answer; throws when the
        /// server refuses (HTTP error or return_code other than 0) or cannot be reached.
        /// </summary>
        public static DateTime Consultar(string url, Request pedido, out Connection resposta)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/json; charset=utf-8";
            req.Timeout = TIMEOUT_MS;
            req.ReadWriteTimeout = TIMEOUT_MS;
            byte[] corpo = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(pedido));
            req.ContentLength = corpo.Length;

            string json;
            try
            {
                using (Stream s = req.GetRequestStream())
                    s.Write(corpo, 0, corpo.Length);
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                    json = ler(resp);
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                HttpWebResponse erro = (HttpWebResponse)ex.Response;
                throw new Exception(string.Format("Licença recusada pelo servidor ({0} {1}): {2}",
                    (int)erro.StatusCode, erro.StatusDescription, ler(erro)), ex);
            }

            RespostaLicenca r = JsonConvert.DeserializeObject<RespostaLicenca>(json);
            if (r == null || r.connection == null || r.connection.admin_user == null)
                throw new Exception("Resposta do servidor de licenças inválida.");
            if (r.connection.return_code != 0)
                throw new Exception("Licença recusada: " + r.connection.msg);
            resposta = r.connection;
            return r.data_termino;
        }

        private static string ler(HttpWebResponse resp)
        {
            using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                return sr.ReadToEnd();
        }
    }
}
