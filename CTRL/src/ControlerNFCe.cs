/*
 * Issues consumer invoices (model "65") for one series, using the inherited NF helpers. The
 * constructor takes the series and CSC pair, works out the last number issued, and sets the
 * state's QR-code and lookup URLs. EmiteNFCe builds, signs and validates a document, then either
 * sends it online or stores it offline. A send timeout switches the instance offline and runs
 * EmiteNFCe again. EnviaPendentes later reloads pending records and ResolveDocumento routes each
 * one by status: resend, query, cancel or void. These methods share the inherited objXML, CStat
 * and path fields, plus nnf, online and dhCont, so calls on one instance must not interleave.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Xml;
using AcessoBD;
using BLL;

namespace CTRL
{
    public class ControlerNFCe : ControlerNF
    {
        /// <summary>
        /// Concatenates the configured data folder, a per-user folder named after Cpf_cli, ProcNFe
        /// and then data with no separator added. For example, data "x.xml" gives
        /// pathData\NFCe\&lt;Cpf_cli&gt;\ProcNFe\x.xml.
        /// </summary>
        public static string getPathProcNFCe(string data)
        {
            return CustomControls.Configuracao.pathData + "\\NFCe\\" + CustomControls.Configuracao.objUser.Cpf_cli + "\\ProcNFe\\" + data;
        }
        /// <summary>
        /// Returns a fixed amount for four states; every other state, including unlisted ones, gets
        /// 10000.
        /// </summary>
        internal decimal MinimoComCPF()
        {
            switch (estado)
            {
                case NFeTags.Estado.Paraiba: return 500;
                case NFeTags.Estado.Pernambuco: return 1000;
                case NFeTags.Estado.Tocantins: return 3000;
                case NFeTags.Estado.Sergipe: return 5000;
                default: return 10000;
            }
        }
        /// <summary>
        /// Last number used for this series. A new document takes nnf + 1, and nnf only advances
        /// once that number has been persisted, so a failure while building reuses the same number.
        /// </summary>
        private int nnf;
        private int serie;
        /// <summary>
        /// Time contingency began. It is stamped when going offline and handed to every document
        /// built while offline.
        /// </summary>
        private DateTime dhCont;
        /// <summary>
        /// Prefix that the QR payload is appended to. urlChave is the lookup address written into
        /// the XML next to the QR code.
        /// </summary>
        private string urlQRCode;
        private string urlChave;
        /// <summary>
        /// cscId goes into the QR text with its leading zeros stripped. csc is only hashed together
        /// with the payload and is never written into the QR text.
        /// </summary>
        private string cscId;
        private string csc;

        public bool Online
        {
            get
            {
                return online;
            }
        }
        /// <summary>
        /// Starts true. OnOff toggles it, a timeout in EmiteNFCe forces it false, and
        /// EnviaPendentes forces it true.
        /// </summary>
        private bool online = true;

        public ControlerNFCe(int serie)
            : base(CustomControls.Configuracao.nfceCertificado, CustomControls.Configuracao.nfceSenha)
        {
            this.serie = serie;
            cscId = CustomControls.Configuracao.nfceCSCID;
            csc = CustomControls.Configuracao.nfceCSC;

            // Series and CSC pair are checked before anything reads the database or configures
            // URLs, so a bad configuration fails construction.
            if (serie <= 0)
                throw new Exception("Preencha a série da NFCe");
            if (string.IsNullOrEmpty(cscId) || string.IsNullOrEmpty(csc))
                throw new Exception("Preencha o CSC ID e CSC na configuração da NFCe");

            // A negative configured value is an override whose absolute value becomes the last
            // number; for example, -120 makes the next NFCe 121. Otherwise the larger of the
            // stored maximum for this series and the configured value is used, so numbering never
            // drops below either.
            if (CustomControls.Configuracao.nfceUltimaEmitida < 0)
                nnf = -CustomControls.Configuracao.nfceUltimaEmitida;
            else
                nnf = Math.Max(nfceDAO.numeroUltimaNFCe(serie), CustomControls.Configuracao.nfceUltimaEmitida);
            // Needs estado and ambiente, which the base constructor sets. For a state with no case
            // below this throws, so construction fails.
            urlChaveQRCode();
        }


        /// <summary>
        /// Sets both URLs per state, some depending on homologation versus production, then lets a
        /// local text file override them.
        /// </summary>
        public void urlChaveQRCode()
        {
            switch (estado)
            {
                case NFeTags.Estado.Maranhao:
                    urlQRCode = "http://nfce.sefaz.ma.gov.br/portal/consultarNFCe.jsp?p=";
                    urlChave = "www.sefaz.ma.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.Paraiba:
                    urlQRCode = "http://www.sefaz.pb.gov.br/nfce?p=";
                    urlChave = "www.sefaz.pb.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.EspiritoSanto:
                    urlQRCode = "http://app.sefaz.es.gov.br/ConsultaNFCe?p=";
                    urlChave = "www.sefaz.es.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.RioGrandeDoNorte:
                    urlQRCode = ambiente == NFeTags.Ambiente.Homologacao ? "http://hom.nfce.set.rn.gov.br/consultarNFCe.aspx?p=" : "http://nfce.set.rn.gov.br/consultarNFCe.aspx?p=";
                    urlChave = "www.set.rn.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.RioGrandeDoSul:
                    urlQRCode = "https://www.sefaz.rs.gov.br/NFCE/NFCE-COM.aspx?p=";
                    urlChave = "www.sefaz.rs.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.Bahia:
                    urlQRCode = ambiente == NFeTags.Ambiente.Homologacao ? "http://hnfe.sefaz.ba.gov.br/servicos/nfce/qrcode.aspx?p=" : "http://nfe.sefaz.ba.gov.br/servicos/nfce/qrcode.aspx?p=";
                    urlChave = ambiente == NFeTags.Ambiente.Homologacao ? "http://hinternet.sefaz.ba.gov.br/nfce/consulta" : "http://www.sefaz.ba.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.Tocantins:
                    urlQRCode = ambiente == NFeTags.Ambiente.Homologacao ? "http://homologacao.sefaz.to.gov.br/nfce/qrcode?p=" : "http://www.sefaz.to.gov.br/nfce/qrcode?p=";
                    urlChave = ambiente == NFeTags.Ambiente.Homologacao ? "http://homologacao.sefaz.to.gov.br/nfce/consulta" : "http://www.sefaz.to.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.RioDeJaneiro:
                    urlQRCode = "http://www4.fazenda.rj.gov.br/consultaNFCe/QRCode?p=";
                    urlChave = "www.fazenda.rj.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.DistritoFederal:
                    urlQRCode = "http://dec.fazenda.df.gov.br/ConsultarNFCe.aspx?p=";
                    urlChave = "www.fazenda.df.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.Pernambuco:
                    urlChave = "nfce.sefaz.pe.gov.br/nfce/consulta";
                    urlQRCode = ambiente == NFeTags.Ambiente.Homologacao ? "http://nfcehomolog.sefaz.pe.gov.br/nfce/consulta?p=" : "http://nfce.sefaz.pe.gov.br/nfce/consulta?p=";
                    break;
                case NFeTags.Estado.Ceara:
                    urlQRCode = ambiente == NFeTags.Ambiente.Homologacao ? "http://nfceh.sefaz.ce.gov.br/pages/ShowNFCe.html?p=" : "http://nfce.sefaz.ce.gov.br/pages/ShowNFCe.html?p=";
                    urlChave = "www.sefaz.ce.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.Goias:
                    urlQRCode = ambiente == NFeTags.Ambiente.Homologacao ? "https://nfewebhomolog.sefaz.go.gov.br/nfeweb/sites/nfce/danfeNFCe?p=" : "https://nfeweb.sefaz.go.gov.br/nfeweb/sites/nfce/danfeNFCe?p=";
                    urlChave = "www.sefaz.go.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.MinasGerais:
                    urlQRCode = ambiente == NFeTags.Ambiente.Homologacao ? "https://portalsped.fazenda.mg.gov.br/portalnfce/sistema/qrcode.xhtml?p=" : "https://portalsped.fazenda.mg.gov.br/portalnfce/sistema/qrcode.xhtml?p=";
                    urlChave = ambiente == NFeTags.Ambiente.Homologacao ? "https://hportalsped.fazenda.mg.gov.br/portalnfce" : "https://portalsped.fazenda.mg.gov.br/portalnfce";
                    break;
                case NFeTags.Estado.Amazonas:
                    urlQRCode = "https://sistemas.sefaz.am.gov.br/nfceweb/consultarNFCe.jsp?p=";
                    urlChave = "www.sefaz.am.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.Parana:
                    urlQRCode = "http://www.fazenda.pr.gov.br/nfce/qrcode?p=";
                    urlChave = "http://www.fazenda.pr.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.Piaui:
                    urlQRCode = "http://www.sefaz.pi.gov.br/nfce/qrcode?p=";
                    urlChave = "www.sefaz.pi.gov.br/nfce/consulta";
                    break;
                case NFeTags.Estado.SaoPaulo:
                    urlQRCode = ambiente == NFeTags.Ambiente.Homologacao ? "https://www.homologacao.nfce.fazenda.sp.gov.br/qrcode?p=" : "https://www.nfce.fazenda.sp.gov.br/qrcode?p=";
                    urlChave = ambiente == NFeTags.Ambiente.Homologacao ? "https://www.homologacao.nfce.fazenda.sp.gov.br/consulta" : "https://www.nfce.fazenda.sp.gov.br/consulta";
                    break;
                // Only the states with a case above can issue; any other state throws here, before
                // the file override is read.
                default:
                    throw new Exception(string.Format("Estado {0} não homologado para NFCe.", estado));
            }

            string nomeArquivo = "chaveQRCode.txt";
            try
            {
                // The file is looked up relative to the working directory. When present, it
                // replaces the URLs chosen above for whichever listed state is configured.
                if (File.Exists(nomeArquivo))
                {
                    // Splitting on '\r' leaves a leading '\n' on the second line, which Trim
                    // removes. A file with a single line makes urls[1] throw, and that is
                    // rewrapped below with the expected format.
                    string[] urls = File.ReadAllText(nomeArquivo).Split('\r');
                    urlQRCode = urls[0].Trim();
                    urlChave = urls[1].Trim();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao abrir arquivo " + nomeArquivo + ". O arquivo deve conter duas linhas, a primeira com o urlQRCode e a segunda com o urlChave.", ex);
            }
        }

        /// <summary>
        /// Going back online first calls StatusServico; if that throws, online stays false. Going
        /// offline stamps dhCont and sets the status message.
        /// </summary>
        public void OnOff()
        {
            if (!online)
                StatusServico();
            else
            {
                dhCont = DateTime.Now;
                MensagemStatus = "Contingência OFFLINE";
            }
            online = !online;
        }

        public string OnOffStr()
        {
            if (!online)
                return "OFFLINE";
            return "ONLINE";
        }

        public override string getModelo()
        {
            return "65";
        }

        public override string getSerie()
        {
            return serie.ToString();
        }

        /// <summary>
        /// Loads the NFCe movement for id and narrows its ListNFCe, in place, to the entries whose
        /// Cod_nfe matches id. If none match, ListNFCe[0] throws.
        /// </summary>
        public override nfe retornaNFe(string id)
        {
            movimento objMov = caixaDAO.getMovimento((int)movimento.TipoDoc.NFCe, id);
            if (objMov == null)
                throw new Exception("Movimento não existe! NFCe id: " + id);
            objMov.ObjPedido.ListNFCe = objMov.ObjPedido.ListNFCe.Where(i => i.Cod_nfe.ToString() == id).ToList();
            return getNFCeExistente(objMov, objMov.ObjPedido.ListNFCe[0]);
        }

        /// <summary>
        /// Sets the current emitter on the stored document before rebuilding it, so rebuilt XML
        /// carries today's emitter data.
        /// </summary>
        private nfe getNFCeExistente(movimento objMov, nfe objNFCe)
        {
            objNFCe.ObjForn = objEmitente;
            return nfe.getNFCe(objMov, objNFCe, CustomControls.Configuracao.getInfoSAT(objMov));

        }

        /// <summary>
        /// Persists the status. Arquivado and Offline documents also take the current objXML and
        /// are appended to the order's ListNFCe, which keeps them in memory for later lookups on
        /// the same order.
        /// </summary>
        public override void updateStatus(nfe objNFe)
        {
            nfceDAO.UpdateStatus(objNFe);
            if (objNFe.Status == NFeStatus.Arquivado || objNFe.Status == NFeStatus.Offline)
            {
                objNFe.ObjXml = objXML;
                objNFe.ObjMov.ObjPedido.ListNFCe.Add(objNFe);
            }
        }

        public override string ToString()
        {
            return "NFCe";
        }

        /// <summary>
        /// Unconditionally true.
        /// </summary>
        public bool PodeEmitir()
        {
            return true;
        }

        /// <summary>
        /// Signing comes before objNFeXML.NFCe because the offline QR code reads DigestValue from
        /// the signature. The file is saved before ValidaNFe, so a validation error is thrown after
        /// the signed XML is already on disk.
        /// </summary>
        private void GeraNFCe(nfe objNFCe)
        {
            GeraNFe(objNFCe);
            pathNFeAssinada = pathAssinados + objNFCe.ObjIdent.ChaveAcesso + "-assinado.xml";
            Assinar(objXML, "infNFe");
            objNFeXML.NFCe(objXML, getQRCode(objNFCe), urlChave);
            objXML.SaveFormattingNone(pathNFeAssinada);

            objXMLAss = objXML;
            ValidaNFe();
        }

        /// <summary>
        /// CStat and XMotivo are cleared before sending, so a caller such as EnviaOffline that
        /// reads CStat after a failure sees only this attempt's response. Status becomes Arquivado
        /// only if EnviaLote returns without throwing.
        /// </summary>
        private void EnviaNFCe(nfe objNFe)
        {
            GeraLote(objNFe);
            CStat = XMotivo = string.Empty;
            EnviaLote(objNFe);
            objNFe.Status = NFeStatus.Arquivado;
            updateStatus(objNFe);
        }

        /// <summary>
        /// If the order already has an emitted NFCe, only its XML is reloaded and no number is
        /// used. A record still in Digitacao blocks a new one.
        /// </summary>
        public void EmiteNFCe(movimento objMov)
        {
            nfe objNFCe = objMov.ObjPedido.NFCeEmitida();
            if (objNFCe == null)
            {
                if (objMov.ObjPedido.ListNFCe.Find(n => n.Status == NFeStatus.Digitacao) != null)
                    throw new Exception("NFCe em digitação, utilize a função de Reenviar NFCe's pendentes no menu do caixa.");
                // nnf is not advanced yet, so if building or validating fails the same number is
                // offered next time.
                int newNFCe = nnf + 1;
                objNFCe = nfe.getNFCe(objMov, getRandomCNF(), online, dhCont, getSerie(), newNFCe.ToString(), objEmitente, CustomControls.Configuracao.getInfoSAT(objMov));

                GeraNFCe(objNFCe);

                if (online)
                {

                    try
                    {
                        // The record is stored before nnf advances and before sending, so once the
                        // send starts the number is consumed even if it fails.
                        updateStatus(objNFCe);
                        nnf = newNFCe;
                        EnviaNFCe(objNFCe);
                    }
                    catch (Exception ex)
                    {
                        Log.Append("LOG", "nfce.txt", ex, string.Format("Erro ao emitir NFCe {0}", newNFCe));
                        objNFCe.Msg = ex.Message;
                        // Only a WebException whose own Status is Timeout counts as a timeout;
                        // wrapped exceptions are not inspected. Any other error leaves the record
                        // in Digitacao and is rethrown, for EnviaPendentes to retry.
                        objNFCe.Status = ExceptionTimeOut(ex) ? NFeStatus.Timeout : NFeStatus.Digitacao;
                        updateStatus(objNFCe);

                        // The timed-out record stays stored as Timeout. The recursive call runs
                        // with online false and dhCont set, so a document it builds takes the
                        // offline branch with the next number. EnviaTimeout later cancels or voids
                        // the timed-out one.
                        if (objNFCe.Status == NFeStatus.Timeout)
                        {
                            online = false;
                            dhCont = DateTime.Now;
                            EmiteNFCe(objMov);
                        }
                        else
                        {
                            throw ex;
                        }

                    }
                }
                else
                {
                    // The signed XML saved by GeraNFCe stays under pathAssinados until
                    // EnviaOffline sends it.
                    objNFCe.Status = NFeStatus.Offline;
                    updateStatus(objNFCe);
                    nnf = newNFCe;
                    return;
                }
            }
            else
            {
                LoadXML(objNFCe);
            }
        }

        /// <summary>
        /// Checks only the exception passed in, never its InnerException.
        /// </summary>
        private bool ExceptionTimeOut(Exception ex)
        {
            if (ex is System.Net.WebException && ((System.Net.WebException)ex).Status == System.Net.WebExceptionStatus.Timeout)
                return true;
            return false;
        }

        /// <summary>
        /// Arquivado documents are read from the processed folder and Offline ones from the signed
        /// file. Any other status throws with the status name.
        /// </summary>
        private void LoadXML(nfe objNFCe)
        {
            objNFCe.ObjXml = new XmlDocument();
            switch (objNFCe.Status)
            {
                case NFeStatus.Arquivado:
                    objNFCe.ObjXml.Load(objNFCe.getPathProcNFe(pathProc));
                    break;

                case NFeStatus.Offline:
                    objNFCe.ObjXml.Load(pathAssinados + objNFCe.ObjIdent.ChaveAcesso + "-assinado.xml");
                    break;

                default:
                    throw new Exception("NFCe " + objNFCe.Status);
            }
        }

        /// <summary>
        /// Forces online true so pending documents are sent. The loop also checks online, so
        /// anything that switches it off stops the run. A failure on one row is saved as that row's
        /// message and the loop moves on; column 0 of each row holds the NFCe id.
        /// </summary>
        public void EnviaPendentes(bool apenasTimeout = false)
        {
            online = true;
            int linhaAtual = 0;
            DataTable dt = nfceDAO.NSPPendentes(serie, apenasTimeout);
            while (online && linhaAtual < dt.Rows.Count)
            {
                var id = dt.Rows[linhaAtual][0].ToString();
                try
                {
                    nfe objNFe = retornaNFe(id);
                    ResolveDocumento(objNFe);
                }
                catch (Exception ex)
                {
                    nfceDAO.UpdateMsg(id, ex);
                }
                linhaAtual++;
            }
        }
        /// <summary>
        /// De acordo com o status da NFe irá enviar ou verifica o sefaz 
        /// para receber o xml autorizado
        /// </summary>
        /// <param name="objNFe">Dados da NFe a ser processada</param>
        public override void ResolveDocumento(nfe objNFe)
        {
            try
            {
                // Documents issued more than four months ago are deleted rather than processed;
                // for example, one issued on the 1st is dropped once four calendar months have
                // passed.
                DateTime dt = DateTime.Now;
                dt = dt.AddMonths(-4);
                if (objNFe.ObjIdent.DhEmi < dt)
                {
                    nfceDAO.Delete(objNFe);
                    return;
                }
                // Statuses without a case are left untouched.
                switch (objNFe.Status)
                {
                    case NFeStatus.Digitacao: EnviaDigitacao(objNFe); break;
                    case NFeStatus.Offline: EnviaOffline(objNFe); break;
                    case NFeStatus.Timeout: EnviaTimeout(objNFe); break;
                    case NFeStatus.Arquivado: GeraXML(objNFe); break;
                }
            }
            catch (Exception ex)
            {
                objNFe.Msg = util.ExceptionString(ex);
                updateStatus(objNFe);
                Log.Append("LOG", "nfce.txt", ex, string.Format("Erro ao resolver {0} NFCe {1}", objNFe.Status, objNFe.ObjIdent.NNF));
            }

        }

        /// <summary>
        /// Rebuilds the archived document and queries its protocol so the stored XML can be
        /// regenerated, then persists the result.
        /// </summary>
        private void GeraXML(nfe objNFe)
        {
            GeraNFCe(objNFe);
            ConsultaProtocolo(objNFe);
            updateStatus(objNFe);
        }

        /// <summary>
        /// Queries first because an earlier send may have gone through. CStat 100 or 150 marks it
        /// archived. On 217 the issue time is moved to now, and the document is rebuilt, with a new
        /// signature and QR code, and sent. Any other code leaves the record as it is.
        /// </summary>
        private void EnviaDigitacao(nfe objNFe)
        {
            GeraNFCe(objNFe);
            ConsultaProtocolo(objNFe);
            switch (CStat)
            {
                case "100":
                case "150":
                    objNFe.Status = NFeStatus.Arquivado;
                    updateStatus(objNFe);
                    return;
                case "217":
                    objNFe.ObjIdent.DhEmi = objNFe.ObjIdent.DhSaiEnt = DateTime.Now;
                    GeraNFCe(objNFe);
                    EnviaNFCe(objNFe);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// On a failed send with CStat 204, the protocol is queried: 100 or 150 archives the
        /// document, any other code throws. A failed query is rethrown with the send's message
        /// outside and the query error inside.
        /// </summary>
        private void EnviaOffline(nfe objNFe)
        {
            GeraNFCe(objNFe);
            try
            {
                EnviaNFCe(objNFe);
            }
            catch (Exception ex)
            {
                if (CStat == "204")
                {
                    try
                    {
                        ConsultaProtocolo(objNFe);
                        switch (CStat)
                        {
                            case "100":
                            case "150":
                                objNFe.Status = NFeStatus.Arquivado;
                                updateStatus(objNFe);
                                break;
                            default:
                                ThrowExceptionRespWS();
                                break;
                        }
                    }
                    catch (Exception exCons)
                    {
                        throw new Exception(ex.Message, exCons);
                    }
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// A replacement was issued offline, so this number is retired. CStat 100 or 150 is
        /// cancelled with motivo, 101 is marked Cancelada, and 217 is voided as a single-number
        /// range, NNF to NNF.
        /// </summary>
        private void EnviaTimeout(nfe objNFe)
        {
            GeraNFCe(objNFe);
            ConsultaProtocolo(objNFe);
            string motivo = "TIMEOUT DA SEFAZ, FOI EMITIDA OUTRA NFCe EM CONTIGENCIA OFFLINE";
            switch (CStat)
            {
                case "100":
                case "150":
                    CancelaNFe(objNFe, motivo);
                    break;
                case "101":
                    objNFe.Status = NFeStatus.Cancelada;
                    updateStatus(objNFe);
                    break;
                case "217":
                    try
                    {
                        InutilizaNFe(getModelo(), getSerie(), objNFe.ObjIdent.DhEmi, objNFe.ObjIdent.NNF, objNFe.ObjIdent.NNF, motivo, objNFe);
                        objNFe.Status = NFeStatus.Excluida;
                        updateStatus(objNFe);
                    }
                    catch (Exception ex)
                    {
                        // A void answered with 206 or 563 is still marked Excluida, just like a
                        // successful void.
                        if (CStat == "206" || CStat == "563")
                        {
                            objNFe.Status = NFeStatus.Excluida;
                            updateStatus(objNFe);
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                    break;

                default:
                    ThrowExceptionRespWS();
                    break;
            }
        }
        /// <summary>
        /// Uses version 2 whenever csc is non-empty, otherwise version 3.
        /// </summary>
        private string getQRCode(nfe objNFe)
        {
            return !string.IsNullOrEmpty(csc) ? getQRCodeV2(objNFe) : getQRCodeV3(objNFe);
        }

        /// <summary>
        /// Online payload is key|2|env|cscId, with env 2 in homologation and 1 otherwise; for
        /// example, key K in production with cscId "000001" gives "K|2|1|1". Offline inserts the
        /// two-digit emission day, the formatted total and the hex DigestValue before cscId. The
        /// SHA-1 hex of payload plus csc is appended after a final '|'.
        /// </summary>
        private string getQRCodeV2(nfe objNFe)
        {
            string sd;
            if (objNFe.Online)
                sd = objNFe.ObjIdent.ChaveAcesso + "|2|" + (ambiente == NFeTags.Ambiente.Homologacao ? "2|" : "1|") + cscId.TrimStart('0');
            else
            {
                sd = objNFe.ObjIdent.ChaveAcesso + "|2|"
                    + (ambiente == NFeTags.Ambiente.Homologacao ? "2|" : "1|")
                    + objNFe.ObjIdent.DhEmi.Day.ToString("00") + "|"
                    + BLL.FormataBD.Decimal(objNFe.getTotalNFe()) + "|"
                    + getDigVal() + "|"
                    + cscId.TrimStart('0');
            }

            string sdH = Sha1Hex(sd + csc);

            return urlQRCode + sd + "|" + sdH;
        }
        /// <summary>
        /// Online returns key|3|env with no hash. Offline adds the day, total, a type flag and the
        /// recipient document, then appends Sha1Base64 of the payload alone. The flag is "1" for a
        /// 14-character document, "2" for any other non-empty one, and empty when there is no
        /// recipient.
        /// </summary>
        private string getQRCodeV3(nfe objNFe)
        {
            if (objNFe.Online)
                return urlQRCode + objNFe.ObjIdent.ChaveAcesso + "|3|" + (ambiente == NFeTags.Ambiente.Homologacao ? "2" : "1");
            var cpf = (objNFe.ObjDest == null) ? "" : objNFe.ObjDest.Cpf_cli;
            var tp = string.IsNullOrEmpty(cpf) ? "" : cpf.Length == 14 ? "1" : "2";
            var sd = objNFe.ObjIdent.ChaveAcesso + "|3|"
                + (ambiente == NFeTags.Ambiente.Homologacao ? "2|" : "1|")
                + objNFe.ObjIdent.DhEmi.Day.ToString("00") + "|"
                + BLL.FormataBD.Decimal(objNFe.getTotalNFe()) + "|"
                + tp + "|"
                + cpf;


            string hash = Sha1Base64(sd);
            return urlQRCode + sd + "|" + hash;
        }

        /// <summary>
        /// Reads DigestValue from the current objXML, so Assinar must already have run on it, then
        /// hex-encodes the text's UTF-8 bytes; "A" becomes byte 0x41, written as 41.
        /// </summary>
        private string getDigVal()
        {
            return StringToHex(getValueNode(objXML, "DigestValue"));
        }

        private string StringToHex(string str)
        {
            return ByteArrayToHex(Encoding.UTF8.GetBytes(str));
        }
    } // fim da classe
} // fim do namespace CTRL
