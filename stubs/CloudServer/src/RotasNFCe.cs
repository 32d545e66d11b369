// Stand-in for the vendor cloud REST service, which cannot be reached from here: this is not the
// real server. The cloud's NFC-e issuing: it keeps each store's NFC-e records and answers in the
// tax authority's place (no SEFAZ can be reached), authorizing an NFe that passes the authority's
// checks (stubs/Sefaz/src/Conferencia.cs) and whose number is free, cancelling authorized ones and
// voiding unused numbers, with the matching XML documents.
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Sefaz;

namespace CloudServer
{
    /// <summary>
    /// Routes for a store's NFC-e records, all kept in the Nfce collection and found by store,
    /// series and number (Achar) or by an id that must belong to the caller's store (PorIdDaLoja,
    /// 404 otherwise). Salva stores a number with cStat 217, and it stays unauthorized until Lote
    /// sends its XML. If the XML passes Conferencia and its number matches, the record becomes 100
    /// with a built nfeProc; if not, it keeps the rejection, unless it was already 100 or 135.
    /// Cancela needs 100 and gives 135. Inutiliza refuses 100, 135 and 102 and gives 102. Xml and
    /// XmlCancelamento serve the XML that these actions store.
    /// </summary>
    static class RotasNFCe
    {
        static readonly XNamespace NS = "http://www.portalfiscal.inf.br/nfe";
        const string VER_APLIC = "STANDIN-1.0";
        const string XJUST_CANCELAMENTO = "Cancelamento solicitado pelo PDV";
        const string XJUST_INUTILIZACAO = "Numeracao nao utilizada pelo PDV";

        public static void Registra(Servidor s)
        {
            s.Adiciona("POST", "/nfce", true, true, Salva);
            s.Adiciona("GET", "/nfce/consulta", true, false, Consulta);
            s.Adiciona("POST", "/nfce/lote", true, true, Lote);
            s.Adiciona("GET", "/nfce/{id}", true, false, PorId);
            s.Adiciona("POST", "/nfce/{id}/cancelamento", true, true, Cancela);
            s.Adiciona("POST", "/nfce/{id}/inutilizacao", true, true, Inutiliza);
            s.Adiciona("GET", "/nfce/{id}/xml", true, false, Xml);
            s.Adiciona("GET", "/nfce/{id}/xmlCancelamento", true, false, XmlCancelamento);
        }

        /// <summary>
        /// The record as BLL.NFCe; the XML documents go only in the answers of the actions that
        /// make them, and through the downloads.
        /// </summary>
        static JObject Projeta(JObject n, bool comXml)
        {
            var r = new JObject();
            foreach (string c in new[] { "id", "serie", "nNF", "cNF", "chNFe", "dhEmi", "vNF", "cStat", "nProt", "xMotivo", "xmlUrl", "xmlCancelamentoUrl" })
                r[c] = n[c] ?? JValue.CreateNull();
            if (comXml)
                foreach (string c in new[] { "xmlProcNFe", "xmlCancelamentoProcNFe", "xmlInutilizacaoProc" })
                    r[c] = n[c] ?? JValue.CreateNull();
            return r;
        }

        static JObject Achar(Requisicao req, int serie, int nNF)
        {
            int lojaId = req.Conta.lojaId;
            return req.Banco.Colecao("Nfce").FirstOrDefault(n => Banco.Inteiro(n["lojaId"]) == lojaId && Banco.Inteiro(n["serie"]) == serie && Banco.Inteiro(n["nNF"]) == nNF);
        }

        static JObject PorIdDaLoja(Requisicao req)
        {
            int id = req.Inteiro("id");
            JObject n = req.Banco.Colecao("Nfce").FirstOrDefault(x => Banco.Inteiro(x["id"]) == id);
            if (n == null || Banco.Inteiro(n["lojaId"]) != req.Conta.lojaId)
                throw new ErroHttp(404, $"NFC-e {id} não encontrada.");
            return n;
        }

