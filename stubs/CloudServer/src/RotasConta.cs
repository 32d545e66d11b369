// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. Login, the store of the token, device registration and the store's open status.
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace CloudServer
{
    static class RotasConta
    {
        public static void Registra(Servidor s)
        {
            s.Adiciona("POST", "/login", false, true, Login);
            s.Adiciona("GET", "/loja", true, false, Loja);
            s.Adiciona("POST", "/equipamentos", true, true, Equipamento);
            s.Adiciona("GET", "/lojas/{loja}/status", true, false, Status);
            s.Adiciona("PUT", "/lojas/{loja}/status", true, true, MudaStatus);
            s.Adiciona("GET", "/lojas/{loja}/darkKitchens", true, false, DarkKitchens);
        }

        public static string NovoSegredo(int bytes)
        {
            var dados = new byte[bytes];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(dados);
            return string.Concat(dados.Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// POST /login {email, senha}: a new token for a matching account, 401 otherwise.
        /// </summary>
        static Resposta Login(Requisicao req)
        {
            JObject corpo = req.Objeto();
            string email = Banco.Texto(corpo["email"]);
            string senha = Banco.Texto(corpo["senha"]);
            Conta conta = req.Banco.estado.contas.FirstOrDefault(c => string.Equals(c.email, email, StringComparison.OrdinalIgnoreCase));
            if (conta == null || string.IsNullOrEmpty(senha) || conta.senha != senha)
                throw new ErroHttp(401, "Usuário ou senha inválidos.");
            var token = new TokenAcesso
            {
                id = NovoSegredo(32),
                ttl = conta.ttl > 0 ? conta.ttl : Banco.TTL_PADRAO,
                created = Banco.Agora,
                userId = conta.userId
            };
            // Expired tokens are dropped as new ones are handed out.
            req.Banco.estado.tokens.RemoveAll(t => !t.Valido(Banco.Agora));
            req.Banco.estado.tokens.Add(token);
            return Resposta.Json(token);
        }

        /// <summary>
        /// GET /loja: the store of the token's account.
        /// </summary>
        static Resposta Loja(Requisicao req)
        {
            JObject loja = req.Banco.Loja(req.Conta.lojaId);
            if (loja == null)
                throw new ErroHttp(404, "A conta não tem loja.");
            return Resposta.Json(loja);
        }

        /// <summary>
        /// POST /equipamentos {nome}: the store's device with that name, registered on first use.
        /// A newly registered device gets a pending event so it pulls the whole menu.
        /// </summary>
        static Resposta Equipamento(Requisicao req)
        {
            string nome = Banco.Texto(req.Objeto()["nome"]);
            if (string.IsNullOrWhiteSpace(nome))
                throw new ErroHttp(400, "Nome do equipamento obrigatório.");
            int lojaId = req.Conta.lojaId;
            JObject eq = req.Banco.Colecao("Equipamento")
                .FirstOrDefault(e => Banco.Inteiro(e["lojaId"]) == lojaId && string.Equals(Banco.Texto(e["nome"]), nome, StringComparison.OrdinalIgnoreCase));
            if (eq == null)
            {
                eq = req.Banco.Insere("Equipamento", new JObject { ["lojaId"] = lojaId, ["nome"] = nome });
                req.Banco.NovoEvento(lojaId, Banco.Inteiro(eq["id"]));
            }
            return Resposta.Json(eq);
        }

        public static JObject StatusLoja(Banco banco, int lojaId)
        {
            JObject st = banco.Colecao("Loja_status").FirstOrDefault(x => Banco.Inteiro(x["lojaId"]) == lojaId);
            if (st == null)
                return new JObject { ["aberto"] = false, ["inicio"] = DateTime.MinValue, ["fim"] = DateTime.MinValue, ["motivo"] = "Loja fechada" };
            return new JObject { ["aberto"] = st["aberto"], ["inicio"] = st["inicio"], ["fim"] = st["fim"], ["motivo"] = st["motivo"] };
        }

        /// <summary>
        /// GET /lojas/{loja}/status: open or closed, since when and why (BLL.Status).
        /// </summary>
        static Resposta Status(Requisicao req)
        {
            return Resposta.Json(StatusLoja(req.Banco, req.Loja()));
        }

        /// <summary>
        /// PUT /lojas/{loja}/status {aberto}: opens or closes the store for the ordering app.
        /// </summary>
        static Resposta MudaStatus(Requisicao req)
        {
            int lojaId = req.Loja();
            JToken aberto = req.Objeto()["aberto"];
            if (aberto == null || aberto.Type != JTokenType.Boolean)
                throw new ErroHttp(400, "Campo aberto (booleano) obrigatório.");
            var lista = req.Banco.Colecao("Loja_status");
            JObject st = lista.FirstOrDefault(x => Banco.Inteiro(x["lojaId"]) == lojaId);
            if (st == null)
                st = req.Banco.Insere("Loja_status", new JObject { ["lojaId"] = lojaId });
            st["aberto"] = (bool)aberto;
            st["inicio"] = Banco.Agora;
            st["fim"] = DateTime.MinValue;
            st["motivo"] = (bool)aberto ? "Aberta pelo PDV" : "Fechada pelo PDV";
            st["updatedAt"] = Banco.Agora;
            return Resposta.Json(StatusLoja(req.Banco, lojaId));
        }

        /// <summary>
        /// GET /lojas/{loja}/darkKitchens: the store's dark-kitchen links, each with its store.
        /// </summary>
        static Resposta DarkKitchens(Requisicao req)
        {
            int lojaId = req.Loja();
            var lista = new JArray();
            foreach (JObject link in req.Banco.Colecao("Loja_dark_kitchen").Where(d => Banco.Inteiro(d["lojaId"]) == lojaId))
            {
                JObject item = (JObject)link.DeepClone();
                item["darkKitchen"] = req.Banco.Loja(Banco.Inteiro(link["lojaDarkKitchenId"]))?.DeepClone();
                lista.Add(item);
            }
            return Resposta.Json(lista);
        }
    }
}
