using BLL;
using CustomControls;

namespace CTRL
{
    /// <summary>
    /// Standard e-invoice (model 55) controller.
    /// </summary>
    public class ControlerNFe : ControlerNF
    {
        /// <summary>
        /// The client's own certificate is used when set, with a null password; otherwise the
        /// consumer invoice certificate and its password are used.
        /// </summary>
        public ControlerNFe()
            : base (string.IsNullOrEmpty(Configuracao.objUser.Certificado_digital_cli) ? Configuracao.nfceCertificado : Configuracao.objUser.Certificado_digital_cli,
                    string.IsNullOrEmpty(Configuracao.objUser.Certificado_digital_cli) ? Configuracao.nfceSenha : null)
        {

        }

        public override void ResolveDocumento(BLL.nfe objNFe)
        {
            ConsultaProtocolo(objNFe);
            objNFe.Status = objNFe.getSituacao();
            updateStatus(objNFe);
        }

        public override string getModelo()
        {
            return "55";
        }

        public override string getSerie()
        {
            return AcessoBD.nfeDAO.Serie();
        }

        public override BLL.nfe retornaNFe(string id)
        {
            return AcessoBD.nfeDAO.retornaNFe(id);
        }

        /// <summary>
        /// The status is recomputed from the invoice before saving, so callers need not set it
        /// themselves.
        /// </summary>
        public override void updateStatus(BLL.nfe objNFe)
        {
            objNFe.Status = objNFe.getSituacao();
            AcessoBD.nfeDAO.UpdateStatus(objNFe);
        }

        public override string ToString()
        {
            return "NFe";
        }

        /// <summary>
        /// Issues a typed invoice: builds and signs it (kept in pathAssinados, where
        /// ConsultaProtocolo finds it again), validates it and sends it as a one-invoice batch. On
        /// authorization the key and protocol are saved (Autorizada); on any failure the key and
        /// the answer are saved with the invoice still in typing, and the exception goes on.
        /// </summary>
        public void EmiteNFe(BLL.nfe objNFe)
        {
            try
            {
                GeraNFe(objNFe);
                pathNFeAssinada = pathAssinados + objNFe.ObjIdent.ChaveAcesso + "-assinado.xml";
                Assinar(objXML, "infNFe");
                objXML.SaveFormattingNone(pathNFeAssinada);
                objXMLAss = objXML;
                ValidaNFe();
                GeraLote(objNFe);
                EnviaLote(objNFe);
                updateStatus(objNFe);
            }
            catch (System.Exception ex)
            {
                objNFe.Msg = BLL.util.ExceptionString(ex);
                updateStatus(objNFe);
                throw;
            }
        }
    }
}
