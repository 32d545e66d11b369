/*
 * Issues, queries, cancels and voids NFCe documents through a remote API instead of the base
 * controller's own transmission. Each API call is awaited synchronously with
 * Task.Run(...).GetAwaiter().GetResult(). The class works on protected state inherited from
 * ControlerNFCe: cStat, xMotivo, mensagemStatus, objXML, pathNFeProc, pathProc and pathLotes.
 * setStatus copies each API answer into that state and stores the remote id in objNFe.NuvemId, and
 * the download, cancel and void calls depend on that id.
 */
using System;
using System.Xml;
using System.IO;
using CustomControls;
using BLL;
using API;
using System.Threading.Tasks;
using AcessoBD;

namespace CTRL
{
    public class ControlerNFCeNuvem : ControlerNFCe
    {
        public ControlerNFCeNuvem(int serie)
            : base (serie)
        {

        }

        public override void ResolveDocumento(nfe objNFe)
        {
            base.ResolveDocumento(objNFe);
            // The calling thread blocks for 1500 ms after every resolve.
            System.Threading.Thread.Sleep(1500);
        }

        protected override void ConsultaProtocolo(nfe objNFe)
        {
            NFCe obj = null;
            // A NuvemId of 0 means the document has no remote record yet. It is first looked up by
            // its content, and if the API returns null it is saved remotely, which gives back a
            // record with an id.
            if (objNFe.NuvemId == 0)
            {
                obj = Task.Run(() => APIWeltalor.ConsultaNFCe(objNFe)).GetAwaiter().GetResult();
                if (obj == null)
                {
                    obj = Task.Run(() => APIWeltalor.SaveNFCe(objNFe)).GetAwaiter().GetResult();
                }
            }
            else
            {
                obj = Task.Run(() => APIWeltalor.ConsultaNFCe(objNFe.NuvemId)).GetAwaiter().GetResult();
            }
            // setStatus runs first so that objNFe.NuvemId holds the remote id before the downloads
            // below use it. This matters most when the record was just created by SaveNFCe.
            setStatus(obj, objNFe);
            // The branch order decides the status. A cancellation URL wins even if xmlUrl is set.
            // An xmlUrl ending in "-inutilizacao.xml" means a voided number. Any other xmlUrl
            // means authorized. No URL at all gives 217.
            if (!string.IsNullOrEmpty(obj.xmlCancelamentoUrl))
            {
                pathNFeProc = objNFe.getPathProcCancelamento(pathProc);
                Util.DiretorioCriaPeloArquivo(pathNFeProc);
                obj.xmlCancelamentoProcNFe = Task.Run(() => APIWeltalor.DownloadCancelamentoXMLNFCe(objNFe.NuvemId)).GetAwaiter().GetResult();
                File.WriteAllText(pathNFeProc, obj.xmlCancelamentoProcNFe);
                objXML = new XmlDocument();
                objXML.LoadXml(obj.xmlCancelamentoProcNFe);
                // The cancellation reason is read back from the xJust node of the downloaded
                // cancellation XML.
                objNFe.Cancelamento_nfe = getValueNode(objXML, "xJust");
                // These fixed codes replace the cStat and xMotivo that setStatus took from the API
                // answer.
                cStat = "101";
                xMotivo = "Cancelamento de NFCe homologado";
                mensagemStatus = cStat + " - " + xMotivo;
                objNFe.Msg = mensagemStatus;
                objNFe.Status = NFeStatus.Cancelada;
            }
            else if (!string.IsNullOrEmpty(obj.xmlUrl) && obj.xmlUrl.EndsWith("-inutilizacao.xml"))
            {
                pathNFeProc = objNFe.ObjIdent.getPathProcInutilizacao(pathProc);
                Util.DiretorioCriaPeloArquivo(pathNFeProc);
                obj.xmlInutilizacaoProc = Task.Run(() => APIWeltalor.DownloadXMLNFCe(objNFe.NuvemId)).GetAwaiter().GetResult();
                File.WriteAllText(pathNFeProc, obj.xmlInutilizacaoProc);
                cStat = "102";
                xMotivo = "Inutilização de número da NFCe homologado";
                mensagemStatus = cStat + " - " + xMotivo;
                objNFe.Msg = mensagemStatus;
                objNFe.Status = NFeStatus.Inutilizada;
            }
            else if (!string.IsNullOrEmpty(obj.xmlUrl))
            {
                objNFe.ObjIdent.DhEmi = obj.dhEmi;
                objNFe.ObjIdent.NProt = obj.nProt;
                pathNFeProc = objNFe.getPathProcNFe(pathProc);
                Util.DiretorioCriaPeloArquivo(pathNFeProc);
                obj.xmlProcNFe = Task.Run(() => APIWeltalor.DownloadXMLNFCe(objNFe.NuvemId)).GetAwaiter().GetResult();
                File.WriteAllText(pathNFeProc, obj.xmlProcNFe);
                objXML = new XmlDocument();
                // objXML is replaced so that the base class now holds the authorized proc XML
                // instead of the sent one.
                objXML.LoadXml(obj.xmlProcNFe);
                cStat = "100";
                xMotivo = "Autorizado o uso da NFCe";
                mensagemStatus = cStat + " - " + xMotivo;
                objNFe.Msg = mensagemStatus;
                objNFe.Status = NFeStatus.Autorizada;
            }
            else
            {
                // Only the controller fields change here. objNFe.Msg keeps the API message set by
                // setStatus, and objNFe.Status is not touched.
                cStat = "217";
                xMotivo = "NFCe nao consta na nuvem";
                mensagemStatus = cStat + " - " + xMotivo;
            }
        }

