using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using AcessoBD;
using BLL;
using CustomControls;

namespace CTRL
{
    /// <summary>
    /// Shared workflow of the electronic invoices (model 55) and consumer receipts (model 65) with
    /// the tax authority: builds the document through NFeXML, signs it with the certificate,
    /// validates it, sends the batch and stores the returns, queries the service and the protocol,
    /// cancels and voids numbers. Every answer keeps its cStat, xMotivo and the joined message.
    /// </summary>
    public abstract class ControlerNF : ControlerXML
    {
        /// <summary>
        /// Layout version of the invoice, batch, queries and voiding; events use versaoEvento and
        /// the taxpayer lookup versaoCadastro.
        /// </summary>
        protected const string versao = "4.00";
        protected const string versaoEvento = "1.00";
        protected const string versaoCadastro = "2.00";

        protected NFeXML objNFeXML;
        protected XmlDocument objXML;
        protected XmlDocument objXMLAss;

        protected string pathAssinados;
        protected string pathLotes;
        protected string pathProc;
        protected string pathNFeAssinada;
        protected string pathNFeProc;

        protected string cStat;
        protected string xMotivo;
        protected string mensagemStatus;

        private NFeWebService objWebService;

        public string CStat
        {
            get { return cStat; }
            set { cStat = value; }
        }

        public string XMotivo
        {
            get { return xMotivo; }
            set { xMotivo = value; }
        }

        public string MensagemStatus
        {
            get { return mensagemStatus; }
            set { mensagemStatus = value; }
        }

        /// <summary>
        /// Created on first use, because its addresses follow the state, environment and model of
        /// this controller.
        /// </summary>
        private NFeWebService WebService
        {
            get
            {
                if (objWebService == null)
                    objWebService = new NFeWebService(this);
                return objWebService;
            }
        }

        /// <summary>
        /// The files of each model live under pathData\NFe or pathData\NFCe, then the issuer's
        /// document number: ProcNFe (authorized, cancelled and voided documents, by month),
        /// Assinados (signed documents) and Lotes (sent batches and their returns, by month).
        /// </summary>
        protected ControlerNF(string certificadoNumeroSerie, string certificadoSenha)
            : base(certificadoNumeroSerie, certificadoSenha)
        {
            objNFeXML = new NFeXML(isNFCe());
            string pathRaiz = getPathRaiz(isNFCe());
            pathAssinados = pathRaiz + "Assinados\\";
            pathLotes = pathRaiz + "Lotes\\";
            pathProc = pathRaiz + "ProcNFe\\";
            Util.DiretorioCria(pathAssinados);
        }

        private static string getPathRaiz(bool nfce)
        {
            return Configuracao.pathData + (nfce ? "\\NFCe\\" : "\\NFe\\") + Configuracao.objUser.Cpf_cli + "\\";
        }

        /// <summary>
        /// Month folder of the authorized invoices, e.g. data "202403".
        /// </summary>
        public static string getPathProcNFe(string data)
        {
            return getPathRaiz(false) + "ProcNFe\\" + data;
        }

        /// <summary>
        /// Month folder of the purchase invoices received from suppliers.
        /// </summary>
        public static string getPathEntrada(string data)
        {
            return getPathRaiz(false) + "Entrada\\" + data;
        }

        #region Abstratos
        public abstract string getModelo();

        public abstract string getSerie();

        public abstract nfe retornaNFe(string id);

        public abstract void updateStatus(nfe objNFe);

        public abstract void ResolveDocumento(nfe objNFe);
        #endregion

        public bool isNFCe()
        {
            return getModelo() == "65";
        }

        public string getMensagemStatus()
        {
            return mensagemStatus;
        }

        #region Geração
        /// <summary>
        /// Fills the state, environment and version of the identification, computes the access key
        /// with its check digit (and the Id "NFe" + key) from the issuer's CNPJ and builds the
        /// unsigned document into objXML.
        /// </summary>
        public void GeraNFe(nfe objNFe)
        {
            objNFe.ObjIdent.setConfig(estado, ambiente, versao);
            objNFe.ObjIdent.montaChaveAcesso(objNFe.ObjForn.Cpf_cli);
            objXML = objNFeXML.GeraNFe(objNFe);
        }

        /// <summary>
        /// Validates the signed document against nfe_v4.00.xsd of the "Schemas NFe" folder in the
        /// working directory, the way the SAT schemas are found; without the schema files the
        /// check is skipped.
        /// </summary>
        public void ValidaNFe()
        {
            string pathSchema = Path.Combine(Directory.GetCurrentDirectory(), "Schemas NFe", "nfe_v4.00.xsd");
            if (File.Exists(pathSchema))
                Validar(objXMLAss, pathSchema);
        }

