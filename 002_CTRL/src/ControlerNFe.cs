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
    }
}
