// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. The delivery platforms the cloud relays: iFood ("ifood") and the store's own
// ordering app ("app"). Orders and platform-side events are put in by a test through the admin
// calls; the PDV polls the events, acknowledges them and moves each order through its states.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CloudServer
{
    static class RotasPlataforma
    {
        static readonly string[] PLATAFORMAS = { "ifood", "app" };

        /// <summary>
        /// Action in the path → event code the platform then emits.
        /// </summary>
        static readonly Dictionary<string, string> ACOES = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "integrar", "INTEGRATED" },
            { "confirmar", "CONFIRMED" },
            { "iniciarPreparo", "PREPARATION_STARTED" },
            { "pronto", "READY_TO_DELIVER" },
            { "despachar", "DISPATCHED" },
            { "cancelar", "CANCELLED" }
        };

        static readonly string[] SITUACOES = { "PLACED", "INTEGRATED", "CONFIRMED", "PREPARATION_STARTED", "READY_TO_DELIVER", "DISPATCHED", "DELIVERED", "CONCLUDED", "CANCELLED" };

        static readonly string[] FINAIS = { "CANCELLED", "CONCLUDED" };

        public static void Registra(Servidor s)
        {
            foreach (string p in PLATAFORMAS)
            {
                string plat = p;
                s.Adiciona("GET", $"/{plat}/eventos", true, false, r => Eventos(r, plat));
                s.Adiciona("POST", $"/{plat}/eventos/ack", true, true, r => Ack(r, plat));
                s.Adiciona("GET", $"/{plat}/pedidos/{{id}}", true, false, r => Pedido(r, plat));
                s.Adiciona("POST", $"/{plat}/pedidos/{{id}}/{{acao}}", true, true, r => Acao(r, plat));
                s.Adiciona("POST", $"/admin/{plat}/pedidos", false, true, r => AdminPedido(r, plat));
                s.Adiciona("POST", $"/admin/{plat}/eventos", false, true, r => AdminEvento(r, plat));
            }
            s.Adiciona("GET", "/ifood/merchants", true, false, Merchants);
            s.Adiciona("GET", "/app/lojaEventos", true, false, LojaEventos);
            s.Adiciona("POST", "/admin/app/lojaEventos", false, true, AdminLojaEvento);
        }

        static List<JObject> Pedidos(Banco b, string plat) { return b.Colecao("Pedido_" + plat); }

        static List<JObject> EventosDe(Banco b, string plat) { return b.Colecao("Evento_" + plat); }

        static JObject ProjetaEvento(JObject e)
        {
            var ev = new JObject
            {
                ["id"] = e["id"],
                ["code"] = e["code"],
                ["correlationId"] = e["correlationId"],
                ["createdAt"] = e["createdAt"]
            };
            if (e["metadata"] != null)
                ev["metadata"] = e["metadata"].DeepClone();
            return ev;
        }

        static JObject NovoEvento(Banco b, string plat, JObject pedido, string code, JToken metadata = null)
        {
            var ev = new JObject
            {
                ["id"] = Guid.NewGuid().ToString(),
                ["code"] = code,
                ["correlationId"] = pedido["id"],
                ["createdAt"] = Banco.Agora,
                ["lojaId"] = pedido["lojaId"],
                ["ack"] = false
            };
            if (metadata != null && metadata.Type != JTokenType.Null)
                ev["metadata"] = metadata.DeepClone();
            EventosDe(b, plat).Add(ev);
            // Order-state codes move the order; delivery updates (driver assigned ...) do not.
            if (SITUACOES.Contains(code))
                pedido["situacao"] = code;
            pedido["updatedAt"] = Banco.Agora;
            return ev;
        }

        /// <summary>
        /// GET /{plat}/eventos?loja=: the store's events not yet acknowledged, oldest first.
        /// </summary>
        static Resposta Eventos(Requisicao req, string plat)
        {
            int lojaId = req.Loja();
            var lista = EventosDe(req.Banco, plat)
                .Where(e => Banco.Inteiro(e["lojaId"]) == lojaId && !Banco.Booleano(e["ack"]))
                .OrderBy(e => Banco.Data(e["createdAt"]))
                .Select(ProjetaEvento);
            return Resposta.Json(new JArray(lista));
        }

        /// <summary>
        /// POST /{plat}/eventos/ack [events]: the events listed (by id) are not returned again.
        /// </summary>
        static Resposta Ack(Requisicao req, string plat)
        {
            JArray lista = req.Json() as JArray;
            if (lista == null)
                throw new ErroHttp(400, "Era esperada uma lista de eventos.");
            int marcados = 0;
            foreach (JToken item in lista)
            {
                string id = Banco.Texto(item["id"]);
                JObject ev = EventosDe(req.Banco, plat).FirstOrDefault(e => Banco.MesmoId(e["id"], id));
                if (ev == null || !req.Banco.LojaPermitida(req.Conta, Banco.Inteiro(ev["lojaId"])))
                    continue;
                ev["ack"] = true;
                marcados++;
                // iFood orders are integrated by the cloud itself: the PDV's acknowledgement of a
                // placed order is the integration, and the platform answers with INTEGRATED.
                if (plat == "ifood" && Banco.Texto(ev["code"]) == "PLACED")
                {
                    JObject pedido = Pedidos(req.Banco, plat).FirstOrDefault(p => Banco.MesmoId(p["id"], Banco.Texto(ev["correlationId"])));
                    if (pedido != null && Banco.Texto(pedido["situacao"]) == "PLACED")
                        NovoEvento(req.Banco, plat, pedido, "INTEGRATED");
                }
            }
            return Resposta.Json(new JObject { ["ack"] = marcados });
        }

        static JObject AchaPedido(Requisicao req, string plat)
        {
            string id = req.Param("id");
            JObject pedido = Pedidos(req.Banco, plat).FirstOrDefault(p => Banco.MesmoId(p["id"], id));
            if (pedido == null)
                throw new ErroHttp(404, $"Pedido {id} não encontrado.");
            req.LojaPermitida(Banco.Inteiro(pedido["lojaId"]));
            return pedido;
        }

        /// <summary>
        /// GET /{plat}/pedidos/{id}: the order's details as the platform sent them.
        /// </summary>
        static Resposta Pedido(Requisicao req, string plat)
        {
            JObject pedido = (JObject)AchaPedido(req, plat).DeepClone();
            pedido.Remove("events");
            return Resposta.Json(pedido);
        }

        /// <summary>
        /// POST /{plat}/pedidos/{id}/{acao}: integrar, confirmar, iniciarPreparo, pronto,
        /// despachar or cancelar; the platform answers with the matching event. A cancelled or
        /// concluded order takes no more actions (409).
        /// </summary>
        static Resposta Acao(Requisicao req, string plat)
        {
            string code;
            if (!ACOES.TryGetValue(req.Param("acao"), out code))
                throw new ErroHttp(404, $"Ação {req.Param("acao")} desconhecida.");
            JObject pedido = AchaPedido(req, plat);
            string situacao = Banco.Texto(pedido["situacao"]);
            if (FINAIS.Contains(situacao))
                throw new ErroHttp(409, $"Pedido {pedido["id"]} já está {situacao}.");
            NovoEvento(req.Banco, plat, pedido, code);
            var r = Resposta.Json(new JObject());
            r.Status = 202;
            return r;
        }

        /// <summary>
        /// GET /ifood/merchants?loja=: the store as an iFood merchant, with the store's own open
        /// status as its delivery operation status.
        /// </summary>
        static Resposta Merchants(Requisicao req)
        {
            int lojaId = req.Loja();
            JObject loja = req.Banco.Loja(lojaId);
            JObject status = RotasConta.StatusLoja(req.Banco, lojaId);
            bool aberto = Banco.Booleano(status["aberto"]);
            var merchant = new JObject
            {
                ["id"] = Banco.Texto(loja["ifoodMerchantId"]) ?? lojaId.ToString(),
                ["name"] = loja["nome_fantasia"],
                ["status"] = new JArray(new JObject
                {
                    ["operation"] = "DELIVERY",
                    ["message"] = new JObject
                    {
                        ["title"] = aberto ? "Loja aberta" : "Loja fechada",
                        ["subtitle"] = status["motivo"]
                    }
                })
            };
            return Resposta.Json(new JArray(merchant));
        }

        /// <summary>
        /// GET /app/lojaEventos?loja=&amp;desde=: requests made at the tables (waiter, bill) with
        /// an id above desde.
        /// </summary>
        static Resposta LojaEventos(Requisicao req)
        {
            int lojaId = req.Loja();
            int desde = req.Inteiro("desde", false);
            var lista = req.Banco.Colecao("App_loja_evento")
                .Where(e => Banco.Inteiro(e["lojaId"]) == lojaId && Banco.Inteiro(e["id"]) > desde)
                .OrderBy(e => Banco.Inteiro(e["id"]))
                .Select(e => new JObject { ["id"] = e["id"], ["createdAt"] = e["createdAt"], ["code"] = e["code"], ["location"] = e["location"] });
            return Resposta.Json(new JArray(lista));
        }

        static int LojaExistente(Requisicao req, JObject corpo)
        {
            int lojaId = Banco.Inteiro(corpo["lojaId"]);
            if (req.Banco.Loja(lojaId) == null)
                throw new ErroHttp(400, $"lojaId {lojaId} não existe.");
            return lojaId;
        }

        /// <summary>
        /// POST /admin/{plat}/pedidos (order JSON with lojaId): a customer places an order. The
        /// order gets an id (also its reference) and a PLACED event.
        /// </summary>
        static Resposta AdminPedido(Requisicao req, string plat)
        {
            JObject pedido = req.Objeto();
            LojaExistente(req, pedido);
            var lista = Pedidos(req.Banco, plat);
            if (Banco.Vazio(pedido["id"]))
                pedido["id"] = plat == "app" ? Banco.ProximoId(lista).ToString() : Guid.NewGuid().ToString();
            string id = Banco.Texto(pedido["id"]);
            if (lista.Any(p => Banco.MesmoId(p["id"], id)))
                throw new ErroHttp(409, $"Pedido {id} já existe.");
            pedido["reference"] = id;
            if (Banco.Vazio(pedido["shortReference"]))
                pedido["shortReference"] = (lista.Count + 1).ToString("0000");
            if (Banco.Vazio(pedido["createdAt"]))
                pedido["createdAt"] = Banco.Agora;
            pedido.Remove("events");
            lista.Add(pedido);
            NovoEvento(req.Banco, plat, pedido, "PLACED");
            return Resposta.Json(pedido);
        }

        /// <summary>
        /// POST /admin/{plat}/eventos {correlationId, code, metadata}: something happens on the
        /// platform side (customer cancels, driver assigned, order concluded ...).
        /// </summary>
        static Resposta AdminEvento(Requisicao req, string plat)
        {
            JObject corpo = req.Objeto();
            string correlationId = Banco.Texto(corpo["correlationId"]);
            string code = Banco.Texto(corpo["code"]);
            if (string.IsNullOrEmpty(code))
                throw new ErroHttp(400, "code obrigatório.");
            JObject pedido = Pedidos(req.Banco, plat).FirstOrDefault(p => Banco.MesmoId(p["id"], correlationId));
            if (pedido == null)
                throw new ErroHttp(404, $"Pedido {correlationId} não encontrado.");
            return Resposta.Json(ProjetaEvento(NovoEvento(req.Banco, plat, pedido, code, corpo["metadata"])));
        }

        /// <summary>
        /// POST /admin/app/lojaEventos {lojaId, code, location}: a customer at a table asks for
        /// the waiter (REQUEST_WAITER) or the bill (REQUEST_BILL).
        /// </summary>
        static Resposta AdminLojaEvento(Requisicao req)
        {
            JObject corpo = req.Objeto();
            LojaExistente(req, corpo);
            if (Banco.Vazio(corpo["code"]))
                throw new ErroHttp(400, "code obrigatório.");
            corpo.Remove("id");
            return Resposta.Json(req.Banco.Insere("App_loja_evento", corpo));
        }
    }
}