        private void setStatus(NFCe nfce, nfe objNFe)
        {
            cStat = nfce.cStat;
            xMotivo = nfce.xMotivo;
            mensagemStatus = nfce.cStat + " - " + nfce.xMotivo;
            objNFe.NuvemId = nfce.id;
            objNFe.Msg = mensagemStatus;
        }

        public override void EnviaLote(nfe objNFe)
        {
            // The lot is recorded before sending. Once the send is attempted, updateLote runs
            // whether it succeeds or fails, so Lote_erro is saved with the record.
            nfeDAO.salvaLote(objNFe);
            string pathLote = objNFe.getPathEnvLote(pathLotes);
            Util.DiretorioCriaPeloArquivo(pathLote);
            // objXML must already hold the lot XML. It is written unformatted, and the same
            // unformatted string is what gets transmitted.
            objXML.SaveFormattingNone(pathLote);
            Exception ex = null;
            try
            {
                NFCe obj = Task.Run(() => APIWeltalor.TransmiteLoteNFCe(objNFe.ObjIdent.NNF, objNFe.ObjIdent.Serie, objXML.OuterXMLFormattingNone())).GetAwaiter().GetResult();
                setStatus(obj, objNFe);
                // Any cStat other than 100 becomes an exception. The catch below turns it into
                // Lote_erro, and it is rethrown after the update.
                if (obj.cStat != "100")
                {
                    throw new Exception("Rejeição NFCe: " + objNFe.Msg);
                }
                objNFe.ObjIdent.DhEmi = obj.dhEmi;
                objNFe.ObjIdent.NProt = obj.nProt;
                pathNFeProc = objNFe.getPathProcNFe(pathProc);
                Util.DiretorioCriaPeloArquivo(pathNFeProc);
                File.WriteAllText(pathNFeProc, obj.xmlProcNFe);
                objXML = new XmlDocument();
                objXML.LoadXml(obj.xmlProcNFe);
            }
            catch (Exception Ex)
            {
                ex = Ex;
                objNFe.Lote_erro = util.ExceptionString(Ex);
            }
            nfeDAO.updateLote(objNFe);
            if (ex != null)
            {
                throw ex;
            }
        }

        public override void CancelaNFe(nfe objNFe, string xJust)
        {
            // The API call takes only the remote id. xJust is kept only on the local record.
            NFCe obj = Task.Run(() => APIWeltalor.CancelaNFCe(objNFe.NuvemId)).GetAwaiter().GetResult();
            setStatus(obj, objNFe);
            // Only 135 counts as success. On any other code, setStatus has already changed Msg and
            // NuvemId before the throw.
            if (obj.cStat != "135")
            {
                throw new Exception("Rejeição NFCe: " + objNFe.Msg);
            }
            objNFe.Status = NFeStatus.Cancelada;
            objNFe.Cancelamento_nfe = xJust;
            // The status is saved to the database before the XML is written. If the file write
            // fails, the record still says Cancelada.
            updateStatus(objNFe);
            pathNFeProc = objNFe.getPathProcCancelamento(pathProc);
            Util.DiretorioCriaPeloArquivo(pathNFeProc);
            File.WriteAllText(pathNFeProc, obj.xmlCancelamentoProcNFe);
            objXML = new XmlDocument();
            objXML.LoadXml(obj.xmlCancelamentoProcNFe);
        }

        public override void InutilizaNFe(string mod, string serie, DateTime dataHora, string nNFIni, string nNFFin, string xJust, nfe objNFe)
        {
            NFeIdent ident = objNFe.ObjIdent;
            // The number voided is the document's own: the call uses its remote id, and the local
            // record below stores NNF as both start and end with model 65.
            NFCe obj = Task.Run(() => APIWeltalor.InutilizaNumeracaoNFCe(objNFe.NuvemId)).GetAwaiter().GetResult();
            setStatus(obj, objNFe);
            // Only 102 counts as success. Anything else throws before Status or the local void
            // record is changed.
            if (obj.cStat != "102")
            {
                throw new Exception("Rejeição NFCe: " + objNFe.Msg);
            }
            objNFe.Status = NFeStatus.Inutilizada;
            NFCeInut.Inserir("65", ident.Serie, ident.NNF, ident.NNF, xJust);
            pathNFeProc = ident.getPathProcInutilizacao(pathProc);
            Util.DiretorioCriaPeloArquivo(pathNFeProc);
            File.WriteAllText(pathNFeProc, obj.xmlInutilizacaoProc);
        }
    }
}