        /// <summary>
        /// Wraps the signed document in a one-invoice batch; objXML becomes the batch.
        /// </summary>
        public void GeraLote(nfe objNFe)
        {
            objXML = objNFeXML.GeraLote(objXMLAss, objNFe.ObjIdent);
        }
        #endregion

        #region Webservices
        /// <summary>
        /// Sends the batch in objXML. The batch and the return are kept under pathLotes and in
        /// nfe_lotes, also when the sending fails. On authorization (100 or 150) the protocol is
        /// stored on the invoice and objXML becomes the processed document (nfeProc), saved in
        /// pathNFeProc; any other answer throws with the status of the invoice.
        /// </summary>
        public virtual void EnviaLote(nfe objNFe)
        {
            nfeDAO.salvaLote(objNFe);
            string pathLote = objNFe.getPathEnvLote(pathLotes);
            Util.DiretorioCriaPeloArquivo(pathLote);
            objXML.SaveFormattingNone(pathLote);
            try
            {
                XmlDocument objRet = WebService.NFeAutorizacao(objXML);
                objRet.SaveFormattingNone(objNFe.getPathRetLote(pathLotes));
                objNFe.Lote_xml = objRet.OuterXml;
                setStatus(objRet);
                // 103: batch received for asynchronous processing, the answer is fetched by the
                // receipt number.
                if (cStat == "103")
                {
                    objNFe.ObjIdent.NRec = getValueNode(objRet, "nRec");
                    objRet = ConsultaProcessamentoLote(objNFe);
                    objNFe.Lote_xml = objRet.OuterXml;
                }
                if (cStat != "104")
                    ThrowExceptionRespWS();

                XmlDocument objProt = getXmlFromXml(objRet, "protNFe");
                setStatus(objProt);
                objNFe.Msg = mensagemStatus;
                if (cStat != "100" && cStat != "150")
                    ThrowExceptionRespWS();

                objNFe.ObjIdent.NProt = getValueNode(objProt, "nProt");
                objXML = objNFeXML.GeraProcNFe(objXMLAss, objProt, objNFe.ObjIdent);
                pathNFeProc = objNFe.getPathProcNFe(pathProc);
                Util.DiretorioCriaPeloArquivo(pathNFeProc);
                objXML.SaveFormattingNone(pathNFeProc);
            }
            catch (Exception ex)
            {
                objNFe.Lote_erro = util.ExceptionString(ex);
                nfeDAO.updateLote(objNFe);
                throw;
            }
            nfeDAO.updateLote(objNFe);
        }

        /// <summary>
        /// Asks for the result of an asynchronous batch while it is still being processed (105),
        /// at most five times, two seconds apart.
        /// </summary>
        private XmlDocument ConsultaProcessamentoLote(nfe objNFe)
        {
            XmlDocument objRet = null;
            for (int tentativa = 0; tentativa < 5; tentativa++)
            {
                Thread.Sleep(2000);
                objRet = WebService.NFeRetAutorizacao(objNFeXML.GeraConsultaProcessamentoLote(objNFe.ObjIdent));
                setStatus(objRet);
                if (cStat != "105")
                    break;
            }
            return objRet;
        }

        /// <summary>
        /// Throws unless the service answers 107 (in operation).
        /// </summary>
        public void StatusServico()
        {
            NFeIdent objIdent = new NFeIdent();
            objIdent.setConfig(estado, ambiente, versao);
            XmlDocument objRet = WebService.NFeStatusServico(objNFeXML.GeraConsultaStatus(objIdent));
            setStatus(objRet);
            if (cStat != "107")
                ThrowExceptionRespWS();
        }

