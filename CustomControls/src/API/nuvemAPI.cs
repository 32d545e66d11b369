using BLL;
using CustomControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace API
{
    /// <summary>
    /// Client of the cloud REST service at URL_NUVEM: JSON over HTTP, authorised by the access
    /// token of the login. An error answer is thrown as a WebException that keeps the
    /// HttpWebResponse, so callers read its StatusCode (401 makes them log in again).
    /// </summary>
    public partial class nuvemAPI
    {
        /// <summary>
        /// Base address of the cloud, ending in "/"; the settings loader (Configuracao) sets it.
        /// The senders post to URL_NUVEM + recurso + "/" + method.
        /// </summary>
        public static string URL_NUVEM = "http://127.0.0.1:5080/";

        /// <summary>
        /// Time allowed for one request, answer included.
        /// </summary>
        private const int TIMEOUT_MS = 60000;

        /// <summary>
        /// Only one login at a time refreshes the cached session.
        /// </summary>
        private static readonly SemaphoreSlim travaSessao = new SemaphoreSlim(1, 1);

        #region HTTP

        internal static string url(string caminho)
        {
            return URL_NUVEM.TrimEnd('/') + "/" + caminho.TrimStart('/');
        }

        internal static string q(object valor)
        {
            return Uri.EscapeDataString(Convert.ToString(valor, CultureInfo.InvariantCulture) ?? string.Empty);
        }

        /// <summary>
        /// The cloud keeps UTC: local and unspecified times are converted (MinValue and MaxValue
        /// stay as they are).
        /// </summary>
        private static string data(DateTime d)
        {
            DateTime utc = d.Kind == DateTimeKind.Utc || d == DateTime.MinValue || d == DateTime.MaxValue
                ? DateTime.SpecifyKind(d, DateTimeKind.Utc)
                : d.ToUniversalTime();
            return q(utc.ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'", CultureInfo.InvariantCulture));
        }

        private static string json(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Status code of an error answer, or 0 when the request got no answer.
        /// </summary>
        internal static HttpStatusCode status(WebException ex)
        {
            return (ex.Response as HttpWebResponse)?.StatusCode ?? 0;
        }

        /// <summary>
        /// One request; returns the body of the answer, or null for 204 (nothing found). An error
        /// answer becomes a WebException with the cloud's message and the original response.
        /// </summary>
        internal static async Task<string> requisicao(string metodo, string endereco, string corpo, Token token)
        {
            HttpWebRequest req = WebRequest.CreateHttp(endereco);
            req.Method = metodo;
            req.Accept = "application/json";
            if (token != null)
                req.Headers[HttpRequestHeader.Authorization] = token.id;
            try
            {
                if (corpo != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(corpo);
                    req.ContentType = "application/json; charset=utf-8";
                    req.ContentLength = bytes.Length;
                    using (Stream s = await req.GetRequestStreamAsync().ConfigureAwait(false))
                        await s.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
                }
                Task<WebResponse> resposta = req.GetResponseAsync();
                if (await Task.WhenAny(resposta, Task.Delay(TIMEOUT_MS)).ConfigureAwait(false) != resposta)
                {
                    req.Abort();
                    resposta.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                    throw new WebException($"A nuvem não respondeu em {TIMEOUT_MS / 1000} s ({metodo} {endereco}).", WebExceptionStatus.Timeout);
                }
                using (HttpWebResponse res = (HttpWebResponse)await resposta.ConfigureAwait(false))
                {
                    if (res.StatusCode == HttpStatusCode.NoContent)
                        return null;
                    using (StreamReader leitor = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                        return await leitor.ReadToEndAsync().ConfigureAwait(false);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse res)
            {
                throw new WebException($"Nuvem: {(int)res.StatusCode} {mensagemErro(res)} ({metodo} {endereco})", ex, ex.Status, ex.Response);
            }
        }

        /// <summary>
        /// The message of an error body {"error":{statusCode,name,message}}, or the status text.
        /// </summary>
        private static string mensagemErro(HttpWebResponse res)
        {
            try
            {
                using (StreamReader leitor = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                {
                    string texto = leitor.ReadToEnd();
                    ErrorDetails detalhes = JsonConvert.DeserializeObject<ErrorDetails>(texto);
                    if (detalhes?.error?.message != null)
                        return detalhes.error.message;
                    return string.IsNullOrWhiteSpace(texto) ? res.StatusDescription : texto;
                }
            }
            catch (Exception)
            {
                return res.StatusDescription;
            }
        }

        internal static async Task<T> get<T>(string caminho, Token token)
        {
            string texto = await requisicao("GET", url(caminho), null, token).ConfigureAwait(false);
            return texto == null ? default(T) : JsonConvert.DeserializeObject<T>(texto);
        }

        internal static async Task<T> envia<T>(string metodo, string caminho, object corpo, Token token)
        {
            string texto = await requisicao(metodo, url(caminho), corpo is string s ? s : json(corpo), token).ConfigureAwait(false);
            return texto == null ? default(T) : JsonConvert.DeserializeObject<T>(texto);
        }

        private static async Task<DataTable> getTabela(string caminho, Token token)
        {
            return tabela(await requisicao("GET", url(caminho), null, token).ConfigureAwait(false));
        }

        /// <summary>
        /// Posts the JSON of one record to a full address (URL_NUVEM + recurso + "/" + method) and
        /// returns the answer as it came ({"id": n} with the record's cloud id).
        /// </summary>
        public async Task<string> post(string url, string json, Token token)
        {
            return await requisicao("POST", url, json, token).ConfigureAwait(false) ?? string.Empty;
        }

        #endregion

        #region JSON array → DataTable

        /// <summary>
        /// The rows of a JSON array as a DataTable, one column per field. A column's type fits all
        /// its values: Int32 (Int64 when a value needs it), Decimal when any value has a fraction,
        /// Boolean, DateTime (UTC), otherwise String (objects and arrays as their JSON). Nulls are
        /// DBNull. An empty array gives a table with no columns.
        /// </summary>
        internal static DataTable tabela(string texto)
        {
            DataTable dt = new DataTable();
            if (string.IsNullOrWhiteSpace(texto))
                return dt;
            JArray linhas;
            using (JsonTextReader leitor = new JsonTextReader(new StringReader(texto)) { FloatParseHandling = FloatParseHandling.Decimal, DateParseHandling = DateParseHandling.DateTime })
                linhas = JArray.Load(leitor);

            Dictionary<string, Type> tipos = new Dictionary<string, Type>();
            List<string> colunas = new List<string>();
            foreach (JObject linha in linhas.OfType<JObject>())
            {
                foreach (JProperty p in linha.Properties())
                {
                    Type t = tipoDe(p.Value);
                    if (!tipos.ContainsKey(p.Name))
                    {
                        colunas.Add(p.Name);
                        tipos[p.Name] = t;
                    }
                    else
                        tipos[p.Name] = unir(tipos[p.Name], t);
                }
            }
            foreach (string c in colunas)
                dt.Columns.Add(c, tipos[c] ?? typeof(string));

            foreach (JObject linha in linhas.OfType<JObject>())
            {
                DataRow row = dt.NewRow();
                foreach (JProperty p in linha.Properties())
                    row[p.Name] = valor(p.Value, dt.Columns[p.Name].DataType);
                dt.Rows.Add(row);
            }
            return dt;
        }

        private static Type tipoDe(JToken v)
        {
            switch (v.Type)
            {
                case JTokenType.Integer:
                    long l;
                    return long.TryParse(v.ToString(Formatting.None), out l) && l >= int.MinValue && l <= int.MaxValue ? typeof(int) : typeof(long);
                case JTokenType.Float:
                    return typeof(decimal);
                case JTokenType.Boolean:
                    return typeof(bool);
                case JTokenType.Date:
                    return typeof(DateTime);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return typeof(string);
            }
        }

        private static Type unir(Type a, Type b)
        {
            if (a == null)
                return b;
            if (b == null || a == b)
                return a;
            Type[] numeros = { typeof(int), typeof(long), typeof(decimal) };
            if (numeros.Contains(a) && numeros.Contains(b))
                return Array.IndexOf(numeros, a) > Array.IndexOf(numeros, b) ? a : b;
            return typeof(string);
        }

        private static object valor(JToken v, Type tipo)
        {
            if (v.Type == JTokenType.Null || v.Type == JTokenType.Undefined)
                return DBNull.Value;
            if (tipo == typeof(string))
            {
                switch (v.Type)
                {
                    case JTokenType.String:
                        return (string)v;
                    case JTokenType.Date:
                        return ((DateTime)v).ToString("o", CultureInfo.InvariantCulture);
                    case JTokenType.Object:
                    case JTokenType.Array:
                        return v.ToString(Formatting.None);
                    default:
                        return Convert.ToString(((JValue)v).Value, CultureInfo.InvariantCulture);
                }
            }
            return Convert.ChangeType(((JValue)v).Value, tipo, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Sessão

        /// <summary>
        /// Logs in with the cloud account's e-mail and password. A wrong pair answers 401.
        /// </summary>
        public async Task<Token> Login(string email, string senha)
        {
            return await envia<Token>("POST", "login", new { email = email, senha = senha }, null).ConfigureAwait(false);
        }

        private static Task<Loja> getLoja(Token token)
        {
            return get<Loja>("loja", token);
        }

        /// <summary>
        /// This PC's device of the store, by machine name; the cloud registers it on first use.
        /// </summary>
        private static Task<Equipamento> getEquipamento(Token token)
        {
            return envia<Equipamento>("POST", "equipamentos", new { nome = Environment.MachineName }, token);
        }

        /// <summary>
        /// The session kept in Configuracao.nuvemDados, checked against the cloud: while its token
        /// is still accepted only the store is reloaded; otherwise it logs in again with
        /// Configuracao.nuvemEmail/nuvemSenha and reloads store and device. The Token object is
        /// kept and its fields renewed, so whoever holds it sees the new token. Wrong credentials
        /// throw the login's 401.
        /// </summary>
        public async Task<nuvemDados> VerificaDadosCache()
        {
            await travaSessao.WaitAsync().ConfigureAwait(false);
            try
            {
                nuvemDados dados = Configuracao.nuvemDados;
                if (dados != null && dados.Token != null && !string.IsNullOrEmpty(dados.Token.id) && dados.Equipamento != null)
                {
                    try
                    {
                        dados.Loja = await getLoja(dados.Token).ConfigureAwait(false);
                        return dados;
                    }
                    catch (WebException ex) when (status(ex) == HttpStatusCode.Unauthorized)
                    {
                        // token expired: log in again below
                    }
                }

                Token token = await Login(Configuracao.nuvemEmail, Configuracao.nuvemSenha).ConfigureAwait(false);
                Loja loja = await getLoja(token).ConfigureAwait(false);
                Equipamento equipamento = await getEquipamento(token).ConfigureAwait(false);

                if (Configuracao.nuvemDados == null)
                    Configuracao.nuvemDados = new nuvemDados();
                dados = Configuracao.nuvemDados;
                if (dados.Token == null)
                    dados.Token = token;
                else
                {
                    dados.Token.id = token.id;
                    dados.Token.ttl = token.ttl;
                    dados.Token.created = token.created;
                    dados.Token.userId = token.userId;
                }
                dados.Loja = loja;
                dados.Equipamento = equipamento;
                return dados;
            }
            finally
            {
                travaSessao.Release();
            }
        }

        /// <summary>
        /// For the calls that are given no token: runs with the cached session (logging in when
        /// there is none) and, when the cloud refuses the token (401), once more after a new login.
        /// </summary>
        internal static async Task<T> comSessao<T>(Func<nuvemDados, Task<T>> acao)
        {
            nuvemDados dados = Configuracao.nuvemDados;
            if (dados == null || dados.Token == null || string.IsNullOrEmpty(dados.Token.id) || dados.Loja == null || dados.Equipamento == null)
                dados = await new nuvemAPI().VerificaDadosCache().ConfigureAwait(false);
            try
            {
                return await acao(dados).ConfigureAwait(false);
            }
            catch (WebException ex) when (status(ex) == HttpStatusCode.Unauthorized)
            {
                dados = await new nuvemAPI().VerificaDadosCache().ConfigureAwait(false);
                return await acao(dados).ConfigureAwait(false);
            }
        }

        #endregion
    }
}
