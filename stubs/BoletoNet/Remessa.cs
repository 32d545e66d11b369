// Stand-in for the Boleto.Net library (not served): a plain data holder with the members that
// CTRL.Boleto fills. Rendering, remittance files and e-mail are not part of it.
namespace BoletoNet
{
    public enum TipoArquivo
    {
        CNAB240,
        CNAB400
    }

    public enum TipoOcorrenciaRemessa
    {
        EntradaDeTitulos,
        Registro_de_Titulos
    }

    /// <summary>
    /// Settings of a remittance file: the occurrence sent for each title and the document type.
    /// </summary>
    public class Remessa
    {
        public TipoOcorrenciaRemessa TipoOcorrencia { get; set; }
        public string TipoDocumento { get; set; }

        public Remessa(TipoOcorrenciaRemessa tipoOcorrencia)
        {
            TipoOcorrencia = tipoOcorrencia;
        }
    }
}
