// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. The data a store's PDV sends up (sales, customers, registers ...) and pulls down
// (menu, customers, permissions ...), and the menu-change events that drive the pulls.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CloudServer
{
    static class RotasDados
    {
        public static void Registra(Servidor s)
        {
            s.Adiciona("GET", "/sync/{modelo}", true, false, Sync);
            s.Adiciona("GET", "/lista/{modelo}", true, false, Lista);
            s.Adiciona("GET", "/deletados", true, false, Deletados);
            s.Adiciona("GET", "/eventos/pendente", true, false, EventoPendente);
            s.Adiciona("POST", "/eventos/{id}/completo", true, true, EventoCompleto);
            s.Adiciona("GET", "/ultimoMovimento", true, false, UltimoMovimento);
        }

        public static void RegistraSenders(Servidor s)
        {
            s.Adiciona("POST", "/{recurso}/{metodo}", true, true, Sender);
        }

        static bool NaJanela(JObject r, DateTime ini, DateTime fim)
        {
            DateTime alterado = Banco.Data(r["updatedAt"]);
            return alterado > ini && alterado <= fim;
        }

        static IEnumerable<JObject> DaLoja(Banco banco, string modelo, int lojaId)
        {
            return banco.Colecao(modelo).Where(r => Banco.Inteiro(r["lojaId"]) == lojaId).OrderBy(r => Banco.Inteiro(r["id"]));
        }

        /// <summary>
        /// GET /sync/{modelo}?loja=&amp;ini=&amp;fim=: the store's records of a model changed after
        /// ini and up to fim. With primeiroPor=campo only the first record (lowest id) of each
        /// value of that field is considered, e.g. the first address of each customer.
        /// </summary>
        static Resposta Sync(Requisicao req)
        {
            int lojaId = req.Loja();
            DateTime ini = req.Data("ini");
            DateTime fim = req.Data("fim");
            IEnumerable<JObject> registros = DaLoja(req.Banco, req.Param("modelo"), lojaId);
            string primeiroPor = req.Query("primeiroPor");
            if (!string.IsNullOrEmpty(primeiroPor))
                registros = registros.Where(r => !Banco.Vazio(r[primeiroPor]))
                    .GroupBy(r => Banco.Texto(r[primeiroPor]))
                    .Select(g => g.First());
            return Resposta.Json(new JArray(registros.Where(r => NaJanela(r, ini, fim)).Select(r => r.DeepClone())));
        }

        /// <summary>
        /// GET /lista/{modelo}?loja=[&amp;campo=&amp;ids=a,b]: the store's records of a model, all
        /// of them or those whose field has one of the values.
        /// </summary>
        static Resposta Lista(Requisicao req)
        {
            int lojaId = req.Loja();
            IEnumerable<JObject> registros = DaLoja(req.Banco, req.Param("modelo"), lojaId);
            string campo = req.Query("campo");
            if (!string.IsNullOrEmpty(campo))
            {
                var ids = new HashSet<string>((req.Query("ids") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Trim()), StringComparer.OrdinalIgnoreCase);
                registros = registros.Where(r => !Banco.Vazio(r[campo]) && ids.Contains(Banco.Texto(r[campo])));
            }
            return Resposta.Json(new JArray(registros.Select(r => r.DeepClone())));
        }

        /// <summary>
        /// GET /deletados?loja=&amp;ini=&amp;fim=: what was deleted from the store's data in the
        /// window, as {model, deletedId}.
        /// </summary>
        static Resposta Deletados(Requisicao req)
        {
            int lojaId = req.Loja();
            DateTime ini = req.Data("ini");
            DateTime fim = req.Data("fim");
            var lista = req.Banco.Colecao("Deletado")
                .Where(d => Banco.Inteiro(d["lojaId"]) == lojaId && NaJanela(d, ini, fim))
                .Select(d => new JObject { ["model"] = d["model"], ["deletedId"] = d["deletedId"] });
            return Resposta.Json(new JArray(lista));
        }

        static JObject Equipamento(Requisicao req, int lojaId)
        {
            int equipamentoId = req.Inteiro("equipamento");
            JObject eq = req.Banco.Colecao("Equipamento").FirstOrDefault(e => Banco.Inteiro(e["id"]) == equipamentoId && Banco.Inteiro(e["lojaId"]) == lojaId);
            if (eq == null)
                throw new ErroHttp(404, $"Equipamento {equipamentoId} não pertence à loja {lojaId}.");
            return eq;
        }

        /// <summary>
        /// GET /eventos/pendente?loja=&amp;equipamento=: the device's latest event not yet
        /// complete, or 204.
        /// </summary>
        static Resposta EventoPendente(Requisicao req)
        {
            int lojaId = req.Loja();
            int equipamentoId = Banco.Inteiro(Equipamento(req, lojaId)["id"]);
            JObject ev = req.Banco.Colecao("Evento")
                .Where(e => Banco.Inteiro(e["lojaId"]) == lojaId && Banco.Inteiro(e["equipamentoId"]) == equipamentoId && !Banco.Booleano(e["completo"]))
                .OrderBy(e => Banco.Inteiro(e["id"]))
                .LastOrDefault();
            return ev == null ? Resposta.Vazia() : Resposta.Json(ev);
        }

        /// <summary>
        /// POST /eventos/{id}/completo: marks the event, and the device's earlier ones it covers,
        /// complete.
        /// </summary>
        static Resposta EventoCompleto(Requisicao req)
        {
            int id = req.Inteiro("id");
            JObject ev = req.Banco.Colecao("Evento").FirstOrDefault(e => Banco.Inteiro(e["id"]) == id);
            if (ev == null)
                throw new ErroHttp(404, $"Evento {id} não encontrado.");
            int lojaId = req.LojaPermitida(Banco.Inteiro(ev["lojaId"]));
            int equipamentoId = Banco.Inteiro(ev["equipamentoId"]);
            foreach (JObject e in req.Banco.Colecao("Evento").Where(e => Banco.Inteiro(e["lojaId"]) == lojaId && Banco.Inteiro(e["equipamentoId"]) == equipamentoId && Banco.Inteiro(e["id"]) <= id && !Banco.Booleano(e["completo"])))
            {
                e["completo"] = true;
                e["updatedAt"] = Banco.Agora;
            }
            return Resposta.Json(ev);
        }

        /// <summary>
        /// GET /ultimoMovimento?loja=&amp;equipamento=: the highest sale the device has sent, or
        /// 204 when it has sent none.
        /// </summary>
        static Resposta UltimoMovimento(Requisicao req)
        {
            int lojaId = req.Loja();
            int equipamentoId = Banco.Inteiro(Equipamento(req, lojaId)["id"]);
            JObject mov = DaLoja(req.Banco, "Movimentos", lojaId)
                .Where(m => Banco.Inteiro(m["equipamentoId"]) == equipamentoId)
                .OrderBy(m => Banco.Inteiro(m["mov"]))
                .LastOrDefault();
            if (mov == null)
                return Resposta.Vazia();
            return Resposta.Json(new JObject
            {
                ["tipoMovimentoId"] = mov["tipoMovimentoId"],
                ["mov"] = mov["mov"],
                ["nsp"] = mov["nsp"],
                ["valor_movimento"] = mov["valor_movimento"]
            });
        }

        static JObject PorLoja(Banco banco, string colecao, int lojaId)
        {
            JObject r = banco.Colecao(colecao).FirstOrDefault(x => Banco.Inteiro(x["lojaId"]) == lojaId);
            return r ?? banco.Insere(colecao, new JObject { ["lojaId"] = lojaId });
        }

        static JObject Objeto(JToken t)
        {
            return t as JObject ?? new JObject();
        }

        /// <summary>
        /// POST /{recurso}/{metodo}: what the PDV's senders post, answered with the cloud id that
        /// they write back ({"id": n}).
        /// </summary>
        static Resposta Sender(Requisicao req)
        {
            string recurso = req.Param("recurso");
            string metodo = req.Param("metodo");
            JObject corpo = req.Objeto();
            int lojaId = req.LojaPermitida(Banco.Inteiro(corpo["lojaId"]));
            JObject registro;
            switch (metodo.ToLowerInvariant())
            {
                case "save":
                    // With an id it updates that record, which must exist; without, it creates.
                    if (!Banco.Vazio(corpo["id"]))
                    {
                        string id = Banco.Texto(corpo["id"]);
                        registro = req.Banco.Colecao(recurso).FirstOrDefault(r => Banco.MesmoId(r["id"], id) && Banco.Inteiro(r["lojaId"]) == lojaId);
                        if (registro == null)
                            throw new ErroHttp(404, $"{recurso} {id} não encontrado.");
                        corpo.Remove("id");
                        corpo.Remove("createdAt");
                        registro.Merge(corpo, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
                        registro["updatedAt"] = Banco.Agora;
                    }
                    else
                    {
                        corpo.Remove("id");
                        registro = req.Banco.Insere(recurso, corpo);
                    }
                    break;
                case "savecomandas":
                    // The open tabs of the store, replaced as a whole on every send.
                    registro = PorLoja(req.Banco, recurso, lojaId);
                    registro["tipo"] = corpo["tipo"];
                    registro["comandas"] = corpo["comandas"] ?? new JArray();
                    registro["updatedAt"] = Banco.Agora;
                    break;
                case "itensnovos":
                    // Kitchen display: orders and items keyed by id are added or replaced.
                    registro = PorLoja(req.Banco, recurso, lojaId);
                    foreach (string chave in new[] { "pedidos", "itens" })
                    {
                        JObject atual = Objeto(registro[chave]);
                        foreach (JProperty p in Objeto(corpo[chave]).Properties())
                            atual[p.Name] = p.Value.DeepClone();
                        registro[chave] = atual;
                    }
                    registro["updatedAt"] = Banco.Agora;
                    break;
                case "itensdeletados":
                    // Kitchen display: the items named are marked deleted.
                    registro = PorLoja(req.Banco, recurso, lojaId);
                    JObject itens = Objeto(registro["itens"]);
                    foreach (JProperty p in Objeto(corpo["itens"]).Properties())
                        if (itens[p.Name] is JObject item)
                            item["deletado"] = true;
                    registro["itens"] = itens;
                    registro["updatedAt"] = Banco.Agora;
                    break;
                case "mudapagamentos":
                    // The payments of a sale already sent are replaced by the ones given.
                    int mov = Banco.Inteiro(corpo["mov"]);
                    registro = req.Banco.Colecao(recurso)
                        .Where(r => Banco.Inteiro(r["lojaId"]) == lojaId && Banco.Inteiro(r["mov"]) == mov)
                        .OrderBy(r => Banco.Inteiro(r["id"]))
                        .LastOrDefault();
                    if (registro == null)
                        throw new ErroHttp(404, $"Movimento {mov} não foi enviado à nuvem.");
                    registro["recebimentos"] = corpo["recebimentos"] ?? new JArray();
                    registro["updatedAt"] = Banco.Agora;
                    break;
                default:
                    throw new ErroHttp(404, $"Método {metodo} desconhecido para {recurso}.");
            }
            return Resposta.Json(new JObject { ["id"] = registro["id"] });
        }
    }
}