        static void Status(JObject n, string cStat, string xMotivo)
        {
            n["cStat"] = cStat;
            n["xMotivo"] = xMotivo;
            n["updatedAt"] = Banco.Agora;
        }

        /// <summary>
        /// POST /nfce {serie, nNF, cNF, chNFe, dhEmi}: records an NFC-e of the store; it is not
        /// authorized until its batch is transmitted. A number already recorded is returned as is.
        /// </summary>
        static Resposta Salva(Requisicao req)
        {
            JObject corpo = req.Objeto();
            int serie = Banco.Inteiro(corpo["serie"]);
            int nNF = Banco.Inteiro(corpo["nNF"]);
            if (nNF <= 0)
                throw new ErroHttp(400, "nNF obrigatório.");
            JObject n = Achar(req, serie, nNF);
            if (n == null)
            {
                try
                {
                    if (!Banco.Vazio(corpo["chNFe"]))
                        Conferencia.Chave(Banco.Texto(corpo["chNFe"]));
                }
                catch (Rejeicao r)
                {
                    throw new ErroHttp(400, r.Message);
                }
                n = req.Banco.Insere("Nfce", new JObject
                {
                    ["lojaId"] = req.Conta.lojaId,
                    ["serie"] = serie,
                    ["nNF"] = nNF,
                    ["cNF"] = Banco.Inteiro(corpo["cNF"]),
                    ["chNFe"] = corpo["chNFe"],
                    ["dhEmi"] = corpo["dhEmi"],
                    ["vNF"] = 0m
                });
                Status(n, "217", "Rejeição: NF-e não consta na base de dados da SEFAZ");
            }
            return Resposta.Json(Projeta(n, false));
        }

        /// <summary>
        /// GET /nfce/consulta?serie=&amp;nNF=: the store's NFC-e with that number, or 204.
        /// </summary>
        static Resposta Consulta(Requisicao req)
        {
            JObject n = Achar(req, req.Inteiro("serie"), req.Inteiro("nNF"));
            return n == null ? Resposta.Vazia() : Resposta.Json(Projeta(n, false));
        }

        static Resposta PorId(Requisicao req)
        {
            return Resposta.Json(Projeta(PorIdDaLoja(req), false));
        }

        static string DataSefaz(DateTime utc)
        {
            return utc.AddHours(-3).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "-03:00";
        }

        static string NovoProtocolo(Requisicao req, string cUF)
        {
            int seq = req.Banco.Colecao("Nfce").Count(n => !Banco.Vazio(n["nProt"]) || !Banco.Vazio(n["nProtCancelamento"])) + 1;
            return ((cUF ?? "35").PadLeft(2, '0') + DateTime.UtcNow.ToString("yy") + "0" + seq.ToString("0000000000")).Substring(0, 15);
        }

