// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. The store's files (product photos): the owner uploads them on the cloud's site and
// the products carry their public address (fotoUrl), from which the PDV downloads them.
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace CloudServer
{
    static class RotasArquivos
    {
        public static void Registra(Servidor s)
        {
            s.Adiciona("POST", "/admin/arquivos", false, true, Grava);
            // A public address, as the cloud's file storage gives: no token.
            s.Adiciona("GET", "/arquivos/{nome}", false, false, Le);
        }

        /// <summary>
        /// POST /admin/arquivos {nome, tipo, conteudo (base64)}: keeps the file (replacing one of
        /// the same name) and answers its public address {nome, url}.
        /// </summary>
        static Resposta Grava(Requisicao req)
        {
            JObject corpo = req.Objeto();
            string nome = Banco.Texto(corpo["nome"]);
            if (string.IsNullOrWhiteSpace(nome) || nome.IndexOfAny(new[] { '/', '\\' }) >= 0)
                throw new ErroHttp(400, "Nome do arquivo obrigatório, sem barras.");
            byte[] dados;
            try
            {
                dados = Convert.FromBase64String(Banco.Texto(corpo["conteudo"]) ?? string.Empty);
            }
            catch (FormatException)
            {
                throw new ErroHttp(400, "conteudo deve estar em base64.");
            }
            var lista = req.Banco.Colecao("Arquivo");
            lista.RemoveAll(a => string.Equals(Banco.Texto(a["nome"]), nome, StringComparison.Ordinal));
            req.Banco.Insere("Arquivo", new JObject
            {
                ["nome"] = nome,
                ["tipo"] = Banco.Texto(corpo["tipo"]) ?? "application/octet-stream",
                ["conteudo"] = Convert.ToBase64String(dados)
            });
            string url = req.Http.Url.GetLeftPart(UriPartial.Authority) + "/arquivos/" + Uri.EscapeDataString(nome);
            return Resposta.Json(new JObject { ["nome"] = nome, ["url"] = url });
        }

        /// <summary>
        /// GET /arquivos/{nome}: the file's bytes, 404 when there is none of that name.
        /// </summary>
        static Resposta Le(Requisicao req)
        {
            string nome = req.Param("nome");
            JObject a = req.Banco.Colecao("Arquivo").FirstOrDefault(x => string.Equals(Banco.Texto(x["nome"]), nome, StringComparison.Ordinal));
            if (a == null)
                throw new ErroHttp(404, $"Arquivo {nome} não encontrado.");
            return Resposta.Binario(Convert.FromBase64String(Banco.Texto(a["conteudo"])), Banco.Texto(a["tipo"]));
        }
    }
}
