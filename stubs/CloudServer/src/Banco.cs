// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. It keeps the cloud's data in memory (and in a JSON file when one is given) so that
// the product's cloud client (API.nuvemAPI / API.APIWeltalor) can run against this machine.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CloudServer
{
    /// <summary>
    /// An account that can log in; each account owns one store (loja).
    /// </summary>
    class Conta
    {
        public int userId { get; set; }
        public string email { get; set; }
        public string senha { get; set; }
        /// <summary>
        /// Lifetime in seconds of the tokens this account gets at login.
        /// </summary>
        public int ttl { get; set; }
        public int lojaId { get; set; }
    }

    /// <summary>
    /// An access token handed out by POST /login (the BLL.Token shape).
    /// </summary>
    class TokenAcesso
    {
        public string id { get; set; }
        public int ttl { get; set; }
        public DateTime created { get; set; }
        public int userId { get; set; }

        public bool Valido(DateTime agora)
        {
            return created.AddSeconds(ttl) > agora;
        }
    }

    class Estado
    {
        public List<Conta> contas = new List<Conta>();
        public List<TokenAcesso> tokens = new List<TokenAcesso>();
        /// <summary>
        /// Every other record, by model name (Loja, Equipamento, Produto, Movimentos, Evento ...).
        /// </summary>
        public Dictionary<string, List<JObject>> colecoes = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The stand-in's whole state. Callers hold <see cref="trava"/> while they read or change it.
    /// </summary>
    class Banco
    {
        public const int TTL_PADRAO = 1209600;

        private readonly string arquivo;
        public readonly object trava = new object();
        public Estado estado = new Estado();

        public Banco(string arquivo)
        {
            this.arquivo = arquivo;
            if (!string.IsNullOrEmpty(arquivo) && File.Exists(arquivo))
            {
                JsonConvert.PopulateObject(File.ReadAllText(arquivo), estado);
            }
        }

        public static DateTime Agora
        {
            get { return DateTime.UtcNow; }
        }

        /// <summary>
        /// Writes the state to the file given at start, through a temporary file so a crash never
        /// leaves half a file.
        /// </summary>
        public void Salva()
        {
            if (string.IsNullOrEmpty(arquivo))
                return;
            string tmp = arquivo + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(estado, Formatting.Indented));
            if (File.Exists(arquivo))
                File.Delete(arquivo);
            File.Move(tmp, arquivo);
        }

        /// <summary>
        /// A model is found by its name or by its REST plural (name + "s"), either way round and
        /// ignoring case, so the records a PDV posts to /Parceiros/save are the ones a pull of
        /// "Parceiro" reads. An unknown name starts an empty collection.
        /// </summary>
        public List<JObject> Colecao(string nome)
        {
            List<JObject> lista;
            if (estado.colecoes.TryGetValue(nome, out lista))
                return lista;
            if (estado.colecoes.TryGetValue(nome + "s", out lista))
                return lista;
            if (nome.Length > 1 && nome.EndsWith("s", StringComparison.OrdinalIgnoreCase) && estado.colecoes.TryGetValue(nome.Substring(0, nome.Length - 1), out lista))
                return lista;
            lista = new List<JObject>();
            estado.colecoes[nome] = lista;
            return lista;
        }

        public static int ProximoId(List<JObject> lista)
        {
            int max = 0;
            foreach (JObject r in lista)
            {
                int id;
                if (r["id"] != null && int.TryParse(r["id"].ToString(), out id) && id > max)
                    max = id;
            }
            return max + 1;
        }

        /// <summary>
        /// Adds a record with the next integer id (unless it carries one) and both time stamps.
        /// </summary>
        public JObject Insere(string colecao, JObject registro)
        {
            List<JObject> lista = Colecao(colecao);
            if (Vazio(registro["id"]))
                registro["id"] = ProximoId(lista);
            DateTime agora = Agora;
            registro["createdAt"] = agora;
            registro["updatedAt"] = agora;
            lista.Add(registro);
            return registro;
        }

        public static bool Vazio(JToken t)
        {
            return t == null || t.Type == JTokenType.Null || t.Type == JTokenType.Undefined || (t.Type == JTokenType.String && string.IsNullOrEmpty((string)t));
        }

        public static string Texto(JToken t)
        {
            return Vazio(t) ? null : (t.Type == JTokenType.String ? (string)t : t.ToString(Formatting.None));
        }

        public static int Inteiro(JToken t)
        {
            int i;
            return !Vazio(t) && int.TryParse(Texto(t), out i) ? i : 0;
        }

        public static decimal Decimal(JToken t)
        {
            if (Vazio(t))
                return 0m;
            if (t.Type == JTokenType.Float || t.Type == JTokenType.Integer)
                return t.Value<decimal>();
            decimal d;
            decimal.TryParse(Texto(t), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d);
            return d;
        }

        public static DateTime Data(JToken t)
        {
            if (Vazio(t))
                return DateTime.MinValue;
            if (t.Type == JTokenType.Date)
                return ((DateTime)t).ToUniversalTime();
            return Util.ParseData(Texto(t));
        }

        public static bool Booleano(JToken t)
        {
            if (Vazio(t))
                return false;
            if (t.Type == JTokenType.Boolean)
                return (bool)t;
            string s = Texto(t).ToLowerInvariant();
            return s == "1" || s == "true";
        }

        public static bool MesmoId(JToken t, string id)
        {
            return !Vazio(t) && string.Equals(Texto(t), id, StringComparison.OrdinalIgnoreCase);
        }

        // ---- stores, accounts and tokens -------------------------------------------------------

        public JObject Loja(int id)
        {
            return Colecao("Loja").FirstOrDefault(l => Inteiro(l["id"]) == id);
        }

        public Conta ContaDoToken(string tokenId)
        {
            if (string.IsNullOrEmpty(tokenId))
                return null;
            TokenAcesso token = estado.tokens.FirstOrDefault(t => t.id == tokenId);
            if (token == null || !token.Valido(Agora))
                return null;
            return estado.contas.FirstOrDefault(c => c.userId == token.userId);
        }

        /// <summary>
        /// An account reaches its own store and the dark kitchens linked to it.
        /// </summary>
        public bool LojaPermitida(Conta conta, int lojaId)
        {
            if (conta.lojaId == lojaId)
                return true;
            return Colecao("Loja_dark_kitchen").Any(d => Inteiro(d["lojaId"]) == conta.lojaId && Inteiro(d["lojaDarkKitchenId"]) == lojaId);
        }

        // ---- menu change events ----------------------------------------------------------------

        /// <summary>
        /// A change of a store's data leaves one pending event for each of its devices; the
        /// device pulls everything changed up to the event's createdAt and then marks it complete.
        /// </summary>
        public void NovoEvento(int lojaId)
        {
            foreach (JObject eq in Colecao("Equipamento").Where(e => Inteiro(e["lojaId"]) == lojaId).ToList())
                NovoEvento(lojaId, Inteiro(eq["id"]));
        }

        public JObject NovoEvento(int lojaId, int equipamentoId)
        {
            return Insere("Evento", new JObject
            {
                ["lojaId"] = lojaId,
                ["equipamentoId"] = equipamentoId,
                ["completo"] = false
            });
        }
    }
}