        /// <summary>
        /// POST /nfce/lote {nNF, serie, xml}: transmits the NFe. A well-formed NFe of that number
        /// is authorized (100) and gets its nfeProc; otherwise the record carries the rejection.
        /// </summary>
        static Resposta Lote(Requisicao req)
        {
            JObject corpo = req.Objeto();
            int serie = Banco.Inteiro(corpo["serie"]);
            int nNF = Banco.Inteiro(corpo["nNF"]);
            string xml = Banco.Texto(corpo["xml"]);
            JObject n = Achar(req, serie, nNF);
            if (n == null)
                n = req.Banco.Insere("Nfce", new JObject { ["lojaId"] = req.Conta.lojaId, ["serie"] = serie, ["nNF"] = nNF, ["cNF"] = 0, ["dhEmi"] = Banco.Agora, ["vNF"] = 0m });

            string situacao = Banco.Texto(n["cStat"]);
            if (situacao == "102")
            {
                Status(n, "206", "Rejeição: NF-e já está inutilizada na Base de dados da SEFAZ");
                return Resposta.Json(Projeta(n, true));
            }

            // the checks the authority makes (stubs/Sefaz/src/Conferencia.cs, shared with the
            // SEFAZ stand-in): signature and certificate, access key and its check digit, totals
            NotaConferida c;
            try
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.LoadXml(xml ?? string.Empty);
                XmlElement elemento = doc.GetElementsByTagName("NFe", Conferencia.NS).OfType<XmlElement>().FirstOrDefault();
                if (elemento == null)
                    throw new Rejeicao("225", "Falha no Schema XML da NFe");
                c = Conferencia.NFe(elemento);
                if (c.NNF != nNF.ToString() || c.Serie != serie.ToString())
                    throw new Rejeicao("225", "Falha no Schema XML da NFe (numeração difere da informada)");
            }
            catch (Exception ex) when (ex is Rejeicao || ex is XmlException)
            {
                Rejeicao r = ex as Rejeicao ?? new Rejeicao("225", "Falha no Schema XML da NFe");
                // an authorised record keeps its status; the answer carries the refusal
                if (situacao != "100" && situacao != "135")
                    Status(n, r.CStat, r.Message);
                JObject rej = Projeta(n, true);
                rej["cStat"] = r.CStat;
                rej["xMotivo"] = r.Message;
                return Resposta.Json(rej);
            }
            string chave = c.Chave;
            if (situacao == "100" || situacao == "135")
            {
                // The number is already used: the record stays as it was, the answer says why.
                JObject dup = Projeta(n, true);
                bool mesma = Banco.Texto(n["chNFe"]) == chave;
                dup["cStat"] = mesma ? "204" : "539";
                dup["xMotivo"] = mesma ? "Rejeição: Duplicidade de NF-e" : "Rejeição: Duplicidade de NF-e, com diferença na Chave de Acesso";
                return Resposta.Json(dup);
            }

            string tpAmb = c.TpAmb ?? "2";
            string nProt = NovoProtocolo(req, chave.Substring(0, 2));
            DateTime agora = Banco.Agora;
            string vNF = c.VNF;
            string dhEmi = c.DhEmi;
            var proc = new XElement(NS + "nfeProc", new XAttribute("versao", "4.00"),
                XElement.Parse(c.Documento.OuterXml, LoadOptions.PreserveWhitespace),
                new XElement(NS + "protNFe", new XAttribute("versao", "4.00"),
                    new XElement(NS + "infProt",
                        new XElement(NS + "tpAmb", tpAmb),
                        new XElement(NS + "verAplic", VER_APLIC),
                        new XElement(NS + "chNFe", chave),
                        new XElement(NS + "dhRecbto", DataSefaz(agora)),
                        new XElement(NS + "nProt", nProt),
                        new XElement(NS + "cStat", "100"),
                        new XElement(NS + "xMotivo", "Autorizado o uso da NF-e"))));

            n["chNFe"] = chave;
            n["cNF"] = Banco.Inteiro(chave.Substring(35, 8));
            if (!string.IsNullOrEmpty(dhEmi))
                n["dhEmi"] = DateTimeOffset.Parse(dhEmi, CultureInfo.InvariantCulture).UtcDateTime;
            n["vNF"] = Banco.Decimal(vNF);
            n["nProt"] = nProt;
            n["tpAmb"] = tpAmb;
            n["xmlProcNFe"] = proc.ToString(SaveOptions.DisableFormatting);
            n["xmlUrl"] = chave + "-procNFe.xml";
            Status(n, "100", "Autorizado o uso da NF-e");
            return Resposta.Json(Projeta(n, true));
        }

        static string Cnpj(Requisicao req)
        {
            return Util.Digitos(Banco.Texto(req.Banco.Loja(req.Conta.lojaId)?["cnpj"]));
        }

