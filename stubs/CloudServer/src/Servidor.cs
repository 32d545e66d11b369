// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. HTTP plumbing: an HttpListener on 127.0.0.1, a small router and JSON answers.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace CloudServer
{
    /// <summary>
    /// An error answer; the body has the cloud's error shape {"error":{statusCode,name,message}}.
    /// </summary>
    class ErroHttp : Exception
    {
        public int Status { get; }

        public ErroHttp(int status, string mensagem) : base(mensagem)
        {
            Status = status;
        }
    }

    class Resposta
    {
        public int Status = 200;
        public string Tipo = "application/json; charset=utf-8";
        public string Corpo = string.Empty;
        /// <summary>
        /// A binary body (a file); when set it is sent instead of Corpo.
        /// </summary>
        public byte[] Bytes;

        public static Resposta Json(object obj)
        {
            return new Resposta { Corpo = obj is JToken t ? t.ToString(Formatting.None) : JsonConvert.SerializeObject(obj) };
        }

        /// <summary>
        /// 204: the query found nothing (no pending event, no last sale, unknown invoice ...).
        /// </summary>
        public static Resposta Vazia()
        {
            return new Resposta { Status = 204 };
        }

        public static Resposta Texto(string texto, string tipo)
        {
            return new Resposta { Corpo = texto ?? string.Empty, Tipo = tipo };
        }

        public static Resposta Binario(byte[] dados, string tipo)
        {
            return new Resposta { Bytes = dados, Tipo = tipo };
        }
    }

    class Requisicao
    {
        public HttpListenerRequest Http;
        public Dictionary<string, string> Rota = new Dictionary<string, string>();
        public string Corpo;
        public Conta Conta;
        public Banco Banco;

        public string Param(string nome)
        {
            return Rota[nome];
        }

        public string Query(string nome)
        {
            return Http.QueryString[nome];
        }

        public JToken Json()
        {
            if (string.IsNullOrWhiteSpace(Corpo))
                throw new ErroHttp(400, "Corpo da requisição vazio.");
            try
            {
                return JToken.Parse(Corpo);
            }
            catch (JsonException ex)
            {
                throw new ErroHttp(400, "JSON inválido: " + ex.Message);
            }
        }

        public JObject Objeto()
        {
            JObject obj = Json() as JObject;
            if (obj == null)
                throw new ErroHttp(400, "Era esperado um objeto JSON.");
            return obj;
        }

        public int Inteiro(string nome, bool obrigatorio = true)
        {
            string valor = Rota.ContainsKey(nome) ? Rota[nome] : Query(nome);
            int i;
            if (int.TryParse(valor, out i))
                return i;
            if (obrigatorio)
                throw new ErroHttp(400, $"Parâmetro {nome} ausente ou inválido.");
            return 0;
        }

        public DateTime Data(string nome)
        {
            string valor = Query(nome);
            if (string.IsNullOrEmpty(valor))
                throw new ErroHttp(400, $"Parâmetro {nome} ausente.");
            return Util.ParseData(valor);
        }

        /// <summary>
        /// The store named by the "loja" parameter (route or query), which the token must reach.
        /// </summary>
        public int Loja(string nome = "loja")
        {
            return LojaPermitida(Inteiro(nome));
        }

        public int LojaPermitida(int lojaId)
        {
            if (Banco.Loja(lojaId) == null)
                throw new ErroHttp(404, $"Loja {lojaId} não encontrada.");
            if (!Banco.LojaPermitida(Conta, lojaId))
                throw new ErroHttp(403, $"Acesso negado à loja {lojaId}.");
            return lojaId;
        }
    }

    class Rota
    {
        public string Metodo;
        public string[] Partes;
        public bool Autenticada;
        public bool Altera;
        public Func<Requisicao, Resposta> Acao;

        public bool Casa(string metodo, string[] segmentos, Dictionary<string, string> valores)
        {
            if (!string.Equals(metodo, Metodo, StringComparison.OrdinalIgnoreCase) || segmentos.Length != Partes.Length)
                return false;
            valores.Clear();
            for (int i = 0; i < Partes.Length; i++)
            {
                string p = Partes[i];
                if (p.StartsWith("{"))
                    valores[p.Trim('{', '}')] = segmentos[i];
                else if (!string.Equals(p, segmentos[i], StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
    }

    class Servidor
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<Rota> rotas = new List<Rota>();
        public readonly Banco Banco;

        public Servidor(int porta, Banco banco)
        {
            Banco = banco;
            // Loopback only; both names, since the Host header decides which prefix answers.
            listener.Prefixes.Add($"http://127.0.0.1:{porta}/");
            listener.Prefixes.Add($"http://localhost:{porta}/");
            RotasConta.Registra(this);
            RotasDados.Registra(this);
            RotasPlataforma.Registra(this);
            RotasPagamento.Registra(this);
            RotasNFCe.Registra(this);
            RotasDiversos.Registra(this);
            RotasAdmin.Registra(this);
            RotasArquivos.Registra(this);
            // The senders' generic POST /{recurso}/{metodo} goes last, after every fixed path.
            RotasDados.RegistraSenders(this);
        }

        /// <summary>
        /// Adds a route. Routes are tried in the order they were added. "altera" marks routes that
        /// change the state, which is then written to the file.
        /// </summary>
        public void Adiciona(string metodo, string caminho, bool autenticada, bool altera, Func<Requisicao, Resposta> acao)
        {
            rotas.Add(new Rota
            {
                Metodo = metodo,
                Partes = caminho.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries),
                Autenticada = autenticada,
                Altera = altera,
                Acao = acao
            });
        }

        public void Inicia()
        {
            listener.Start();
        }

        public void Para()
        {
            listener.Stop();
        }

        public async Task Executa()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    if (!listener.IsListening)
                        return;
                    continue;
                }
                Task atende = Task.Run(() => Atende(ctx));
            }
        }

        private void Atende(HttpListenerContext ctx)
        {
            Resposta resposta;
            try
            {
                resposta = Processa(ctx.Request);
            }
            catch (ErroHttp e)
            {
                resposta = Erro(e.Status, e.Message);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                resposta = Erro(500, e.Message);
            }
            try
            {
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {ctx.Request.HttpMethod} {ctx.Request.Url.PathAndQuery} -> {resposta.Status}");
                ctx.Response.StatusCode = resposta.Status;
                ctx.Response.ContentType = resposta.Tipo;
                byte[] dados = resposta.Bytes ?? Encoding.UTF8.GetBytes(resposta.Corpo ?? string.Empty);
                if (resposta.Status != 204)
                {
                    ctx.Response.ContentLength64 = dados.Length;
                    ctx.Response.OutputStream.Write(dados, 0, dados.Length);
                }
                ctx.Response.OutputStream.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }

        private static Resposta Erro(int status, string mensagem)
        {
            var corpo = new JObject
            {
                ["error"] = new JObject
                {
                    ["statusCode"] = status,
                    ["name"] = "Error",
                    ["message"] = mensagem
                }
            };
            Resposta r = Resposta.Json(corpo);
            r.Status = status;
            return r;
        }

        private Resposta Processa(HttpListenerRequest http)
        {
            string[] segmentos = http.Url.AbsolutePath.Trim('/')
                .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(Uri.UnescapeDataString).ToArray();
            var valores = new Dictionary<string, string>();
            Rota rota = rotas.FirstOrDefault(r => r.Casa(http.HttpMethod, segmentos, valores));
            if (rota == null)
                throw new ErroHttp(404, $"Caminho {http.HttpMethod} {http.Url.AbsolutePath} não existe.");

            var req = new Requisicao { Http = http, Banco = Banco, Rota = new Dictionary<string, string>(valores) };
            using (var leitor = new StreamReader(http.InputStream, Encoding.UTF8))
                req.Corpo = leitor.ReadToEnd();

            lock (Banco.trava)
            {
                if (rota.Autenticada)
                {
                    string tokenId = http.Headers["Authorization"];
                    req.Conta = Banco.ContaDoToken(tokenId);
                    if (req.Conta == null)
                        throw new ErroHttp(401, "Token de acesso inválido ou expirado.");
                }
                Resposta resposta = rota.Acao(req);
                if (rota.Altera)
                    Banco.Salva();
                return resposta;
            }
        }
    }

    static class Util
    {
        /// <summary>
        /// Dates come as ISO 8601; one without zone is taken as UTC (the cloud keeps UTC).
        /// </summary>
        public static DateTime ParseData(string texto)
        {
            DateTime d;
            if (DateTime.TryParse(texto, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out d))
                return DateTime.SpecifyKind(d, DateTimeKind.Utc);
            throw new ErroHttp(400, $"Data inválida: {texto}");
        }

        public static string Digitos(string texto)
        {
            return new string((texto ?? string.Empty).Where(char.IsDigit).ToArray());
        }
    }
}
