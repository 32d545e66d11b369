/*
 * Wraps one incoming request as event data, built in one of two ways. From an HttpListenerRequest,
 * the body text becomes Comando and the URL path is the only entry of Dados. From a raw command
 * string, the text is split on '|' into Dados and Id is taken from the last field. Handlers can
 * then set Bloqueado and Resposta on the shared instance.
 */
using System;
using System.Net;
using System.IO;

namespace BLL
{
    public class APIConexao : EventArgs
    {
        const string ANDID = "ANDID";
        bool bloqueado;

        string ip;
        string id;
        string comando;
        string[] dados;
        string resposta;
        HttpListenerRequest request;

        public APIConexao(HttpListenerRequest request)
        {
            this.request = request;

            id = string.Empty;
            ip = request.RemoteEndPoint.Address.ToString();
            dados = new string[] { request.Url.LocalPath };

            // The body is read to the end here and both streams are disposed, so the request body
            // is consumed once, during construction.
            using (Stream body = request.InputStream)
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(body, request.ContentEncoding))
                {
                    comando = reader.ReadToEnd();
                }
            }
        }

        public APIConexao(string ip, string comando)
        {
            this.ip = ip;
            this.comando = comando;

            // A command with no '|' gives a one-element array, and getID then returns empty.
            dados    = comando.Split('|');
            id       = getID();
        }

        public string Ip
        {
            get { return ip; }
        }

        public string Id
        {
            get { return id; }
        }

        public string Comando
        {
            get { return comando; }
        }

        public string[] Dados
        {
            get { return dados; }
        }

        public bool Bloqueado
        {
            get { return bloqueado; }
            set { bloqueado = value; }
        }

        public string Resposta
        {
            get { return resposta; }
            set { resposta = value; }
        }

        public HttpListenerRequest Request
        {
            get { return request; }
            set { request = value; }
        }

        private string getID()
        {
            // The last field must be longer than 5 characters and start with ANDID:
            // "PING|x|ANDID42" yields "ANDID42", but a bare "ANDID" of length 5 yields empty.
            if (dados.Length > 1 && dados[dados.Length - 1].Length > 5 && dados[dados.Length - 1].Substring(0, 5) == ANDID)
                return dados[dados.Length - 1];
            else
                return string.Empty;
        }
    }
}