        /// <summary>
        /// Asks the authority for the invoice by its access key and keeps the answer. Authorized
        /// (100, 150): the protocol is stored, the status becomes Autorizada and, when the signed
        /// document is at hand, the processed document is saved. Cancelled (101, 151, 155): the
        /// status becomes Cancelada with the justification of the event, whose processed document
        /// is saved. Any other answer (217: unknown) leaves the invoice as it was.
        /// </summary>
        protected virtual void ConsultaProtocolo(nfe objNFe)
        {
            objNFe.ObjIdent.setConfig(estado, ambiente, versao);
            XmlDocument objRet = WebService.NFeConsultaProtocolo(objNFeXML.ConsultaProtocolo(objNFe));
            setStatus(objRet);
            objNFe.Msg = mensagemStatus;
            switch (cStat)
            {
                case "100":
                case "150":
                    XmlDocument objProt = getXmlFromXml(objRet, "protNFe");
                    objNFe.ObjIdent.NProt = getValueNode(objProt, "nProt");
                    XmlDocument objAssinado = getNFeAssinada(objNFe);
                    if (objAssinado != null)
                    {
                        objXML = objNFeXML.GeraProcNFe(objAssinado, objProt, objNFe.ObjIdent);
                        pathNFeProc = objNFe.getPathProcNFe(pathProc);
                        Util.DiretorioCriaPeloArquivo(pathNFeProc);
                        objXML.SaveFormattingNone(pathNFeProc);
                    }
                    objNFe.Status = NFeStatus.Autorizada;
                    break;
                case "101":
                case "151":
                case "155":
                    XmlNode objNProt = objRet.SelectSingleNode("//*[local-name()='protNFe']//*[local-name()='nProt']");
                    if (objNProt != null)
                        objNFe.ObjIdent.NProt = objNProt.InnerText;
                    // 110111: cancellation; 110112: cancellation by substitution.
                    XmlNode objProcCanc = objRet.SelectNodes("//*[local-name()='procEventoNFe']").Cast<XmlNode>()
                        .FirstOrDefault(p => new[] { "110111", "110112" }.Contains(p.SelectSingleNode(".//*[local-name()='tpEvento']")?.InnerText));
                    if (objProcCanc != null)
                    {
                        objXML = new XmlDocument();
                        objXML.AppendChild(objXML.ImportNode(objProcCanc, true));
                        pathNFeProc = objNFe.getPathProcCancelamento(pathProc);
                        Util.DiretorioCriaPeloArquivo(pathNFeProc);
                        objXML.SaveFormattingNone(pathNFeProc);
                    }
                    string xJust = objProcCanc == null ? string.Empty : getValueNode(objXML, "xJust");
                    objNFe.Cancelamento_nfe = string.IsNullOrEmpty(xJust) ? xMotivo : xJust;
                    objNFe.Status = NFeStatus.Cancelada;
                    break;
            }
        }

        /// <summary>
        /// The signed document of this invoice: the one just signed, else the file kept in
        /// pathAssinados; null when neither exists.
        /// </summary>
        private XmlDocument getNFeAssinada(nfe objNFe)
        {
            string id = "NFe" + objNFe.ObjIdent.ChaveAcesso;
            if (objXMLAss != null)
            {
                XmlElement objInfNFe = objXMLAss.GetElementsByTagName("infNFe").Cast<XmlElement>().FirstOrDefault();
                if (objInfNFe != null && objInfNFe.GetAttribute("Id") == id)
                    return objXMLAss;
            }
            string path = pathAssinados + objNFe.ObjIdent.ChaveAcesso + "-assinado.xml";
            if (!File.Exists(path))
                return null;
            XmlDocument objAssinado = new XmlDocument();
            objAssinado.Load(path);
            return objAssinado;
        }

        /// <summary>
        /// Sends the signed cancellation event for an authorized invoice (protocol required). On
        /// 135 or 155 the invoice is saved as cancelled with the justification, and the processed
        /// event (procEventoNFe) becomes objXML, saved in pathNFeProc; any other answer throws.
        /// </summary>
        public virtual void CancelaNFe(nfe objNFe, string xJust)
        {
            if (objNFe.ObjForn == null)
                objNFe.ObjForn = objEmitente;
            NFeIdent objIdent = objNFe.ObjIdent;
            objIdent.setConfig(estado, ambiente, versaoEvento);
            objIdent.Evento = NFeTags.TipoEvento.Cancelamento;
            XmlDocument objEvento = objNFeXML.GeraCancelamento(objNFe, xJust);
            XmlDocument objRetEvento = EnviaEvento(objNFe, objEvento, "135", "155");

            objNFe.Status = NFeStatus.Cancelada;
            objNFe.Cancelamento_nfe = xJust;
            updateStatus(objNFe);
            objXML = objNFeXML.GeraProcEvento(objEvento, objRetEvento, objIdent);
            pathNFeProc = objNFe.getPathProcCancelamento(pathProc);
            Util.DiretorioCriaPeloArquivo(pathNFeProc);
            objXML.SaveFormattingNone(pathNFeProc);
        }

