// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. Payments the cloud relays: PIX charges (Mercado Pago) and SmartTEF card terminal
// charges stay unpaid until a test pays them through the admin calls; card transactions made at
// the kiosk's own SiTef are recorded as they are sent.
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CloudServer
{
    /// <summary>
    /// Three payment flows, each in its own collection. A PIX charge is saved as pending with a BR
    /// Code payload built from the store's CNPJ, name and city and from the charge id. It becomes
    /// approved only through the admin route, and only an approved charge can be refunded. A
    /// SmartTEF charge waits with transactionPosId 0 until the admin route records an approved or
    /// declined Transaction_pos, or marks the charge cancelled without one. Its status route
    /// returns that transaction, or a placeholder while there is none. Kiosk transactions are
    /// matched on app order id and NSU, and recording a new one marks the store's app order
    /// pagoOnline.
    /// </summary>
    static class RotasPagamento
    {
        public static void Registra(Servidor s)
        {
            s.Adiciona("POST", "/pix", true, true, PixCria);
            s.Adiciona("GET", "/pix/{id}/preferencia", true, false, PixPreferencia);
            s.Adiciona("POST", "/pix/{id}/estorno", true, true, PixEstorno);
            s.Adiciona("POST", "/admin/pix/{id}/pagar", false, true, AdminPixPaga);

            s.Adiciona("POST", "/smarttef", true, true, SmartTefCria);
            s.Adiciona("GET", "/smarttef/{id}", true, false, SmartTef);
            s.Adiciona("GET", "/smarttef/{id}/status", true, false, SmartTefStatus);
            s.Adiciona("POST", "/admin/smarttef/{id}/pagar", false, true, AdminSmartTefPaga);

            s.Adiciona("POST", "/transacoes", true, true, TransacaoSalva);
            s.Adiciona("GET", "/transacoes/existe", true, false, TransacaoExiste);
        }

        // ---- PIX ----------------------------------------------------------------------------

        static JObject Pix(Requisicao req, bool verificaLoja = true)
        {
            int id = req.Inteiro("id");
            JObject pix = req.Banco.Colecao("Pix").FirstOrDefault(p => Banco.Inteiro(p["id"]) == id);
            if (pix == null)
                throw new ErroHttp(404, $"Cobrança PIX {id} não encontrada.");
            if (verificaLoja)
                req.LojaPermitida(Banco.Inteiro(pix["lojaId"]));
            return pix;
        }

        /// <summary>
        /// POST /pix {lojaId, num_seq_ped, valor, moedaId}: a QR charge, pending until paid.
        /// </summary>
        static Resposta PixCria(Requisicao req)
        {
            JObject corpo = req.Objeto();
            int lojaId = req.LojaPermitida(Banco.Inteiro(corpo["lojaId"]));
            decimal valor = Banco.Decimal(corpo["valor"]);
            if (valor <= 0)
                throw new ErroHttp(400, "Valor da cobrança deve ser positivo.");
            JObject loja = req.Banco.Loja(lojaId);
            JObject pix = req.Banco.Insere("Pix", new JObject
            {
                ["lojaId"] = lojaId,
                ["num_seq_ped"] = Banco.Inteiro(corpo["num_seq_ped"]),
                ["moedaId"] = Banco.Inteiro(corpo["moedaId"]),
                ["valor"] = valor,
                ["status"] = "pending",
                ["tipo"] = "QR_ORDER"
            });
            pix["qr_data"] = BrCode(loja, valor, "WELT" + pix["id"]);
            return Resposta.Json(new JObject
            {
                ["pedido_id"] = pix["id"],
                ["num_seq_ped"] = pix["num_seq_ped"],
                ["valor"] = pix["valor"],
                ["qr_data"] = pix["qr_data"],
                ["status"] = pix["status"]
            });
        }

        /// <summary>
        /// GET /pix/{id}/preferencia: the charge as a Mercado Pago preference {id, status, tipo}.
        /// </summary>
        static Resposta PixPreferencia(Requisicao req)
        {
            JObject pix = Pix(req);
            return Resposta.Json(new JObject { ["id"] = pix["id"], ["status"] = pix["status"], ["tipo"] = pix["tipo"] });
        }

        /// <summary>
        /// POST /pix/{id}/estorno: gives a paid charge back; any other charge is refused (409).
        /// </summary>
        static Resposta PixEstorno(Requisicao req)
        {
            JObject pix = Pix(req);
            string status = Banco.Texto(pix["status"]);
            if (status != "approved")
                throw new ErroHttp(409, $"Cobrança PIX {pix["id"]} não está paga (status {status}).");
            pix["status"] = "refunded";
            pix["updatedAt"] = Banco.Agora;
            return Resposta.Json(new JValue($"Estorno de R$ {Banco.Decimal(pix["valor"]).ToString("0.00", new CultureInfo("pt-BR"))} realizado."));
        }

        /// <summary>
        /// POST /admin/pix/{id}/pagar: the customer pays the charge.
        /// </summary>
        static Resposta AdminPixPaga(Requisicao req)
        {
            JObject pix = Pix(req, false);
            if (Banco.Texto(pix["status"]) != "pending")
                throw new ErroHttp(409, $"Cobrança PIX {pix["id"]} não está pendente.");
            pix["status"] = "approved";
            pix["updatedAt"] = Banco.Agora;
            return Resposta.Json(pix);
        }

        /// <summary>
        /// The PIX "copia e cola" payload (EMV BR Code) of a charge, with its CRC16.
        /// </summary>
        static string BrCode(JObject loja, decimal valor, string txid)
        {
            string chave = Util.Digitos(Banco.Texto(loja["cnpj"]));
            if (string.IsNullOrEmpty(chave))
                throw new ErroHttp(400, "Loja sem CNPJ para chave PIX.");
            string conta = Campo("00", "br.gov.bcb.pix") + Campo("01", chave);
            string payload = Campo("00", "01") + Campo("26", conta) + Campo("52", "0000") + Campo("53", "986")
                + Campo("54", valor.ToString("0.00", CultureInfo.InvariantCulture)) + Campo("58", "BR")
                + Campo("59", Ascii(Banco.Texto(loja["nome_fantasia"]) ?? "LOJA", 25))
                + Campo("60", Ascii(Banco.Texto(loja["cidade"]) ?? "CIDADE", 15))
                + Campo("62", Campo("05", Ascii(txid, 25))) + "6304";
            return payload + Crc16(payload).ToString("X4");
        }

        static string Campo(string id, string valor)
        {
            return id + valor.Length.ToString("00") + valor;
        }

        static string Ascii(string texto, int max)
        {
            string semAcento = new string(texto.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark && c < 128).ToArray());
            return semAcento.Length > max ? semAcento.Substring(0, max) : semAcento;
        }

        static int Crc16(string texto)
        {
            int crc = 0xFFFF;
            foreach (byte b in Encoding.ASCII.GetBytes(texto))
            {
                crc ^= b << 8;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
            }
            return crc;
        }

        // ---- SmartTEF -----------------------------------------------------------------------

        static JObject Cobranca(Requisicao req, bool verificaLoja = true)
        {
            int id = req.Inteiro("id");
            JObject c = req.Banco.Colecao("Equipamento_transacao").FirstOrDefault(p => Banco.Inteiro(p["id"]) == id);
            if (c == null)
                throw new ErroHttp(404, $"Cobrança SmartTEF {id} não encontrada.");
            if (verificaLoja)
                req.LojaPermitida(Banco.Inteiro(c["lojaId"]));
            return c;
        }

        static JObject Transacao(Banco b, int id)
        {
            return b.Colecao("Transaction_pos").FirstOrDefault(t => Banco.Inteiro(t["id"]) == id);
        }

        /// <summary>
        /// POST /smarttef {lojaId, num_seq_ped, valor, moedaId, deviceId}: a charge sent to the
        /// card terminal, waiting until the terminal reports a transaction.
        /// </summary>
        static Resposta SmartTefCria(Requisicao req)
        {
            JObject corpo = req.Objeto();
            int lojaId = req.LojaPermitida(Banco.Inteiro(corpo["lojaId"]));
            if (Banco.Vazio(corpo["deviceId"]))
                throw new ErroHttp(400, "Maquininha (deviceId) não informada.");
            decimal valor = Banco.Decimal(corpo["valor"]);
            if (valor <= 0)
                throw new ErroHttp(400, "Valor da cobrança deve ser positivo.");
            JObject c = req.Banco.Insere("Equipamento_transacao", new JObject
            {
                ["lojaId"] = lojaId,
                ["deviceId"] = Banco.Texto(corpo["deviceId"]),
                ["num_seq_ped"] = Banco.Inteiro(corpo["num_seq_ped"]),
                ["moedaId"] = Banco.Inteiro(corpo["moedaId"]),
                ["valor"] = valor,
                ["transactionPosId"] = 0,
                ["equipamentoId"] = 0,
                ["status"] = "aguardando"
            });
            return Resposta.Json(ProjetaCobranca(req.Banco, c));
        }

        static JObject ProjetaCobranca(Banco b, JObject c)
        {
            return new JObject
            {
                ["id"] = c["id"],
                ["transactionPosId"] = c["transactionPosId"],
                ["equipamentoId"] = c["equipamentoId"],
                ["valor"] = c["valor"],
                ["transaction"] = Transacao(b, Banco.Inteiro(c["transactionPosId"]))?.DeepClone()
            };
        }

        /// <summary>
        /// GET /smarttef/{id}: the charge; transactionPosId is 0 until the terminal processed it.
        /// </summary>
        static Resposta SmartTef(Requisicao req)
        {
            return Resposta.Json(ProjetaCobranca(req.Banco, Cobranca(req)));
        }

        /// <summary>
        /// GET /smarttef/{id}/status: the terminal's transaction (BLL.Transaction_pos); with none
        /// yet, id 0 and the charge's own status.
        /// </summary>
        static Resposta SmartTefStatus(Requisicao req)
        {
            JObject c = Cobranca(req);
            JObject t = Transacao(req.Banco, Banco.Inteiro(c["transactionPosId"]));
            if (t != null)
                return Resposta.Json(t);
            return Resposta.Json(new JObject
            {
                ["id"] = 0,
                ["equipamentoTransacaoId"] = c["id"],
                ["amount"] = 0,
                ["status"] = c["status"],
                ["approved"] = false,
                ["cancelled"] = false
            });
        }

        /// <summary>
        /// POST /admin/smarttef/{id}/pagar {resultado: "aprovado" | "negado" | "cancelado",
        /// cardBrand}: the customer uses the terminal. Approved and declined leave a transaction;
        /// cancelled on the terminal leaves none, only the terminal's status text.
        /// </summary>
        static Resposta AdminSmartTefPaga(Requisicao req)
        {
            JObject c = Cobranca(req, false);
            if (Banco.Inteiro(c["transactionPosId"]) != 0 || Banco.Texto(c["status"]) != "aguardando")
                throw new ErroHttp(409, $"Cobrança SmartTEF {c["id"]} já foi processada.");
            JObject corpo = string.IsNullOrWhiteSpace(req.Corpo) ? new JObject() : req.Objeto();
            string resultado = (Banco.Texto(corpo["resultado"]) ?? "aprovado").ToLowerInvariant();
            if (resultado == "cancelado")
            {
                c["status"] = "cancelado pelo usuario.";
            }
            else if (resultado == "aprovado" || resultado == "negado")
            {
                bool aprovado = resultado == "aprovado";
                JObject t = req.Banco.Insere("Transaction_pos", new JObject
                {
                    ["equipamentoTransacaoId"] = c["id"],
                    ["acquirerName"] = "STANDIN",
                    ["nsu"] = (100000 + Banco.ProximoId(req.Banco.Colecao("Transaction_pos"))).ToString(),
                    ["amount"] = (int)Math.Round(Banco.Decimal(c["valor"]) * 100),
                    ["type"] = Banco.Texto(corpo["type"]) ?? "CREDIT",
                    ["cardBrand"] = Banco.Texto(corpo["cardBrand"]) ?? "VISA",
                    ["status"] = aprovado ? "aprovado" : "negado",
                    ["approved"] = aprovado,
                    ["cancelled"] = false
                });
                c["transactionPosId"] = t["id"];
                c["status"] = t["status"];
            }
            else
                throw new ErroHttp(400, "resultado deve ser aprovado, negado ou cancelado.");
            c["updatedAt"] = Banco.Agora;
            return Resposta.Json(ProjetaCobranca(req.Banco, c));
        }

        // ---- kiosk SiTef transactions -------------------------------------------------------

        static JObject TransacaoDoPedido(Banco b, string appPedidoId, string nsu)
        {
            return b.Colecao("Transaction_pos").FirstOrDefault(t => Banco.MesmoId(t["appPedidoId"], appPedidoId) && Banco.MesmoId(t["nsu"], nsu));
        }

        /// <summary>
        /// POST /transacoes {lojaId, appPedidoId, nsu_host, valor, ...}: a card payment made at the
        /// kiosk for an app order. Sending the same one again returns the one already recorded.
        /// The app order is marked paid.
        /// </summary>
        static Resposta TransacaoSalva(Requisicao req)
        {
            JObject corpo = req.Objeto();
            int lojaId = req.LojaPermitida(Banco.Inteiro(corpo["lojaId"]));
            string appPedidoId = Banco.Texto(corpo["appPedidoId"]);
            string nsu = Banco.Texto(corpo["nsu_host"]);
            if (string.IsNullOrEmpty(appPedidoId) || string.IsNullOrEmpty(nsu))
                throw new ErroHttp(400, "appPedidoId e nsu_host obrigatórios.");
            JObject t = TransacaoDoPedido(req.Banco, appPedidoId, nsu);
            if (t == null)
            {
                t = req.Banco.Insere("Transaction_pos", new JObject
                {
                    ["lojaId"] = lojaId,
                    ["appPedidoId"] = appPedidoId,
                    ["equipamentoTransacaoId"] = 0,
                    ["acquirerName"] = corpo["codigo_rede"],
                    ["nsu"] = nsu,
                    ["amount"] = (int)Math.Round(Banco.Decimal(corpo["valor"]) * 100),
                    ["type"] = corpo["descritivo_modalidade"],
                    ["cardBrand"] = corpo["nome_instituicao"],
                    ["status"] = "aprovado",
                    ["approved"] = true,
                    ["cancelled"] = false
                });
                JObject pedido = req.Banco.Colecao("Pedido_app").FirstOrDefault(p => Banco.MesmoId(p["id"], appPedidoId) && Banco.Inteiro(p["lojaId"]) == lojaId);
                if (pedido != null)
                {
                    pedido["pagoOnline"] = true;
                    pedido["updatedAt"] = Banco.Agora;
                }
            }
            return Resposta.Json(t);
        }

        /// <summary>
        /// GET /transacoes/existe?appPedidoId=&amp;nsu=: the recorded transaction, or 204.
        /// </summary>
        static Resposta TransacaoExiste(Requisicao req)
        {
            JObject t = TransacaoDoPedido(req.Banco, req.Query("appPedidoId"), req.Query("nsu"));
            if (t == null)
                return Resposta.Vazia();
            req.LojaPermitida(Banco.Inteiro(t["lojaId"]));
            return Resposta.Json(t);
        }
    }
}
