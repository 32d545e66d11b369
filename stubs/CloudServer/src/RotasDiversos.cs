// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. Look-ups and services the cloud offers the PDV: NCM table, postal codes (CEP) and
// the distance between two addresses (from the coordinates kept for each CEP), local-auth codes
// for the digital menu, and WhatsApp/e-mail sending (kept in an outbox, the e-mails also sent through
// the local mail relay given at the start; nothing leaves the machine).
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CloudServer
{
    static class RotasDiversos
    {
        /// <summary>
        /// Mail relay ("host:port") the e-mails are sent through; null keeps them only in the
        /// outbox.
        /// </summary>
        public static string Relay;

        public static void Registra(Servidor s)
        {
            s.Adiciona("GET", "/ncm", true, false, Ncms);
            s.Adiciona("GET", "/ncm/{codigo}", true, false, Ncm);
            s.Adiciona("GET", "/cep/{cep}", true, false, Cep);
            s.Adiciona("GET", "/distancia", true, false, Distancia);
            s.Adiciona("POST", "/localAuth", true, true, LocalAuth);
            s.Adiciona("POST", "/mensagens", true, true, Mensagem);
            s.Adiciona("POST", "/emails", true, true, Email);
        }

        // ---- NCM ------------------------------------------------------------------------------

        static int CodigoNcm(string texto)
        {
            int c;
            int.TryParse(Util.Digitos(texto), out c);
            return c;
        }

        static JObject ProjetaNcm(JObject n)
        {
            JObject r = (JObject)n.DeepClone();
            r["id"] = CodigoNcm(Banco.Texto(n["id"]));
            r.Remove("createdAt");
            r.Remove("updatedAt");
            return r;
        }

        /// <summary>
        /// GET /ncm?codigos=a,b: the NCM rows of those codes (all "ex" variants).
        /// </summary>
        static Resposta Ncms(Requisicao req)
        {
            var codigos = new HashSet<int>((req.Query("codigos") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(CodigoNcm));
            var lista = req.Banco.Colecao("Ncm").Where(n => codigos.Contains(CodigoNcm(Banco.Texto(n["id"])))).Select(ProjetaNcm);
            return Resposta.Json(new JArray(lista));
        }

        /// <summary>
        /// GET /ncm/{codigo}: the NCM (without "ex", or the lowest one), 204 when unknown.
        /// </summary>
        static Resposta Ncm(Requisicao req)
        {
            int codigo = CodigoNcm(req.Param("codigo"));
            JObject n = req.Banco.Colecao("Ncm").Where(x => CodigoNcm(Banco.Texto(x["id"])) == codigo).OrderBy(x => Banco.Inteiro(x["ex"])).FirstOrDefault();
            return n == null ? Resposta.Vazia() : Resposta.Json(ProjetaNcm(n));
        }

        // ---- CEP and distance -----------------------------------------------------------------

        static JObject AcharCep(Banco b, string cep)
        {
            string digitos = Util.Digitos(cep);
            if (digitos.Length != 8)
                return null;
            return b.Colecao("Cep").FirstOrDefault(c => Util.Digitos(Banco.Texto(c["cep"])) == digitos);
        }

        /// <summary>
        /// GET /cep/{cep}: the address of a postal code (CustomControls.clsEndereco), 404 when
        /// unknown.
        /// </summary>
        static Resposta Cep(Requisicao req)
        {
            JObject c = AcharCep(req.Banco, req.Param("cep"));
            if (c == null)
                throw new ErroHttp(404, $"CEP {req.Param("cep")} não encontrado.");
            return Resposta.Json(new JObject
            {
                ["cep"] = c["cep"],
                ["logradouro"] = c["logradouro"],
                ["bairro"] = c["bairro"],
                ["localidade"] = c["localidade"],
                ["uf"] = c["uf"],
                ["ibge"] = c["ibge"]
            });
        }

        /// <summary>
        /// The address text the PDV sends is "rua,número,bairro,cidade,UF,CEP"; its CEP locates it.
        /// </summary>
        static JObject Localiza(Banco b, string endereco)
        {
            string cep = (endereco ?? string.Empty).Split(',').Last();
            JObject c = AcharCep(b, cep);
            if (c == null || Banco.Vazio(c["lat"]) || Banco.Vazio(c["lng"]))
                throw new ErroHttp(404, $"Endereço não localizado: {endereco}");
            return c;
        }

        /// <summary>
        /// GET /distancia?origem=&amp;destino=: the straight-line (great-circle) distance between
        /// the two addresses' CEP coordinates, as {Text, Kms}.
        /// </summary>
        static Resposta Distancia(Requisicao req)
        {
            JObject a = Localiza(req.Banco, req.Query("origem"));
            JObject b = Localiza(req.Banco, req.Query("destino"));
            double lat1 = (double)Banco.Decimal(a["lat"]) * Math.PI / 180, lng1 = (double)Banco.Decimal(a["lng"]) * Math.PI / 180;
            double lat2 = (double)Banco.Decimal(b["lat"]) * Math.PI / 180, lng2 = (double)Banco.Decimal(b["lng"]) * Math.PI / 180;
            double h = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin((lng2 - lng1) / 2), 2);
            decimal kms = Math.Round((decimal)(2 * 6371.0 * Math.Asin(Math.Sqrt(h))), 2);
            return Resposta.Json(new JObject
            {
                ["Kms"] = kms,
                ["Text"] = kms.ToString("0.0", new CultureInfo("pt-BR")) + " km"
            });
        }

        // ---- local auth -----------------------------------------------------------------------

        /// <summary>
        /// POST /localAuth {lojaId, comanda}: the codes with which the customer of a tab opens the
        /// store's digital menu (BLL.LocalAuth); the same tab keeps the same codes.
        /// </summary>
        static Resposta LocalAuth(Requisicao req)
        {
            JObject corpo = req.Objeto();
            int lojaId = req.LojaPermitida(Banco.Inteiro(corpo["lojaId"]));
            string comanda = Banco.Texto(corpo["comanda"]);
            if (string.IsNullOrEmpty(comanda))
                throw new ErroHttp(400, "Comanda obrigatória.");
            JObject loja = req.Banco.Loja(lojaId);
            string app = Banco.Texto(loja["appDeliveryUri"]);
            if (string.IsNullOrEmpty(app))
                throw new ErroHttp(400, "Loja sem endereço do cardápio digital (appDeliveryUri).");
            JObject auth = req.Banco.Colecao("Local_auth").FirstOrDefault(a => Banco.Inteiro(a["lojaId"]) == lojaId && Banco.Texto(a["comanda"]) == comanda);
            if (auth == null)
            {
                var rnd = new Random(Guid.NewGuid().GetHashCode());
                string numero = string.Concat(Enumerable.Range(0, 12).Select(i => rnd.Next(10).ToString()));
                auth = req.Banco.Insere("Local_auth", new JObject
                {
                    ["lojaId"] = lojaId,
                    ["comanda"] = comanda,
                    ["tokenText"] = RotasConta.NovoSegredo(24),
                    ["tokenNumber"] = numero,
                    ["url"] = app + (app.Contains("?") ? "&" : "?") + "localAuth=" + numero
                });
            }
            return Resposta.Json(new JObject
            {
                ["comanda"] = auth["comanda"],
                ["tokenText"] = auth["tokenText"],
                ["tokenNumber"] = auth["tokenNumber"],
                ["url"] = auth["url"]
            });
        }

        // ---- messages -------------------------------------------------------------------------

        static readonly Dictionary<string, string> STATUS_TEXTO = new Dictionary<string, string>
        {
            { "CONFIRMED", "foi confirmado" },
            { "READY_TO_DELIVER", "está pronto" },
            { "DISPATCHED", "saiu para entrega" },
            { "DELIVERED", "foi entregue" },
            { "CONCLUDED", "foi concluído" },
            { "CANCELLED", "foi cancelado" }
        };

        /// <summary>
        /// POST /mensagens {lojaId, tipo: STATUS_PEDIDO | TESTE, ...}: a WhatsApp message from the
        /// store, kept in the outbox (collection Mensagem).
        /// </summary>
        static Resposta Mensagem(Requisicao req)
        {
            JObject corpo = req.Objeto();
            int lojaId = req.LojaPermitida(Banco.Inteiro(corpo["lojaId"]));
            JObject loja = req.Banco.Loja(lojaId);
            string nome = Banco.Texto(loja["nome_fantasia"]) ?? "Loja";
            string tipo = Banco.Texto(corpo["tipo"]);
            string para, texto;
            if (tipo == "STATUS_PEDIDO")
            {
                para = Util.Digitos(Banco.Texto(corpo["para"]));
                string status = Banco.Texto(corpo["status"]) ?? string.Empty;
                string desc;
                if (!STATUS_TEXTO.TryGetValue(status, out desc))
                    desc = "mudou para " + status;
                texto = $"{nome}: seu pedido #{Banco.Texto(corpo["shortReference"])} {desc}.";
            }
            else if (tipo == "TESTE")
            {
                para = Util.Digitos(Banco.Texto(loja["whatsapp"]));
                texto = $"{nome}: mensagem de teste do PDV.";
            }
            else
                throw new ErroHttp(400, "tipo deve ser STATUS_PEDIDO ou TESTE.");
            if (para.Length < 10)
                throw new ErroHttp(400, "Número de WhatsApp inválido.");
            JObject msg = req.Banco.Insere("Mensagem", new JObject
            {
                ["lojaId"] = lojaId,
                ["tipo"] = tipo,
                ["para"] = para,
                ["appPedidoId"] = corpo["appPedidoId"],
                ["texto"] = texto
            });
            return Resposta.Json(new JObject { ["id"] = msg["id"] });
        }

        /// <summary>
        /// POST /emails {lojaId, para, referencia, identificacao, nome, razao_social, url}: the
        /// e-mail to the accountant with the link to the month's fiscal files, kept in the outbox
        /// (collection Email).
        /// </summary>
        static Resposta Email(Requisicao req)
        {
            JObject corpo = req.Objeto();
            int lojaId = req.LojaPermitida(Banco.Inteiro(corpo["lojaId"]));
            string para = Banco.Texto(corpo["para"]);
            string url = Banco.Texto(corpo["url"]);
            if (string.IsNullOrEmpty(para) || para.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Any(e => !e.Contains("@")))
                throw new ErroHttp(400, $"E-mail de destino inválido: {para}");
            if (string.IsNullOrEmpty(url))
                throw new ErroHttp(400, "Link dos arquivos obrigatório.");
            DateTime referencia = Banco.Data(corpo["referencia"]);
            string nome = Banco.Texto(corpo["nome"]);
            string assunto = $"Arquivos fiscais {referencia:MM/yyyy} - {nome}";
            string texto = $"{Banco.Texto(corpo["razao_social"])} ({Banco.Texto(corpo["identificacao"])})\r\n" +
                $"Arquivos fiscais até {referencia:dd/MM/yyyy}.\r\nDownload: {url}";
            JObject email = req.Banco.Insere("Email", new JObject
            {
                ["lojaId"] = lojaId,
                ["para"] = para,
                ["assunto"] = assunto,
                ["texto"] = texto
            });
            if (Relay != null)
            {
                string[] relay = Relay.Split(':');
                using (var smtp = new System.Net.Mail.SmtpClient(relay[0], int.Parse(relay[1])))
                    smtp.Send("nuvem@weltalor.local", para.Replace(';', ','), assunto, texto);
            }
            return Resposta.Json(new JObject { ["id"] = email["id"] });
        }
    }
}