        /// <summary>
        /// Sends the signed correction letter (CC-e) for an authorized invoice under the sequence
        /// after the last one registered. On 135 or 136 the text and its sequence are saved with the
        /// invoice (nfeDAO.UpdateCorrecao) and the processed event becomes objXML, saved in
        /// pathNFeProc; any other answer throws.
        /// </summary>
        public virtual void CartaCorrecaoNFe(nfe objNFe, string xCorrecao)
        {
            if (objNFe.ObjForn == null)
                objNFe.ObjForn = objEmitente;
            NFeIdent objIdent = objNFe.ObjIdent;
            objIdent.setConfig(estado, ambiente, versaoEvento);
            objIdent.Evento = NFeTags.TipoEvento.CCe;
            XmlDocument objEvento = objNFeXML.GeraCCe(objNFe, objNFe.Sequencia_cc_nfe + 1, xCorrecao);
            // 136: registered, but not linked to the invoice.
            XmlDocument objRetEvento = EnviaEvento(objNFe, objEvento, "135", "136");

            objNFe.Sequencia_cc_nfe++;
            objNFe.Carta_correcao_nfe = xCorrecao;
            nfeDAO.UpdateCorrecao(objNFe);
            objXML = objNFeXML.GeraProcEvento(objEvento, objRetEvento, objIdent);
            pathNFeProc = objNFe.getPathProcCCe(pathProc);
            Util.DiretorioCriaPeloArquivo(pathNFeProc);
            objXML.SaveFormattingNone(pathNFeProc);
        }

        /// <summary>
        /// Signs the event and sends it in a batch of its own; returns the event's answer
        /// (retEvento) when its status is one of registrado, else throws with the answer.
        /// </summary>
        private XmlDocument EnviaEvento(nfe objNFe, XmlDocument objEvento, params string[] registrado)
        {
            Assinar(objEvento, "infEvento");
            objXMLAss = objEvento;

            XmlDocument objRet = WebService.NFeRecepcaoEvento(objNFeXML.GeraLoteEvento(objEvento, objNFe.ObjIdent), estado);
            setStatus(objRet);
            // 128: batch of events processed; the event's own answer is in retEvento.
            if (cStat != "128")
                ThrowExceptionRespWS();
            XmlDocument objRetEvento = getXmlFromXml(objRet, "retEvento");
            setStatus(objRetEvento);
            objNFe.Msg = mensagemStatus;
            if (!registrado.Contains(cStat))
                ThrowExceptionRespWS();
            return objRetEvento;
        }

        /// <summary>
        /// Voids the numbers nNFIni to nNFFin of the model and series, in the year of dataHora. On
        /// 102 the range is recorded locally, objNFe (when given) becomes Inutilizada and the
        /// processed voiding (ProcInutNFe) becomes objXML, saved in pathNFeProc; any other answer
        /// throws.
        /// </summary>
        public virtual void InutilizaNFe(string mod, string serie, DateTime dataHora, string nNFIni, string nNFFin, string xJust, nfe objNFe)
        {
            NFeIdent objIdent = new NFeIdent() { Mod = mod, Serie = serie, DhEmi = dataHora };
            objIdent.setConfig(estado, ambiente, versao);
            XmlDocument objInut = objNFeXML.GeraInutilizacao(objIdent, objEmitente, nNFIni, nNFFin, xJust);
            Assinar(objInut, "infInut");
            objXMLAss = objInut;

            XmlDocument objRet = WebService.NFeInutilizacao(objInut);
            setStatus(objRet);
            if (objNFe != null)
                objNFe.Msg = mensagemStatus;
            if (cStat != "102")
                ThrowExceptionRespWS();

            if (isNFCe())
                NFCeInut.Inserir(mod, serie, nNFIni, nNFFin, xJust);
            else
                NFeInut.Inserir(mod, serie, nNFIni, nNFFin, xJust);
            if (objNFe != null)
                objNFe.Status = NFeStatus.Inutilizada;
            objXML = objNFeXML.GeraProcInutilizacao(objInut, objRet, objIdent);
            pathNFeProc = objIdent.getPathProcInutilizacao(pathProc);
            Util.DiretorioCriaPeloArquivo(pathNFeProc);
            objXML.SaveFormattingNone(pathNFeProc);
        }

