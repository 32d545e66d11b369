// Stand-in for the tax authority (SEFAZ), which cannot be reached from here: this is not the real
// service. What the authority keeps and answers: the invoices it authorised (with their events),
// the voided number ranges, and the taxpayers it came to know from the invoices. Every answer is
// the "ret..." element the callers read (cStat, xMotivo, protocols).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Sefaz
{
    class Nota
    {
        public string Chave, Cnpj, Mod, Serie, NNF, Ano, TpAmb, NProt;
        public XElement ProtNFe;
        public bool Cancelada;
        public int UltimaCCe;
        public readonly List<XElement> Eventos = new List<XElement>();
    }

    class Faixa
    {
        public string Cnpj, Mod, Serie, Ano;
        public int Ini, Fim;
    }

    class Autoridade
    {
        static readonly XNamespace NS = Conferencia.NS;
        const string VER_APLIC = "SEFAZ-STANDIN-1.0";

        /// <summary>
        /// Invoices, events, voided ranges, taxpayers and receipts live only in memory and are gone
        /// when the process ends, whereas the authority keeps them for good.
        /// </summary>
        readonly Dictionary<string, Nota> notas = new Dictionary<string, Nota>();
        readonly List<Faixa> inutilizadas = new List<Faixa>();
        /// <summary>Taxpayers by CNPJ: the emit or dest element of an authorised invoice.</summary>
        readonly Dictionary<string, XmlElement> contribuintes = new Dictionary<string, XmlElement>();
        /// <summary>Answers of the batches sent for asynchronous processing, by receipt number.</summary>
        readonly Dictionary<string, List<XElement>> recibos = new Dictionary<string, List<XElement>>();
        long protocolos;

        static string Agora()
        {
            return DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
        }

        string NovoProtocolo(string cUF)
        {
            return (cUF ?? "35").PadLeft(2, '0') + "1" + DateTime.Now.ToString("yy") + (++protocolos).ToString("D10");
        }

        static string Texto(XmlNode pai, string caminho)
        {
            return Conferencia.Texto(pai, caminho);
        }

        static XElement Ret(string nome, string versao, params object[] conteudo)
        {
            return new XElement(NS + nome, new XAttribute("versao", versao), conteudo);
        }

        static XElement E(string nome, object valor)
        {
            return new XElement(NS + nome, valor);
        }

        static XElement Elemento(XmlNode no)
        {
            return XElement.Parse(no.OuterXml, LoadOptions.PreserveWhitespace);
        }

        #region Autorização
        /// <summary>
        /// enviNFe: each invoice is checked and authorised or refused. indSinc 1 answers 104 with
        /// the protocols; otherwise 103 with a receipt number for consReciNFe.
        /// </summary>
        public XElement Autorizacao(XmlElement envi)
        {
            string tpAmb = "2", cUF = "35";
            var prots = new List<XElement>();
            foreach (XmlElement nfe in envi.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "NFe"))
            {
                XElement prot = AutorizaNFe(nfe);
                tpAmb = prot.Element(NS + "infProt").Element(NS + "tpAmb").Value;
                string ch = (string)prot.Element(NS + "infProt").Element(NS + "chNFe");
                if (ch != null && ch.Length == 44)
                    cUF = ch.Substring(0, 2);
                prots.Add(prot);
            }
            if (prots.Count == 0 || prots.Count > 50)
                return Ret("retEnviNFe", "4.00", E("tpAmb", tpAmb), E("verAplic", VER_APLIC), E("cStat", "225"),
                    E("xMotivo", "Rejeição: Falha no Schema XML do lote de NFe (o lote leva de 1 a 50 NFe)"), E("cUF", cUF), E("dhRecbto", Agora()));
            // The authority takes a synchronous batch (indSinc 1) of only one NF-e and rejects
            // more with 452; here any batch of 1 to 50 is answered synchronously.
            if (Texto(envi, "indSinc") == "1")
                return Ret("retEnviNFe", "4.00", E("tpAmb", tpAmb), E("verAplic", VER_APLIC), E("cStat", "104"), E("xMotivo", "Lote processado"),
                    E("cUF", cUF), E("dhRecbto", Agora()), prots);
            string nRec = cUF + DateTime.Now.ToString("yyMMddHHmmssfff");
            recibos[nRec] = prots;
            return Ret("retEnviNFe", "4.00", E("tpAmb", tpAmb), E("verAplic", VER_APLIC), E("cStat", "103"), E("xMotivo", "Lote recebido com sucesso"),
                E("cUF", cUF), E("dhRecbto", Agora()), new XElement(NS + "infRec", E("nRec", nRec), E("tMed", "1")));
        }

        /// <summary>
        /// Each invoice is either authorised (100) or rejected here; the authority can also deny
        /// use (110, 301, 302) for an irregular emitter or recipient, which never happens here.
        /// </summary>
        XElement AutorizaNFe(XmlElement nfe)
        {
            string chave = null, tpAmb = "2";
            try
            {
                XmlElement inf = Conferencia.Elemento(nfe, "infNFe");
                tpAmb = Texto(inf, "ide/tpAmb") ?? tpAmb;
                string id = inf?.GetAttribute("Id");
                chave = id != null && id.Length == 47 ? id.Substring(3) : null;
                NotaConferida c = Conferencia.NFe(nfe);
                string ano = c.Chave.Substring(2, 2);
                int numero = int.Parse(c.NNF);
                if (inutilizadas.Any(f => f.Cnpj == c.Cnpj && f.Mod == c.Mod && f.Serie == c.Serie && f.Ano == ano && f.Ini <= numero && numero <= f.Fim))
                    throw new Rejeicao("206", "NF-e já está inutilizada na Base de dados da SEFAZ");
                Nota existente;
                if (notas.TryGetValue(c.Chave, out existente))
                    throw new Rejeicao("204", "Duplicidade de NF-e [nProt:" + existente.NProt + "]");
                Nota mesmoNumero = notas.Values.FirstOrDefault(x => x.Cnpj == c.Cnpj && x.Mod == c.Mod && x.Serie == c.Serie && x.Ano == ano && x.NNF == c.NNF);
                if (mesmoNumero != null)
                    throw new Rejeicao("539", "Duplicidade de NF-e, com diferença na Chave de Acesso [chNFe:" + mesmoNumero.Chave + "]");

                var n = new Nota { Chave = c.Chave, Cnpj = c.Cnpj, Mod = c.Mod, Serie = c.Serie, NNF = c.NNF, Ano = ano, TpAmb = c.TpAmb, NProt = NovoProtocolo(c.CUF) };
                string digVal = Texto(c.Documento.DocumentElement, "Signature/SignedInfo/Reference/DigestValue");
                n.ProtNFe = Ret("protNFe", "4.00", new XElement(NS + "infProt", new XAttribute("Id", "ID" + n.NProt),
                    E("tpAmb", c.TpAmb), E("verAplic", VER_APLIC), E("chNFe", c.Chave), E("dhRecbto", Agora()), E("nProt", n.NProt),
                    E("digVal", digVal), E("cStat", "100"), E("xMotivo", "Autorizado o uso da NF-e")));
                notas[n.Chave] = n;
                XmlElement infDoc = Conferencia.Elemento(c.Documento, "infNFe");
                foreach (string papel in new[] { "emit", "dest" })
                {
                    XmlElement pessoa = infDoc.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == papel);
                    string cnpj = pessoa == null ? null : Texto(pessoa, "CNPJ");
                    if (!string.IsNullOrEmpty(cnpj))
                        contribuintes[cnpj] = pessoa;
                }
                Console.WriteLine("autorizada {0} protocolo {1}", n.Chave, n.NProt);
                return n.ProtNFe;
            }
            catch (Rejeicao r)
            {
                Console.WriteLine("rejeitada {0}: {1} {2}", chave, r.CStat, r.Message);
                return Ret("protNFe", "4.00", new XElement(NS + "infProt", E("tpAmb", tpAmb), E("verAplic", VER_APLIC),
                    chave == null ? null : E("chNFe", chave), E("dhRecbto", Agora()), E("cStat", r.CStat), E("xMotivo", r.Message)));
            }
        }

        /// <summary>
        /// consReciNFe: the protocols of a batch sent for asynchronous processing.
        /// </summary>
        public XElement RetAutorizacao(XmlElement cons)
        {
            string nRec = Texto(cons, "nRec"), tpAmb = Texto(cons, "tpAmb");
            List<XElement> prots;
            if (nRec == null || !recibos.TryGetValue(nRec, out prots))
                return Ret("retConsReciNFe", "4.00", E("tpAmb", tpAmb), E("verAplic", VER_APLIC), E("nRec", nRec), E("cStat", "106"),
                    E("xMotivo", "Rejeição: Lote não localizado"), E("cUF", nRec?.Length > 2 ? nRec.Substring(0, 2) : "35"), E("dhRecbto", Agora()));
            // A known batch is always answered as processed (104); the authority may still answer
            // 105 while the batch is in processing.
            return Ret("retConsReciNFe", "4.00", E("tpAmb", tpAmb), E("verAplic", VER_APLIC), E("nRec", nRec), E("cStat", "104"),
                E("xMotivo", "Lote processado"), E("cUF", nRec.Substring(0, 2)), E("dhRecbto", Agora()), prots);
        }
        #endregion

        public XElement Status(XmlElement cons)
        {
            // Always 107 here, whatever is sent; the authority's status service can also answer
            // 108 or 109 when it is paralysed.
            return Ret("retConsStatServ", "4.00", E("tpAmb", Texto(cons, "tpAmb")), E("verAplic", VER_APLIC), E("cStat", "107"),
                E("xMotivo", "Serviço em Operação"), E("cUF", Texto(cons, "cUF")), E("dhRecbto", Agora()), E("tMed", "1"));
        }

        #region Eventos
        /// <summary>
        /// envEvento: each signed event of the batch (cancellation 110111, correction letter 110110)
        /// registered on its invoice (135) or refused; the batch answers 128.
        /// </summary>
        public XElement Evento(XmlElement env)
        {
            var rets = env.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "evento").Select(RegistraEvento).ToList();
            XElement primeiro = rets.FirstOrDefault()?.Element(NS + "infEvento");
            if (rets.Count == 0 || rets.Count > 20)
                return Ret("retEnvEvento", "1.00", E("idLote", Texto(env, "idLote")), E("tpAmb", "2"), E("verAplic", VER_APLIC), E("cOrgao", "35"),
                    E("cStat", "225"), E("xMotivo", "Rejeição: Falha no Schema XML do lote de eventos (de 1 a 20 eventos)"));
            return Ret("retEnvEvento", "1.00", E("idLote", Texto(env, "idLote")), E("tpAmb", (string)primeiro.Element(NS + "tpAmb")), E("verAplic", VER_APLIC),
                E("cOrgao", (string)primeiro.Element(NS + "cOrgao")), E("cStat", "128"), E("xMotivo", "Lote de Evento Processado"), rets);
        }

        XElement RegistraEvento(XmlElement evento)
        {
            XmlElement inf = Conferencia.Elemento(evento, "infEvento");
            string tpAmb = Texto(inf, "tpAmb"), cOrgao = Texto(inf, "cOrgao"), chave = Texto(inf, "chNFe"), tpEvento = Texto(inf, "tpEvento");
            string nSeq = Texto(inf, "nSeqEvento"), cnpj = Texto(inf, "CNPJ");
            try
            {
                int seq;
                // the Id carries the sequence in two digits (NFeIdent.montaIDEvento)
                if (!int.TryParse(nSeq, out seq) || seq < 1 || seq > 99)
                    throw new Rejeicao("225", "Falha no Schema XML do evento (nSeqEvento de 1 a 99)");
                if (inf.GetAttribute("Id") != "ID" + tpEvento + chave + seq.ToString("00"))
                    throw new Rejeicao("225", "Falha no Schema XML do evento (Id difere de ID + tpEvento + chNFe + nSeqEvento)");
                Conferencia.Chave(chave);
                XmlDocument assinado = Conferencia.Assinatura(evento, "infEvento", cnpj);
                Nota n;
                if (!notas.TryGetValue(chave, out n))
                    throw new Rejeicao("217", "NF-e não consta na base de dados da SEFAZ");
                if (n.Cnpj != cnpj)
                    throw new Rejeicao("574", "O autor do evento diverge do emissor da NF-e");
                string xEvento;
                switch (tpEvento)
                {
                    // No deadline is checked; the authority refuses a cancellation made after the
                    // legal time limit with 501.
                    case "110111":
                        if (n.Cancelada)
                            throw new Rejeicao("573", "Duplicidade de Evento: NF-e já cancelada");
                        if (Texto(inf, "detEvento/nProt") != n.NProt)
                            throw new Rejeicao("222", "Protocolo de Autorização de Uso difere do cadastrado");
                        if ((Texto(inf, "detEvento/xJust") ?? "").Trim().Length < 15)
                            throw new Rejeicao("225", "Falha no Schema XML do evento (xJust com menos de 15 caracteres)");
                        xEvento = "Cancelamento registrado";
                        break;
                    // The authority takes correction letters only with sequences 1 to 20 per
                    // invoice; the check above lets this one go up to 99.
                    case "110110":
                        if (n.Cancelada)
                            throw new Rejeicao("218", "NF-e já está cancelada na base de dados da SEFAZ");
                        // each later letter of the invoice comes under a higher sequence (NFeXML.GeraCCe)
                        if (seq <= n.UltimaCCe)
                            throw new Rejeicao("573", "Duplicidade de Evento: sequência já registrada");
                        // the correction goes where the cancellation's justification goes (NFeXML.GeraEvento), with its minimum
                        if ((Texto(inf, "detEvento/xCorrecao") ?? "").Trim().Length < 15)
                            throw new Rejeicao("225", "Falha no Schema XML do evento (xCorrecao com menos de 15 caracteres)");
                        xEvento = "Carta de Correção registrada";
                        break;
                    default:
                        throw new Rejeicao("491", "O tpEvento informado é inválido para a NF-e");
                }
                string nProt = NovoProtocolo(chave.Substring(0, 2));
                XElement ret = Ret("retEvento", "1.00", new XElement(NS + "infEvento", new XAttribute("Id", "ID" + nProt),
                    E("tpAmb", tpAmb), E("verAplic", VER_APLIC), E("cOrgao", cOrgao), E("cStat", "135"), E("xMotivo", "Evento registrado e vinculado a NF-e"),
                    E("chNFe", chave), E("tpEvento", tpEvento), E("xEvento", xEvento), E("nSeqEvento", nSeq), E("dhRegEvento", Agora()), E("nProt", nProt)));
                if (tpEvento == "110111")
                    n.Cancelada = true;
                else
                    n.UltimaCCe = seq;
                n.Eventos.Add(Ret("procEventoNFe", "1.00", Elemento(assinado.DocumentElement), ret));
                Console.WriteLine("evento {0} {1} seq {2} protocolo {3}", tpEvento, chave, seq, nProt);
                return ret;
            }
            catch (Rejeicao r)
            {
                Console.WriteLine("evento {0} {1} rejeitado: {2} {3}", tpEvento, chave, r.CStat, r.Message);
                return Ret("retEvento", "1.00", new XElement(NS + "infEvento", E("tpAmb", tpAmb), E("verAplic", VER_APLIC), E("cOrgao", cOrgao),
                    E("cStat", r.CStat), E("xMotivo", r.Message), E("chNFe", chave), E("tpEvento", tpEvento), E("nSeqEvento", nSeq), E("dhRegEvento", Agora())));
            }
        }
        #endregion

        /// <summary>
        /// inutNFe: voids a range of numbers never used (102); a range with an authorised number
        /// or one already voided is refused.
        /// </summary>
        public XElement Inutilizacao(XmlElement inut)
        {
            XmlElement inf = Conferencia.Elemento(inut, "infInut");
            string tpAmb = Texto(inf, "tpAmb"), cUF = Texto(inf, "cUF"), ano = Texto(inf, "ano"), cnpj = Texto(inf, "CNPJ"), mod = Texto(inf, "mod");
            string serie = Texto(inf, "serie"), ini = Texto(inf, "nNFIni"), fim = Texto(inf, "nNFFin");
            XElement[] campos = { E("cUF", cUF), E("ano", ano), E("CNPJ", cnpj), E("mod", mod), E("serie", serie), E("nNFIni", ini), E("nNFFin", fim), E("dhRecbto", Agora()) };
            try
            {
                int i, f;
                if (!int.TryParse(ini, out i) || !int.TryParse(fim, out f) || i < 1 || f < i)
                    throw new Rejeicao("225", "Falha no Schema XML da inutilização (faixa de numeração)");
                if (inf.GetAttribute("Id") != "ID" + cUF + ano + cnpj + mod + (serie ?? "").PadLeft(3, '0') + ini.PadLeft(9, '0') + fim.PadLeft(9, '0'))
                    throw new Rejeicao("225", "Falha no Schema XML da inutilização (Id difere dos campos)");
                if (!Conferencia.CnpjValido(cnpj))
                    throw new Rejeicao("208", "CNPJ do emitente inválido");
                if ((Texto(inf, "xJust") ?? "").Trim().Length < 15)
                    throw new Rejeicao("225", "Falha no Schema XML da inutilização (xJust com menos de 15 caracteres)");
                Conferencia.Assinatura(inut, "infInut", cnpj);
                Nota usada = notas.Values.FirstOrDefault(n => n.Cnpj == cnpj && n.Mod == mod && n.Serie == serie && n.Ano == ano && i <= int.Parse(n.NNF) && int.Parse(n.NNF) <= f);
                if (usada != null)
                    throw new Rejeicao("241", "Um número da faixa já foi utilizado (nNF " + usada.NNF + ")");
                if (inutilizadas.Any(x => x.Cnpj == cnpj && x.Mod == mod && x.Serie == serie && x.Ano == ano && x.Ini <= f && i <= x.Fim))
                    throw new Rejeicao("256", "Uma NF-e da faixa já está inutilizada na Base de dados da SEFAZ");
                inutilizadas.Add(new Faixa { Cnpj = cnpj, Mod = mod, Serie = serie, Ano = ano, Ini = i, Fim = f });
                string nProt = NovoProtocolo(cUF);
                Console.WriteLine("inutilizada faixa {0} a {1} serie {2} mod {3}: protocolo {4}", i, f, serie, mod, nProt);
                return Ret("retInutNFe", "4.00", new XElement(NS + "infInut", new XAttribute("Id", "ID" + nProt), E("tpAmb", tpAmb), E("verAplic", VER_APLIC),
                    E("cStat", "102"), E("xMotivo", "Inutilização de número homologado"), campos, E("nProt", nProt)));
            }
            catch (Rejeicao r)
            {
                Console.WriteLine("inutilização {0} a {1} rejeitada: {2} {3}", ini, fim, r.CStat, r.Message);
                return Ret("retInutNFe", "4.00", new XElement(NS + "infInut", E("tpAmb", tpAmb), E("verAplic", VER_APLIC),
                    E("cStat", r.CStat), E("xMotivo", r.Message), campos));
            }
        }

        /// <summary>
        /// consSitNFe: 100 with the protocol, 101 with the cancellation too, 217 when unknown.
        /// </summary>
        public XElement ConsultaProtocolo(XmlElement cons)
        {
            string chave = Texto(cons, "chNFe"), tpAmb = Texto(cons, "tpAmb");
            string cUF = chave?.Length == 44 ? chave.Substring(0, 2) : "35";
            Nota n = null;
            string cStat, xMotivo;
            try
            {
                Conferencia.Chave(chave);
                if (!notas.TryGetValue(chave, out n))
                    throw new Rejeicao("217", "NF-e não consta na base de dados da SEFAZ");
                cStat = n.Cancelada ? "101" : "100";
                xMotivo = n.Cancelada ? "Cancelamento de NF-e homologado" : "Autorizado o uso da NF-e";
            }
            catch (Rejeicao r)
            {
                cStat = r.CStat;
                xMotivo = r.Message;
            }
            return Ret("retConsSitNFe", "4.00", E("tpAmb", tpAmb), E("verAplic", VER_APLIC), E("cStat", cStat), E("xMotivo", xMotivo),
                E("cUF", cUF), E("dhRecbto", Agora()), E("chNFe", chave), n?.ProtNFe, n?.Eventos);
        }

        /// <summary>
        /// ConsCad: the taxpayer of that CNPJ in that state, as known from the invoices it took
        /// part in (111), else 259.
        /// </summary>
        public XElement Cadastro(XmlElement cons)
        {
            // Only a CNPJ is taken as the key; the authority's ConsCad also accepts an IE or a
            // CPF.
            XmlElement inf = Conferencia.Elemento(cons, "infCons");
            string uf = Texto(inf, "UF"), cnpj = Texto(inf, "CNPJ");
            var infCons = new XElement(NS + "infCons", E("verAplic", VER_APLIC));
            XmlElement p;
            if (!Conferencia.CnpjValido(cnpj))
            {
                infCons.Add(E("cStat", "215"), E("xMotivo", "Rejeição: CNPJ da consulta inválido"));
            }
            else if (!contribuintes.TryGetValue(cnpj, out p) || Texto(p, p.LocalName == "emit" ? "enderEmit/UF" : "enderDest/UF") != uf)
            {
                infCons.Add(E("cStat", "259"), E("xMotivo", "Rejeição: CNPJ da consulta não cadastrado como contribuinte na UF"));
            }
            else
            {
                string ender = p.LocalName == "emit" ? "enderEmit/" : "enderDest/";
                // cSit, indCredNFe and indCredCTe are fixed values here, not figures from a state
                // registry.
                infCons.Add(E("cStat", "111"), E("xMotivo", "Consulta cadastro com uma ocorrência"), E("UF", uf), E("CNPJ", cnpj), E("dhCons", Agora()),
                    new XElement(NS + "infCad", E("IE", Texto(p, "IE")), E("CNPJ", cnpj), E("UF", uf), E("cSit", "1"),
                        E("indCredNFe", "1"), E("indCredCTe", "4"), E("xNome", Texto(p, "xNome")), E("xFant", Texto(p, "xFant")),
                        new XElement(NS + "ender", E("xLgr", Texto(p, ender + "xLgr")), E("nro", Texto(p, ender + "nro")), E("xCpl", Texto(p, ender + "xCpl")),
                            E("xBairro", Texto(p, ender + "xBairro")), E("cMun", Texto(p, ender + "cMun")), E("xMun", Texto(p, ender + "xMun")), E("CEP", Texto(p, ender + "CEP")))));
                return Ret("retConsCad", "2.00", infCons);
            }
            infCons.Add(E("UF", uf), E("CNPJ", cnpj), E("dhCons", Agora()));
            return Ret("retConsCad", "2.00", infCons);
        }
    }
}