        /// <summary>
        /// POST /nfce/{id}/cancelamento: cancels an authorized NFC-e (135) with its event XML.
        /// </summary>
        static Resposta Cancela(Requisicao req)
        {
            JObject n = PorIdDaLoja(req);
            string situacao = Banco.Texto(n["cStat"]);
            if (!Banco.Vazio(n["xmlCancelamentoProcNFe"]))
            {
                JObject dup = Projeta(n, true);
                dup["cStat"] = "573";
                dup["xMotivo"] = "Rejeição: Duplicidade de Evento";
                return Resposta.Json(dup);
            }
            if (situacao != "100")
            {
                JObject rej = Projeta(n, true);
                rej["cStat"] = "217";
                rej["xMotivo"] = "Rejeição: NF-e não consta na base de dados da SEFAZ";
                return Resposta.Json(rej);
            }
            string chave = Banco.Texto(n["chNFe"]);
            string cUF = chave.Substring(0, 2);
            string tpAmb = Banco.Texto(n["tpAmb"]) ?? "2";
            string nProt = NovoProtocolo(req, cUF);
            string dh = DataSefaz(Banco.Agora);
            var proc = new XElement(NS + "procEventoNFe", new XAttribute("versao", "1.00"),
                new XElement(NS + "evento", new XAttribute("versao", "1.00"),
                    new XElement(NS + "infEvento", new XAttribute("Id", "ID110111" + chave + "01"),
                        new XElement(NS + "cOrgao", cUF),
                        new XElement(NS + "tpAmb", tpAmb),
                        new XElement(NS + "CNPJ", Cnpj(req)),
                        new XElement(NS + "chNFe", chave),
                        new XElement(NS + "dhEvento", dh),
                        new XElement(NS + "tpEvento", "110111"),
                        new XElement(NS + "nSeqEvento", "1"),
                        new XElement(NS + "verEvento", "1.00"),
                        new XElement(NS + "detEvento", new XAttribute("versao", "1.00"),
                            new XElement(NS + "descEvento", "Cancelamento"),
                            new XElement(NS + "nProt", Banco.Texto(n["nProt"])),
                            new XElement(NS + "xJust", XJUST_CANCELAMENTO)))),
                new XElement(NS + "retEvento", new XAttribute("versao", "1.00"),
                    new XElement(NS + "infEvento",
                        new XElement(NS + "tpAmb", tpAmb),
                        new XElement(NS + "verAplic", VER_APLIC),
                        new XElement(NS + "cOrgao", cUF),
                        new XElement(NS + "cStat", "135"),
                        new XElement(NS + "xMotivo", "Evento registrado e vinculado a NF-e"),
                        new XElement(NS + "chNFe", chave),
                        new XElement(NS + "tpEvento", "110111"),
                        new XElement(NS + "xEvento", "Cancelamento registrado"),
                        new XElement(NS + "nSeqEvento", "1"),
                        new XElement(NS + "dhRegEvento", dh),
                        new XElement(NS + "nProt", nProt))));
            n["nProtCancelamento"] = nProt;
            n["xmlCancelamentoProcNFe"] = proc.ToString(SaveOptions.DisableFormatting);
            n["xmlCancelamentoUrl"] = chave + "-cancelamento.xml";
            Status(n, "135", "Evento registrado e vinculado a NF-e");
            return Resposta.Json(Projeta(n, true));
        }