        /// <summary>
        /// Looks the CNPJ up in the taxpayer register of the issuer's state and returns its first
        /// record (the active one when there are several) as a client; throws on any other answer.
        /// </summary>
        public cliente ConsultaCadastro(string cnpj)
        {
            string documento = new string((cnpj ?? string.Empty).Where(char.IsDigit).ToArray());
            XmlDocument objRet = WebService.CadConsultaCadastro(objNFeXML.ConsultaCadastro(versaoCadastro, objEmitente.Estado_cli, documento), estado);
            setStatus(objRet);
            // 111: one record found; 112: several.
            if (cStat != "111" && cStat != "112")
                ThrowExceptionRespWS();

            XmlNode objInfCad = objRet.SelectNodes("//*[local-name()='infCad']").Cast<XmlNode>()
                .OrderBy(n => n.SelectSingleNode("*[local-name()='cSit']")?.InnerText == "1" ? 0 : 1).First();
            XmlDocument objCad = new XmlDocument();
            objCad.AppendChild(objCad.ImportNode(objInfCad, true));

            string cpfCnpj = getValueNode(objCad, "CNPJ");
            return new cliente()
            {
                Cpf_cli = string.IsNullOrEmpty(cpfCnpj) ? getValueNode(objCad, "CPF") : cpfCnpj,
                Rg_cli = getValueNode(objCad, "IE"),
                Razao_social_cli = getValueNode(objCad, "xNome"),
                Nome_cli = getValueNode(objCad, "xFant"),
                Cnae_cli = getValueNode(objCad, "CNAE"),
                Endereco_cli = getValueNode(objCad, "xLgr"),
                Num_end_cli = getValueNode(objCad, "nro"),
                Comp_cli = getValueNode(objCad, "xCpl"),
                Bairro_cli = getValueNode(objCad, "xBairro"),
                Cod_municipio_cli = getValueNode(objCad, "cMun"),
                Cidade_cli = getValueNode(objCad, "xMun"),
                Estado_cli = getValueNode(objCad, "UF"),
                Cep_cli = getValueNode(objCad, "CEP"),
            };
        }
        #endregion

        #region Retornos
        private void setStatus(XmlDocument objRet)
        {
            cStat = getValueNode(objRet, "cStat");
            xMotivo = getValueNode(objRet, "xMotivo");
            mensagemStatus = cStat + " - " + xMotivo;
        }

        /// <summary>
        /// Throws with the last answer of the authority ("cStat - xMotivo").
        /// </summary>
        protected void ThrowExceptionRespWS()
        {
            throw new Exception("SEFAZ: " + mensagemStatus);
        }

        /// <summary>
        /// Text of the first element with that local name, in document order; empty when absent.
        /// </summary>
        public static string getValueNode(XmlDocument objXml, string tag)
        {
            XmlNode no = objXml.SelectSingleNode("//*[local-name()='" + tag + "']");
            return no == null ? string.Empty : no.InnerText;
        }

        /// <summary>
        /// Copies the first element with that local name (e.g. the result inside a SOAP answer)
        /// into a document of its own. A SOAP fault or any answer without it throws with the
        /// answer's text.
        /// </summary>
        public static XmlDocument getXmlFromXml(XmlDocument objXml, string tag)
        {
            XmlNode no = objXml.SelectSingleNode("//*[local-name()='" + tag + "']");
            if (no == null)
                throw new Exception("Retorno sem " + tag + ": " + objXml.DocumentElement?.InnerText);
            XmlDocument objDoc = new XmlDocument();
            objDoc.AppendChild(objDoc.ImportNode(no, true));
            return objDoc;
        }
        #endregion

        #region QRCode
        protected string Sha1Hex(string texto)
        {
            using (SHA1 sha1 = SHA1.Create())
                return ByteArrayToHex(sha1.ComputeHash(Encoding.UTF8.GetBytes(texto)));
        }

        protected string Sha1Base64(string texto)
        {
            using (SHA1 sha1 = SHA1.Create())
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(texto)));
        }

        /// <summary>
        /// Two upper-case hex digits per byte, e.g. { 0x0A, 0xFF } gives "0AFF".
        /// </summary>
        protected string ByteArrayToHex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Rewrites every kept XML of this model (processed and signed documents) without
        /// indentation or whitespace between elements, as they were signed, so a file that was
        /// saved indented verifies again.
        /// </summary>
        public void RemoveIdentacao()
        {
            foreach (string path in new string[] { pathProc, pathAssinados })
            {
                if (!Directory.Exists(path))
                    continue;
                foreach (string arquivo in Directory.GetFiles(path, "*.xml", SearchOption.AllDirectories))
                {
                    XmlDocument objDoc = new XmlDocument() { PreserveWhitespace = false };
                    objDoc.Load(arquivo);
                    objDoc.SaveFormattingNone(arquivo);
                }
            }
        }
    }
}
