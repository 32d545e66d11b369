// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. Admin calls with which a test or a try sets up the cloud side (accounts, the
// store's menu and other data) and reads back what the PDV sent. They exist only in the stand-in.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CloudServer
{
    static class RotasAdmin
    {
        public static void Registra(Servidor s)
        {
            s.Adiciona("POST", "/admin/contas", false, true, Conta);
            s.Adiciona("POST", "/admin/dados/{modelo}", false, true, Grava);
            s.Adiciona("DELETE", "/admin/dados/{modelo}/{id}", false, true, Apaga);
            s.Adiciona("GET", "/admin/dados/{modelo}", false, false, Le);
        }

        /// <summary>
        /// POST /admin/contas {email, senha, ttl, loja: {...}}: an account and its store.
        /// </summary>
        static Resposta Conta(Requisicao req)
        {
            JObject corpo = req.Objeto();
            string email = Banco.Texto(corpo["email"]);
            string senha = Banco.Texto(corpo["senha"]);
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(senha))
                throw new ErroHttp(400, "email e senha obrigatórios.");
            Estado estado = req.Banco.estado;
            if (estado.contas.Any(c => string.Equals(c.email, email, StringComparison.OrdinalIgnoreCase)))
                throw new ErroHttp(409, $"Conta {email} já existe.");
            JObject loja = corpo["loja"] as JObject ?? new JObject();
            if (!Banco.Vazio(loja["id"]) && req.Banco.Loja(Banco.Inteiro(loja["id"])) != null)
                throw new ErroHttp(409, $"Loja {loja["id"]} já existe.");
            if (loja["ativo"] == null)
                loja["ativo"] = true;
            loja = req.Banco.Insere("Loja", (JObject)loja.DeepClone());
            var conta = new Conta
            {
                userId = estado.contas.Count == 0 ? 1 : estado.contas.Max(c => c.userId) + 1,
                email = email,
                senha = senha,
                ttl = Banco.Inteiro(corpo["ttl"]),
                lojaId = Banco.Inteiro(loja["id"])
            };
            estado.contas.Add(conta);
            return Resposta.Json(new JObject { ["userId"] = conta.userId, ["lojaId"] = conta.lojaId, ["loja"] = loja.DeepClone() });
        }

        /// <summary>
        /// POST /admin/dados/{modelo} (one record or a list): adds or, by id, updates the records
        /// of a model, as the store's owner does on the cloud's site. Records with a lojaId belong
        /// to that store, whose devices then get a pending event; records without one are the
        /// cloud's own tables (Ncm, Cep).
        /// </summary>
        static Resposta Grava(Requisicao req)
        {
            string modelo = req.Param("modelo");
            JToken json = req.Json();
            IEnumerable<JObject> registros = json is JArray a ? a.OfType<JObject>().ToList() : new List<JObject> { json as JObject ?? throw new ErroHttp(400, "Era esperado um objeto ou lista.") };
            var lista = req.Banco.Colecao(modelo);
            var lojas = new HashSet<int>();
            var gravados = new JArray();
            foreach (JObject r in registros)
            {
                if (!Banco.Vazio(r["lojaId"]))
                {
                    int lojaId = Banco.Inteiro(r["lojaId"]);
                    if (req.Banco.Loja(lojaId) == null)
                        throw new ErroHttp(400, $"lojaId {lojaId} não existe.");
                    lojas.Add(lojaId);
                }
                string id = Banco.Texto(r["id"]);
                JObject atual = id == null ? null : lista.FirstOrDefault(x => Banco.MesmoId(x["id"], id));
                if (atual != null)
                {
                    r.Remove("createdAt");
                    atual.Merge(r, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
                    atual["updatedAt"] = Banco.Agora;
                    gravados.Add(atual.DeepClone());
                }
                else
                    gravados.Add(req.Banco.Insere(modelo, (JObject)r.DeepClone()).DeepClone());
            }
            foreach (int lojaId in lojas)
                req.Banco.NovoEvento(lojaId);
            return Resposta.Json(gravados);
        }

        /// <summary>
        /// DELETE /admin/dados/{modelo}/{id}: removes a record; a store's devices learn it through
        /// /deletados after their next pending event.
        /// </summary>
        static Resposta Apaga(Requisicao req)
        {
            string modelo = req.Param("modelo");
            string id = req.Param("id");
            var lista = req.Banco.Colecao(modelo);
            JObject r = lista.FirstOrDefault(x => Banco.MesmoId(x["id"], id));
            if (r == null)
                throw new ErroHttp(404, $"{modelo} {id} não encontrado.");
            lista.Remove(r);
            if (!Banco.Vazio(r["lojaId"]))
            {
                int lojaId = Banco.Inteiro(r["lojaId"]);
                req.Banco.Insere("Deletado", new JObject { ["lojaId"] = lojaId, ["model"] = modelo, ["deletedId"] = r["id"] });
                req.Banco.NovoEvento(lojaId);
            }
            return Resposta.Json(r);
        }

        /// <summary>
        /// GET /admin/dados/{modelo}[?loja=]: every record of a model (of one store), e.g. the
        /// sales the PDV sent (Movimentos) or the outbox (Mensagem, Email).
        /// </summary>
        static Resposta Le(Requisicao req)
        {
            IEnumerable<JObject> lista = req.Banco.Colecao(req.Param("modelo"));
            int lojaId = req.Inteiro("loja", false);
            if (lojaId > 0)
                lista = lista.Where(r => Banco.Inteiro(r["lojaId"]) == lojaId);
            return Resposta.Json(new JArray(lista.Select(r => r.DeepClone())));
        }
    }
}