        /// <summary>
        /// POST /nfce/{id}/inutilizacao: voids the record's number when it was never authorized
        /// (102), with the procInutNFe XML.
        /// </summary>
        static Resposta Inutiliza(Requisicao req)
        {
            JObject n = PorIdDaLoja(req);
            string situacao = Banco.Texto(n["cStat"]);
            if (situacao == "102")
            {
                JObject dup = Projeta(n, true);
                dup["cStat"] = "256";
                dup["xMotivo"] = "Rejeição: Uma NF-e da faixa já está inutilizada na Base de dados da SEFAZ";
                return Resposta.Json(dup);
            }
            if (situacao == "100" || situacao == "135")
            {
                JObject rej = Projeta(n, true);
                rej["cStat"] = "241";
                rej["xMotivo"] = "Rejeição: Um número da faixa já foi utilizado";
                return Resposta.Json(rej);
            }
            string chave = Banco.Texto(n["chNFe"]);
            string cUF = chave != null && chave.Length == 44 ? chave.Substring(0, 2) : "35";
            string ano = DateTime.UtcNow.ToString("yy");
            string cnpj = Cnpj(req);
            string serie = Banco.Inteiro(n["serie"]).ToString();
            string numero = Banco.Inteiro(n["nNF"]).ToString();
            string tpAmb = Banco.Texto(n["tpAmb"]) ?? "2";
            string nProt = NovoProtocolo(req, cUF);
            string id = "ID" + cUF + ano + cnpj.PadLeft(14, '0') + "65" + serie.PadLeft(3, '0') + numero.PadLeft(9, '0') + numero.PadLeft(9, '0');
            var proc = new XElement(NS + "ProcInutNFe", new XAttribute("versao", "4.00"),
                new XElement(NS + "inutNFe", new XAttribute("versao", "4.00"),
                    new XElement(NS + "infInut", new XAttribute("Id", id),
                        new XElement(NS + "tpAmb", tpAmb),
                        new XElement(NS + "xServ", "INUTILIZAR"),
                        new XElement(NS + "cUF", cUF),
                        new XElement(NS + "ano", ano),
                        new XElement(NS + "CNPJ", cnpj),
                        new XElement(NS + "mod", "65"),
                        new XElement(NS + "serie", serie),
                        new XElement(NS + "nNFIni", numero),
                        new XElement(NS + "nNFFin", numero),
                        new XElement(NS + "xJust", XJUST_INUTILIZACAO))),
                new XElement(NS + "retInutNFe", new XAttribute("versao", "4.00"),
                    new XElement(NS + "infInut",
                        new XElement(NS + "tpAmb", tpAmb),
                        new XElement(NS + "verAplic", VER_APLIC),
                        new XElement(NS + "cStat", "102"),
                        new XElement(NS + "xMotivo", "Inutilização de número homologado"),
                        new XElement(NS + "cUF", cUF),
                        new XElement(NS + "ano", ano),
                        new XElement(NS + "CNPJ", cnpj),
                        new XElement(NS + "mod", "65"),
                        new XElement(NS + "serie", serie),
                        new XElement(NS + "nNFIni", numero),
                        new XElement(NS + "nNFFin", numero),
                        new XElement(NS + "dhRecbto", DataSefaz(Banco.Agora)),
                        new XElement(NS + "nProt", nProt))));
            n["nProt"] = nProt;
            n["xmlInutilizacaoProc"] = proc.ToString(SaveOptions.DisableFormatting);
            n["xmlUrl"] = id.Substring(2) + "-inutilizacao.xml";
            Status(n, "102", "Inutilização de número homologado");
            return Resposta.Json(Projeta(n, true));
        }

        /// <summary>
        /// GET /nfce/{id}/xml: the authorized nfeProc, or the procInutNFe of a voided number.
        /// </summary>
        static Resposta Xml(Requisicao req)
        {
            JObject n = PorIdDaLoja(req);
            string xml = Banco.Texto(n["cStat"]) == "102" ? Banco.Texto(n["xmlInutilizacaoProc"]) : Banco.Texto(n["xmlProcNFe"]);
            if (string.IsNullOrEmpty(xml))
                throw new ErroHttp(404, $"NFC-e {n["id"]} não tem XML.");
            return Resposta.Texto(xml, "application/xml; charset=utf-8");
        }

        /// <summary>
        /// GET /nfce/{id}/xmlCancelamento: the cancellation's procEventoNFe.
        /// </summary>
        static Resposta XmlCancelamento(Requisicao req)
        {
            JObject n = PorIdDaLoja(req);
            string xml = Banco.Texto(n["xmlCancelamentoProcNFe"]);
            if (string.IsNullOrEmpty(xml))
                throw new ErroHttp(404, $"NFC-e {n["id"]} não foi cancelada.");
            return Resposta.Texto(xml, "application/xml; charset=utf-8");
        }
    }
}
