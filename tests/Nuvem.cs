using System;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Tests
{
    /// <summary>
    /// The admin calls of the cloud stand-in (stubs/CloudServer, started by .ci/run on 5080):
    /// what a test puts into the cloud.
    /// </summary>
    public static class Nuvem
    {
        public const string URL = "http://127.0.0.1:5080/";

        public static JToken Admin(string caminho, object corpo)
        {
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JToken.Parse(wc.UploadString(URL + caminho, JToken.FromObject(corpo).ToString()));
            }
        }

        public static JToken Get(string caminho)
        {
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
                return JToken.Parse(wc.DownloadString(URL + caminho));
        }

        /// <summary>
        /// A new cloud account with its store; the settings point the program at it.
        /// </summary>
        public static int NovaConta(string email, string senha)
        {
            var r = Admin("admin/contas", new { email, senha, loja = new { nome_fantasia = "LOJA " + email, cnpj = "11222333000181", cidade = "São Paulo" } });
            global::CustomControls.Configuracao.nuvemEmail = email;
            global::CustomControls.Configuracao.nuvemSenha = senha;
            global::CustomControls.Configuracao.nuvemDados = null;
            return (int)r["lojaId"];
        }

        public static string Email(string prefixo)
        {
            return prefixo + Guid.NewGuid().ToString("N").Substring(0, 8) + "@teste";
        }
    }
}
